using System;
using System.Collections.ObjectModel;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// The host's request for the data of folders: folder info, permissions and the data of the objects that the folders stand for.
	/// </summary>
	[Serializable]
	public class HostFolderDataRequest
	{
		/// <summary>
		/// What <see cref="CreateEmpty"/> keeps of the object data request.
		/// </summary>
		public enum ObjectDataRequestCopyBehaviour
		{
			/// <summary>The object data request is kept with no part requested.</summary>
			None,

			/// <summary>The object data request keeps only its permissions part.</summary>
			PreservePermissionsOnly,
		}

		public HostFolderDataRequest(RepositoryConnectorDeclaration target)
		{
			this.Target = target;
			this.ObjectData.Request = new HostObjectVersionDataRequest(target, new ReadOnlyCollection<string>(new string[0]), new ReadOnlyCollection<string>(new string[0]));
		}

		public RepositoryConnectorDeclaration Target { get; }

		public RequestPart FolderInfo { get; private set; } = new RequestPart();

		public RequestPart Permissions { get; private set; } = new RequestPart();

		public ObjectDataRequestPart ObjectData { get; private set; } = new ObjectDataRequestPart();

		/// <summary>
		/// The request for the data of the objects that the folders stand for.
		/// </summary>
		public HostObjectVersionDataRequest HostObjectDataRequest => this.ObjectData.Request;

		public bool HasRequestedData =>
			this.FolderInfo.Usage.IsRequested() || this.Permissions.Usage.IsRequested()
			|| (this.ObjectData.Usage.IsRequested() && this.ObjectData.Request.HasRequestedData);

		public bool PermissionsRequired => this.Permissions.Usage.IsRequired();

		public HostFolderDataRequest SetFolderInfoRequest(RequestPartUsage usage)
		{
			this.FolderInfo.Usage = usage;
			return this;
		}

		public HostFolderDataRequest SetPermissionsRequest(RequestPartUsage usage)
		{
			this.Permissions.Usage = usage;
			return this;
		}

		public HostFolderDataRequest SetObjectDataRequest(RequestPartUsage usage, HostObjectVersionDataRequest request)
		{
			this.ObjectData.Usage = usage;
			this.ObjectData.Request = request;
			return this;
		}

		public static HostFolderDataRequest CreateClone(HostFolderDataRequest request)
		{
			return new HostFolderDataRequest(request.Target)
				.SetFolderInfoRequest(request.FolderInfo.Usage)
				.SetPermissionsRequest(request.Permissions.Usage)
				.SetObjectDataRequest(request.ObjectData.Usage, HostObjectVersionDataRequest.CreateClone(request.ObjectData.Request));
		}

		/// <summary>
		/// A request for the same target with no part requested; the object data request is kept as the behaviour says.
		/// </summary>
		public static HostFolderDataRequest CreateEmpty(HostFolderDataRequest request, ObjectDataRequestCopyBehaviour behaviour)
		{
			var objectRequest = HostObjectVersionDataRequest.CreateEmpty(request.ObjectData.Request);
			if (behaviour == ObjectDataRequestCopyBehaviour.PreservePermissionsOnly)
				objectRequest.SetPermissionsRequest(request.ObjectData.Request.Permissions.Usage);
			return new HostFolderDataRequest(request.Target).SetObjectDataRequest(request.ObjectData.Usage, objectRequest);
		}
	}
}
