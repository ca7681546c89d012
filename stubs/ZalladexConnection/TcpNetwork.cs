// Stand-in for the studio's TCP connection (ZalladexConnection.TcpNetwork). Nothing connects here;
// setkey takes the session key that ZallaDexLogin.GameServer.updatePKey fetched.
using UnityEngine;

namespace ZalladexConnection
{
    public class TcpNetwork
    {
        public static readonly TcpNetwork instance = new TcpNetwork();

        string m_Key;

        public void setkey()
        {
            m_Key = ZallaDexLogin.GameServer.s_PKey;
            Debug.Log("TcpNetwork: session key set");
        }
    }
}
