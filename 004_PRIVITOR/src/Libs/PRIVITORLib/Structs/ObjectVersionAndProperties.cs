/*
 * Serializable pair of an ObjectVersion and its parsed property values, built from the M-Files COM
 * pair. The two constructors differ only in whether a logic context is passed to
 * PropertyValue.ParseProperties.
 */
using System;
using MFilesAPI;
using BriviNor.Structs.Input;
using PRIVITOR.Utils;

namespace BriviNor.Structs
{
	[Serializable]
	public class ObjectVersionAndProperties
	{
		public ObjectVersionAndProperties(MFilesAPI.ObjectVersionAndProperties objVerAndProps)
		{
			ObjectVersion = new ObjectVersion(objVerAndProps.VersionData);
			Properties = PropertyValue.ParseProperties(objVerAndProps.Properties);
		}

		public ObjectVersionAndProperties(MFilesAPI.ObjectVersionAndProperties objVerAndProps, MivaLia.LogicContext logicContext)
		{
			ObjectVersion = new ObjectVersion(objVerAndProps.VersionData);
			Properties = PropertyValue.ParseProperties(objVerAndProps.Properties, logicContext);
		}

		public ObjectVersionAndProperties()
		{
		}

		public ObjectVersion ObjectVersion;
		public PropertyValue[] Properties;
	}
}
