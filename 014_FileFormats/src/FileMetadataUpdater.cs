/*
 * Exposes a COM entry point that picks a file updater by the lowercase file extension and runs it
 * against vault metadata. The constructor installs an assembly resolver and registers the Excel
 * and Word updaters in a map from extension to updater. Each update call works on a clone of the
 * caller's vault, loads the shared settings node and dispatches to the matching updater. In a
 * finally block it releases the COM objects it was given. Settings stay cached in a lock-guarded
 * field until MarkSettingsDirty clears them or a reload is forced.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using CyviRel.FileMetadataSync.FileFormats;
using MFilesAPI;
using CyviRel.Common.Settings;

namespace CyviRel.FileMetadataSync
{
    [ComVisible(true)]
    [Guid("9366B121-3C54-53D7-A597-A4C4987D1783")]
    public class FileMetadataUpdater : IFileMetadataUpdater
    {
        private ImmutableNode settings;

        /// <summary>
        /// The later registration wins: AddUpdater overwrites any entry for the same extension, so
        /// Word, registered second, would replace Excel for a shared extension.
        /// </summary>
        private IDictionary<string, IFileUpdater> updaters =
            new Dictionary<string, IFileUpdater>();

        object settingsLock = new object();

        public FileMetadataUpdater()
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            this.AddUpdater(new Excel());
            this.AddUpdater(new Word());
        }

        // This is in the case of interop cannot find assembly.
        // We will check our dll folders for them
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Looks for a DLL named after the simple assembly name in this assembly's folder. For
            // Aspose.Cells, Version=..., Culture=neutral, the text before the first comma gives
            // Aspose.Cells.dll.
            string assemblyPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string name = args.Name.Substring(0, args.Name.IndexOf(',')); 

            string fullpath = Path.Combine(assemblyPath, name + ".dll");
            if (File.Exists(fullpath))
            {
                return Assembly.LoadFrom(fullpath);
            }

            // If no such file exists, a request for this assembly's own full name is answered with
            // the executing assembly. Any other request returns null, and resolution fails.
            return args.Name == Assembly.GetExecutingAssembly().FullName ? 
                Assembly.GetExecutingAssembly() : 
                null;
        }


        private void AddUpdater(IFileUpdater updater)
        {
            foreach (var ext in updater.GetSupportedExtensions())
            {
                this.updaters[ext] = updater;
            }
        }

        /// <summary>
        /// Lowercasing lets Report.XLSX find the .xlsx entry. A file name with no extension yields
        /// an empty string, which matches no updater.
        /// </summary>
        private string GetExtension(string filename)
        {
            string extension = Path.GetExtension(filename);
            if (extension.Length > 0 && extension[0] != '.')
            {
                extension = "." + extension;
            }
            extension = extension.ToLower();
            return extension;
        }

        public void HealthCheck() { }

        /// <summary>
        /// Only drops the cached node; the next LoadSettings call reads it from the vault again.
        /// </summary>
        public void MarkSettingsDirty()
        {
            lock (this.settingsLock)
            {
                this.settings = null;
            }
        }

        /// <summary>
        /// With failOnUnsupportedFile false, an unknown extension or any exception from the
        /// updater, such as a file that cannot be opened, gives false. With it true, the exception
        /// is rethrown, or an ApplicationException is raised for an unknown extension.
        /// </summary>
        public bool ContainsCyviRelProperties(string srcFile, bool failOnUnsupportedFile)
        {
            string extension = this.GetExtension(srcFile);

            if (this.updaters.ContainsKey(extension))
            {
                bool ret = false;
                try
                {
                    ret = this.updaters[extension].ContainsCyviRelProperties(srcFile);
                }
                catch (Exception)
                {
                    if (failOnUnsupportedFile)
                        throw;
                }
                return ret;
            }
            if (failOnUnsupportedFile)
            {
                throw new ApplicationException("Unrecognized extension: " + extension);
            }
            return false;
        }

        /// <summary>
        /// Reads through a clone of the vault. The finally block releases the clone, the caller's
        /// vault, the ObjVer and the operations object; the returned properties object is not
        /// released and is left to the caller.
        /// </summary>
        public EmbeddedMetadataProperties GetProperties(Vault vaultOriginal, ObjVer objVer)
        {
            VaultObjectPropertyOperations ops = null;
            Vault vault = null;
            try
            {
                vault = new VaultClass();
                vault.CloneFrom(vaultOriginal);
                ops = vault.ObjectPropertyOperations;
                return ops.GetPropertiesForMetadataSyncEx(objVer);
            }
            finally
            {
                if (vault != null && Marshal.IsComObject(vault))
                    Marshal.ReleaseComObject(vault);
                if (vaultOriginal != null && Marshal.IsComObject(vaultOriginal))
                    Marshal.ReleaseComObject(vaultOriginal);
                if (objVer != null && Marshal.IsComObject(objVer))
                    Marshal.ReleaseComObject(objVer);
                if (ops != null && Marshal.IsComObject(ops))
                    Marshal.ReleaseComObject(ops);
            }
        }

        /// <summary>
        /// Settings are loaded through the clone before the extension check, so they are read even
        /// for unsupported files. The caller's vault, the clone and the passed properties object
        /// are released in finally, whether or not the update succeeds.
        /// </summary>
        public bool UpdateFileMetadataFromProperties(Vault vaultOriginal, EmbeddedMetadataProperties properties, string srcFile, string dstFile, bool failOnUnsupportedFile)
        {
            Vault vault = null;
            try
            {
                vault = new VaultClass();
                vault.CloneFrom(vaultOriginal);
                string extension = this.GetExtension(srcFile);
                ImmutableNode settings = LoadSettings(vault, false);
                if (this.updaters.ContainsKey(extension))
                {
                    bool ret = false;
                    try
                    {
                        ret = this.updaters[extension].UpdateDocumentMetadata(properties, srcFile, dstFile, settings);
                    }
                    catch (Exception)
                    {
                        if (failOnUnsupportedFile)
                            throw;
                    }
                    return ret;
                }
                if (failOnUnsupportedFile)
                {
                    throw new ApplicationException("Unrecognized extension: " + extension);
                }
                return false;
            }
            finally
            {
                if (vaultOriginal != null && Marshal.IsComObject(vaultOriginal))
                    Marshal.ReleaseComObject(vaultOriginal);
                if (vault != null && Marshal.IsComObject(vault))
                    Marshal.ReleaseComObject(vault);
                if (properties != null && Marshal.IsComObject(properties))
                    Marshal.ReleaseComObject(properties);
            }
        }

        /// <summary>
        /// Same dispatch as UpdateFileMetadataFromProperties, but the updater reads the values
        /// itself through the cloned vault and the ObjVer. The caller's vault and the ObjVer are
        /// released in finally.
        /// </summary>
        public bool UpdateFileMetadata(Vault vaultOriginal, ObjVer objVer, string srcFile, string dstFile, bool failOnUnsupportedFile)
        {
            Vault vault = null;
            try
            {
                vault = new VaultClass();
                vault.CloneFrom(vaultOriginal);
                string extension = this.GetExtension(srcFile);
                ImmutableNode settings = LoadSettings(vault, false);
                if (this.updaters.ContainsKey(extension))
                {
                    bool ret = false;
                    try
                    {
                        ret = this.updaters[extension].UpdateDocumentMetadata(vault, objVer, srcFile, dstFile, settings);
                    }
                    catch (Exception)
                    {
                        if (failOnUnsupportedFile)
                            throw;
                    }
                    return ret;
                }
                if (failOnUnsupportedFile)
                {
                    throw new ApplicationException("Unrecognized extension: " + extension);
                }
                return false;
            }
            finally
            {
                if (vault != null && Marshal.IsComObject(vault))
                    Marshal.ReleaseComObject(vault);
                if (vaultOriginal != null && Marshal.IsComObject(vaultOriginal))
                    Marshal.ReleaseComObject(vaultOriginal);
                if (objVer != null && Marshal.IsComObject(objVer))
                    Marshal.ReleaseComObject(objVer);
            }
        }

        /// <summary>
        /// Shared by all LoadSettings calls and used only inside the lock, because loading fills
        /// its cache.
        /// </summary>
        RemoteVaultSettingsManager settingsManager = new RemoteVaultSettingsManager();
        /// <summary>
        /// Returns the cached MFServer.PDFConverter node of the configuration group. It reloads the
        /// node from the vault when nothing is cached or forceReload is set. The updaters then look
        /// up their Excel and Word child nodes in it.
        /// </summary>
        public ImmutableNode LoadSettings(Vault vault, bool forceReload)
        {
            // settings is setup as a sigleton
            lock (settingsLock)
            {
                if (settings == null || forceReload)
                {
                    settingsManager.LoadSettingsFromVault(vault, SettingsGroup.Configuration);
                    settings = settingsManager.GetNode(SettingsGroup.Configuration, "MFServer.PDFConverter");
                }
                return settings;
            }
        }
        
    }
}
