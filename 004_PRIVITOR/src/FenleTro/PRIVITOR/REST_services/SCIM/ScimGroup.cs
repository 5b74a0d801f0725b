/*
 * Defines the SCIM Group resource and its member entries as serializable data filled from M-Files
 * groups. SCIM ids are vault group IDs negated, and the sign of a member id tells a nested group
 * (negative) from a user (positive), which decides the member's ref link. Constructors read the
 * vault directly or take an MfGroup or a UserGroupAdmin, and SelectFields produces a trimmed copy
 * for responses limited to certain attributes.
 */
using System;
using System.Collections.Generic;
using MFilesAPI;

namespace BriviNor.Structs.Scim
{
    /// <summary>
    /// Representation of SCIM group.
    /// </summary>
    [Serializable]
    public class ScimGroup
    {
        [Serializable]
        public class GroupMember
        {
            /// <summary>
            /// A signed id: negative for a nested group, positive for a user.
            /// </summary>
            public int value;
            public string display;
            public Uri @ref;

            public GroupMember() { }
            public GroupMember(int id, string displayName, string host)
            {
                value = id;
                display = displayName;
                if (id < 0) {
                    @ref = new Uri(string.Format("https://" + host + "/REST/scim/Groups/{0}", id.ToString()));
                } else {
                    @ref = new Uri(string.Format("https://" + host + "/REST/scim/Users/{0}", id.ToString()));
                }
            }

            public GroupMember SelectFields(Attributes attr) {
                var result = new GroupMember();

                // value is always kept; display and ref are copied only when requested.
                result.value = this.value;
                if (Attributes.DoInclude(attr, "members.display"))
                    result.display = this.display;
                if (Attributes.DoInclude(attr, "members.ref"))
                    result.@ref = this.@ref;

                return result;
            }
        }

        public string[] schemas;
        /// <summary>
        /// The vault group ID negated, so vault group 5 is exposed as -5.
        /// </summary>
        public int? id;
        public string displayName;
        public string externalId;
        public List<GroupMember> members; // optional
        public ScimMetadata meta;


        public ScimGroup() { }
        public ScimGroup(MfGroup mfGroup, string host, MFilesAPI.Vault vault)
        {
            // The ID is negated for SCIM, and externalId reuses the group name.
            this.id = -mfGroup.ID;
            this.displayName = mfGroup.groupName;
            this.externalId = mfGroup.groupName;
            this.members = ReadMembers(mfGroup.group, vault, host, null);
            this.schemas = new string[] { "urn:ietf:params:scim:schemas:core:2.0:Group" };
            this.meta = new ScimMetadata(host, ScimMetadata.ResourceType.Group, -mfGroup.ID);
        }

        public ScimGroup(MFilesAPI.Vault vault, string groupID, string host, bool excludeMembers = false)
        {
            // groupID is a SCIM id, so "-5" parses to -5 and loads vault group 5; the stored id is
            // negated back to -5.
            UserGroupAdmin Eadmg = vault.UserGroupOperations.GetUserGroupAdmin(-int.Parse(groupID));
            this.id = -Eadmg.UserGroup.ID;
            this.externalId = Eadmg.UserGroup.Name;
            this.displayName = Eadmg.UserGroup.Name;
            if (!excludeMembers) {
                // Members are read through a separate GetUserGroup call. With excludeMembers the
                // list stays null.
                var group = vault.UserGroupOperations.GetUserGroup(Eadmg.UserGroup.ID);
                this.members = ReadMembers(group, vault, host, null);
            }
            this.schemas = new string[] { "urn:ietf:params:scim:schemas:core:2.0:Group" };
            this.meta = new ScimMetadata(host, ScimMetadata.ResourceType.Group, -Eadmg.UserGroup.ID);
        }
        /// <summary>
        /// Used by MfGroup.GetGroups; this constructor leaves schemas and meta null.
        /// </summary>
        internal ScimGroup(UserGroupAdmin adminGroup, string host, MFilesAPI.Vault vault, bool excludeMembers = false)
        {
            this.id = -adminGroup.UserGroup.ID;
            this.externalId = adminGroup.UserGroup.Name;
            this.displayName = adminGroup.UserGroup.Name;
            if (!excludeMembers) {
                var group = vault.UserGroupOperations.GetUserGroup(adminGroup.UserGroup.ID);
                this.members = ReadMembers(group, vault, host, null);
            }
        }
        public ScimGroup SelectFields(Attributes attr) {
            // Without an attribute selection, the same instance is returned rather than a copy.
            if (attr == null || attr.setAttr == null)
                return this;
            var result = new ScimGroup();

            // id, schemas and meta are kept whatever the selection.
            result.id = this.id;
            if (Attributes.DoInclude(attr, "externalid"))
                result.externalId = this.externalId;
            if (Attributes.DoInclude(attr, "displayname"))
                result.displayName = this.displayName;
            // When all member sub-attributes are wanted, the list is shared. When only some are,
            // each member is trimmed with GroupMember.SelectFields.
            if (Attributes.IncludeAll(attr, "members"))
                result.members = this.members;
            else if (Attributes.IncludeAny(attr, "members")) {
                result.members = new List<GroupMember>();
                foreach (var m in this.members)
                    result.members.Add(m.SelectFields(attr));
            }

            result.schemas = this.schemas;
            result.meta = this.meta;

            return result;
        }
        private List<GroupMember> ReadMembers(MFilesAPI.UserGroup group, MFilesAPI.Vault vault, string host, Attributes attr)
        {
            var members = new List<GroupMember>();
            // The member collection is indexed from 1 through Count.
            for (int i = 1; i <= group.Members.Count; i++)
            {
                int userID = group.Members[i];
                // A failure while looking up one member skips only that member.
                try
                {
                    // Negative entries are nested groups, looked up by the negated id, and the
                    // stored value keeps its sign.
                    if (userID < 0)
                    {
                        var memberGroup = vault.UserGroupOperations.GetUserGroup(-userID);
                        members.Add(new GroupMember(userID, memberGroup.Name, host));
                    }
                    else
                    {
                        var user = vault.UserOperations.GetUserAccount(userID);
                        var login = vault.UserOperations.GetLoginAccountOfUser(userID);
                        // A user is listed only when enabled and holding a Windows login.
                        if (user.Enabled && login.AccountType == MFLoginAccountType.MFLoginAccountTypeWindows)
                            members.Add(new GroupMember(userID, login?.FullName, host));
                    }
                }
                catch
                {
                    // IGNORE
                }
            }

            return members;
        }
    }
}
