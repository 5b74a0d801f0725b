/*
 * Builds a lookup-typed property value that names an external repository root, using the system
 * name as both connection id and item id, plus its display name and icon.
 */
using CyviRel.Common.Types;
using System;
using System.Linq;
using DataType = CyviRel.Common.Types.DataType;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	public static class ObjectBaseProperties
	{
		internal static PropertyValue GetRepositoryInformation(string systemName, string systemDisplayName, string rootIconId)
		{
			var propertyValue = new PropertyValue
			{
				PropertyDef = 102
			};

			var lookup = new Lookup();
			lookup.ObjID.Type = 18;
			((ExternalRepositoryID)lookup.ObjID).RepositoryConnectionId = systemName;
			((ExternalRepositoryID)lookup.ObjID).RepositoryItemId = systemName;
			lookup.Name = systemDisplayName;
			lookup.IconID = rootIconId;

			// Wrapping the lookup in a TypedValue lets the display name and icon travel together
			// with the id.
			propertyValue.Value = new TypedValue(DataType.Lookup, lookup);
			return propertyValue;
		}
	}
}
