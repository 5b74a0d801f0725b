#define NoTypeLibAccess

using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using CyviRel;

namespace CyviRel.GroundLink
{
    /// <summary>
    /// Contains information identifying a remote application.
    /// </summary>
    [Serializable]
    public class RemoteApplicationInfo
        : IEquatable<RemoteApplicationInfo>
    {
        /// <summary>
        /// Identifies the vault that the application is used in.
        /// </summary>
        public Guid VaultGuid { get; set; }

        /// <summary>
        /// Contains the name of the vault.
        /// </summary>
        public string VaultName { get; set; }

        /// <summary>
        /// Identifies the application.
        /// </summary>
        public Guid ApplicationGuid { get; set; }

        /// <summary>
        /// Contains the name of the application.
        /// </summary>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Contains information on the connection to the application.
        /// </summary>
        public CyviRelConnectionSettings ConnectionSettings { get; set; }

        /// <summary>
        /// The identifier that this has been registered with at the Cloud Agent.
        /// </summary>
        public string RemotingId { get; set; }

        /// <summary>
        /// Returns a clone of this instance.
        /// </summary>
        /// <returns>Cloned instance.</returns>
        public RemoteApplicationInfo Clone()
        {
            var clone = new RemoteApplicationInfo()
            {
                VaultGuid = this.VaultGuid,
                VaultName = this.VaultName,
                ApplicationGuid = this.ApplicationGuid,
                ApplicationName = this.ApplicationName,
                RemotingId = this.RemotingId,
                ConnectionSettings = this.ConnectionSettings == null ? null : this.ConnectionSettings.Clone(),
            };
            return clone;
        }

        public bool Equals(RemoteApplicationInfo other)
        {
            if (other == null)
                return false;
            return this.VaultGuid == other.VaultGuid && this.ApplicationGuid == other.ApplicationGuid;
        }

        /// <summary>
        /// The vault represented by this info.
        /// </summary>
        public RemoteVaultInfo RemoteVaultInfo
        {
            get =>
                new RemoteVaultInfo(VaultGuid, VaultName);
            set
            {
                Guid s;
                if (value == null)
                {
                    s = new Guid();
                }
                else
                {
                    s = value.Guid;
                }
                VaultGuid = s;
                VaultName = value?.Name;
            }
        }
        #region object overrides

        public override bool Equals(object obj)
        {
            var other = obj as RemoteApplicationInfo;
            return other != null && Equals(other);
        }

        public override int GetHashCode() => $"{VaultGuid}{ApplicationGuid}".GetHashCode();

        public override string ToString() =>
            $"Remote Vault: {VaultName} {VaultGuid:B}\nRemote Application: {ApplicationName} {ApplicationGuid:B}\nRemoting ID: {RemotingId}";
        #endregion
    }
}
