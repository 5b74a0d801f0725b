using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class PropertyDef
	{
		public AccessControlList Acl { get; set; }

		public int AllowedObjectType { get; set; }

		public bool AllowForAllObjectTypes { get; set; }

		public AutomaticPropertyValueType AutomaticPropertyValueType { get; set; }

		public DataType Datatype { get; set; }

		public int ID { get; set; }

		public bool IsBasedOnValueList { get; set; }

		public bool IsOwnerPropertyDef { get; set; }

		public string Name { get; set; }

		public int ValueList { get; set; }
	}
}
