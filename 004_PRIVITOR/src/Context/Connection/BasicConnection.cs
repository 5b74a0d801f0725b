/*
 * Wraps one authenticator, built from the options, as a connection. Connect chooses which login
 * kinds are allowed, builds connection data, authenticates and keeps the combined result;
 * Application, Vaults and the vault logins all read from that result. Connect must run first,
 * since Vaults and GetVault read the result without a null check. Vault holds the current session:
 * GetActiveVault reuses logged-in sessions cached per GUID, and LogInToVault replaces the current
 * session. SetComputerName re-authenticates under a new computer name and logs the current vault
 * in again.
 */
using CyviRel.API.Authentication;
using BriviNor.Structs.Input;
using BriviNor.Utils;
using MFilesAPI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Web;

namespace BriviNor.Context.Connection
{
	public class BasicConnection : IConnection
	{
		public BasicConnection(string hostname, MivaLia.Options options)
		{
			this.hostname = hostname;
			this.authenticator = new Authenticator(options.Server, options.Endpoint, options.ProtocolSequence, AuthenticatorSide.Client);
		}

		public MFilesAPI.MFilesServerApplication Application
		{
			get
			{
				if (authenticationResult == null)
				{
					return null;
				}
				return authenticationResult.Application;
			}
		}

		public MFilesAPI.Vault Vault { get; protected set; }

		public IEnumerable<VaultOnServer> Vaults
		{
			get
			{
				// Throws NullReferenceException if read before Connect, unlike Application and
				// AuthenticationToken.
				return authenticationResult.Vaults;
			}
		}


		public BriviNor.Structs.Input.Authentication AuthenticationToken
		{
			get
			{
				if (authenticationResult == null)
				{
					return null;
				}

				var activeResult = authenticationResult.ActiveResult;

				// The clone starts from the object passed to Connect, so any field not overwritten
				// below keeps the caller's value.
				var a = originalAuthentication.Clone();

				if (string.IsNullOrEmpty(activeResult.Plugin))
				{
					// A specific-user result is cast from 1; any other auth type is cast from 2.
					a.authenticationType = (Authentication.AuthType)(activeResult.AuthType == MFilesAPI.MFAuthType.MFAuthTypeSpecificMFilesUser ? 1 : 2);
					a.Username = activeResult.Username;
					a.Password = activeResult.Password;
					a.Domain = activeResult.Domain;
				}
				else
				{
					// Plugin results keep the authenticationType from the cloned original and set
					// Plugin instead.
					a.Plugin = activeResult.Plugin;
					a.Username = activeResult.Username;
					a.Password = activeResult.Password;
					a.Domain = activeResult.Domain;
				}

				if (Vault != null)
				{
					// lastVaultGuid is the GUID of the most recent successful vault login.
					a.VaultGuid = lastVaultGuid;
				}

				return a;
			}
		}

		public MFilesAPI.MFServerConnection Connect(Authentication auth, MivaLia.Settings.SystemLevelSettings settings, bool anonymousLogin = true)
		{
			// This is kept by reference, so the forced type change below also changes the caller's
			// object and later token clones.
			originalAuthentication = auth;

			// The forcing is skipped when the query string has pageRequested=config. It needs a
			// live HttpContext.Current.
			if(settings.ForceMFilesUserLogin && HttpContext.Current.Request.QueryString["pageRequested"] != "config")
			{
				auth.authenticationType = Authentication.AuthType.MFiles;
			}

			// Set options.

			authenticator.IncludeWindowsLogin = auth.authenticationType != Authentication.AuthType.MFiles;
			// The MFiles type allows only that login, Windows allows only Windows, and any other
			// type allows both.
			authenticator.IncludeMFilesLogin = auth.authenticationType != Authentication.AuthType.Windows;

			if (settings.LoginMode || auth.IsWindowsUsername)
			{
				// Nothing here sets this back to false, so it stays true for this authenticator on
				// later calls.
				authenticator.PreferWindowsLogin = true;
			}

            // Setup computer name.
            var givenComputerName = auth.ComputerName;

            if (string.IsNullOrEmpty(givenComputerName))
            {
                authenticator.ComputerName = "M-FILES WWW";
            }
            else
            {
                // For example, "PC1" gives "M-FILES WWW (PC1)".
                authenticator.ComputerName = "M-FILES WWW (" + givenComputerName + ")";
            }

			// Setup connection data.
			MFilesAPI.ConnectionData connectionData = PRIVITOR.Utils.Helper.CreateConnectionData(
				/* connection parameters (for logging) */ null,
				/* userAccountName */"",
				/* userAccountDomain */ "",
				/* connection VaultGUID */ "",
				// isInternetClient version thrown away as it was deprecated in M-Files 2017. Always false.
				false,
				/* userId */ "",
				/* anonymousLogin */ anonymousLogin,
				/* forceRemoteLogin */ false,
				/* hostname */ hostname,
				/* hostname net address */ ""
			);

			// Connect.
			authenticationResult = authenticator.Connect(auth.Username, auth.Password, auth.Domain, connectionData);

			// The return value comes from whether the result is anonymous, not from which
			// credentials were sent.
			if (!authenticationResult.Anonymous)
			{
				return MFServerConnection.MFServerConnectionAuthenticated;
			}
			else
			{
				return MFServerConnection.MFServerConnectionAnonymous;
			}
		}

		public void SetComputerName(string name)
		{
            // Setup computer name.
            if (string.IsNullOrEmpty(name))
            {
                authenticator.ComputerName = "M-FILES WWW";
            }
            else
            {
                authenticator.ComputerName = "M-FILES WWW (" + name + ")";
            }

			// Setup connection data.
			if (this.Application != null)
			{
				// This runs only after an earlier Connect produced an application. It reuses the
				// stored username and password through the overload without a domain, and unlike
				// Connect it sets forceRemoteLogin.
				MFilesAPI.ConnectionData connectionData = PRIVITOR.Utils.Helper.CreateConnectionData(
				   /* connection parameters (for logging) */ null,
				   /* userAccountName */null,
				   /* userAccountDomain */ "",
				   /* connection VaultGUID */ "",
				   // isInternetClient version thrown away as it was deprecated in M-Files 2017. Always false.
				   false,
				   /* userId */ "",
				   /* anonymousLogin */ true,
				   /* forceRemoteLogin */ true,
				   /* hostname */ hostname, 
				   /* hostname net address */ ""
				);
			
                // Connect.
                authenticationResult = authenticator.Connect(originalAuthentication.Username, originalAuthentication.Password, connectionData);
			}

			if (this.Vault != null)
			{
				var guid = Vault.GetGUID();
				// The new session comes from the new result, and LogInToVault logs the old session
				// out.
				Vault = LogInToVault(guid);
				MFilesAPI.Vault val;
				activeVault.TryGetValue(guid, out val);
				if(val != null)
                {
					// The cache entry is swapped only if it exists and still holds the value read
					// just before.
					activeVault.TryUpdate(guid, Vault, val);
				}
			}
		}

		public MFilesAPI.Vault GetVault(string guid)
		{
			// This does no caching; each call logs in a new session.
			return authenticationResult.LogIn(guid);
		}

		public MFilesAPI.Vault GetActiveVault(string guid)
		{
			MFilesAPI.Vault vault;
			activeVault.TryGetValue(guid, out vault);
			// A cached session is reused only while it is still logged in; otherwise a fresh login
			// is made.
			if(vault == null || !vault.LoggedIn)
			{
				try
				{
					vault = GetVault(guid);
					activeVault.TryAdd(guid, vault);
					lastVaultGuid = guid;
				}
				catch(Exception)
				{
					// Any login failure clears the current vault and replaces the original
					// exception with a generic one.
					Vault = null;
					throw new Exception("Invalid vault GUID given");
				}
			}

			Vault = vault;

			return vault;
		}

		public MFilesAPI.Vault LogInToVault(string guid)
		{
			var v = GetVault(guid);
			lastVaultGuid = guid;
			// The new session is obtained before the old one is logged out, so if GetVault throws,
			// the current vault stays.
			if (this.Vault != null && this.Vault.LoggedIn)
			{
				this.Vault.LogOutSilent();
			}
			this.Vault = v;
			return Vault;
		}

		public ConcurrentDictionary<string, Vault> GetAllActiveVaults()
		{
			// Returns the live dictionary, so callers see and can change the cache.
			return activeVault;
		}

		private Authentication originalAuthentication;
		private ConcurrentDictionary<string, Vault> activeVault = new ConcurrentDictionary<string, Vault>();
		private string hostname;
		private Authenticator authenticator;
		private CyviRel.API.Authentication.CombinedAuthenticationResult authenticationResult;
		private string lastVaultGuid;
	}
}
