using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using BriviNor.Structs;

namespace PRIVITOR.Utils
{
    /// <summary>
    /// The RSA key pair of the web application: clients encrypt secrets (MAC keys, passwords) with its public key,
    /// and the authentication tokens of the site are encrypted with it.
    /// </summary>
    public class RSAKeyManager
    {
        private const string ApplicationKey = "PRIVITOR.RSAKeyManager";
        private readonly RSACryptoServiceProvider rsa;

        private RSAKeyManager()
        {
            rsa = new RSACryptoServiceProvider(2048);
        }

        /// <summary>
        /// The key manager of the application, created at the first use.
        /// </summary>
        public static RSAKeyManager AccessKeyManager(HttpApplicationState application)
        {
            application.Lock();
            try
            {
                var manager = application[ApplicationKey] as RSAKeyManager;
                if (manager == null)
                {
                    manager = new RSAKeyManager();
                    application[ApplicationKey] = manager;
                }
                return manager;
            }
            finally
            {
                application.UnLock();
            }
        }

        /// <summary>
        /// Forgets the key pair of the application.
        /// </summary>
        public void Uninit()
        {
            HttpContext context = HttpContext.Current;
            if (context != null && context.Application[ApplicationKey] == this)
                context.Application.Remove(ApplicationKey);
            rsa.Dispose();
        }

        public string GetPublicKeyAsXML()
        {
            return rsa.ToXmlString(false);
        }

        public PublicKey GetPublicKey()
        {
            return new PublicKey(rsa.ExportParameters(false));
        }

        /// <summary>
        /// Decrypts data given in base64 (or its URL form) that was encrypted with the public key.
        /// </summary>
        public byte[] Decrypt(string data, bool fOAEP = true)
        {
            return Decrypt(FromBase64(data), fOAEP);
        }

        public string EncryptString(string value, bool fOAEP)
        {
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(value), fOAEP));
        }

        public string DecryptString(string value, bool fOAEP)
        {
            return Encoding.UTF8.GetString(Decrypt(FromBase64(value), fOAEP));
        }

        /// <summary>
        /// Encrypts in blocks as long as the key allows, so that data of any length fits.
        /// </summary>
        private byte[] Encrypt(byte[] data, bool fOAEP)
        {
            int block = rsa.KeySize / 8 - (fOAEP ? 42 : 11);
            using (var result = new MemoryStream())
            {
                int offset = 0;
                do
                {
                    var part = new byte[Math.Min(block, data.Length - offset)];
                    Array.Copy(data, offset, part, 0, part.Length);
                    var encrypted = rsa.Encrypt(part, fOAEP);
                    result.Write(encrypted, 0, encrypted.Length);
                    offset += block;
                }
                while (offset < data.Length);
                return result.ToArray();
            }
        }

        private byte[] Decrypt(byte[] data, bool fOAEP)
        {
            int block = rsa.KeySize / 8;
            using (var result = new MemoryStream())
            {
                for (int offset = 0; offset < data.Length; offset += block)
                {
                    var part = new byte[Math.Min(block, data.Length - offset)];
                    Array.Copy(data, offset, part, 0, part.Length);
                    var decrypted = rsa.Decrypt(part, fOAEP);
                    result.Write(decrypted, 0, decrypted.Length);
                }
                return result.ToArray();
            }
        }

        private static byte[] FromBase64(string value)
        {
            return Convert.FromBase64String(Helper.Base64UriToBase64(value));
        }
    }
}
