#define NoTypeLibAccess

using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using CyviRel;

namespace CyviRel.GroundLink
{
    /// <summary>
    /// Stores basic information about a Remote Vault's identification.
    /// </summary>
    public class RemoteVaultInfo : IEquatable<RemoteVaultInfo>
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public RemoteVaultInfo()
        {
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="guid">Vault locator.</param>
        /// <param name="name">Vault name.</param>
        public RemoteVaultInfo(Guid guid, string name)
        {
            this.Guid = guid;
            this.Name = name;
        }

        /// <summary>
        /// Unique identifier of the vault.
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// The name of the vault.
        /// </summary>
        public string Name { get; set; }
        public bool Equals(RemoteVaultInfo other)
        {
            if (other == null)
                return false;
            return this.Guid == other.Guid;
        }
        #region object overrides
        public override bool Equals(object obj)
        {
            var other = obj as RemoteVaultInfo;
            return other != null && Equals(other);
        }

        public override int GetHashCode() => Guid.GetHashCode();

        public override string ToString() => $"Remote Vault: {Name} {Guid:B}";
        #endregion
    }
}
