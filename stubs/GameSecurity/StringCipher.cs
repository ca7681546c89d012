// Stand-in for GameSecurity.StringCipher, the studio's cipher for saved text. Its key is not part
// of this project, so Decrypt decodes nothing: it throws, as a failed decryption does, and the
// callers fall back to their other paths.
using System.Security.Cryptography;

namespace GameSecurity
{
    public static class StringCipher
    {
        public static string Decrypt(string cipherText)
        {
            throw new CryptographicException("StringCipher: the key is not available");
        }
    }
}
