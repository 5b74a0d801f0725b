/*
 * Serializable pair of an object version and its property values, filled by the constructor or by
 * assigning the fields.
 */
using System;
using BriviNor.Structs.Input;
using PRIVITOR.Utils;

namespace BriviNor.Structs
{
	[Serializable]
	public class ObjVerAndProperties
	{
		public ObjVerAndProperties(ObjVer objVer, PropertyValue[] propVals)
		{
			ObjVer = objVer;
			Properties = propVals;
		}
		public ObjVerAndProperties()
		{
		}

		public ObjVer ObjVer;
		public PropertyValue[] Properties;
	}
}
