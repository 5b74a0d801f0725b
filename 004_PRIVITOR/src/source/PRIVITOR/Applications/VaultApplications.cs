/*
 * Builds the Providers map of application guid to provider for one vault from two sources: entries
 * in the mfiles/mfiles.privitor config section and applications published to the vault for the web
 * platform. Each published application is downloaded in blocks into a fresh temp folder, then
 * copied into a per-site, per-vault, per-application cache folder under App_Data together with a
 * hash file. A later Load reuses the cached zip while the stored hash equals the vault's checksum.
 * A static reader-writer lock is held for writing around each cache update, and Load needs a live
 * HTTP request because it maps App_Data through HttpContext.Current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MFilesAPI;
using System.Configuration;
using PRIVITOR.Configuration;
using System.Web;
using MivaLia;
using System.Threading;
using System.IO;

namespace PRIVITOR.Applications
{
    public class VaultApplications
    {
        /// <summary>
        /// A map from application guid to application provider instance
        /// </summary>
        public Dictionary<string, ApplicationProvider> Providers = new Dictionary<string, ApplicationProvider>();

        /// <summary>
        /// Static, so every VaultApplications instance in the process serializes its cache updates
        /// through this one lock; only the write side is taken here.
        /// </summary>
        private static ReaderWriterLockSlim m_resourceLock = new ReaderWriterLockSlim();

        /// <summary>
        /// Rebuilds Providers from scratch on each call, so applications no longer configured or
        /// published drop out.
        /// </summary>
        public void Load(MivaLia.LogicContext context)
        {
            // Get a list of "normal" applications from the app.config
            var configApplications = GetApplicationsFromConfigSection(context);
            // Only internal config applications skip the published id and version check further
            // down; non-internal config entries still need a matching published application.
            List<string> configAppPaths = configApplications.Where(app => app.IsInternal).Select(app => app.ApplicationPath).ToList();

            // Get a list of any applications published with the vault
            var publishedApps = context.Vault.CustomApplicationManagementOperations.GetCustomApplicationsEx(MFExtApplicationPlatform.MFExtApplicationPlatformWeb);
            var downloadedCachedAppPaths = new List<string>();
            foreach (CustomApplication publishedApp in publishedApps)
            {
                var appFolderPath = HttpContext.Current.Server.MapPath("~/App_Data/");
                var siteid = Utils.Helper.GetSiteIdentification();
                // The site identification becomes a folder name with ':' replaced by '_', e.g.
                // site id a:b gives App_Data\a_b.
                var estimatedCacheFolder = appFolderPath + (siteid.Contains(":") ? siteid.Replace(':', '_') : siteid);
                string vaultFolder = Path.Combine(estimatedCacheFolder, context.Vault.GetGUID());
                string appIdFolder = Path.Combine(vaultFolder, publishedApp.ID);
                string cachedZipCustomApplicationPath = Path.Combine(appIdFolder, "customapplication.zip");
                string appHashPath = Path.Combine(appIdFolder, "hash.txt");

                string appEarlierTempFolderPath = context.Settings.SystemLevel.TempPath;
                if (string.IsNullOrEmpty(appEarlierTempFolderPath))
                {
                    // GetTempPath ends in a separator, so this names a .MFilesApplicationTemp
                    // folder inside the system temp directory.
                    appEarlierTempFolderPath = Path.GetTempPath() + ".MFilesApplicationTemp";
                }

                // A new braced GUID per application gives each download its own temp folder, so
                // downloads never write into each other's temp files.
                var appTempFolder = Path.Combine(appEarlierTempFolderPath, Guid.NewGuid().ToString("B"));
                var tempCustomApplicationZipPath = Path.Combine(appTempFolder, "customapplication.zip");
                var tempAppHashPath = Path.Combine(appTempFolder, "hash.txt");

                if (!Directory.Exists(estimatedCacheFolder))
                {
                    Directory.CreateDirectory(estimatedCacheFolder);
                }

                if (!Directory.Exists(vaultFolder))
                {
                    Directory.CreateDirectory(vaultFolder);
                }

                if (!Directory.Exists(appIdFolder))
                {
                    Directory.CreateDirectory(appIdFolder);
                }

                if (!Directory.Exists(appEarlierTempFolderPath))
                {
                    Directory.CreateDirectory(appEarlierTempFolderPath);
                }

                if (!Directory.Exists(appTempFolder))
                {
                    Directory.CreateDirectory(appTempFolder);
                }

                // The lock covers the whole check-then-replace of the cached zip and hash, so two
                // loads cannot both find a stale cache and interleave their copies.
                m_resourceLock.EnterWriteLock();

                try
                {
                    // If the zip file doesn't exist, create a temp-zip file first and then copy it to the zip cache folder, to
                    // avoid locking issues.
                    if (File.Exists(cachedZipCustomApplicationPath) == false)
                    {
                        // Order: download the zip to temp, write the vault checksum beside it,
                        // copy zip then hash into the cache, then remove the temp folder.
                        DownloadCustomApplicationZipFile(context, publishedApp, tempCustomApplicationZipPath);
                        using (StreamWriter hasher = File.CreateText(tempAppHashPath))
                            hasher.WriteLine(publishedApp.ChecksumHash);
                        File.Copy(tempCustomApplicationZipPath, cachedZipCustomApplicationPath, true);
                        File.Copy(tempAppHashPath, appHashPath, true);
                        Directory.Delete(appTempFolder, true);
                        downloadedCachedAppPaths.Add(cachedZipCustomApplicationPath);
                    }
                    else
                    {
                        string fileHash = String.Empty;
                        // Reads only the first line, matching the single WriteLine used when the
                        // hash was stored.
                        using (StreamReader hasher = File.OpenText(appHashPath))
                            fileHash = hasher.ReadLine();

                        // If the zip hash file content mismatch vault content of the applicaton, re-create a temp-zip file first and then copy it to the zip cache folder, to
                        // avoid locking issues.
                        if (publishedApp.ChecksumHash.Equals(fileHash) == false)
                        {
                            DownloadCustomApplicationZipFile(context, publishedApp, tempCustomApplicationZipPath);
                            using (StreamWriter hasher = File.CreateText(tempAppHashPath))
                                hasher.WriteLine(publishedApp.ChecksumHash);
                            //Make sure all file handles closed before delete files
                            GC.Collect();
                            GC.WaitForPendingFinalizers();

                            File.Delete(cachedZipCustomApplicationPath);
                            File.Delete(appHashPath);

                            File.Copy(tempCustomApplicationZipPath, cachedZipCustomApplicationPath, true);
                            File.Copy(tempAppHashPath, appHashPath, true);
                            Directory.Delete(appTempFolder, true);
                            downloadedCachedAppPaths.Add(cachedZipCustomApplicationPath);
                        }
                        else
                        {
                            // Hash matches the vault, so the cached zip is reused and the unused
                            // temp folder is removed.
                            downloadedCachedAppPaths.Add(cachedZipCustomApplicationPath);
                            Directory.Delete(appTempFolder, true);
                        }
                    }
                }
                finally
                {
                    m_resourceLock.ExitWriteLock();
                }
            }

            // Union drops duplicate paths, so a config entry naming the same path as a cached zip
            // yields one provider; cached zips come first in the list.
            var allAppPaths = downloadedCachedAppPaths.Union(Enumerable.Empty<string>()).Union(
                configApplications.Select(app => app.ApplicationPath).ToList()
                ).ToList();

            // Remove old references
            this.Providers.Clear();

            // Each path becomes a provider through GetProvider. A later provider with the same
            // guid overwrites the earlier dictionary entry.
            foreach (ApplicationProvider provider in allAppPaths.Select(path => ApplicationProvider.GetProvider(path)))
            {
                // The id is needed so if it isn't internal then we must load them from the custom applications comparison with id installed and are the same version
                if (configAppPaths.Contains(provider.ApplicationPath))
                {
                    this.Providers[provider.Guid] = provider;
                }
                else
                {
                    foreach (CustomApplication customApplication in publishedApps)
                    {
                        // Braces are stripped from the published id before a case-insensitive
                        // comparison with the provider guid, e.g. {abc-1} matches ABC-1. The
                        // version strings must also be equal ignoring case; otherwise the provider
                        // is left out of the map.
                        if (string.IsNullOrEmpty(customApplication.ID) == false && string.Equals(customApplication.ID.Replace("{", "").Replace("}", ""), provider.Guid, StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(customApplication.Version, provider.ApplicationInfo.Version, StringComparison.OrdinalIgnoreCase))
                        {
                            this.Providers[provider.Guid] = provider;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns no applications when the section is absent. An entry with an empty VaultGuid
        /// applies to every vault; other entries apply only when their parsed guid equals the
        /// current vault's, so brace and case differences do not matter. Guid.Parse throws on a
        /// malformed VaultGuid.
        /// </summary>
        private static IEnumerable<MFilesApplicationConfiguration> GetApplicationsFromConfigSection(LogicContext context)
        {
            var configSection = ((PRIVITORConfiguration)ConfigurationManager.GetSection("mfiles/mfiles.privitor"));
            if (configSection == null)
                return Enumerable.Empty<MFilesApplicationConfiguration>();

            // Filter by vault guid on each entry in the config section
            return configSection.Applications.Cast<MFilesApplicationConfiguration>()
                .Where(app => string.IsNullOrEmpty(app.VaultGuid) || Guid.Parse(app.VaultGuid) == Guid.Parse(context.Vault.GetGUID())).ToList();
        }

        /// <summary>
        /// Streams the zip in blocks of 0xF0000 (983,040) bytes. Each call asks for the block at
        /// the running offset, and the loop continues while blocks come back full. For example, a
        /// 2,000,000-byte zip arrives as 983,040, 983,040 and then 33,920 bytes, and the short
        /// block ends the loop.
        /// </summary>
        private static void DownloadCustomApplicationZipFile(LogicContext context, CustomApplication customApplication, string targetZipFilePath)
        {
            FileInfo targetZipFileInfo = new FileInfo(targetZipFilePath);
            FileDownloadSession fileDownloadSession = context.Vault.CustomApplicationManagementOperations.DownloadCustomApplicationBlockBegin(customApplication.ID);
            int blockSize = 0xF0000;
            long num = 0L;
            // The target sits in a freshly created GUID folder, so OpenWrite starts from an empty
            // file.
            using (BinaryWriter binaryWriter = new BinaryWriter(targetZipFileInfo.OpenWrite()))
            {
                byte[] array = null;
                while (array == null || array.Length == blockSize)
                {
                    array = (byte[])context.Vault.CustomApplicationManagementOperations.DownloadCustomApplicationBlock(fileDownloadSession.DownloadID, blockSize, num);
                    binaryWriter.Write(array);
                    binaryWriter.Flush();
                    num += (long)array.Length;
                }
            }
        }
    }
}
