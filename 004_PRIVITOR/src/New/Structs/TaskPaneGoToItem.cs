/*
 * Builds the list of go-to shortcuts for a vault's task pane. The list starts with built-in views,
 * and any registry settings for the current user, or else a vault default, are applied on top.
 * Each registry subkey matches an existing item by exact TargetPath: it either removes that item
 * when disabled, or overrides its title and icon. An enabled entry that matches nothing is added
 * as a new item. Empty icons are inferred from the last path segment. GetGoToItems returns only
 * the built-in views for a vault given by GUID, without the registry overlay.
 */
using System.ComponentModel;
using MFilesAPI;
using PRIVITOR.Utils;
using System;
using System.Collections.Generic;
using MivaLia;

namespace BriviNor.Structs
{
    /// <summary>
    /// A serializable shortcut: the display title, the path it opens, an icon name and whether it
    /// is shown.
    /// </summary>
    [Serializable]
    public class TaskPaneGoToItem
    {
        public string Title;
        public string TargetPath;
        public string Icon;
        [DefaultValue(false)]
        public bool Visible;

        public TaskPaneGoToItem(string title, string targetPath, string icon, bool visible)
        {
            Title = title;
            TargetPath = targetPath;
            Icon = icon;
            Visible = visible;
        }

        public TaskPaneGoToItem()
        {
        }

        /// <summary>
        /// Returns null if context is null, and otherwise an array that always starts from the
        /// built-in views. Registry and parsing exceptions are not caught; they propagate after the
        /// finally block closes any open keys.
        /// </summary>
        public static TaskPaneGoToItem[] UnseserializeItems(LogicContext context)
        {
            RegKey regKeyVaultSpecificItemsParent = null;
            RegKey regKeyItem = null;
            var result = new List<TaskPaneGoToItem>();
            try
            {
                if (context == null)
                {
                    return null;
                }

                var vault = context.Vault;
                string vaultGuid = vault.GetGUID();
                // The key path includes the M-Files version, vault GUID and logged-in user ID. A
                // null return from OpenKey is treated as the key being absent, which triggers the
                // fallback to the vault's default subkey.
                var vaultSpecificKey = "SOFTWARE\\Motive\\M-Files\\" + context.MFilesVersion + "\\Server\\GARTANO\\Data\\" + vaultGuid + "\\TaskPaneGoToItems\\" + context.Vault.CurrentLoggedInUserID;
                regKeyVaultSpecificItemsParent = RegistryHelper.OpenKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, vaultSpecificKey, RegistryHelper.RegSAM.Read);
                if (regKeyVaultSpecificItemsParent == null)
                {
                    vaultSpecificKey = "SOFTWARE\\Motive\\M-Files\\" + context.MFilesVersion + "\\Server\\GARTANO\\Data\\" + vaultGuid + "\\TaskPaneGoToItems\\default";
                    regKeyVaultSpecificItemsParent = RegistryHelper.OpenKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, vaultSpecificKey, RegistryHelper.RegSAM.Read);
                }
                // The built-in views are loaded whether or not either registry key exists. With no
                // key, the result is just those views.
                result = GetDefaultViews(vault);
                if (regKeyVaultSpecificItemsParent != null)
                {
                    var subKeyNames = regKeyVaultSpecificItemsParent.GetSubKeyNames();
                    foreach (var itemKeyName in subKeyNames)
                    {
                        // The previous subkey is closed before the next is opened, so at most one
                        // item key is open at a time. The last one is closed in finally.
                        if (regKeyItem != null)
                        {
                            regKeyItem.Close();
                        }
                        regKeyItem = null;
                        regKeyItem = regKeyVaultSpecificItemsParent.OpenSubKey(itemKeyName, RegistryHelper.RegSAM.Read);

                        // Is this configuration for an existing default item?
                        TaskPaneGoToItem goToItem = null;
                        // Matching uses ordinal, case-sensitive string equality and takes only the
                        // first item with that path.
                        var targetPath = regKeyItem.GetValue("TargetPath").ToString();
                        foreach (var item in result)
                        {
                            if (item.TargetPath == targetPath)
                            {
                                goToItem = item;
                                break;
                            }
                        }
                        // Is this item diabled?
                        if (int.Parse(regKeyItem.GetValue("Enabled", 1).ToString()) == 0)
                        {
                            // disabled
                            if (goToItem != null)
                            {
                                // remove default item
                                result.Remove(goToItem);
                            }
                            // A disabled entry that matches no default item is dropped. A missing
                            // Enabled value counts as 1, so any value other than 0 keeps the
                            // entry. A non-numeric value makes int.Parse throw.
                            continue;
                        }
                        // Items added here keep Visible false, because nothing in this loop sets
                        // it. Matched items keep the Visible value from their view.
                        if (goToItem == null)
                        {
                            goToItem = new TaskPaneGoToItem();
                            result.Add(goToItem);    // add new item
                        }
                        // edit
                        goToItem.Title = regKeyItem.GetValue("Title").ToString();
                        goToItem.Icon = regKeyItem.GetValue("Icon", "").ToString();
                        // Title and icon are overwritten even for matched built-in items, so a
                        // registry entry can rename a default view.
                        goToItem.TargetPath = targetPath;

                        // Is there icon set?
                        if (goToItem.Icon == "")
                        {
                            // Select icon to by view type
                            if (goToItem.TargetPath == "/")
                            {
                                goToItem.Icon = "Listing/vault";
                                // Nothing follows the icon block, so this continue only skips the
                                // segment inspection below.
                                continue;
                            }

                            // Looks at the first character after the last slash. For "/V14", pos
                            // is 1 and 'V' gives CommonViewFolder. For "/V5/L12", pos is 4 and 'L'
                            // gives PropertyFolder. With no slash, pos is 0. A trailing slash or
                            // an empty path makes pos equal Length, so the icon stays empty.
                            int pos = goToItem.TargetPath.LastIndexOf("/") + 1;
                            if (pos < goToItem.TargetPath.Length)
                            {
                                // Letters other than those listed leave Icon as an empty string.
                                switch (goToItem.TargetPath[pos])
                                {
                                    case 'V':
                                        goToItem.Icon = "Listing/CommonViewFolder";
                                        break;

                                    case 'B':
                                    case 'C':
                                    case 'D':
                                    case 'E':
                                    case 'I':
                                    case 'L':
                                    case 'M':
                                    case 'O':
                                    case 'P':
                                    case 'R':
                                    case 'S':
                                    case 'T':
                                        goToItem.Icon = "Listing/PropertyFolder";
                                        break;

                                    case 'Y':
                                        goToItem.Icon = "Listing/standard_folder";
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs on both the normal and the exception path, so both registry handles are
                // released either way.
                if (regKeyVaultSpecificItemsParent != null)
                {
                    regKeyVaultSpecificItemsParent.Close();
                }
                regKeyVaultSpecificItemsParent = null;
                if (regKeyItem != null)
                {
                    regKeyItem.Close();
                }
                regKeyItem = null;
            }
            return result.ToArray();
        }

        /// <summary>
        /// Unlike UnseserializeItems, this applies no registry overrides. Any exception, including
        /// a null context, is swallowed, and whatever list was assigned is returned. That is empty
        /// unless GetDefaultViews finished.
        /// </summary>
        public static TaskPaneGoToItem[] GetGoToItems(LogicContext context, string guid)
        {
            var goToItems = new List<TaskPaneGoToItem>();
            try
            {
                if (guid == "_root")
                {
                    // this disables vault user interface admin tab
                    return goToItems.ToArray();
                }
                MFilesAPI.Vault vault = null;
                bool toBeLoggedOut = false;
                // The GUID is compared case-insensitively. The context's vault is reused only when
                // it is logged in and matches; otherwise a separate vault session is opened
                // through the connection.
                if (context.Vault != null && context.Vault.LoggedIn && String.Equals(context.Vault.GetGUID(),guid,StringComparison.InvariantCultureIgnoreCase))
                {
                    vault = context.Vault;
                }
                else
                {
                    vault = context.Connection.GetVault(guid);
                    toBeLoggedOut = true;
                }

                goToItems = TaskPaneGoToItem.GetDefaultViews(vault);

                // Only a session opened in this method is logged out; the context's own vault is
                // left logged in.
                if (toBeLoggedOut)
                {
                    vault.LogOutSilent();
                }
            }
            catch (Exception)
            {
            }
            return goToItems.ToArray();
        }

        /// <summary>
        /// Each built-in view is fetched in its own try, so a COMException drops only that view.
        /// Other exception types propagate. The root item is always first, then the views that were
        /// found, in a fixed order, each with a fixed path.
        /// </summary>
        private static List<TaskPaneGoToItem> GetDefaultViews(MFilesAPI.Vault vault)
        {
            var list = new List<TaskPaneGoToItem>();
            MFilesAPI.View viewbyRecentlyAccessed = null;
            try
            {
                // This variable holds the recently-accessed view, which gets path "/V14".
                viewbyRecentlyAccessed = vault.ViewOperations.GetBuiltInView(MFBuiltInView.MFBuiltInViewRecentlyAccessedByMe);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                viewbyRecentlyAccessed = null;
            }

            MFilesAPI.View viewbyVaultStructure = null;
            try
            {
                // Despite its name, this variable holds the checked-out-to-current-user view,
                // which gets path "/V5".
                viewbyVaultStructure = vault.ViewOperations.GetBuiltInView(MFBuiltInView.MFBuiltInViewCheckedOutToCurrentUser);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                viewbyVaultStructure = null;
            }

            MFilesAPI.View ivew = null;
            try
            {
                // The inbox view is added only when the MobileApp app setting equals "true",
                // ignoring case. A missing setting compares unequal, so it is skipped.
                if (string.Compare(System.Configuration.ConfigurationManager.AppSettings["MobileApp"], "true", true) == 0)
                {
                    ivew = vault.ViewOperations.GetBuiltInView(MFBuiltInView.MFBuiltInViewInbox);
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                ivew = null;
            }

            MFilesAPI.View viewbyStrFavorites = null;
            try
            {
                viewbyStrFavorites = vault.ViewOperations.GetBuiltInView(MFBuiltInView.MFBuiltInViewFavorites);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                viewbyStrFavorites = null;
            }

            MFilesAPI.View viewbyNames = null;
            try
            {
                // This variable holds the assigned-to-me view, which gets path "/V9".
                viewbyNames = vault.ViewOperations.GetBuiltInView(MFBuiltInView.MFBuiltInViewAssignedToMe);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                viewbyNames = null;
            }

            // The root entry has an empty title and is always visible. It also uses the same path
            // "/" that the registry icon inference handles separately.
            list.Add(new TaskPaneGoToItem("", "/", "Listing/vault", true));
            if (viewbyRecentlyAccessed != null)
            {
                list.Add(new TaskPaneGoToItem(viewbyRecentlyAccessed.Name, "/V14", "Listing/CommonViewFolder", viewbyRecentlyAccessed.Visible));
            }
            if (viewbyVaultStructure != null)
            {
                list.Add(new TaskPaneGoToItem(viewbyVaultStructure.Name, "/V5", "Listing/CommonViewFolder", viewbyVaultStructure.Visible));
            }
            if (ivew != null)
            {
                list.Add(new TaskPaneGoToItem(ivew.Name, "/V7", "Listing/CommonViewFolder", ivew.Visible));
            }
            if (viewbyStrFavorites != null)
            {
                // Favorites is the only built-in view with its own icon; the others use
                // CommonViewFolder, matching what the 'V' rule would infer for their paths.
                list.Add(new TaskPaneGoToItem(viewbyStrFavorites.Name, "/V15", "Listing/favorites", viewbyStrFavorites.Visible));
            }
            if (viewbyNames != null)
            {
                list.Add(new TaskPaneGoToItem(viewbyNames.Name, "/V9", "Listing/CommonViewFolder", viewbyNames.Visible));
            }
            return list;
        }
    }
}
