/*
 * Derives a 32-byte key and a 16-byte IV from a password, and uses them to encrypt a string to
 * bytes and to decrypt those bytes back into a string. Text becomes bytes by copying each char's
 * two in-memory bytes directly, with no text encoding applied. For that reason, only output from
 * Encrypt, made with the same password, can be read back by Decrypt.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CyviRel.ReplicationTransport
{
    internal static class Encryption 
    {
        /// <summary>
        /// Carries the derived key and IV from GetKeyForLogFile to Encrypt and Decrypt.
        /// </summary>
        internal struct EncryptionKey
        {
            public byte[] Key { get; set; }

            public byte[] IV { get; set; }
        }

        /// <summary>
        /// The salt is a constant, so the same password always yields the same key and IV.
        /// </summary>
        internal static EncryptionKey GetKeyForLogFile(string password)
        {
            using (var key = new System.Security.Cryptography.PasswordDeriveBytes
                (
                    password,
                    new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }
                )
            )
            {
                // The key is the first 32 bytes from the generator and the IV is the next 16, so
                // swapping or resizing these two calls changes both values and makes earlier
                // output unreadable.
                var keyBytes = key.GetBytes(32);  //32 bytes = AesCryptoServiceProvider.KeySizeValue 
                var ivBytes = key.GetBytes(16);   //16 bytes = AesCryptoServiceProvider.BlockSizeValue

                var encryptionKey = new EncryptionKey
                {
                    Key = keyBytes,
                    IV = ivBytes
                };
                return encryptionKey;
            }
        }

        internal static string Decrypt(byte[] cipherData, EncryptionKey key)
        {
            using (var ms = new MemoryStream())
            {
                using (var crypter = System.Security.Cryptography.Rijndael.Create())
                {
                    crypter.Key = key.Key;
                    crypter.IV = key.IV;

                    using (var decoder = new System.Security.Cryptography.CryptoStream(ms, crypter.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        decoder.Write(cipherData, offset: 0, count: cipherData.Length);
                        // Closing the decoder processes the final padded block, so ms is read only
                        // after this.
                        decoder.Close();
                    }
                    byte[] rawData = ms.ToArray();
                    // Every two decrypted bytes make one char: 10 bytes become a 5-char string.
                    char[] chars = new char[rawData.Length / 2];
                    Buffer.BlockCopy(rawData, 0, chars, 0, rawData.Length);
                    
                    return new String(chars);
                }
            }
        }

        internal static byte[] Encrypt(string str, EncryptionKey key)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (var crypter = System.Security.Cryptography.Rijndael.Create())
                {
                    crypter.Key = key.Key;
                    crypter.IV = key.IV;

                    using (var encoder = new System.Security.Cryptography.CryptoStream(ms, crypter.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        // Each char takes two bytes, so "ab" becomes 4 bytes before encryption.
                        var rawData = new byte[str.Length * 2];
                        Buffer.BlockCopy(str.ToCharArray(), 0, rawData, 0, rawData.Length);
                        encoder.Write(rawData, offset: 0, count: rawData.Length);
                        // Closing the encoder writes the last padded block into ms; reading ms
                        // before this point would miss that block.
                        encoder.Close();
                    }
                    return ms.ToArray();
                }
            }
        }
    }


}
