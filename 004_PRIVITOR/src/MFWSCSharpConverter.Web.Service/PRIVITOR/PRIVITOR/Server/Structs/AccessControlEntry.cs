/*
 * Converts M-Files access control entries into a plain, field-based form and back again. The
 * constructor copies the permissions and identity from an entry key and data pair, and expands
 * pseudo-users into a list of ID and type pairs. The two ParseCollection overloads that read from
 * M-Files walk a container's keys and build one entry per key. The reverse overload builds a new
 * AccessControlList and adds each entry through ToMFType, which does not carry pseudo-user
 * identity across.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BriviNor.Structs
{
    public class AccessControlEntry
    {
        public MFilesAPI.MFPermission ChangePermissionsPermission;
        public MFilesAPI.MFPermission EditPermission;
        public MFilesAPI.MFPermission ReadPermission;
        public MFilesAPI.MFPermission DeletePermission;
        [DefaultValue(false)]
        public Boolean IsGroup;

        public int UserOrGroupID;
        public string UserOrGroupName;

        public Boolean IsPsudoUser;

        public List<UserOrGroupIDObject> PsudoUserID;

        public Boolean HasConcreteUserOrGruopID;

        public AccessControlEntry(MFilesAPI.AccessControlEntryKey entryKey, MFilesAPI.AccessControlEntryData entryData)
        {
            ChangePermissionsPermission = entryData.ChangePermissionsPermission;
            EditPermission = entryData.EditPermission;
            ReadPermission = entryData.ReadPermission;
            DeletePermission = entryData.DeletePermission;
            IsGroup = entryKey.IsGroup;

            // When the key reports int.MinValue, the ID is not copied, so UserOrGroupID keeps its
            // default of 0.
            if (int.MinValue != entryKey.UserOrGroupID)
                this.UserOrGroupID = entryKey.UserOrGroupID;
            HasConcreteUserOrGruopID = entryKey.HasConcreteUserOrGroupID;
            this.IsPsudoUser = entryKey.IsPseudoUser;
            // PsudoUserID stays null for non-pseudo entries, and also for pseudo entries whose
            // resolved list is empty, because the list is only created when the first resolved ID
            // arrives.
            if (this.IsPsudoUser)
                foreach (MFilesAPI.UserOrUserGroupID uouid in entryKey.GetResolvedPseudoUserOrGroupIDs())
                {
                    if (this.PsudoUserID == null)
                        this.PsudoUserID = new List<UserOrGroupIDObject>();

                    UserOrGroupIDObject obj = new UserOrGroupIDObject();
                    obj.UserOrGroupID = uouid.UserOrGroupID;
                    // The enum type is stored as its integer value.
                    obj.UserOrGruopType = (int)uouid.UserOrGroupType;

                    this.PsudoUserID.Add(obj);
                   
                }
        }
        /// <summary>
        /// Leaves every field at its default: IsGroup false, UserOrGroupID 0 and PsudoUserID null.
        /// </summary>
        public AccessControlEntry()
        { 
        }

        /// <summary>
        /// Copies the four permissions and IsGroup. UserOrGroupID is set only when the entry is not
        /// a pseudo-user, and neither PsudoUserID nor HasConcreteUserOrGruopID is written to the
        /// result.
        /// </summary>
        public MFilesAPI.AccessControlEntry ToMFType()
        {
            MFilesAPI.AccessControlEntry entry = new MFilesAPI.AccessControlEntry();

            entry.ChangePermissionsPermission = this.ChangePermissionsPermission;
            entry.EditPermission = this.EditPermission;
            entry.ReadPermission = this.ReadPermission;
            entry.DeletePermission = this.DeletePermission;
            entry.IsGroup = this.IsGroup;

            if (!IsPsudoUser)
                entry.UserOrGroupID = this.UserOrGroupID;

            return entry;
        }

        public static List<AccessControlEntry> ParseCollection(MFilesAPI.AccessControlList list)
        {
            // A null list returns null, not an empty list.
            if (list == null)
                return null;

            // Only entries held in the list's CustomComponent are read.
            MFilesAPI.AccessControlEntryContainer container = list.CustomComponent.AccessControlEntries;
            List<AccessControlEntry> ret = new List<AccessControlEntry>();

            foreach (MFilesAPI.AccessControlEntryKey key in container.GetKeys())
            {
                MFilesAPI.AccessControlEntryData data = container.At(key);

                ret.Add(new AccessControlEntry(key, data));
            }

            return ret;
        }

        /// <summary>
        /// This overload behaves like the one above, but it starts directly from an entry
        /// container.
        /// </summary>
        public static List<AccessControlEntry> ParseCollection(MFilesAPI.AccessControlEntryContainer aclContainer)
        {
            if (aclContainer == null)
                return null;

            MFilesAPI.AccessControlEntryContainer container = aclContainer;
            List<AccessControlEntry> ret = new List<AccessControlEntry>();

            foreach (MFilesAPI.AccessControlEntryKey key in container.GetKeys())
            {
                MFilesAPI.AccessControlEntryData data = container.At(key);

                ret.Add(new AccessControlEntry(key, data));
            }

            return ret;
        }

        public static MFilesAPI.AccessControlList ParseCollection(List<AccessControlEntry> list)
        {
            // Unlike the reading overloads, a null input returns an empty AccessControlList
            // instead of null.
            if (list == null)
                return new MFilesAPI.AccessControlList();

            MFilesAPI.AccessControlList container = new MFilesAPI.AccessControlList();

            foreach (AccessControlEntry entry in list)
            {
                container.Add(-1, entry.ToMFType());
            }
            return container;
        }
    }

    /// <summary>
    /// Holds one resolved pseudo-user member as an ID and an integer type.
    /// </summary>
    public class UserOrGroupIDObject
    {
        public int UserOrGroupID;
        public int UserOrGruopType;
    }
}
