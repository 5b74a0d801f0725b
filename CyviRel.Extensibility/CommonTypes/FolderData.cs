using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A folder of an external repository with its place, as the server shows it.
	/// </summary>
	[Serializable]
	public class FolderData
	{
		public ExternalView ExternalView { get; private set; }

		public FolderCollection Location { get; set; }

		public void SetExternalView(ExternalView externalView)
		{
			this.ExternalView = externalView;
		}
	}
}
