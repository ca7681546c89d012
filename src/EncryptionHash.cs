using System.Security.Cryptography;
using System.Text;

public static class EncryptionHash
{
    /// <summary>
    /// The MD5 of the text's UTF-8 bytes as 32 lower-case hex digits.
    /// </summary>
    public static string Md5Sum(string text)
    {
        byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
        StringBuilder sb = new StringBuilder();
        foreach (byte b in hash)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
