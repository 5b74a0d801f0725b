/*
 * Adds the class's template versions, converted from M-Files, to the serializable object class.
 * Templates stays null when no template collection is passed, and the parameterless constructor
 * leaves everything unset.
 */
using MFilesAPI;
using System;
using System.Linq;

namespace BriviNor.Structs
{
	[Serializable]
	public class ExtendedObjectClass : ObjectClass
	{
		public ObjectVersion[] Templates;
		
		public ExtendedObjectClass(MFilesAPI.ObjectClass objectClass, MFilesAPI.ObjectVersions templates, MFilesAPI.SessionInfo sessionInfo) : base(objectClass, sessionInfo)
		{
			if (templates != null)
			{
				Templates = ObjectVersion.ParseVersions(templates).ToArray();
			}
		}

		public ExtendedObjectClass()
		{}
	}
}
