/*
 * Copies an M-Files external view into a serializable class. The object data is wrapped in the
 * local ObjectVersion only when it is present and is left null otherwise.
 */
using System;

namespace BriviNor.Structs
{
	[Serializable]
	public class ExternalView
	{
		public ExternalView(MFilesAPI.ExternalView view)
		{
			ID = view.ID;
			ExternalRepositoryName = view.ExternalRepositoryName;
			DisplayName = view.DisplayName;
			IconID = view.IconID;
			ObjectData = view.ObjectData == null ? null : new ObjectVersion(view.ObjectData);
		}

		public ExternalView()
		{ }

		public string ExternalRepositoryName;
		public string DisplayName;
		public string IconID;
		public string ID;
		public ObjectVersion ObjectData;
	}
}
