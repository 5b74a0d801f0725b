/*
 * Serializable copy of an owner property definition's ID, dependency relation and
 * relation-filtering flag, taken from the M-Files COM object.
 */
using System;
using MFilesAPI;

namespace BriviNor.Structs
{
	[Serializable]
	public class OwnerProperty
	{
		public OwnerProperty(MFilesAPI.OwnerPropertyDef propertyDef)
		{
			this.ID = propertyDef.ID;
			this.DependencyRelation = propertyDef.DependencyRelation;
			this.IsRelationFiltering = propertyDef.IsRelationFiltering;
		}
		public OwnerProperty() { }

		public Int32 ID;
		public MFDependencyRelation DependencyRelation;
		public Boolean IsRelationFiltering;
	}
}
