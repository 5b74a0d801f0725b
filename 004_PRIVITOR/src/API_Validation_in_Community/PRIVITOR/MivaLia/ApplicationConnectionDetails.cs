namespace MivaLia
{
    public class ApplicationConnectionDetails
    {
        public MFilesAPI.MFilesServerApplication Application { get; set; }

        public MFilesAPI.MFServerConnection ConnectionType { get; set; }

        public BriviNor.Structs.Input.Authentication Authentication { get; set; }

        public ApplicationConnectionDetails(MFilesAPI.MFilesServerApplication app, MFilesAPI.MFServerConnection connectionType, BriviNor.Structs.Input.Authentication auth)
        {
            this.Application = app;
            this.ConnectionType = connectionType;
            this.Authentication = auth;
        }
    }
}
