/*
 * Reads and writes per-user list display settings in the Windows registry for one view-settings
 * ID: view mode, grouping, objects-per-group limit and metadata pane. Each Serialize method
 * creates or opens the user's key and writes one value. UnserializeViewMode opens the user's key,
 * falls back to a shared default key, and returns null when neither exists. Every path combines
 * the M-Files version, the vault GUID, the user ID or "default", and the settings ID.
 */
using System;
using BriviNor.Structs;
using PRIVITOR.Utils;
using Microsoft.Win32;

namespace BriviNor.Structs
{
    [Serializable]
    public class ViewModeInfo
    {
        public int ViewMode;
        /// <summary>
        /// Holds the GroupingInfo enum read from the registry value named "GroupingInfo".
        /// </summary>
        public GroupingInfo DisplayMode;
        /// <summary>
        /// Written by SerializeGroupLimit but not filled by UnserializeViewMode.
        /// </summary>
        public string GroupLimit;
        public int MetadataAtRightPane;

        public static void SerializeViewMode(MivaLia.LogicContext context, string viewSettingsID, int viewMode)
        {
            using ( RegKey columnInfoRegKey = ViewModeInfo.CreateColumnInfoRegKey( context, viewSettingsID ) )
            {
                // ViewMode, GroupingInfo and MetadataAtRightPane are stored as DWORDs.
                // ObjectsPerGroupLimit is stored as a string.
                columnInfoRegKey.SetValue("ViewMode", viewMode, RegistryValueKind.DWord);

            }
        }

        public static void SerializeGroupLimit(MivaLia.LogicContext context, string viewSettingsID, string GroupLimit)
        {
            using (RegKey columnInfoRegKey = ViewModeInfo.CreateColumnInfoRegKey(context, viewSettingsID))
            {
                columnInfoRegKey.SetValue("ObjectsPerGroupLimit", GroupLimit, RegistryValueKind.String);

            }
        }


        public static void SerializeMetadataAtRightPane(MivaLia.LogicContext context, string viewSettingsID, int metadataAtRightPane)
        {
            using (RegKey columnInfoRegKey = ViewModeInfo.CreateColumnInfoRegKey(context, viewSettingsID))
            {
                columnInfoRegKey.SetValue("MetadataAtRightPane", metadataAtRightPane, RegistryValueKind.DWord);

            }
        }

        public static void SerializeGroupInfo(MivaLia.LogicContext context, string viewSettingsID, GroupingInfo groupValue)
        {
            using (RegKey columnInfoRegKey = ViewModeInfo.CreateColumnInfoRegKey(context, viewSettingsID))
            {
                // The enum is stored as its underlying integer and read back with a cast in
                // UnserializeViewMode.
                columnInfoRegKey.SetValue("GroupingInfo", (int)groupValue, RegistryValueKind.DWord);

            }
        }

        
        public static ViewModeInfo UnserializeViewMode(MivaLia.LogicContext context, string viewSettingsID)
        {
            ViewModeInfo result = null;
            using (RegKey viewInfoRegKey = ViewModeInfo.FindColumnInfoRegKey(context, viewSettingsID))
            {
                if (viewInfoRegKey != null)
                {
                    result = new ViewModeInfo();
                    // Missing values default to view mode 1, grouping 0 and metadata pane 1. Each
                    // value is parsed from its text, so a DWORD 3 reads as "3" and then 3, while
                    // non-numeric text throws a FormatException.
                    result.ViewMode = int.Parse(viewInfoRegKey.GetValue("ViewMode", 1).ToString());
                    result.DisplayMode = (GroupingInfo)int.Parse(viewInfoRegKey.GetValue("GroupingInfo", 0).ToString());
                    result.MetadataAtRightPane = int.Parse(viewInfoRegKey.GetValue("MetadataAtRightPane", 1).ToString());

                    viewInfoRegKey.Close();
                }

            }
            // Returns null when neither the user's key nor the default key exists, so callers must
            // check for null.
            return result;
        }
        public static RegKey FindColumnInfoRegKey(MivaLia.LogicContext context, string viewSettingsID)
        {
            string vaultGuid = context.Vault.GetGUID();
            int userID = context.Vault.CurrentLoggedInUserID;
            string keyPath = @"SOFTWARE\Motive\CyviRel\" + context.MFilesVersion + @"\Server\GARTANO\Data\" + vaultGuid + @"\ViewSettings\" + userID + @"\" + viewSettingsID;
            RegKey viewInfoRegKey = RegistryHelper.OpenKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, keyPath, RegistryHelper.RegSAM.Read);
            // Falls back to the "default" subkey in place of the user ID. Writes always go to the
            // user's path, so the first save creates a user key that takes precedence over the
            // default from then on.
            if (viewInfoRegKey == null)
            {
                keyPath = @"SOFTWARE\Motive\CyviRel\" + context.MFilesVersion + @"\Server\GARTANO\Data\" + vaultGuid + @"\ViewSettings\default\" + viewSettingsID;
                viewInfoRegKey = RegistryHelper.OpenKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, keyPath, RegistryHelper.RegSAM.Read);
            }
            return viewInfoRegKey;
        }

        /// <summary>
        /// Always creates or opens the user's own key, never the default one.
        /// </summary>
        public static RegKey CreateColumnInfoRegKey(MivaLia.LogicContext context, string viewSettingsID)
        {
            string vaultGuid = context.Vault.GetGUID();
            int userID = context.Vault.CurrentLoggedInUserID;
            string keyPath = @"SOFTWARE\Motive\CyviRel\" + context.MFilesVersion + @"\Server\GARTANO\Data\" + vaultGuid + @"\ViewSettings\" + userID + @"\" + viewSettingsID;
            RegKey viewInfoRegKey = RegistryHelper.CreateKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, keyPath, RegistryHelper.RegSAM.AllAccess);
            return viewInfoRegKey;
        }

    }
}
