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
        CyviRelAPI.EmbeddedMetadataProperties GetProperties(CyviRelAPI.Vault vault, CyviRelAPI.ObjVer objVer);

        bool UpdateFileMetadataFromProperties(CyviRelAPI.Vault vault, CyviRelAPI.EmbeddedMetadataProperties properties , string srcFile, string dstFile, bool failOnUnsupportedFile);
        bool UpdateFileMetadata(CyviRelAPI.Vault vault, CyviRelAPI.ObjVer objVer, string srcFile, string dstFile, bool failOnUnsupportedFile);
    }
}
