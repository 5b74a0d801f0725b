/*
 * Serializable settings for a connection: protocol sequence, network address, numeric endpoint and
 * an encryption flag, which Clone can copy.
 */
#define NoTypeLibAccess

using System;
using System.Runtime.CompilerServices;
using CyviRel;

namespace CyviRel.GroundLink
{
    [Serializable]
    public class CyviRelConnectionSettings
    {
        public string ProtocolSequence { get; set; }

        public string NetworkAddress { get; set; }

        public int Endpoint { get; set; }

        public bool Encrypted { get; set; }

        /// <summary>
        /// Copies the fields one by one. The strings are shared, but strings are immutable, so the
        /// copy can be changed without affecting the original.
        /// </summary>
        public CyviRelConnectionSettings Clone()
        {
            return new CyviRelConnectionSettings()
            {
                ProtocolSequence = ProtocolSequence,
                NetworkAddress = NetworkAddress,
                Endpoint = Endpoint,
                Encrypted = Encrypted,
            };
        }
    }
}
