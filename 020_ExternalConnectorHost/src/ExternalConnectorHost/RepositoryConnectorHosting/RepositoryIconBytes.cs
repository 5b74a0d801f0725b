/*
 * Holds raw icon bytes together with the external repository name and icon id that identify them.
 * All three are set once in the constructor and cannot change afterwards.
 */
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using System;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    public class RepositoryIconBytes
    {
        public RepositoryIconBytes(string externalRepositoryName, string iconId, byte[] iconBytes)
        {
            this.ExternalRepositoryName = externalRepositoryName;
            this.IconId = iconId;
            this.Icon = iconBytes;
        }

        /// <summary>
        /// Joins repository name and icon id with a dot, so repository Docs and icon folder give
        /// Docs.folder.
        /// </summary>
        public override string ToString()
        {
            return ExternalRepositoryName + "." + IconId;
        }

        public string ExternalRepositoryName { get; }

        public string IconId { get; }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Performance",
            "CA1819:PropertiesShouldNotReturnArrays",
            Justification = "Byte array is a reasonable format for icon data.")]
        public byte[] Icon { get; } 
    }
}
