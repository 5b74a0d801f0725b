/*
 * Describes what a connector operation produced for event handling: which operation ran, the
 * response type, and objects that were updated or may have changed.
 */
using System;
using System.Collections.Generic;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	public enum ConnectorOperationForEvents
	{
		Undefined = 0,
		GetFolderContents,
		GetFolderData,
		CheckIn,
		CheckOut,
		DeleteObjects,
		UndeleteObjects,
		DestroyObjects,
		UndoCheckout,
		RenameFile,
		RenameObject,
		GetObjectData,
		GetVersionVisibilityToUser,
	}

	/// <summary>
	/// TResponse is covariant, so a result typed for a derived response can be used where a base
	/// response type is expected.
	/// </summary>
	public interface IConnectorOperationResultForEvents<out TResponse>
		where TResponse : class, IResponse
	{
		IEnumerable<TResponse> UpdatedObjects { get; }
		IEnumerable<TResponse> PotentiallyChangedObjects { get; }
		ConnectorOperationForEvents Operation { get; }
		Type ResponseType { get; }
	}
}
