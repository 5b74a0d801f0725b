using CyviRel.Extensibility.Applications;
using CyviRel.GroundLink;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Policy;
using AssemblyLoader;

namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent
{
	public class AssemblyDownloader
	{
		public IApplicationContext LocalAppContext { get; private set; }
		public MFilesAPI.Vault PermanentVault { get { return this.LocalAppContext.PermanentVault; } }
		public GroundLinkLogger Logger { get; private set; }

		public AssemblyDownloader(IApplicationContext localAppContext, GroundLinkLogger logger = null)
		{
			if (localAppContext == null)
				throw new ArgumentNullException("localAppContext");

			this.LocalAppContext = localAppContext;
			this.Logger = logger;
		}

		/// <summary>
		/// Gets absolute path where file should be cached without checking if the file actually exists.
		/// </summary>
		public string GetCachePathForFile(FileDownloadInfo fdi)
		{
			var xpath = this.LocalAppContext.Path;
			if (xpath.EndsWith("\\")) xpath = Path.GetDirectoryName(xpath);
			xpath = Path.GetDirectoryName(xpath); // remove version
			xpath = Path.Combine(xpath, GetCachedFileName(fdi));
			return xpath;
		}

		/// <summary>
		/// Gets filename without directory.
		/// </summary>
		public static string GetRealFileName(FileDownloadInfo fdi)
		{
			switch (fdi)
			{
				case FileDownloadInfo.Extensibility:
					return "CyviRel.Extensibility.dll";
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Gets filename without directory.
		/// </summary>
		public static string GetCachedFileName(FileDownloadInfo fdi)
		{
			switch (fdi)
			{
				case FileDownloadInfo.Extensibility:
					return "cloud.Extensibility.dll";
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Updates extensibility assemblies for current application instance.
		/// </summary>
		public void ExtensibilityDownload(ICloudAgentV1 cloudAgent)
		{
			System.Version minSvcVersion = new System.Version(cloudAgent.VersionRequest());
			System.Version currentVersion = new System.Version(this.PermanentVault.GetServerVersionOfVault().Display);
			bool mustRestart = false;

			// if we need a new version, download it
			if (minSvcVersion > currentVersion && this.CloudVersionDownload(cloudAgent, minSvcVersion, FileDownloadInfo.Extensibility))
			{
				mustRestart = true;
			}

			if (mustRestart)
			{
				Logger?.Info(Strings.GroundLink_FileDownloadSuccessful);
				this.LocalAppContext.ServerAccess.RequestVaultApplicationRestart();
			}
		}

		private bool CloudVersionDownload(ICloudAgentV1 cloudAgent, System.Version cloudVersion, FileDownloadInfo fdi)
		{
			string cacheFile = GetCachePathForFile(fdi);
			string lockFile = cacheFile + ".lock";

			// if cache file exists, is the version new enough?
			if (File.Exists(cacheFile))
			{
				try
				{
					var localVersion = new System.Version(FileVersionInfo.GetVersionInfo(cacheFile).FileVersion);
					if (localVersion >= cloudVersion)
						return false; // no need to update
				}
				catch (Exception) { }
			}

			if (File.Exists(lockFile))
			{ // if a lock file exists, check if it's recent enough...
				try
				{
					// A hacky but apparently cross-process compatible solution with File.ReadAllText and ToString instead of actual binary DateTime access
					// Doesn't even use datatime.tryparse or anything.
					var time = DateTime.FromFileTimeUtc(long.Parse(File.ReadAllText(lockFile)));
					if ((DateTime.UtcNow - time).TotalSeconds > 60)
						File.Delete(lockFile); // older than 60 seconds, consider the lock expired and delete it
					else
						return false; // younger than 60 secs, keep the lock and return false
				}
				catch (Exception) { } // unable to read lock file contents
			}

			try
			{
				File.WriteAllText(lockFile, DateTime.UtcNow.ToFileTimeUtc().ToString());
				Logger?.Info(string.Format(Strings.GroundLink_FileDownloadNeeded, fdi.ToString(), cloudVersion.ToString()));

				var response = cloudAgent.FileDownload(fdi);

				if (response.IsEmpty)
				{
					Logger?.Info(Strings.GroundLink_FileDownloadFailed);
					return false;
				}

				try
				{
					File.WriteAllBytes(cacheFile, response.Content);
					SignatureCheck(cacheFile);

					return true;
				}
				catch (Exception e)
				{
					Logger?.Error(Strings.GroundLink_FileDownloadSaveFailed, e);
					return false;
				}
			}
			finally
			{
				try
				{
					File.Delete(lockFile);
				}
				catch (Exception) { }
			}
		}

		private void SignatureCheck(string filename)
		{
			AppDomain tempDomain = null;
			Exception sigEx = null;
			try
			{
				// Load the publickey from the assembly thats downloaded and see if its the same as the executingassemble (this) assembly public key.
				// The reason for the scenario separate app domain is that the assembly that we loaded won't be unloaded and as its a file download, 
				// we wont't be able to overwrite the assembly if we want to retry the download. The seperate app do makes sure that the assembly can 
				// be loaded and inspected. After the were are done with the app domain it is unloaded and thus freeing the vault extension assembly files
				// for overwriting.
				string testAssmLocation = Assembly.GetAssembly(typeof(AssemblyLoader.Tester)).Location;
				string testAssmDirectory = Path.GetDirectoryName(testAssmLocation);
				tempDomain = AppDomain.CreateDomain("Tester", null, testAssmDirectory, "", false);
				AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainAssemblyResolve;

				var tester = (Tester)tempDomain.CreateInstanceFromAndUnwrap(
					testAssmLocation, typeof(AssemblyLoader.Tester).FullName);

				var loadedPubKey = tester.LoadPublicKey(filename);
				var thisPubKey = Assembly.GetCallingAssembly().GetName().GetPublicKey();

				if (!loadedPubKey.SequenceEqual<byte>(thisPubKey))
					sigEx = new Exception(ErrorStrings.GroundLink_FileSignatureError);
			}
			catch (Exception e)
			{
				sigEx = e;
			}
			finally
			{
				if (tempDomain != null)
					AppDomain.Unload(tempDomain);
				AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomainAssemblyResolve;
			}

			if (sigEx != null)
			{
				Logger?.Error(Strings.GroundLink_RemovingInvalidFile, sigEx);
				File.Delete(filename);
				throw sigEx;
			}
		}
		private Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
		{
			return Assembly.Load(args.Name);
		}
	}
}
