using System;

namespace BriviNor.Structs.Input
{
	#region Serializable MAGIC!
	/// <summary>
	/// Authentication information for repository configuration (SharePoint for now).
	/// </summary>
	[Serializable]
	public class RepositoryAuthentication
	{
		/// <summary>
		/// Name of the configuration
		/// </summary>
		public string ConfigurationName { get; set; }

		/// <summary>
		/// Username associated with configuration
		/// </summary>
		public string Username { get; set; }

		/// <summary>
		/// Password associated with configuration
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Authentication token
		/// </summary>
		public string AuthenticationToken { get; set; }

		/// <summary>
		/// Refresh token
		/// </summary>
		public string RefreshToken { get; set; }
	}
	#endregion
}
