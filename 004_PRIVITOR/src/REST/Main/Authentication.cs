namespace BriviNor.Structs.Input {
  using System;
  using System.Text;
  using System.Text.RegularExpressions;
  using Client = PRIVITOR.Utils.Helper;
  using System.Web;
  using System.ComponentModel;
  using System.Linq;
  using MFilesAPI;
  using Newtonsoft.Json;
  [Serializable]
	public class Authentication {

    public enum AuthType { Automatic, MFiles, Windows, SSO, Plugin, Scim, ExistingVaultSession }
    internal AuthType authenticationType = AuthType.Automatic;

    #region Construction
    /// <summary>
    /// Constructor
    /// </summary>
    public Authentication() {}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="domain"></param>
		/// <param name="authType"></param>
		public Authentication(string username, string password, string domain, MFAuthType authType)
		{
			Username = username;
			Password = password;
			Domain = domain;
			switch (authType)
			{
				case MFAuthType.MFAuthTypeSpecificMFilesUser:
					authenticationType = AuthType.MFiles;
					break;
				case MFAuthType.MFAuthTypeSpecificWindowsUser:
					authenticationType = AuthType.Windows;
					break;
				case MFAuthType.MFAuthTypeLoggedOnWindowsUser:
					authenticationType = AuthType.SSO;
					break;
				default:
					break;
			}
		}
    #endregion

    #region Serializable MAGIC!
    /// <summary>
  /// Username of the user account in MFiles that should be used to connect to the vault.
  /// </summary>
    public string Username;
    /// <summary>
    /// Password of the user account in MFiles that should be used to connect to the vault.
    /// </summary>
    public string Password;
    /// <summary>
    /// Windows domain associated with the computer that should be used to connect to the vault.
    /// </summary>
    public string Domain;
    public string ComputerName;
    /// <summary>
    /// Name of the Authentication protocol that should be used to connect to the vault.
    /// </summary>
    public string AuthenticationType {
      get { return Enum.GetName(typeof(AuthType), authenticationType).ToLowerInvariant(); }
      set {
        if (string.IsNullOrEmpty(value))
          authenticationType = AuthType.Automatic;
        else
          authenticationType = (AuthType)Enum.Parse(typeof(AuthType), value, true);
      }
    }
    public bool IsWindowsUsername {
      get { return Username.Contains('\\'); }
    }
    public bool? WindowsUser {
      get { return null; }
      set { if (value != null) AuthenticationType = value.Value ? "windows" : "mfiles"; }
    }
    public string GetUsername(MFAuthType authType) {
      if (authType == MFAuthType.MFAuthTypeSpecificWindowsUser && Username.Contains('\\')) {
        var domain = Username.Substring(0, Username.IndexOf('\\'));
        return Username.Substring(domain.Length + 1);
      }
      return Username;
    }
    public string GetDomain() {
      if (IsWindowsUsername)
        return Username.Substring(0, Username.IndexOf('\\'));
      else
        return Domain;
    }
    /// <summary>
    /// Vault GUID
    /// </summary>
    public string VaultGuid;
    public DateTime? Expiration;
    public bool ReadOnly;
    public string URL;
    public string Method;
    public string SessionID;
		/// <summary>
		/// The name of the plug-in performing the authentication if the Authentication type is not Automatic.
		/// </summary>
		public string Plugin;
    #endregion

    #region Helper methods
    /// <summary>
    /// Clone this instance.
    /// </summary>
    /// <returns></returns>
    public Authentication Clone() {
      return new Authentication {
        Username = Username,
        Password = Password,
        Domain = Domain,
        AuthenticationType = AuthenticationType,
        ComputerName = ComputerName,
        VaultGuid = VaultGuid,
        Plugin = Plugin,
				AuthenticationData = AuthenticationData,
        ExistingVaultSessionID = ExistingVaultSessionID,
        Expiration = Expiration,
        ReadOnly = ReadOnly,
        URL = URL,
        Method = Method
      };
    }
		/// <summary>
		/// Clone this instance for a specific MFAuthType.
		/// </summary>
		/// <returns></returns>
		public Authentication CloneFor(MFAuthType authType)
		{
			AuthType auth = AuthType.Automatic;
			if (authType == MFAuthType.MFAuthTypeLoggedOnWindowsUser)
				auth = AuthType.SSO;
			else if (authType == MFAuthType.MFAuthTypeSpecificMFilesUser)
				auth = AuthType.MFiles;
			else if (authType == MFAuthType.MFAuthTypeSpecificWindowsUser)
				auth = AuthType.Windows;
			if (authenticationType != AuthType.Automatic && authenticationType != auth)
				throw new InvalidOperationException("Cannot change authentication type of non-automatic authentication");

			Authentication target = Clone();
			if (authenticationType == AuthType.Automatic) { // We need a username based on the authType
				target.Username = GetUsername(authType);
				target.Domain = GetDomain();
				target.authenticationType = auth;
			}
			return target;
		}
		/// <summary>
		/// Return an "equivalent" MFServerApplication.MFAuthType value based on the authenticationType and username fields.
		/// </summary>
		/// <returns></returns>
		public MFAuthType GetMFAuthType()
		{
			if (authenticationType == AuthType.Windows) // explicitly set in the Authentication token as a Windows user
				return MFAuthType.MFAuthTypeSpecificWindowsUser;
			else if (authenticationType == AuthType.MFiles) // explicitly set in the Authentication token as an MFiles internal user
				return MFAuthType.MFAuthTypeSpecificMFilesUser;
			else if (authenticationType == AuthType.SSO) // explicitly set in the Authentication token as an SSO user
				return MFAuthType.MFAuthTypeLoggedOnWindowsUser;
			else
				return MFAuthType.MFAuthTypeUnknown;
		}
    public string Encode() {
      var value = string.Format("u={0}&p={1}",
          ToBase64(Username), ToBase64(Password));
      if (!string.IsNullOrEmpty(AuthenticationType))
        value = value + "&t=" + AuthenticationType;
      if (!(string.IsNullOrEmpty(Domain)))
        value = value + "&d=" + ToBase64(Domain);
      if (!(string.IsNullOrEmpty(ComputerName)))
        value = value + "&c=" + ToBase64(ComputerName);
      if (!(string.IsNullOrEmpty(VaultGuid)))
        value = value + "&v=" + VaultGuid;
      if (Expiration!=null)
        value = value + "&e=" + Expiration.Value.ToString("s");
      if (ReadOnly)
        value += "&ro=true";
      if (!string.IsNullOrEmpty(URL))
        value = value + "&url=" + ToBase64(URL);
      if (!string.IsNullOrEmpty(Method))
        value = value + "&m=" + Method.ToUpper();
      if (!string.IsNullOrEmpty(SessionID))
        value = value + "&id=" + ToBase64(SessionID);
      if (!string.IsNullOrEmpty(ExistingVaultSessionID))
        value = value + "&evsid=" + ToBase64(ExistingVaultSessionID);
      var plugin = PRIVITOR.Utils.RSAKeyManager.AccessKeyManager(HttpContext.Current.Application);
      return Client.Base64ToBase64Uri(plugin.EncryptString(value, true));
    }

    /// <summary>
    /// Decode the Authentication from the given Authorization string.
    /// </summary>
    /// <param name="token">Encrypted token</param>
    /// <returns>
    /// return a valid Authentication instance.
    /// </returns>
    public static Authentication Decode(string token) {
      var plugin = PRIVITOR.Utils.RSAKeyManager.AccessKeyManager(HttpContext.Current.Application);
      var pairs = plugin.DecryptString(Client.Base64UriToBase64(token), true).Split('&');
      var values = pairs
        .Select(pair => Regex.Match(pair, @"^(?<key>\w+)=(?<value>.*)$"))
        .ToDictionary(match => match.Groups["key"].Value, match => match.Groups["value"].Value);
      if (!values.ContainsKey("u") || !values.ContainsKey("p"))
        throw new ArgumentException("Authentication token does not contain user information.");

      var auth = new Authentication();
      // Mandatory
      auth.Username = FromBase64(values["u"]);
      auth.Password = FromBase64(values["p"]);
      // Optional
      if (values.ContainsKey("d"))
        auth.Domain = FromBase64(values["d"]);
      if (values.ContainsKey("c"))
        auth.ComputerName = FromBase64(values["c"]);
      if (values.ContainsKey("v"))
        auth.VaultGuid = values["v"];
      if (values.ContainsKey("e"))
        auth.Expiration = DateTime.Parse(values["e"]);
      if (values.ContainsKey("url"))
        auth.URL = FromBase64(values["url"]);
      if (values.ContainsKey("m"))
        auth.Method = values["m"].ToUpper();
      if (values.ContainsKey("id"))
        auth.SessionID = FromBase64(values["id"]);
      if (values.ContainsKey("evsid"))
        auth.ExistingVaultSessionID = FromBase64(values["evsid"]);
      if (values.ContainsKey("ro") && values["ro"].ToLower() == "true")
        auth.ReadOnly = true;
      return auth;
    }

    protected static string ToBase64(string value) {
      if (string.IsNullOrEmpty(value))
        return "";
      return Client.Base64ToBase64Uri(Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
    }
    protected static string FromBase64(string value) {
      if (string.IsNullOrEmpty(value))
        return "";
      var bytes = Convert.FromBase64String(Client.Base64UriToBase64(value));
      try {
        return Encoding.UTF8.GetString(bytes);
      } catch(ArgumentException) {
        throw new ArgumentException("Authentication information is not UTF-8 encoded.");
      }
    }
		/// <summary>
		/// Data that was set by a custom authentication plug-ins.
		/// </summary>
		public string AuthenticationData;

		/// <summary>
		/// This value is given only when the authentication request is
		/// made for an existing vault session. When this is set, the
		/// value in <see cref="SessionID"/> represents the session ID
		/// for the AuthenticationResponse instead of the new session ID.
		/// To use a vault session to authenticate with a new session, 
		/// both "SessionID" and "ExistingVaultSessionID" have to be set.
		/// </summary>
		public string ExistingVaultSessionID;
		#endregion
	}
}
