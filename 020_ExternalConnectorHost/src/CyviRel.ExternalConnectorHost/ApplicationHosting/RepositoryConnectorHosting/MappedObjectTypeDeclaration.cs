/*
 * Turns one external object type declaration into an object type ID, its external type name, a
 * filtering options object and a pair of dictionaries that translate between external property
 * names and property definition IDs. The constructor copies the ID and type name, builds the
 * filter, then calls BuildMappings. BuildMappings rejects an empty external type and duplicate
 * mappings in either direction by throwing ApplicationException.
 */
using MFExtConnector = CyviRel.Extensibility;
using MFExtConnectorExtRepo = CyviRel.Extensibility.ExternalRepositories;
using MFCommonTypes = CyviRel.Common.Types;
using System;
using System.Collections.Generic;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	public class MappedObjectTypeDeclaration
	{
		public Int32 ObjectTypeId { get; private set; }
		/// <summary>
		/// The two dictionaries are inverses: every pair goes into both, so a lookup in one
		/// direction always has a matching reverse entry.
		/// </summary>
		public Dictionary<string, Int32> ExtPropertyNameToPropertyDefId { get; } = new Dictionary<string, Int32>();
		public Dictionary<Int32, string> PropertyDefIdToExtPropertyName { get; } = new Dictionary<Int32, string>();
		public string ExternalType { get; private set; }
		public ObjectTypeFilteringOptions Filter { get; } = null;

		public MappedObjectTypeDeclaration(Int32 objectTypeId, CyviRel.Extensibility.ExternalRepositories.ObjectTypeDeclaration objectTypeDeclaration)
		{
			this.ObjectTypeId = objectTypeId;
			this.ExternalType = objectTypeDeclaration.ExternalType;
			this.Filter = new ObjectTypeFilteringOptions(objectTypeDeclaration.FilteringOptions);
			this.BuildMappings(objectTypeDeclaration);
		}

		protected void BuildMappings(CyviRel.Extensibility.ExternalRepositories.ObjectTypeDeclaration objectTypeDeclaration)
		{
			if (string.IsNullOrEmpty(objectTypeDeclaration.ExternalType))
				throw new ApplicationException("External type must be specified.");

			// Clearing first means a repeated call rebuilds the maps rather than merging into old
			// entries.
			this.ExtPropertyNameToPropertyDefId.Clear();
			this.PropertyDefIdToExtPropertyName.Clear();

			var extProperties = objectTypeDeclaration.Properties;
			if (null != extProperties)
			{
				foreach (CyviRel.Extensibility.ExternalRepositories.PropertyDeclaration curExtProperty in extProperties)
				{
					// Entries missing either the external name or the property ID are skipped
					// silently, so a partly filled declaration simply contributes fewer mappings.
					if (string.IsNullOrEmpty(curExtProperty.ExternalProperty))
						continue; // Don't know the external property

					if (null == curExtProperty.PropertyDefId)
						continue; // Don't know the mapped M-Files property

					// Together with the next check, this keeps the mapping one-to-one: "Title"→5
					// and "Title"→7 fail here, while "Title"→5 and "Name"→5 fail below.
					if (this.ExtPropertyNameToPropertyDefId.ContainsKey(curExtProperty.ExternalProperty))
						throw new ApplicationException(
								"The external property \"" + curExtProperty.ExternalProperty +
								"\" has been mapped to an M-Files property more than once. " +
								"Remove the duplicate mappings to resolve the issue.");

					if (this.PropertyDefIdToExtPropertyName.ContainsKey(curExtProperty.PropertyDefId.Value))
						throw new ApplicationException(
								$"The M-Files property (ID: {curExtProperty.PropertyDefId.Value}) has been mapped " +
								"to an external property more than once. " +
								"Remove the duplicate mappings to resolve the issue.");

					this.ExtPropertyNameToPropertyDefId.Add(curExtProperty.ExternalProperty, curExtProperty.PropertyDefId.Value);
					this.PropertyDefIdToExtPropertyName.Add(curExtProperty.PropertyDefId.Value, curExtProperty.ExternalProperty);
				}
			}
		}
	}
}
