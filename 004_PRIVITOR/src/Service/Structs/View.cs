/*
 * Represents an M-Files view for clients and stores per-user view state in the Windows registry.
 * The constructor copies the ID, name, common flag, parent, location and level count, and
 * ParseCollection converts view collections in order. ActiveView and IsSearch are kept as strings
 * under a key per vault and per user. UnserializeSearchInfos reads them, and when the key is
 * missing it writes and returns the defaults "/" and "false". SerializeViewInfo creates or opens
 * the key and overwrites both values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using PRIVITOR;
using PRIVITOR.Utils;
using Microsoft.Win32;

namespace BriviNor.Structs
{
    [Serializable]
    public class View : IName
    {
        private string name;
        public int ID;
        public Boolean Common;
        public int Parent;
        [DefaultValue(false)]
        public Boolean ViewCollection;
        public int Depth;
        public ViewLocation ViewLocation;
        private string activeView = null;
        private string isSearch = null;
        public string SearchIn;

        /// <summary>
        /// Name of the subkey under the user's view settings that holds ActiveView and IsSearch.
        /// </summary>
        public const string VIEWINFO = "_ViewInfo";

        public View(MFilesAPI.View view)
        {
            this.ID = view.ID;
            // A null API name becomes an empty string, so Name is never null for views built here.
            this.Name = view.Name == null ? string.Empty : view.Name;
            this.Common = view.Common;
            // Parent and ViewLocation are set only for views that have a parent. Otherwise Parent
            // stays 0 and ViewLocation stays null.
            if (view.HasParent)
            {
                this.Parent = view.Parent;
                this.ViewLocation = new ViewLocation(view.ViewLocation);
            }
            // ViewCollection is true only for views of the display-only-creatable-views type.
            this.ViewCollection = view.ViewType == MFilesAPI.MFViewType.MFViewTypeDisplayOnlyCreatableViews;
            // Depth is the number of levels defined for the view.
            this.Depth = view.Levels.Count;
        }

        public View()
        {
        }


        /// <summary>
        /// Converts the collection
        /// </summary>
        /// <param name="views"></param>
        /// <returns></returns>
        public static View[] ParseCollection(MFilesAPI.Views views)
        {
            List<View> viewInfos = new List<View>();
            foreach (MFilesAPI.View view in views)
            {
                viewInfos.Add(new View(view));
            }
            return viewInfos.ToArray();
        }






        /// <summary>
        /// Converts the collection
        /// </summary>
        /// <param name="views"></param>
        /// <returns></returns>
        public static View[] ParseCollection(IEnumerable<MFilesAPI.View> views)
        {
            List<View> viewInfos = new List<View>();
            foreach (MFilesAPI.View view in views)
            {
                viewInfos.Add(new View(view));
            }
            return viewInfos.ToArray();
        }




        /// <summary>
        /// Implements the Name member for IName and is backed by the private name field.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }


        public string ActiveView
        {
            get
            {
                return this.activeView;
            }
            set
            {
                this.activeView = value;
            }
        }

        public string IsSearch
        {
            get
            {
                return this.isSearch;
            }
            set
            {
                this.isSearch = value;
            }
        }

        /// <summary>
        /// Builds the key path from the context's M-Files version, the vault GUID and the logged-in
        /// user ID, and opens the key read-only under HKEY_LOCAL_MACHINE. The caller treats a null
        /// result as a missing key.
        /// </summary>
        private static RegKey FindViewInfoRegKey( MivaLia.LogicContext context)
        {
            string vaultGuid = context.Vault.GetGUID();
            int userID = context.Vault.CurrentLoggedInUserID;
            string keyPath = @"SOFTWARE\Motive\CyviRel\" + context.MFilesVersion + @"\Server\GARTANO\Data\" + vaultGuid + @"\ViewSettings\" + userID + @"\" + VIEWINFO;
            RegKey viewInfoRegKey = RegistryHelper.OpenKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, keyPath, RegistryHelper.RegSAM.Read);
            return viewInfoRegKey;
        }

        /// <summary>
        /// Opens or creates the same path as FindViewInfoRegKey, with full access. Both methods
        /// must build an identical path, or reads and writes would use different keys.
        /// </summary>
        public static RegKey CreateViewInfoRegKey(MivaLia.LogicContext context)
        {
            string vaultGuid = context.Vault.GetGUID();
            int userID = context.Vault.CurrentLoggedInUserID;
            string keyPath = @"SOFTWARE\Motive\CyviRel\" + context.MFilesVersion + @"\Server\GARTANO\Data\" + vaultGuid + @"\ViewSettings\" + userID + @"\" + VIEWINFO;
            RegKey viewInfoRegKey = RegistryHelper.CreateKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, keyPath, RegistryHelper.RegSAM.AllAccess);
            return viewInfoRegKey;
        }

        public static View UnserializeSearchInfos(MivaLia.LogicContext context)
        {
            View result = new View();
            // A using block accepts a null key, so the missing-key branch below disposes nothing.
            using (RegKey viewInfoRegKey = View.FindViewInfoRegKey(context))
            {
                if (viewInfoRegKey != null)
                {
                    // Each value falls back on its own. For example, a key that holds only
                    // ActiveView still gets IsSearch "false".
                    if (viewInfoRegKey.GetValue("ActiveView") != null)
                        result.ActiveView = viewInfoRegKey.GetValue("ActiveView").ToString();
                    else
                        result.ActiveView = "/";
                    if (viewInfoRegKey.GetValue("IsSearch") != null)
                        result.IsSearch = viewInfoRegKey.GetValue("IsSearch").ToString();
                    else
                        result.IsSearch = "false";

                }
                else
                {
                    result.ActiveView = "/";
                    result.IsSearch = "false";
                    // The first read for a user writes the defaults, so later reads find the key.
                    // This path needs write access under HKEY_LOCAL_MACHINE.
                    View.SerializeViewInfo(context, result);
                }
            }
            return result;
        }

        public static void SerializeViewInfo(MivaLia.LogicContext context, View viewInfo)
        {
            using (RegKey viewInfoRegKey = View.CreateViewInfoRegKey(context))
            {

                // Both settings are stored as registry strings, replacing any earlier values.
                viewInfoRegKey.SetValue("ActiveView", viewInfo.ActiveView, RegistryValueKind.String);
                viewInfoRegKey.SetValue("IsSearch", viewInfo.IsSearch, RegistryValueKind.String);

            }
        }
    }
}
