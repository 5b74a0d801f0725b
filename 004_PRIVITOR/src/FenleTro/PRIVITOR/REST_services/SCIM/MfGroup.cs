/*
 * Wraps an M-Files UserGroupAdmin so SCIM group requests can read, create and change vault groups.
 * SCIM ids are vault ids negated, so SCIM id -5 addresses vault group 5. Instance methods edit the
 * held groupAdmin in memory: UpdateGroup, RemoveField, AddMembers, ReplaceMembers and
 * DeleteMembers take effect only once SaveGroup() writes the group back, while SaveGroup(host)
 * inserts a new group. The static Fast methods and DeleteGroup act directly on the vault and
 * bypass any held instance. ScimGroup reads the held group through the internal group binding to
 * build responses.
 */
using System;
using System.Collections.Generic;
using MFilesAPI;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using static BriviNor.Structs.Scim.ScimGroup;

namespace BriviNor.Structs.Scim
{
    public class MfGroup
    {
        private MFilesAPI.Vault vault { get; set; }
        private UserGroupAdmin groupAdmin { get; set; }

        /// <summary>
        /// Wraps a group already loaded from the vault and is used by GetGroup, so later edits can
        /// be written back with SaveGroup().
        /// </summary>
        private MfGroup(MFilesAPI.Vault vault, UserGroupAdmin group)
        {
            this.groupAdmin = group;
            this.vault = vault;
        }

        /// <summary>
        /// Builds an unsaved group that holds only the SCIM displayName; SaveGroup(host) must be
        /// called to create it in the vault and receive its ID.
        /// </summary>
        public MfGroup(MFilesAPI.Vault vault, ScimGroup newGroup)
        {
            this.vault = vault;
            this.groupAdmin = new UserGroupAdmin();
            this.group.Name = newGroup.displayName;
        }

        /// <summary>
        /// groupID is the SCIM id as text, and int.Parse throws FormatException on non-numeric
        /// input before any vault call.
        /// </summary>
        public static MfGroup GetGroup(MFilesAPI.Vault vault, string groupID)
        {
            return GetGroup(vault, int.Parse(groupID));
        }
        public static MfGroup GetGroup(MFilesAPI.Vault vault, int groupID)
        {
            // The SCIM id is negated to reach the vault group, so "-7" parses to -7 and loads
            // group 7.
            var group = vault.UserGroupOperations.GetUserGroupAdmin(-groupID);
            return new MfGroup(vault, group);

        }
        public static List<ScimGroup> GetGroups(MFilesAPI.Vault vault, string host, Attributes fields, ScimFilter filter)
        {
            var sResults = new List<ScimGroup>();
            UserGroupsAdmin an_UserGroups = vault.UserGroupOperations.GetUserGroupsAdmin();
            // Checked once, so every group in the loop skips its member lookups when the caller
            // excluded members.
            var excludeMembers = Attributes.IsExcluded(fields, "members");

            foreach (UserGroupAdmin group in an_UserGroups)
            {
                // Each group is converted in full before filtering, so the filter sees all
                // attributes even when fields later trims them.
                ScimGroup usource = new ScimGroup(group, host, vault, excludeMembers);
                if (filter == null || filter.TestItem(usource))
                    sResults.Add(usource.SelectFields(fields));
            }

            return sResults;
        }

        public static void DeleteGroup(MFilesAPI.Vault vault, string groupID)
        {
            // Uses the same negation as GetGroup, so SCIM id "-4" removes vault group 4.
            vault.UserGroupOperations.RemoveUserGroupAdmin(-int.Parse(groupID));
        }

        public ScimGroup SaveGroup(string host)
        {
            // The admin object returned by the vault replaces the local one, so the ScimGroup
            // built next carries the ID assigned on insert.
            groupAdmin = vault.UserGroupOperations.AddUserGroupAdmin(groupAdmin);

            return new ScimGroup(this, host, vault);
        }

        public bool UpdateGroup(ScimGroup newGroup, bool emptyAlso, out string errorMsg)
        {
            // A request id that differs from group.ID is rejected before any field changes.
            if (newGroup.id.HasValue && this.group.ID != newGroup.id)
            {
                errorMsg = "Attribute 'id' is readOnly.";
                return false;
            }

            // With emptyAlso the displayName is copied even when it is null, which clears the
            // name; otherwise a missing displayName leaves the name unchanged.
            if (emptyAlso || (newGroup != null && newGroup.displayName != null))
            {
                this.groupName = newGroup.displayName;
            }

            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// Matches member paths with a quoted value, e.g. members[value eq "12"]; the captured text
        /// goes to int.Parse, which throws FormatException if it holds non-digit word characters.
        /// </summary>
        private static Regex pathRegex = new Regex("^members\\[value\\s+eq\\s+\"(-?\\w+)\"\\]$");
        /// <summary>
        /// Matches the same path with an unquoted number, e.g. members[value eq -3], where the
        /// minus sign marks a group member.
        /// </summary>
        private static Regex pathRegexInt = new Regex("^members\\[value\\s+eq\\s+(-?\\d+)\\]$");

        /// <summary>
        /// Returns true after removing one member straight from the vault, or false with no vault
        /// call when fieldname is not a single-member path. groupId is negated, so group -2 with
        /// path value 12 removes user 12 from vault group 2.
        /// </summary>
        public static bool FastRemoveMember(MFilesAPI.Vault vault, string fieldname, int groupId)
        {
            var pathMatch = pathRegex.Match(fieldname);
            if (pathMatch.Success)
            {
                int userId = int.Parse(pathMatch.Groups[1].Value);
                vault.UserOperationsEx.RemoveMemberFromUserGroup(-groupId, userId);
                return true;
            }

            var pIntMatch = pathRegexInt.Match(fieldname);
            if (pIntMatch.Success)
            {
                int userId = int.Parse(pIntMatch.Groups[1].Value);
                vault.UserOperationsEx.RemoveMemberFromUserGroup(-groupId, userId);
                return true;
            }

            return false;
        }

        public bool RemoveField(string fieldname)
        {
            // Names are compared case-sensitively, so only the lowercase forms here are
            // recognised; unknown paths return false.
            switch (fieldname)
            {
                case "displayname":
                    groupName = null; break;
                case "members":
                    DeleteMembers(); break;
                default:
                    // Both patterns are tried, the quoted form wins, and a path matching neither
                    // makes the method return false.
                    var pathMatch = pathRegex.Match(fieldname);
                    var pIntMatch = pathRegexInt.Match(fieldname);
                    if (pathMatch.Success)
                    {
                        DeleteMember(pathMatch.Groups[1].Value);
                    }
                    else if (pIntMatch.Success)
                    {
                        DeleteMember(pIntMatch.Groups[1].Value);
                    }
                    else
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }

        public void SaveGroup()
        {
            // Writes the held groupAdmin, including in-memory name and member changes, back to the
            // existing vault group.
            vault.UserGroupOperations.UpdateUserGroupAdmin(this.groupAdmin);
        }

        public void DeleteMembers()
        {
            // The member collection is indexed from 1, as ReadMembers also assumes. Removing from
            // the highest index downward keeps the remaining indices valid: with Count 3 it
            // removes 3, then 2, then 1.
            for (int i = group.Members.Count; i > 0; i--)
            {
                group.Members.Remove(i);
            }
        }
        public bool AddMembers(IEnumerable<GroupMember> members, out string errorMsg)
        {
            // Holds the id being added so the error message names the member that failed. Members
            // added before the failure stay in the held group.
            int userId = 0;
            try
            {
                // A null member list counts as nothing to add and succeeds.
                if (members != null)
                {
                    foreach (GroupMember member in members)
                    {
                        userId = member.value;
                        group.AddMember(userId);
                    }
                }
            }
            catch (COMException)
            {
                errorMsg = "Error when adding member " + userId;
                return false;
            }

            errorMsg = string.Empty;
            return true;
        }

        public static void FastAddMember(MFilesAPI.Vault vault, int UserGroup, int MemberID)
        {
            // Writes to the vault at once. UserGroup is the SCIM group id and is negated, so -2
            // with MemberID 9 adds user 9 to vault group 2.
            vault.UserOperationsEx.AddMemberToUserGroup(-UserGroup, MemberID);
        }

        /// <summary>
        /// Clears and refills only the held member list, and SaveGroup() is still needed to persist
        /// it. A failed add leaves the list partly filled.
        /// </summary>
        public bool ReplaceMembers(List<GroupMember> members, out string errorMsg) {
            DeleteMembers();
            return this.AddMembers(members, out errorMsg);
        }
        public void DeleteMember(string userIdStrId)
        {
            int userId = int.Parse(userIdStrId);
            try
            {
                // IndexOf finds the position of the id in the member collection, and any exception
                // from the lookup or the removal is swallowed.
                group.Members.Remove(group.Members.IndexOf(userId));
            }
            catch
            {
                //ignore
            }
        }

        ///*------ PROPERTY BINDINGS --------*/
        internal UserGroup group
        {
            // Reads and writes the UserGroup inside groupAdmin, so changes made through this
            // binding land in the object that SaveGroup sends to the vault.
            get
            {
                return this.groupAdmin.UserGroup;
            }
            set
            {
                this.groupAdmin.UserGroup = value;
            }
        }
        public int ID
        {
            get
            {
                // This is the vault group ID, which ScimGroup negates to form the SCIM id.
                return group.ID;
            }
        }
        public string groupName
        {
            get
            {
                return group.Name;
            }
            set
            {
                group.Name = value;
            }
        }
        ///*--------------------------------------*/
    }
}
