/*
 * Extension methods that throw ArgumentException with the message "data" when a FolderData or
 * ObjectVersionData reports IsValid as false, and return silently otherwise.
 */
using CyviRel.Extensibility.ExternalRepositories;
using System;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    public static class Validation
    {
        public static void AssertValidity(this FolderData data)
        {
            if (!data.IsValid())
            {
                throw new ArgumentException("data");
            }
        }

        public static void AssertValidity(this ObjectVersionData data)
        {
            if (!data.IsValid())
            {
                throw new ArgumentException("data");
            }
        }
    }
}
