using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ObjectIndexer
{
	public interface IObjectIndexer
	{
		void IndexDestroyedObjects(CyviRel.Extensibility.Applications.IOperationContext arg0, MFilesAPI.ObjIDs arg1);

		void IndexObjects(CyviRel.Extensibility.Applications.IOperationContext arg0, MFilesAPI.ObjectVersionAndPropertiesOfMultipleObjects arg1);

	}
}
