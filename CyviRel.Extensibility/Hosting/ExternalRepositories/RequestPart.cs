using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// One part of a data request and how it is requested.
	/// </summary>
	[Serializable]
	public class RequestPart
	{
		public RequestPartUsage Usage { get; set; } = RequestPartUsage.NotRequired;
	}

	/// <summary>
	/// The object data part of a folder data request, with the request for the object's data.
	/// </summary>
	[Serializable]
	public class ObjectDataRequestPart : RequestPart
	{
		public HostObjectVersionDataRequest Request { get; set; }
	}
}
