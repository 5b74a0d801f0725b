using System;
using CyviRel.Extensibility.Applications;

namespace CyviRel.Extensibility.ObjectIndexer
{
	/// <summary>
	/// An indexer to which the server hands the objects that change, as its configuration selects them.
	/// </summary>
	public interface IObjectIndexer
	{
		string Id { get; }

		ObjectIndexerConfiguration Configuration { get; }

		void IndexObjects(IOperationContext operationContext, MFilesAPI.ObjectVersionAndPropertiesOfMultipleObjects objects);

		void IndexDestroyedObjects(IOperationContext operationContext, MFilesAPI.ObjIDs objects);
	}
}
