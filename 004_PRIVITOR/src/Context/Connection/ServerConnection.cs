using BriviNor.Structs.Input;
using MFilesAPI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace BriviNor.Context.Connection
{
	/// <summary>
	/// A connection over a server application that is already connected: the vaults it reaches and those logged in.
	/// </summary>
	public abstract class ServerConnection : IConnection
	{
		public virtual MFilesServerApplication Application { get; protected set; }

		public Vault Vault { get; protected set; }

		public virtual IEnumerable<VaultOnServer> Vaults
		{
			get { return Application.GetVaults().Cast<VaultOnServer>(); }
		}

		public abstract Authentication AuthenticationToken { get; }

		public virtual void SetComputerName(string name)
		{
		}

		public virtual Vault GetVault(string guid)
		{
			var vaultOnServer = Vaults.FirstOrDefault(v => PRIVITOR.Utils.Helper.CompareGUIDs(v.GUID, guid));
			if (vaultOnServer == null)
				throw new Exception("Invalid vault GUID given");
			return vaultOnServer.LogIn();
		}

		public Vault GetActiveVault(string guid)
		{
			Vault vault;
			activeVault.TryGetValue(guid, out vault);
			if (vault == null || !vault.LoggedIn)
			{
				vault = GetVault(guid);
				activeVault[guid] = vault;
				lastVaultGuid = guid;
			}
			Vault = vault;
			return vault;
		}

		public Vault LogInToVault(string guid)
		{
			var vault = GetVault(guid);
			lastVaultGuid = guid;
			if (Vault != null && Vault.LoggedIn)
				Vault.LogOutSilent();
			Vault = vault;
			return vault;
		}

		public ConcurrentDictionary<string, Vault> GetAllActiveVaults()
		{
			return activeVault;
		}

		protected string lastVaultGuid;
		private readonly ConcurrentDictionary<string, Vault> activeVault = new ConcurrentDictionary<string, Vault>();
	}
}
