/*
 * Translates repository-side ACL subjects into internal user or group subjects for access control
 * entries. The constructor fills a lookup keyed by repository name and repository subject id from
 * a list of mappings, keeping only user and group entries. GetSubject builds the internal subject
 * directly when the incoming subject carries an internal integer identity, and otherwise falls
 * back to that lookup. The map is filled once and only read afterwards.
 */
using Acl = CyviRel.Common.Types.Acl;
using System.Collections.Generic;
using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    public class AclSubjectMap
    {
        /// <summary>
        /// The key compares both strings by value, so the same repository subject id under two
        /// repository names gives two separate entries.
        /// </summary>
        private readonly Dictionary<Tuple<string, string>, Acl.AccessControlEntrySubject> subjectsByRepoNameAndId = new Dictionary<Tuple<string, string>, Acl.AccessControlEntrySubject>();

        public AclSubjectMap(IEnumerable<CyviRel.Common.Types.RepositoryAclSubject> subjects)
        {
            foreach (var subject in subjects)
            {
                Acl.AccessControlEntrySubject connectorSubject = null;

                // Only group and user mappings are kept; any other internal subject type is
                // skipped without an error.
                if (subject.InternalSubjectType == Acl.AccessControlEntrySubjectType.ACE_SUBJECT_TYPE_GROUP)
                {
                    connectorSubject = Acl.AccessControlEntrySubject.Group(subject.InternalSubjectId);
                }
                else if (subject.InternalSubjectType == Acl.AccessControlEntrySubjectType.ACE_SUBJECT_TYPE_USER)
                {
                    connectorSubject = Acl.AccessControlEntrySubject.User(subject.InternalSubjectId);
                }
                else
                {
                    // Unexpected acl entry subject type.
                    continue;
                }

                // Dictionary.Add throws ArgumentException on a repeated key, so two mappings with
                // the same repository name and subject id abort construction.
                subjectsByRepoNameAndId.Add(Tuple.Create(subject.RepositoryName, subject.RepositorySubjectId), connectorSubject);
            }
        }

        public Acl.AccessControlEntrySubject GetSubject(string repositoryName, Subject subject)
        {
            Acl.AccessControlEntrySubject connectorSubject = null;

            // Subjects with an internal integer identity skip the lookup entirely and need no
            // prior mapping.
            if (subject is IInternalIdentity<int> internalId)
            {
                connectorSubject = new Acl.AccessControlEntrySubject();
                if (subject.SubjectType == SubjectType.User)
                {
                    connectorSubject.Type = Acl.AccessControlEntrySubjectType.ACE_SUBJECT_TYPE_USER;
                    // The sign check comes first because Convert.ToUInt32 throws OverflowException
                    // for negative values.
                    if(internalId.InternalIdentity < 0)
                    {
                        // Special value which means Unknown User. This will be converted to the built-in Unknown User name.
                        connectorSubject.Data.User = uint.MaxValue;
                    }
                    else
                    {
                        connectorSubject.Data.User = Convert.ToUInt32(internalId.InternalIdentity);
                    }
                }
                else if (subject.SubjectType == SubjectType.UserGroup)
                {
                    connectorSubject.Type = Acl.AccessControlEntrySubjectType.ACE_SUBJECT_TYPE_GROUP;
                    if (internalId.InternalIdentity < 0)
                    {
                        // Special value which means Unknown User. This will be converted to the built-in Unknown User name.
                        connectorSubject.Data.Group = uint.MaxValue;
                    }
                    else
                    {
                        connectorSubject.Data.Group = Convert.ToUInt32(internalId.InternalIdentity);
                    }
                }
                else
                {
                    // Any other subject type throws here instead of returning null.
                    throw new NotImplementedException("Only users and user groups are supported for permissions.");
                }                
            }
            else
            {
                // On a miss TryGetValue sets connectorSubject to null, so unmapped subjects come
                // back as null.
                subjectsByRepoNameAndId.TryGetValue(
                    Tuple.Create(repositoryName, subject.Identity.Id), out connectorSubject);
            }


            return connectorSubject;
        }
    }
}
