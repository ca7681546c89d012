// Stand-in for the studio's billing service (ZalladexIAP.IapController). There is no store here:
// every purchase answers unpaid through the transaction callback. Only a test's own call to
// TestCompleteNextPurchase makes the next purchase answer paid.
using UnityEngine;

namespace ZalladexIAP
{
    /// <summary>
    /// error is null when the call succeeded; message is the product id for a transaction.
    /// </summary>
    public delegate void ZallaDexIAPCallBack(string error, string message);

    public class IapController
    {
        public static readonly IapController instance = new IapController();

        ZallaDexIAPCallBack m_OnTransaction;
        static bool s_NextPaid;

        public void Init(string[] productIds, ZallaDexIAPCallBack onInited, ZallaDexIAPCallBack onTransaction)
        {
            m_OnTransaction = onTransaction;
            Debug.Log("[IAP] products: " + string.Join(", ", productIds));
            onInited(null, null);
        }

        public void Purchase(string productId)
        {
            bool paid = s_NextPaid;
            s_NextPaid = false;
            Debug.Log("[IAP] purchase " + productId + (paid ? ": paid (test)" : ": unpaid"));
            m_OnTransaction(paid ? null : "unpaid", productId);
        }

        /// <summary>
        /// TEST ONLY: the next Purchase answers paid. Nothing in the game or the host calls this.
        /// </summary>
        public static void TestCompleteNextPurchase()
        {
            s_NextPaid = true;
        }
    }
}
