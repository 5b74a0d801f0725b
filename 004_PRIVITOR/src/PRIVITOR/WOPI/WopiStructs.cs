namespace BriviNor.Structs
{
    // WOPI response bodies; property names are the WOPI protocol's names.
    public class CheckFileInfoResponse
    {
        public string BaseFileName { get; set; }
        public string BreadcrumbDocName { get; set; }
        public string BreadcrumbBrandName { get; set; }
        public string BreadcrumbBrandUrl { get; set; }
        public string FileExtension { get; set; }
        public string OwnerId { get; set; }
        public string Version { get; set; }
        public string LastModifiedTime { get; set; }
        public long Size { get; set; }
        public string UserId { get; set; }
        public string UserFriendlyName { get; set; }
        public string CloseUrl { get; set; }
        public string HostEditUrl { get; set; }
        public string HostViewUrl { get; set; }
        public string PostMessageOrigin { get; set; }
        public bool LicenseCheckForEditIsEnabled { get; set; }
        public bool IsEduUser { get; set; }
        public bool SupportsLocks { get; set; }
        public bool SupportsUpdate { get; set; }
        public bool UserCanWrite { get; set; }
        public bool ReadOnly { get; set; }
        public bool UserCanNotWriteRelative { get; set; }
        public bool SupportsEcosystem { get; set; }
    }

    public class ContainerInfo
    {
        public string Name { get; set; }
        public bool LicenseCheckForEditIsEnabled { get; set; }
        public bool IsEduUser { get; set; }
        public bool UserCanCreateChildFile { get; set; }
    }

    public class ChildFile
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public string Version { get; set; }
        public string LastModifiedTime { get; set; }
        public long Size { get; set; }
    }

    public class BootstrapData
    {
        public string EcosystemUrl { get; set; }
        public string UserId { get; set; }
        public string SignInName { get; set; }
        public string UserFriendlyName { get; set; }
    }
}
