/*
 * Protects strings with AES-256-CBC plus an HMAC-SHA512 tag, and reads back older DES-encrypted
 * strings. Both keys are derived with PBKDF2 from configured key strings, using salts that are new
 * for every message. Before each Encrypt or Decrypt, getSecurityKeys reloads the iteration count
 * and key strings from the current request's settings into static fields. It then checks them, and
 * validation failures surface as localized NotSupportedExceptions. Decrypt falls back to
 * DecryptDES whenever the input is too short for the AES layout or its tag does not match.
 * GetSecureToken is a separate helper for random tokens.
 */
using System;
using System.Web;
using PRIVITOR.Utils;
using MivaLia;
using System.IO;
using System.Text;
using System.Configuration;
using System.Security.Cryptography;
using BriviNor;

namespace PRIVITOR.Utils
{
    public class Security
    {
        /// <summary>
        /// These statics are shared by all threads and requests, and they are rewritten on each
        /// call. When a request has no Settings they keep the previous values. Before any load they
        /// are 0 and empty, so the checks reject them with "Iterations".
        /// </summary>
        private static int iterations = 0;
        private static string securityKeyAES = string.Empty;
        private static string securityKeyHMAC = string.Empty;

        /// <summary>
        /// Returns Base64 of salt1 (20) | salt2 (20) | ciphertext | first 32 bytes of HMAC-SHA512
        /// over the ciphertext. A 5-byte plaintext pads to one 16-byte block, which gives 40 + 16 +
        /// 32 = 88 bytes, or 120 Base64 characters.
        /// </summary>
        public static String Encrypt(String stringToEncrypt)
        {
            var encryptedBytesSize = new byte[0];
            byte[] initVectorIV = new byte[16];
            byte[] encryptedBytes;

            byte[] salt1 = new byte[20];
            byte[] salt2 = new byte[20];
            var secureRandom = new RNGCryptoServiceProvider();

            try
            {

                getSecurityKeys();


                // Accepted ranges are 1000 to 30000 iterations and key strings of at least 16
                // characters. The exception message is a tag that the catch below reads.
                if (iterations < 1000)
                {
                    throw new NotSupportedException("Iterations");
                }

                if (securityKeyAES == null || securityKeyAES.Length < 16)
                {
                    throw new NotSupportedException("AES");
                }

                if (securityKeyHMAC == null || securityKeyHMAC.Length < 16)
                {
                    throw new NotSupportedException("HMAC");
                }
                if (iterations > 30000)
                {
                    throw new NotSupportedException("IterationCountExceed");
                }

                byte[] encryptPassword = Encoding.UTF8.GetBytes(securityKeyAES);
                encryptedBytesSize = Encoding.UTF8.GetBytes(securityKeyHMAC);

                secureRandom.GetBytes(salt1);
                byte[] encryptKeyAES = Security.GenerateKey(encryptPassword, salt1, iterations, 32);
                // The IV is not stored separately. It is bytes 4–19 of salt1, and Decrypt rebuilds
                // it the same way.
                Array.Copy(salt1, 4, initVectorIV, 0, 16);

                secureRandom.GetBytes(salt2);

                // The HMAC key is 160 derived bytes, taken from the HMAC key string with the
                // second salt, so it is independent of the AES key.
                byte[] encryptKeyHMAC = Security.GenerateKey(encryptedBytesSize, salt2, iterations, 20 * 8);

                AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
                aes.BlockSize = 128;
                aes.KeySize = 256;
                aes.Key = encryptKeyAES;
                aes.IV = initVectorIV;



                encryptedBytes = Encoding.UTF8.GetBytes(stringToEncrypt);

                using (MemoryStream memoryStream = new MemoryStream())
                {

                    CryptoStream cryptoStream = new CryptoStream(memoryStream,
                                        aes.CreateEncryptor(aes.Key, aes.IV), CryptoStreamMode.Write);
                    cryptoStream.Write(encryptedBytes, 0, encryptedBytes.Length);
                    //// Partial blocks need padded before hashing is performed.
                    cryptoStream.FlushFinalBlock();

                    // Read only after FlushFinalBlock, so the final padded block is included.
                    encryptedBytes = memoryStream.ToArray();

                    using (HMACSHA512 SHAhashMaker = new HMACSHA512(encryptKeyHMAC))
                    {
                        byte[] hash = new byte[32];
                        Array.Copy(SHAhashMaker.ComputeHash(encryptedBytes), 0, hash, 0, 32);
                        // The tag keeps the first 32 of the 64 HMAC-SHA512 bytes. Decrypt
                        // truncates its hash the same way before comparing.
                        byte[] SecInfo = new byte[40 + encryptedBytes.Length + 32];
                        Array.Copy(salt1, SecInfo, 20);
                        Array.Copy(salt2, 0, SecInfo, 20, 20);
                        Array.Copy(encryptedBytes, 0, SecInfo, 40, encryptedBytes.Length);
                        Array.Copy(hash, 0, SecInfo, 40 + encryptedBytes.Length, 32);

                        return Convert.ToBase64String(SecInfo);
                    }
                }
            }
            catch (NotSupportedException exception)
            {
                // The exceeded-iterations tag gets its own localized message. Other tags are
                // passed as the format argument of the generic warning.
                if (exception.Message.Equals("IterationCountExceed"))
                {
                    throw new NotSupportedException(string.Format(I18n.GetString("EventLog.EncryptionIterationExceeded")), exception);
                }
                else
                {
                    throw new NotSupportedException(string.Format(I18n.GetString("EventLog.EncryptionWarning"), exception.Message.ToString()), exception);
                }
                             
            }
            catch (Exception e)
            {
                // Any other failure is wrapped in a CryptographicException with a localized
                // message, and the original is kept as the inner exception.
                throw new CryptographicException(I18n.GetString("EventLog.EncryptionExceptionMessage"), e);
            }
            finally
            {
                encryptedBytesSize = null;
                salt1 = null;
                salt2 = null;

                initVectorIV = null;
            }

        }
        /// <summary>
        /// Reverses Encrypt after the same key checks. Input that is not in the AES layout, or
        /// whose tag does not match, is passed to DecryptDES.
        /// </summary>
        public static String Decrypt(String stringToDecrypt)
        {
            var keyInBytesSize = new byte[0];
            byte[] keyInBytes = new byte[0];
            byte[] initVectorIV = new byte[16];
            byte[] salt1 = new byte[20];
            byte[] salt2 = new byte[20];
            try
            {
                getSecurityKeys();

                if (iterations < 1000)
                {
                    throw new NotSupportedException("Iterations");
                }

                if (securityKeyAES == null || securityKeyAES.Length < 16)
                {
                    throw new NotSupportedException("AES");
                }

                if (securityKeyHMAC == null || securityKeyHMAC.Length < 16)
                {
                    throw new NotSupportedException("HMAC");
                }
                if (iterations > 30000)
                {
                    throw new NotSupportedException("IterationCountExceed");
                }
                keyInBytes = Encoding.UTF8.GetBytes(securityKeyAES);
                keyInBytesSize = Encoding.UTF8.GetBytes(securityKeyHMAC);

                byte[] encryptedBytes = new byte[stringToDecrypt.Length];
                // Spaces become '+' first, so Base64 text whose plus signs were decoded to spaces
                // still parses.
                encryptedBytes = Convert.FromBase64String(stringToDecrypt.Replace(" ", "+"));


                // 72 bytes are the two salts plus the tag, so at least one ciphertext byte is
                // required. Anything of 72 bytes or less goes to DES.
                if (encryptedBytes.Length > 72)
                {

                    Array.Copy(encryptedBytes, 0, salt1, 0, 20);
                    Array.Copy(salt1, 4, initVectorIV, 0, 16);

                    Array.Copy(encryptedBytes, 20, salt2, 0, 20);

                    byte[] cipher = new byte[encryptedBytes.Length - 72];
                    // For 88 bytes, the ciphertext is bytes 40–55 and the tag is bytes 56–87.
                    Array.Copy(encryptedBytes, 40, cipher, 0, encryptedBytes.Length - 72);
                    byte[] Hash = new byte[32];
                    Array.Copy(encryptedBytes, 40 + (encryptedBytes.Length - 72), Hash, 0, 32);

                    HMACSHA512 SHAhashMaker = new HMACSHA512(Security.GenerateKey(keyInBytesSize, salt2, iterations, 20 * 8));
                    byte[] newhash = new byte[32];
                    Array.Copy(SHAhashMaker.ComputeHash(cipher), 0, newhash, 0, 32);

                    // The AES key is derived and decryption attempted only after the tag matches.
                    // A mismatch falls through to DES instead of throwing.
                    if (CompareHash(Hash, newhash))
                    {
                        byte[] decryptKeyAES = GenerateKey(keyInBytes, salt1, iterations, 32);
                        AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
                        aes.BlockSize = 128;
                        aes.KeySize = 256;
                        aes.Key = decryptKeyAES;
                        aes.IV = initVectorIV;

                        using (MemoryStream msDecrypt = new MemoryStream())
                        {
                            CryptoStream csDecrypt = new CryptoStream(msDecrypt, aes.CreateDecryptor(aes.Key, aes.IV), CryptoStreamMode.Write);
                            csDecrypt.Write(cipher, 0, cipher.Length);
                            //// Partial blocks need padded before hashing is performed.
                            csDecrypt.FlushFinalBlock();
                            return Encoding.UTF8.GetString(msDecrypt.ToArray());
                        }
                    }
                }

                // A NotSupportedException from DecryptDES is caught below and wrapped again as a
                // generic warning, with the DES message as its argument.
                return Security.DecryptDES(stringToDecrypt);
            }
            catch (NotSupportedException exception)
            {
                if (exception.Message.Equals("IterationCountExceed"))
                {
                    throw new NotSupportedException(string.Format(I18n.GetString("EventLog.EncryptionIterationExceeded")), exception);
                }
                else
                {
                    throw new NotSupportedException(string.Format(I18n.GetString("EventLog.EncryptionWarning"), exception.Message.ToString()), exception);
                }
            }
            catch (Exception e)
            {
                throw new CryptographicException(I18n.GetString("EventLog.DecryptionExceptionMessage"), e);
            }
            finally
            {
                keyInBytes = null;
                keyInBytesSize = null;
                salt1 = null;
                salt2 = null;
                initVectorIV = null;
            }

        }

        //backward compatability with DES
        public static String DecryptDES(String stringToDecrypt)
        {
            // Uses a fixed 8-byte IV and the first 8 characters of the SecurityKeyDES app setting
            // as the key, with default DES mode and padding.
            byte[] keyInBytes = new byte[0];
            byte[] IV = new byte[] { 10, 20, 30, 40, 50, 60, 70, 80 };
            byte[] inputInBytes = new byte[stringToDecrypt.Length];
            try
            {
                string key = ConfigurationManager.AppSettings["SecurityKeyDES"];
                // A missing key or one shorter than 8 characters becomes a localized warning that
                // names DES.
                if (key == null || key.Length < 8)
                {
                    throw new NotSupportedException();
                }
                keyInBytes = Encoding.UTF8.GetBytes(key.Substring(0, 8));

                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                //while decrypting replace all empty space with +
                inputInBytes = Convert.FromBase64String(stringToDecrypt.Replace(" ", "+"));
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(keyInBytes, IV), CryptoStreamMode.Write);
                cs.Write(inputInBytes, 0, inputInBytes.Length);
                //// Partial blocks need padded before hashing is performed.
                cs.FlushFinalBlock();
                return Encoding.UTF8.GetString(ms.ToArray());
            }
            catch (NotSupportedException exception)
            {
                throw new NotSupportedException(string.Format(I18n.GetString("EventLog.EncryptionWarning"), "DES"), exception);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                keyInBytes = null;
                IV = null;
            }
        }

        /// <summary>
        /// PBKDF2 through Rfc2898DeriveBytes, with password p, salt s and i iterations. It returns
        /// the first l derived bytes.
        /// </summary>
        public static byte[] GenerateKey(byte[] p, byte[] s, int i, int l)
        {
            Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(p, s, i);
            return rfc.GetBytes(l);
        }
        /// <summary>
        /// True only when both arrays have the same length and every byte matches. The loop stops
        /// at the first difference.
        /// </summary>
        public static bool CompareHash(byte[] hash, byte[] newhash)
        {
            bool compareState = false;

            if (hash.Length == newhash.Length)
            {
                int i = 0;
                while (i < newhash.Length)
                {
                    if (newhash[i] == hash[i])
                    {
                        ++i;
                    }
                    else
                        break;
                }
                if (i == newhash.Length)
                {
                    compareState = true;
                }
            }
            else
            {
                compareState = false;
            }
            return compareState;
        }

        private static void getSecurityKeys()
        {
            var context = LogicContext.Acquire(HttpContext.Current);
            // Without Settings, nothing is reloaded and the statics keep their earlier values.
            if (context.Settings != null)
            {
                iterations = context.Settings.SystemLevel.Iterations;
                securityKeyAES = context.Settings.SystemLevel.SecurityKeyAES;
                securityKeyHMAC = context.Settings.SystemLevel.SecurityKeyHMAC;

                // A zero iteration count becomes 1000, and null or empty key strings become
                // built-in defaults, so unset configuration still passes the checks in Encrypt and
                // Decrypt.
                iterations = iterations == 0 ? 1000 : iterations;
                securityKeyAES = string.IsNullOrEmpty(securityKeyAES) ? "<DEFAULT_AES_KEY_PLACEHOLDER>" : securityKeyAES;
                securityKeyHMAC = string.IsNullOrEmpty(securityKeyHMAC) ? "<DEFAULT_HMAC_KEY_PLACEHOLDER>" : securityKeyHMAC;
            }

        }





        /// <summary>
        /// Produces a token from 16 random bytes. Their Base64 form is 24 characters, ending in
        /// "==", before it is passed to Helper.Base64ToBase64Uri.
        /// </summary>
        public static String GetSecureToken()
        {
            byte[] arrayToEncrypt = new byte[16];

            using (var generator = new RNGCryptoServiceProvider())
            {
                generator.GetBytes(arrayToEncrypt);
            }

            return Helper.Base64ToBase64Uri(Convert.ToBase64String(arrayToEncrypt));
        }


    }
}
