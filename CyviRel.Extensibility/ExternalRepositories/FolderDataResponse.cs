using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class FolderDataResponse : Response<FolderIdentity, FolderData>
	{
		public FolderDataResponse(FolderIdentity requestedIdentity, FolderData result) : base(requestedIdentity, result)
		{
		}

		public FolderDataResponse(FolderIdentity requestedIdentity, ErrorInfo error) : base(requestedIdentity, error)
		{
		}
	}
}
