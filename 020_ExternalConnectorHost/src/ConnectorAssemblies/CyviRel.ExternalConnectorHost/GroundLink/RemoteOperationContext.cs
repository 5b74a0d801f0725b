/*
 * A serializable operation context that carries a vault session id and connection settings so a
 * vault can be reopened from them. It also holds an optional snapshot of vault access rights and
 * server license status. TransactionVault reconnects lazily from SessionId and Connection, and
 * assigning it replaces SessionId with the vault's decoded login session id. CheckVaultAccess
 * prefers the cached access map and falls back to the live session. The license status is copied
 * into LicenseStatusData, which is marked serializable.
 */
using System;
using System.Collections.Generic;
using MFilesAPI;
using Convert = System.Convert;
namespace CyviRel.ExternalConnectorHost.GroundLink
{
    [Serializable] // Just in case
    public class RemoteOperationContext
        : CyviRel.Extensibility.Applications.IOperationContext
        , CyviRel.Extensibility.GroundLink.IVaultAccessResolver
        , CyviRel.Extensibility.GroundLink.IServerLicenseStatusProvider
    {
        /// <summary>
        /// Not serialized, so a deserialized context starts with no vault and reconnects on the
        /// first TransactionVault read if SessionId is set.
        /// </summary>
        [NonSerialized]
        private Vault vault;
        public CyviRel.GroundLink.CyviRelConnectionSettings
            Connection { get; set; }
        public byte[]
            SessionId { get; set; }

        public Vault
            TransactionVault
        {
            get
            {
                // Reconnects only when there is no vault and SessionId is non-null; otherwise it
                // returns the current value, which may be null. Connection must be set before this
                // runs.
                if (this.vault == null && this.SessionId != null)
                {
                    MFilesAPI.MFilesServerApplication application = new MFilesAPI.MFilesServerApplicationClass();
                    this.vault = application.ConnectWithExistingVaultSession(
                        this.SessionId,
                        Connection.ProtocolSequence, 
                        Connection.NetworkAddress, 
                        Connection.Endpoint.ToString(), 
                        Connection.Encrypted
                        );
                }
                return this.vault;
            }
            // SessionId holds the base64-decoded login session id, the same conversion the string
            // constructor applies. Convert.FromBase64String throws FormatException on text that is
            // not valid base64.
            set
            {
                this.vault = value;
                if (this.vault == null)
                    this.SessionId = null;
                else
                    this.SessionId = Convert.FromBase64String(this.vault.LoginSessionID);
            }
        }
        public Dictionary<MFVaultAccess, bool>
            VaultAccess { get; set; }
        public LicenseStatusData
            LicenseStatus { get; set; }
        /// <summary>
        /// A snapshot of a license status with its values copied at construction. LicenseCode is
        /// always null and ClearLicenseCode does nothing.
        /// </summary>
        [Serializable]
        public class LicenseStatusData
            : MFilesAPI.LicenseStatus 
            , MFilesAPI.ILicenseStatus
        {
            public LicenseStatusData(MFilesAPI.LicenseStatus licenseStatus)
            {
                this.EvaluationMode =
                    licenseStatus.EvaluationMode;
                this.Expired =
                    licenseStatus.Expired;
                this.EvaluationDaysLeft =
                    licenseStatus.EvaluationDaysLeft;
                this.SerialNumber =
                    licenseStatus.SerialNumber;
                this.NumOfNamedUserLicenses =
                    licenseStatus.NumOfNamedUserLicenses;
                this.NumOfConcurrentUserLicenses = 
                    licenseStatus.NumOfConcurrentUserLicenses;
                this.NumOfReadonlyLicenses =
                    licenseStatus.NumOfReadonlyLicenses;
            }


            public bool EvaluationMode { get; private set; }
            public bool Expired { get; private set; }
            public int EvaluationDaysLeft { get; private set; }
            public string SerialNumber { get; private set; }
            public string LicenseCode => null;
            public int NumOfNamedUserLicenses { get; private set; }
            public int NumOfConcurrentUserLicenses { get; private set; }
            public int NumOfReadonlyLicenses { get; private set; }

            public void ClearLicenseCode()
            {
            }
        }

        /// <summary>
        /// Null clears the stored status; otherwise a copy is stored.
        /// </summary>
        public void SetServerLicenseStatus(MFilesAPI.LicenseStatus licenseStatus)
        {
            if (licenseStatus == null)
                this.LicenseStatus = null;
            else
                this.LicenseStatus = new LicenseStatusData(licenseStatus);
        }

        public MFilesAPI.LicenseStatus GetServerLicenseStatus()
        {
            return this.LicenseStatus;
        }


        public RemoteOperationContext()
        {
        }

        /// <summary>
        /// A null sessionId leaves SessionId null, so TransactionVault returns null until a vault
        /// is assigned.
        /// </summary>
        public RemoteOperationContext(
            string sessionId,
            CyviRel.GroundLink.CyviRelConnectionSettings connection,
            MFilesAPI.LicenseStatus licenseStatus = null
            )
        {
            this.SessionId = sessionId == null ? null : Convert.FromBase64String(sessionId);
            this.Connection = connection;

            this.SetServerLicenseStatus(licenseStatus);
        }

        /// <summary>
        /// The vault must be non-null because it is dereferenced. Only its session id is kept, not
        /// the vault itself. With includeSessionAccessInfo, the access map is filled from its
        /// session; otherwise VaultAccess stays null.
        /// </summary>
        public RemoteOperationContext(Vault vault, CyviRel.GroundLink.CyviRelConnectionSettings connection, bool includeSessionAccessInfo = false)
            : this(vault.LoginSessionID, connection, null)
        {
            if (includeSessionAccessInfo)
                ResolveVaultAccess(vault.SessionInfo);
        }

        /// <summary>
        /// Queries each MFVaultAccess value once, so later checks can be answered without a live
        /// session.
        /// </summary>
        private void ResolveVaultAccess(SessionInfo sessionInfo)
        {
            VaultAccess = new Dictionary<MFVaultAccess, bool>();
            foreach (MFVaultAccess access in Enum.GetValues(typeof(MFVaultAccess)))
            {
                VaultAccess[access] = sessionInfo.CheckVaultAccess(access);
            }
        }

        /// <summary>
        /// A cached entry is returned directly. A null map or an absent value falls back to
        /// TransactionVault, which may reconnect.
        /// </summary>
        public bool CheckVaultAccess(MFVaultAccess desiredVaultAccess)
        {
            bool result;
            if (VaultAccess != null && VaultAccess.TryGetValue(desiredVaultAccess, out result))
                return result;
            else
                return TransactionVault.SessionInfo.CheckVaultAccess(desiredVaultAccess);
        }
    }
}
