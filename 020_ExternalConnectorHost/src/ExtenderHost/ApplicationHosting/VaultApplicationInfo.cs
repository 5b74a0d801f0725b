using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.Applications;
using MFilesAPI;
using System;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting
{
	/// <summary>
	/// Implements the IApplicationContext interface.
	/// </summary>
	[Serializable]
	public class VaultApplicationInfo
		: IApplicationContext
	{
		#region IApplicationContext Members

		public System.Guid Guid
		{
			get
			{
				return ApplicationInfo.Guid;
			}
		}

		public string Name
		{
			get
			{
				return ApplicationInfo.Name;
			}
		} 

		public string Path { get; }

		public string TempPath { get; }

		#endregion

		// Sponsor that keeps the remote vault and server access objects alive.
		[NonSerialized()]
		private Sponsor sponsor = null;

		#region Serialized data

		/// <summary>
		/// The license assigned to the application.
		/// </summary>
		public string LicenseCode { get; internal set; }

		/// <summary>
		/// Application information.
		/// </summary>
		public ApplicationInfo ApplicationInfo { get; }

		/// <summary>
		/// Permanent vault for this connection.
		/// </summary>
		public Vault PermanentVault { get; internal set; }

		/// <summary>
		/// Server access object.
		/// </summary>
		public IServerAccess ServerAccess { get; internal set; }

		/// <summary>
		/// Path to the assembly that contains the extension.
		/// </summary>
		public string AssemblyPath { get; set; }

		/// <summary>
		/// Class name for the extension.
		/// </summary>
		public string ApplicationClassName { get; set; }

		#endregion

		public VaultApplicationInfo(
			Guid guid,
			string name,
			string version,
			string description,
			string publisher,
			string assembly,
			string className,
			string rootPath,
			string tempPath,
            string licenseCode
		)
		{
			ApplicationInfo = new ApplicationInfo(guid, name, version, description, publisher);
			AssemblyPath = assembly;
			ApplicationClassName = className;
			Path = rootPath;
			TempPath = tempPath;
			LicenseCode = licenseCode;
		}

		[OnDeserialized()]
		protected void OnDeserialized(StreamingContext context)
		{
			// Re register to the vault and the server access objects to make sure that connection stays always alive.
			this.sponsor = new Sponsor();
			this.sponsor.Register(this.PermanentVault as MarshalByRefObject);
			this.sponsor.Register(this.ServerAccess as MarshalByRefObject);
		}
	}
}
