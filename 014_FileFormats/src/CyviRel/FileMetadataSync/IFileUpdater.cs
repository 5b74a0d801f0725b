using System.Collections.Generic;
using MFilesAPI;
using CyviRel.Common.Settings;

namespace CyviRel.FileMetadataSync.FileFormats
{
    interface IFileUpdater
    {
        /// <summary>
        /// Gets a flag indicating whether the contained file contains M-Files properties.
        /// </summary>
        /// <param name="srcFile">The source file.</param>
        /// <returns>True if the file format contains properties from M-Files, false otherwise</returns>
        bool ContainsCyviRelProperties(string srcFile);

        /// <summary>
        /// Updates the document's metadata.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="srcFile">The source file.</param>
        /// <param name="dstFile">The destination file.</param>
        /// <param name="settings">The settings.</param>
        bool UpdateDocumentMetadata(EmbeddedMetadataProperties properties,string srcFile, string dstFile, ImmutableNode settings);

        bool UpdateDocumentMetadata(Vault vault, ObjVer objver, string srcFile, string dstFile, ImmutableNode settings);

        IEnumerable<string> GetSupportedExtensions();
    }
}
