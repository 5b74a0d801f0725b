/*
 * Builds a lookup from external type name to its mapped object type declaration, starting from a
 * connector declaration reached through a remote reference. It also collects read-only lists of
 * the distinct mapped external type names and external property names. All building happens in the
 * constructor. Lookups fall back to an entry keyed "*" when no exact name matches.
 */
using MFExtConnector = CyviRel.Extensibility;
using MFExtConnectorExtRepo = CyviRel.Extensibility.ExternalRepositories;
using MFCommonTypes = CyviRel.Common.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	public class MappedRepositoryConnectorDeclaration
	{
		/// <summary>
		/// Keys are external type names compared with the default case-sensitive string comparer; a
		/// "*" key acts as a catch-all in TryResolveObjectType.
		/// </summary>
		public Dictionary<string, MappedObjectTypeDeclaration> ObjectTypeNameMap { get; } = new Dictionary<string, MappedObjectTypeDeclaration>();
		/// <summary>
		/// Union of property names across all mapped types, so a name shared by two types appears
		/// once; order follows the HashSet and is not defined.
		/// </summary>
		public ReadOnlyCollection<string> Properties { get; private set; } = null;
		public ReadOnlyCollection<string> Types { get; private set; } = null;


		public MappedRepositoryConnectorDeclaration(RemoteRef<CyviRel.Extensibility.ExternalRepositories.RepositoryConnectorDeclaration> declarationHandle)
		{
			this.BuildMappings(declarationHandle);
		}

		/// <summary>
		/// Gets whether the external type is mapped in the connector.
		/// </summary>
		public bool IsExternalTypeMapped(string externalTypeName)
		{
			MappedObjectTypeDeclaration objectTypeDeclaration = null;
			// A null or empty name throws from TryResolveObjectType instead of returning false.
			return this.TryResolveObjectType(externalTypeName, out objectTypeDeclaration);
		}

		public bool TryResolveObjectType(string objectType, out MappedObjectTypeDeclaration resolvedObjectType)
		{
			if (string.IsNullOrEmpty(objectType))
				throw new ArgumentException("Connector returned empty object type.");

			MappedObjectTypeDeclaration mappedType = null;

			// Exact match wins over the wildcard: with keys "Doc" and "*", "Doc" resolves to its
			// own declaration and "Invoice" to the "*" one; without "*", "Invoice" returns false.
			if (!this.ObjectTypeNameMap.TryGetValue(objectType, out mappedType))
				this.ObjectTypeNameMap.TryGetValue("*", out mappedType);

			if (null != mappedType)
			{
				resolvedObjectType = mappedType;
				return true;
			}
			else
			{
				resolvedObjectType = null;
				return false;
			}
		}

		protected void BuildMappings(RemoteRef<CyviRel.Extensibility.ExternalRepositories.RepositoryConnectorDeclaration> declarationHandle)
		{
			var declaration = declarationHandle.Target.ObjectTypes;
			if (null == declaration)
				throw new NullReferenceException();

			this.ObjectTypeNameMap.Clear();
			HashSet<string> properties = new HashSet<string>();
			HashSet<string> types = new HashSet<string>();

			foreach (CyviRel.Extensibility.ExternalRepositories.ObjectTypeDeclaration curObjType in declaration)
			{
				// Incomplete entries are skipped rather than rejected; only a repeated external
				// type throws.
				if (null == curObjType.ObjectTypeId)
					continue; // No M-Files object type

				if (string.IsNullOrEmpty(curObjType.ExternalType))
					continue; // No external type name

				if (this.ObjectTypeNameMap.ContainsKey(curObjType.ExternalType))
					throw new ApplicationException(
							"The external type \"" + curObjType.ExternalType +
							"\" has been mapped to an M-Files object type more than once. " +
							"Remove the duplicate mappings to resolve the issue.");

				// This constructor can throw for duplicate property mappings, which aborts the
				// whole build.
				MappedObjectTypeDeclaration mappedObjectType = new MappedObjectTypeDeclaration(curObjType.ObjectTypeId.Value, curObjType);
				this.ObjectTypeNameMap.Add(curObjType.ExternalType, mappedObjectType);
				types.Add(curObjType.ExternalType);
				properties.UnionWith(mappedObjectType.ExtPropertyNameToPropertyDefId.Keys);
			}

			Types = new ReadOnlyCollection<string>(types.ToList());
			Properties = new ReadOnlyCollection<string>(properties.ToList());
		}
	}
}
