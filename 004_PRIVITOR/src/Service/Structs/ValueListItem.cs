/*
 * Copies an M-Files value list item into a serializable struct and back again. The constructor
 * reads the name, IDs, hierarchy flags, icon, deletion state, external repository identifiers and
 * permission data. ParseCollection applies it to a whole collection, and ToMFType builds a new API
 * item from the stored fields. The conversion back writes only some fields: the display ID, icon,
 * deletion flag, GUID and automatic-permission flag are not sent back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MFilesAPI;

namespace BriviNor.Structs
{
    [Serializable]
    public class ValueListItem
    {
        public string Name;
        public int ID;
        public int ParentID;
        public int OwnerID;
        public bool HasParent;
        [DefaultValue(false)]
        public bool HasOwner;
        public int ValueListID;
        public string DisplayID;
        public AccessControlList ACLForObjects;
        public Array Icon;
        public bool HasIcon;
        [DefaultValue(false)]
        public bool HasAutomaticPermission;
        [DefaultValue(false)]
        public bool IsDeleted;
        public string ExternalRepositoryName;
        public string ExternalRepositoryObjectID;
        public string ItemGUID;
        
        public ValueListItem(MFilesAPI.ValueListItem item, MFilesAPI.Vault currentVault)
        {
            Name = item.Name;
            ID = item.ID;
            ParentID = item.ParentID;
            OwnerID = item.OwnerID;
            HasParent = item.HasParent;
            HasOwner = item.HasOwner;
            ValueListID = item.ValueListID;
            DisplayID = item.DisplayID;

            Icon = item.Icon;
            // HasIcon is true whenever the API returns any icon array, even an empty one.
            HasIcon = (item.Icon != null);

            IsDeleted = item.Deleted;
            ExternalRepositoryName = item.ExternalRepositoryName;
            ExternalRepositoryObjectID = item.ExternalRepositoryObjectID;
            ItemGUID = item.ItemGUID;
            // This only records that automatic permissions exist for objects. Their contents are
            // not copied.
            if (item.AutomaticPermissionsForObjects != null)
            {
                HasAutomaticPermission = true;
            }
            // The object ACL is wrapped only when it is present. Otherwise the field stays null,
            // and ToMFType then sends null.
            if (item.ACLForObjects != null)
            {
                ACLForObjects = new AccessControlList(item.ACLForObjects);
            }
        }

        public void UpdateAutomaticPermissionFlag(MFilesAPI.Vault currentVault, MFilesAPI.PropertyDef propertyDef)
        {
        }

        public ValueListItem()
        {
        }

        public MFilesAPI.ValueListItem ToMFType()
        {
            MFilesAPI.ValueListItem result = new ValueListItemClass();
            result.Name = Name;
            result.ID = ID;
            result.ParentID = ParentID;
            result.OwnerID = OwnerID;
            result.HasParent = HasParent;
            result.HasOwner = HasOwner;
            result.ValueListID = ValueListID;
            result.ExternalRepositoryName = ExternalRepositoryName;
            result.ExternalRepositoryObjectID = ExternalRepositoryObjectID;
            if (ACLForObjects != null)
            {
                // Only the entries of the ACL's custom component are converted back into the API
                // item's object ACL.
                result.ACLForObjects = AccessControlEntry.ParseCollection(ACLForObjects.CustomComponent.AccessControlEntries);
            }
            else
            {
                result.ACLForObjects = null;
            }
            return result;
        }

        /// <summary>
        /// Items keep the order of the API collection. No sorting is applied.
        /// </summary>
        public static ValueListItem[] ParseCollection(MFilesAPI.ValueListItems values, MFilesAPI.Vault currentVault)
        {
            List<ValueListItem> items = new List<ValueListItem>();
            foreach (MFilesAPI.ValueListItem item in values)
            {

                items.Add(new ValueListItem(item, currentVault));
            }
            return items.ToArray();
        }
    }
}
