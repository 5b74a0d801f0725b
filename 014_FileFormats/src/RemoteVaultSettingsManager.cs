/*
 * Loads settings text from a vault into the base SettingsManager cache, keyed by SettingsGroup.
 * The location of each group is described in supportedSettingGroups by a named-value type, a
 * namespace and a key. One overload fills every supported group in one pass, reading each
 * namespace only once. The other loads a single group and, for VaultGeneratedGroup, calls a vault
 * extension method instead of reading named values. Both read values only when the server reports
 * settings-manager support, and both release the storage operations object in finally.
 */
using CyviRel.Common.Settings;
using MFilesAPI;
using System.Collections.Generic;

namespace CyviRel.Common.Settings
{
    /// <summary>
    /// A simple settings manager that loads values from a remote vault using an authenticated session.
    /// </summary>
    internal class RemoteVaultSettingsManager : SettingsManager<SettingsGroup>
    {
        /// <summary>
        /// Loads the settings of all supported groups from the vault.
        /// </summary>
        /// <param name="vault">The vault.</param>
        public void LoadSettingsFromVault(Vault vault)
        {
            VaultNamedValueStorageOperations vltOperations = null;

            try
            {
                // Caches GetNamedValues results by type and namespace, so groups stored in the
                // same namespace, as both current groups are, cost one server read.
                var nvFormatCache = new Dictionary<MFNamedValueType, Dictionary<string, NamedValues>>();

                foreach (var groupkeys in supportedSettingGroups.Keys)
                {
                    // When the server lacks settings-manager support, each group is cached as the
                    // empty object {} rather than left unset.
                    string settings = "{}";
                    if (vault.SessionInfo.ServerVaultCapabilities.SettingsManagerSupported)
                    {
                        MFNamedValueType namedValueType = supportedSettingGroups[groupkeys].Nvt;
                        string nameSpace = supportedSettingGroups[groupkeys].Namespace;
                        string key = supportedSettingGroups[groupkeys].Key;

                        vltOperations = vault.NamedValueStorageOperations;

                        if (!nvFormatCache.ContainsKey(namedValueType))
                        {
                            nvFormatCache.Add(namedValueType, new Dictionary<string, NamedValues>());
                        }

                        if (!nvFormatCache[namedValueType].ContainsKey(nameSpace))
                        {
                            nvFormatCache[namedValueType].Add(nameSpace, vltOperations.GetNamedValues(namedValueType, nameSpace));
                        }

                        settings = nvFormatCache[namedValueType][nameSpace][key].ToString();
                    }

                    // If null, do not change the value but return it as default.
                    if (settings != null)
                    {
                        base.SetSettingsIntoCache(groupkeys, settings);
                    }
                }

                nvFormatCache.Clear();
            }
            finally
            {
                if (vltOperations != null && System.Runtime.InteropServices.Marshal.IsComObject(vltOperations))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(vltOperations);
                }
            }
        }
        /// <summary>
        /// Loads the settings of the given group from the vault.
        /// </summary>
        /// <param name="vault">The vault.</param>
        /// <param name="groupid">The group.</param>
        public void LoadSettingsFromVault(Vault vault, SettingsGroup groupid)
        {
            VaultNamedValueStorageOperations vltOperations = null;

            try
            {
                string settings = null;

                if (vault.SessionInfo.ServerVaultCapabilities.SettingsManagerSupported)
                {
                    // This group is fetched from the named extension method rather than from its
                    // entry in supportedSettingGroups.
                    if (groupid == SettingsGroup.VaultGeneratedGroup)
                    {
                        settings = vault.ExtensionMethodOperations.ExecuteVaultExtensionMethod("CyviRel.VaultSettings.BuiltInVaultExtensionMethod", @"[""VaultSettings"",""GetClientConfiguration""]");
                    }
                    else if (supportedSettingGroups.ContainsKey(groupid))
                    {
                        MFNamedValueType namedValueType = supportedSettingGroups[groupid].Nvt;
                        string nameSpace = supportedSettingGroups[groupid].Namespace;
                        string key = supportedSettingGroups[groupid].Key;

                        vltOperations = vault.NamedValueStorageOperations;

                        settings = vltOperations.GetNamedValues(namedValueType, nameSpace)[key].ToString();
                    }
                }

                // Null or empty text leaves the group's previously cached value in place. The
                // all-groups overload instead caches {} when support is missing.
                if (!string.IsNullOrEmpty(settings))
                {
                    base.SetSettingsIntoCache(groupid, settings);
                }

            }
            finally
            {
                if (vltOperations != null && System.Runtime.InteropServices.Marshal.IsComObject(vltOperations))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(vltOperations);
                }
            }
        }

        #region Data
        /// <summary>
        /// Both groups share the same named-value type and namespace and differ only by key.
        /// </summary>
        protected static readonly Dictionary<SettingsGroup, GroupDefinition> supportedSettingGroups =
            new Dictionary<SettingsGroup, GroupDefinition>
            {
                { SettingsGroup.Configuration, new GroupDefinition(MFNamedValueType.MFRegistryValue, "M-Files.Settings", "configuration") },
                { SettingsGroup.VaultGeneratedGroup, new GroupDefinition(MFNamedValueType.MFRegistryValue, "M-Files.Settings", "client") },
            };

        /// <summary>
        /// An immutable description of where a group's settings live in named-value storage.
        /// </summary>
        protected struct GroupDefinition
        {
            public GroupDefinition(MFNamedValueType nvt, string @namespace, string key)
            {
                Nvt = nvt;
                Namespace = @namespace;
                Key = key;
            }
            /// <summary>
            /// Gets the nvt.
            /// </summary>
            /// <value>
            /// The nvt.
            /// </value>
            public MFNamedValueType Nvt { get; }

            /// <summary>
            /// Gets the name of the space.
            /// </summary>
            /// <value>
            /// The name of the space.
            /// </value>
            public string Namespace { get; }

            /// <summary>
            /// Gets the key.
            /// </summary>
            /// <value>
            /// The key.
            /// </value>
            public string Key { get; }
        }


        #endregion Data
    }
}
