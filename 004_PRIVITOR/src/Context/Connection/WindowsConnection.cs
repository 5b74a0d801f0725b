using BriviNor.Structs.Input;
using MFilesAPI;
using System;
using System.Security.Principal;
using System.Web;

namespace BriviNor.Context.Connection
{
	/// <summary>
	/// A connection as the Windows user of the request (single sign-on).
	/// </summary>
	public class WindowsConnection : ServerConnection
	{
		public WindowsConnection(string authority, MivaLia.Options options)
		{
			this.authority = authority;
			this.options = options;
		}

		/// <summary>
		/// The Windows token of the user, for impersonation.
		/// </summary>
		public IntPtr Token { get; private set; }

		public MFServerConnection Connect(Authentication auth)
		{
			var user = HttpContext.Current.User.Identity as WindowsIdentity;
			if (user == null)
				throw new Exceptions.AuthenticationFailedException();
			Token = user.Token;
			originalAuthentication = auth;

			var connectionData = PRIVITOR.Utils.Helper.CreateConnectionData(null, options.ProtocolSequence, options.Server, options.Endpoint, false,
				string.IsNullOrEmpty(auth.ComputerName) ? "M-FILES WWW" : "M-FILES WWW (" + auth.ComputerName + ")",
				false, true, authority, System.Globalization.CultureInfo.CurrentUICulture.Name);
			var application = new MFilesServerApplication();
			var connection = application.ConnectEx7(connectionData, MFAuthType.MFAuthTypeLoggedOnWindowsUser, null, null, null, null);
			Application = application;
			return connection;
		}

		public override Authentication AuthenticationToken
		{
			get
			{
				var auth = originalAuthentication.Clone();
				if (Vault != null)
					auth.VaultGuid = lastVaultGuid;
				return auth;
			}
		}

		private readonly string authority;
		private readonly MivaLia.Options options;
		private Authentication originalAuthentication;
	}
}
