using BriviNor.Structs.Input;
using MFilesAPI;
using System.Linq;

namespace BriviNor.Context.Connection
{
	/// <summary>
	/// A connection made through an authentication plugin; its login values make the token of the session.
	/// </summary>
	public class PluginConnection : ServerConnection
	{
		public PluginConnection(MFilesServerApplication application, MivaLia.Options options, PluginInfo pluginInfo, string attempt, NamedValues loginParameters)
		{
			Application = application;
			Options = options;
			PluginInfo = pluginInfo;
			Attempt = attempt;
			LoginParameters = loginParameters;
		}

		public MivaLia.Options Options { get; private set; }

		public PluginInfo PluginInfo { get; private set; }

		/// <summary>
		/// The plugin the connection was made with.
		/// </summary>
		public PluginInfo Plugin
		{
			get { return PluginInfo; }
		}

		public string Attempt { get; private set; }

		public NamedValues LoginParameters { get; private set; }

		/// <summary>
		/// The login values as "name=value;" pairs, the form LogicContext.LoginByPluginAuthentication reads.
		/// </summary>
		public string GetPluginAuthenticationToken()
		{
			return string.Concat(LoginParameters.Names.Cast<string>().Select(name => name + "=" + LoginParameters[name] + ";"));
		}

		public override Authentication AuthenticationToken
		{
			get
			{
				var auth = new Authentication { Plugin = PluginInfo.Name, AuthenticationData = GetPluginAuthenticationToken() };
				auth.authenticationType = Authentication.AuthType.Plugin;
				if (Vault != null)
					auth.VaultGuid = lastVaultGuid;
				return auth;
			}
		}
	}
}
