using System;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Produces "HASH1" + salt hex + key hex using Rfc2898DeriveBytes (PBKDF2, HMAC-SHA1 by
    /// default).
    /// </summary>
    internal class PBKDF2
    {
        #region // Constants

        private const string PRIROZA_PREFIX = "HASH1";
        private const int PRIROZA_ITER = 12346;
        private const int PRIROZA_DATA_LEN = 128;

        #endregion
        #region // Methods

        /// <summary>
        /// A random 8-byte salt with 128 key bytes gives 5 + 16 + 256 = 277 characters.
        /// </summary>
        public string Encode(string Password)
        {
            return Encode(Password, 0, PRIROZA_DATA_LEN, PRIROZA_ITER);

        }

        public string Encode(string Password, int Salt, int Length, int Iterations)
        {
            byte[] saltBytes = new byte[8];
            // Salt 0 draws a random 8-byte salt. Any other value uses the 4 bytes of the int in
            // machine byte order followed by 4 zero bytes, so the salt part is always 16 hex
            // characters.
            if (Salt == 0)
            {
                using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
                    rng.GetBytes(saltBytes);
            }
            else
            {
                BitConverter.GetBytes(Salt).CopyTo(saltBytes, 0);
            }
            
            var rfcPBKDF2 = new System.Security.Cryptography.Rfc2898DeriveBytes(Password, saltBytes, Iterations);
            // Always derives PRIROZA_DATA_LEN (128) bytes of key.
            string key = ByteArrayToString(rfcPBKDF2.GetBytes(PRIROZA_DATA_LEN));

            return PRIROZA_PREFIX + ByteArrayToString(saltBytes) + key;
        }

        private string ByteArrayToString(byte[] bytearray)
        {
            // Uppercase hex with no separators: {0x0A,0xFF} becomes "0AFF".
            return BitConverter.ToString(bytearray).Replace("-", "");
        }

        #endregion
    }
}
