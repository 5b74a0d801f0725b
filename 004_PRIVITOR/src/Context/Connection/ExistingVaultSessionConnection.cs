using BriviNor.Structs.Input;
using MFilesAPI;
using System.Collections.Generic;

namespace BriviNor.Context.Connection
{
	/// <summary>
	/// A connection that joins a vault session which a client already has, given by its session ID.
	/// </summary>
	public class ExistingVaultSessionConnection : ServerConnection
	{
		public ExistingVaultSessionConnection(MivaLia.Options options, string sessionID)
		{
			this.sessionID = sessionID;
			Application = new MFilesServerApplicationClass();
			var vault = new VaultClass();
			vault.LoginWithExistingSession(sessionID);
			Vault = vault;
			lastVaultGuid = vault.GetGUID();
		}

		public override IEnumerable<VaultOnServer> Vaults
		{
			get { return new VaultOnServer[0]; }
		}

		public override Vault GetVault(string guid)
		{
			if (!PRIVITOR.Utils.Helper.CompareGUIDs(guid, lastVaultGuid))
				throw new System.Exception("Invalid vault GUID given");
			return Vault;
		}

		public override Authentication AuthenticationToken
		{
			get
			{
				var auth = new Authentication { ExistingVaultSessionID = sessionID, VaultGuid = lastVaultGuid };
				auth.authenticationType = Authentication.AuthType.ExistingVaultSession;
				return auth;
			}
		}

		private readonly string sessionID;
	}
}
