/*
 * Holds annotation settings as a switch plus four IDs; the constructor starts with annotations
 * disabled and every ID at -1 rather than 0.
 */
using System;

namespace BriviNor.Structs
{
	[Serializable]
	public class AnnotationConfiguration
	{
		public AnnotationConfiguration()
		{
			AnnotationsEnabled = false;
			AnnotationObjectTypeID = -1;
			AnnotationClassID = -1;
			TargetObjectPropDefID = -1;
			TargetFilePropDefID = -1;
		}

		public bool AnnotationsEnabled;
		public int AnnotationObjectTypeID;
		public int AnnotationClassID;
		public int TargetObjectPropDefID;
		public int TargetFilePropDefID;
	}
}
