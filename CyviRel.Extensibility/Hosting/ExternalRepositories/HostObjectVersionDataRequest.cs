using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// The host's request for the data of object versions: which parts are wanted, and for which mapped types and properties.
	/// The Set*Request methods return the request itself, so they can be chained.
	/// </summary>
	[Serializable]
	public class HostObjectVersionDataRequest
	{
		public RequestPart ObjectVersionInfo { get; set; }

		public HostObjectVersionDataRequest(RepositoryConnectorDeclaration target, ReadOnlyCollection<string> types, ReadOnlyCollection<string> properties)
		{
			this.Target = target;
			this.Types = types;
			this.PropertyNames = properties;
		}

		public RepositoryConnectorDeclaration Target { get; }

		/// <summary>
		/// The repository's object types that the vault maps.
		/// </summary>
		public ReadOnlyCollection<string> Types { get; }

		/// <summary>
		/// The repository's properties that the vault maps.
		/// </summary>
		public ReadOnlyCollection<string> PropertyNames { get; private set; }

		public RequestPart ObjectInfo { get; private set; } = new RequestPart();

		public RequestPart Properties { get; private set; } = new RequestPart();

		public RequestPart Permissions { get; private set; } = new RequestPart();

		public RequestPart Location { get; private set; } = new RequestPart();

		public RequestPart IndexingInfo { get; private set; } = new RequestPart();

		public bool HasRequestedData =>
			this.ObjectInfo.Usage.IsRequested() || this.Properties.Usage.IsRequested() || this.Permissions.Usage.IsRequested()
			|| this.Location.Usage.IsRequested() || this.IndexingInfo.Usage.IsRequested();

		public bool PermissionsRequired => this.Permissions.Usage.IsRequired();

		public HostObjectVersionDataRequest SetObjectInfoRequest(RequestPartUsage usage)
		{
			this.ObjectInfo.Usage = usage;
			return this;
		}

		/// <param name="propertyNames">The properties to return, if other than the mapped ones.</param>
		public HostObjectVersionDataRequest SetPropertiesRequest(RequestPartUsage usage, IEnumerable<string> propertyNames = null)
		{
			this.Properties.Usage = usage;
			if (propertyNames != null)
				this.PropertyNames = new ReadOnlyCollection<string>(propertyNames.ToList());
			return this;
		}

		public HostObjectVersionDataRequest SetPermissionsRequest(RequestPartUsage usage)
		{
			this.Permissions.Usage = usage;
			return this;
		}

		public HostObjectVersionDataRequest SetLocationRequest(RequestPartUsage usage)
		{
			this.Location.Usage = usage;
			return this;
		}

		public HostObjectVersionDataRequest SetIndexingInfoRequest(RequestPartUsage usage)
		{
			this.IndexingInfo.Usage = usage;
			return this;
		}

		/// <summary>
		/// A copy of the request that can be changed without changing the original.
		/// </summary>
		public static HostObjectVersionDataRequest CreateClone(HostObjectVersionDataRequest request)
		{
			return CreateEmpty(request)
				.SetObjectInfoRequest(request.ObjectInfo.Usage)
				.SetPropertiesRequest(request.Properties.Usage)
				.SetPermissionsRequest(request.Permissions.Usage)
				.SetLocationRequest(request.Location.Usage)
				.SetIndexingInfoRequest(request.IndexingInfo.Usage);
		}

		/// <summary>
		/// A request for the same target, types and properties with no part requested.
		/// </summary>
		public static HostObjectVersionDataRequest CreateEmpty(HostObjectVersionDataRequest request)
		{
			return new HostObjectVersionDataRequest(request.Target, request.Types, request.PropertyNames);
		}
	}
}
