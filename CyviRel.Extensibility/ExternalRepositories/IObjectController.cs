using System;
using System.Collections.Generic;
using System.IO;
using CyviRel.Extensibility.Hosting.ExternalRepositories;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A session that changes objects in the repository.
	/// </summary>
	public interface IObjectController
	{
		ObjectOperationResult DeleteObjects(List<ObjectVersionIdentity> objects, bool cancellable, HostObjectVersionDataRequest request);

		ObjectOperationResult UndeleteObjects(List<ObjectVersionIdentity> objects, bool cancellable, HostObjectVersionDataRequest request);

		ObjectOperationResult DestroyObjects(List<ObjectVersionIdentity> objects, bool cancellable, HostObjectVersionDataRequest request);

		ObjectOperationResult CheckOut(List<ObjectVersionIdentity> objects, bool cancellable, HostObjectVersionDataRequest request);

		ObjectOperationResult CheckIn(List<ObjectVersionIdentity> objects, bool cancellable, HostObjectVersionDataRequest request);

		/// <param name="force">Undoes the check-out of another user too.</param>
		ObjectOperationResult UndoCheckout(List<ObjectVersionIdentity> objects, bool force, bool cancellable, HostObjectVersionDataRequest request);

		ObjectVersionData RenameObject(ObjectVersionIdentity objectVersion, string newName, HostObjectVersionDataRequest request);

		ObjectVersionData RenameFile(ObjectVersionIdentity objectVersion, FileVersionIdentity fileVersion, string newName, string newExtension, HostObjectVersionDataRequest request);

		/// <summary>
		/// Replaces the content of a file; returns the new version of the object.
		/// </summary>
		ObjectVersionIdentity UploadFile(ObjectVersionIdentity objectVersion, FileVersionIdentity fileVersion, Stream content);

		/// <summary>
		/// True if the objects are still checked out to the session's user.
		/// </summary>
		bool VerifyCheckedOut(List<ObjectVersionIdentity> objects);
	}
}
