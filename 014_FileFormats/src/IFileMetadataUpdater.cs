/*
 * A COM-visible contract implemented by FileMetadataUpdater: a health check, settings
 * invalidation, a check for prefixed properties, fetching properties, and two ways to write vault
 * metadata into a file.
 */
using System.Runtime.InteropServices;

namespace CyviRel.FileMetadataSync
{
    [ComVisible(true)]
    [Guid("9551FDBA-1A20-5A16-9037-EE31622E405D")]
    public interface IFileMetadataUpdater
    {
        void HealthCheck();
        void MarkSettingsDirty();

        bool ContainsCyviRelProperties(string srcFile, bool failOnUnsupportedFile);
        MFilesAPI.EmbeddedMetadataProperties GetProperties(MFilesAPI.Vault vault, MFilesAPI.ObjVer objVer);

        bool UpdateFileMetadataFromProperties(MFilesAPI.Vault vault, MFilesAPI.EmbeddedMetadataProperties properties , string srcFile, string dstFile, bool failOnUnsupportedFile);
        bool UpdateFileMetadata(MFilesAPI.Vault vault, MFilesAPI.ObjVer objVer, string srcFile, string dstFile, bool failOnUnsupportedFile);
    }
}
