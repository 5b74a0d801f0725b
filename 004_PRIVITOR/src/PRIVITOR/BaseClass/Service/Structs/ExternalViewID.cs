using System;
using System.Linq;

namespace BriviNor.Structs
{
	/// <summary>
	/// Represents the external view id
	/// </summary>
	[Serializable]
	public class ExternalViewID
	{

		/// <summary>
		/// Contains the Repository name
		/// </summary>
		public string ExternalRepositoryName { get; set; }

		/// <summary>
		/// Contains the external id used to locate a View
		/// </summary>
		public string ID { get; set; }

		/// <summary>
		/// Constructor to create the ExternalViewID from the native object
		/// </summary>
		/// <param name="externalViewID"></param>
		public ExternalViewID(MFilesAPI.ExternalViewID externalViewID)
		{
			ID = externalViewID.ID;
			ExternalRepositoryName = externalViewID.ExternalRepositoryName;
		}

		public ExternalViewID()
		{}

		/// <summary>
		/// Converts the ExternalViewID to a native mfilesapi.ExternalViewID
		/// </summary>
		/// <returns></returns>
		public MFilesAPI.ExternalViewID toMFType()
		{
			MFilesAPI.ExternalViewID id = new MFilesAPI.ExternalViewID();
			id.ID = ID;
			id.ExternalRepositoryName = ExternalRepositoryName;
			return id;
		}
	}
}
