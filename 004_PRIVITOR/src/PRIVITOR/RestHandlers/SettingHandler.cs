/*
 * Serves the vault's settings over REST: GetVaultSetting builds a registry path under the vault's
 * root configuration key, reads the raw values stored there, and overlays settings objects loaded
 * for that location. With no sub-path it returns the vault-level settings. With the sub-path
 * mobile or AutoFillingOfProperties it merges the mobile or autofill settings into the registry
 * values. Update is the merge step: it writes each loaded value as a string over any registry
 * value of the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using BriviNor;
using BriviNor.Structs;
using BriviNor.Utils;
using Microsoft.Win32;
using MivaLia;

namespace PRIVITOR.RestHandlers
{
    public class SettingHandler : RestHandler
    {
        [RestMethod("vault/settings/(path)", Method = "GET")]
        public object GetVaultSetting(string RegPath)
        {
            string _VaultGUID  = LogicContext.Vault.GetGUID();

            // An empty vault GUID yields null. Otherwise the GUID is wrapped in braces, so abc
            // becomes {abc}, and a GUID that already has braces is left as it is.
            if(_VaultGUID.Length > 0)
            {
                if(!_VaultGUID.StartsWith("{")) _VaultGUID = "{" + _VaultGUID; 
                if(!_VaultGUID.EndsWith("}")) _VaultGUID += "}"; 
            }
            else return null;

            string _VaultRoot = Settings.GetRootConfigPath(LogicContext, _VaultGUID);
            
            Dictionary<string, object> values = new Dictionary<string, object>();
            
            Settings.NVSSettingsForWeb settsForWebs = Settings.GetNVSSettingsForWeb(LogicContext, true);
            
            if(!string.IsNullOrWhiteSpace( RegPath ))
            {
                // A sub-path without two leading backslashes gets them, so mobile becomes
                // \\mobile. That is the form the two special cases below compare against, ignoring
                // case.
                if( RegPath.Length > 0 && !RegPath.StartsWith("\\\\") ) RegPath = "\\\\" + RegPath;

                _VaultRoot += RegPath;

                RegistryKey regKey = Registry.LocalMachine.OpenSubKey( _VaultRoot );
                // A missing registry key yields null rather than an empty dictionary.
                if( regKey == null) { return null; }

                // Registry values keep their stored types here; only the values that Update
                // overlays become strings.
                values = regKey.GetValueNames().ToDictionary( key => key, key => regKey.GetValue(key) );

                if( "\\\\mobile".Equals(RegPath, StringComparison.InvariantCultureIgnoreCase) )
                {
                    Settings.MobileSettings mobSettMob = new Settings.MobileSettings()
                    {
                        _clientSettingsPIN = Settings.GetJSONSettingsAsDict(settsForWebs.Security, "PIN"),

                        _clientSettingsSession = Settings.GetJSONSettingsAsDict(settsForWebs.Security, "MobileSession"),

                        _clientSettingsDataSecurity = Settings.GetJSONSettingsAsDict(settsForWebs.Security, "MobileDataSecurity"),

                        KeyPath = _VaultRoot
                    };
                    
                    mobSettMob.Load(LogicContext, _VaultGUID, true);

                    Update( values, mobSettMob.ToDict(), true );
                }
                
                if( "\\\\AutoFillingOfProperties".Equals(RegPath, StringComparison.InvariantCultureIgnoreCase) )
                {
                    Settings.AutoFillSettings mobSettAutoFill = new Settings.AutoFillSettings()
                    {
                        _clientSettings = Settings.GetJSONSettingsAsDict(settsForWebs.Autofill, "AutoFillingOfProperties"),

                        KeyPath = _VaultRoot
                    };

                    mobSettAutoFill.Load(LogicContext, _VaultGUID, true);
                   
                    Update( values, mobSettAutoFill.ToDict(), true );
                }
            }
            else 
            {
                Settings.VaultLevelSettings vaultSett = new Settings.VaultLevelSettings()
                {
                    _clientSettings = Settings.GetJSONSettingsAsDict(settsForWebs.Web, null),

                    KeyPath = _VaultRoot
                };

                vaultSett.Load(LogicContext, _VaultGUID, true);
                
                Update( values, vaultSett.ToDict(), true );
            }
            return values;
        }

        /// <summary>
        /// Merges source into target in place and returns that same target. A null source throws
        /// ArgumentNullException, and existing keys are overwritten. With skipNulls set to true, a
        /// null source value leaves the target's entry untouched.
        /// </summary>
        public static Dictionary<string, object> Update( Dictionary<string, object> target, Dictionary<string, object> source, bool skipNulls = false )
        {
            if(source == null) throw new ArgumentNullException("source");

            foreach(KeyValuePair<string, object> item in source)
            {
                if( item.Value == null && skipNulls ) { continue; }

                target[item.Key] = item.Value.ToString();
            }

            return target;
        }
    }
}
