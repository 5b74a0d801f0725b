using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.IO;
using MFilesAPI;
using BriviNor.Structs;
using BriviNor.Structs.Input;
using PRIVITOR.Utils;
using ObjVer = BriviNor.Structs.ObjVer;
using FileVer = BriviNor.Structs.FileVer;
using ObjectVersion = BriviNor.Structs.ObjectVersion;
using ObjectVersionPermissions = BriviNor.Structs.ObjectVersionPermissions;
using PropertyValue = MFilesAPI.PropertyValue;
using PropertyValues = MFilesAPI.PropertyValues;
using TypedValue = MFilesAPI.TypedValue;
using ObjectFile = MFilesAPI.ObjectFile;
using ObjType = MFilesAPI.ObjType;
using ObjectVersionAndProperties = MFilesAPI.ObjectVersionAndProperties;
using MFDataType = MFilesAPI.MFDataType;
using MFBuiltInPropertyDef = MFilesAPI.MFBuiltInPropertyDef;
using MFAutomaticValueType = MFilesAPI.MFAutomaticValueType;

namespace PRIVITOR.RestHandlers
{
	public partial class ObjectHandler
		:
			RestHandler
	{
		private SetPropertiesParamsOfMultipleObjects PrepareSetPropertiesParamsOfMultipleObjects(ObjectsUpdateInfo objectsUpdateInfo)
		{
			SetPropertiesParamsOfMultipleObjects setPropertiesParams = new SetPropertiesParamsOfMultipleObjectsClass();
			int[] invalidProperties = { 20, 21, 81, 24, 90 }; // List of properties that will be excluded during resetting properties of an object.
			int uninitializedDateValue = 33;
			int dateValueWithouMillisecond = 45;
			int dateValueWithouMillisecond_2 = 97;
			for (int i = 0; i < objectsUpdateInfo.MultipleObjectInfo.Count; i++)
			{
				var objVer = objectsUpdateInfo.MultipleObjectInfo[i].ObjVer.toMFType();
				var properties = objectsUpdateInfo.MultipleObjectInfo[i].Properties;
				bool renameTitle = false;

				var propertyDefValues = new IDsClass();

				bool fewChanges = false;

				ObjectVersionAndProperties objectVersionAndProperties = LogicContext.Vault.ObjectOperations.GetLatestObjectVersionAndProperties(objVer.ObjID, true, false);
				LogicContext.Vault.ObjectOperations.NotifyObjectAccess(objVer.ObjID);
				var updatingAutomaticDurationProperty = false;
				var propertiesID = new List<int>();
				foreach (var propertyValue in properties)
				{
					if (propertyValue.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefNameOrTitle)
					{
						updatingAutomaticDurationProperty = true;
					}
					propertiesID.Add(propertyValue.PropertyDef);
				}
				int sameValuesCount = 0;
				foreach (PropertyValue propertyValue in objectVersionAndProperties.Properties)
				{
					if (!updatingAutomaticDurationProperty && propertyValue.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefNameOrTitle)
					{
						continue;
					}
					propertiesID.Remove(propertyValue.PropertyDef);
					bool exist = false;
					foreach (BriviNor.Structs.PropertyValue propertyX in properties)
					{
						if (propertyValue.PropertyDef == propertyX.PropertyDef)
						{
							PropertyValue property = propertyX.toMFType();
							exist = true;
							sameValuesCount++;
							if (propertyValue.TypedValue.DataType != MFDataType.MFDatatypeTimestamp || !invalidProperties.Contains(propertyValue.PropertyDef))
							{
								if (string.Compare(property.TypedValue.DisplayValue, propertyValue.TypedValue.DisplayValue) != 0 || propertyValue.PropertyDef == 33)
								{
									if (property.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefClass)
									{
										renameTitle = true;
									}
									fewChanges = true;
									break;
								}
							}
						}
					}
					if (propertyValue.PropertyDef != 29)
					{
						if (!exist && !invalidProperties.Contains(propertyValue.PropertyDef))
						{
							if (propertyValue.PropertyDef != uninitializedDateValue)
							{
								if (propertyValue.TypedValue.Value != System.DBNull.Value || (propertyValue.PropertyDef != dateValueWithouMillisecond && propertyValue.PropertyDef != dateValueWithouMillisecond_2))
								{
									fewChanges = true;
								}
							}
							propertyDefValues.Add(-1, propertyValue.PropertyDef);
						}
						if (fewChanges)
						{
							break;
						}
					}
				}
				var values = BriviNor.Structs.PropertyValue.ParseProperties(properties);

				foreach (PropertyValue property in values)
				{
					if (property.TypedValue.DataType == MFDataType.MFDatatypeTimestamp)
					{
						TypedValue propertyValue = null;
						try
						{
							propertyValue = objectVersionAndProperties.Properties.SearchForProperty(property.PropertyDef).TypedValue;
							property.TypedValue = propertyValue;
						}
						catch { }
					}
					if (property.PropertyDef == 39 &&
						propertiesID.Contains(39) &&
						property.TypedValue.Value == System.DBNull.Value)
					{
						sameValuesCount++;
					}
				}

				if (sameValuesCount != properties.Count)
				{
					int xCount = propertiesID.Where(propertyDef => propertyDef != 40).Count();
					if (xCount > 0)
					{
						fewChanges = true;
					}
				}
				foreach (PropertyValue property in values)
				{
					if (property.TypedValue.DataType == MFDataType.MFDatatypeTimestamp || property.PropertyDef == 86)
					{
						TypedValue propertyValue = null;
						try
						{
							propertyValue = objectVersionAndProperties.Properties.SearchForProperty(property.PropertyDef).TypedValue;
							property.TypedValue = propertyValue;
						}
						catch { }
					}
				}

				if (fewChanges)
				{
					var newValues = BriviNor.Structs.PropertyValue.ParseProperties(properties);
					SetPropertiesParams setPropertiesParam = new SetPropertiesParamsClass();
					MFObjectOperationFlags operationFlags;
					if (objectsUpdateInfo.MultipleObjectInfo[i].AllowNameChange || renameTitle)
						operationFlags = MFObjectOperationFlags.MFObjectOperationFlagNone;
					else
						operationFlags = MFObjectOperationFlags.MFObjectOperationFlagRetainName;
					setPropertiesParam.SetWithPermissions(objVer, true, true, newValues, true, propertyDefValues, operationFlags, 0, null);
					setPropertiesParams.Add(-1, setPropertiesParam);
				}
			}
			return setPropertiesParams;
		}

		/// <summary>
		/// Set properties on single object.
		/// </summary>
		/// <param name="typeID">typeID to find</param>
		/// <param name="objectID">objectID to find</param>
		/// <param name="version">version to find</param>
		/// <param name="allowNameChange">Indicates whether the name change is allowed in case new values affect the name of the resulting objects.</param>
		/// <param name="properties">Properties to set</param>
		/// <returns></returns>
		private ExtendedObjectVersion SetProperties(string typeID, string objectID, string version, bool allowNameChange, List<BriviNor.Structs.PropertyValue> properties)
		{
			ObjectsUpdateInfo objectsUpdateInfo = new ObjectsUpdateInfo(new ObjVer(Parser.GetObjVer(typeID, objectID, version)), properties,allowNameChange);
			return SetPropertiesAndPermissionForMultipleObjects(objectsUpdateInfo)[0];
		}

		/// <summary>
		/// Gets effective permissions for a list of Objects obj-ver.
		/// </summary>
		/// <param name="objVers">ObjVers to find the permissions for.</param>
		/// <returns>Effective permissions for a list of ObjVers.</returns>
		[RestMethod("/objects/permissions", Method = "put")]
		public ObjectVersionPermissions[] GetObjectVersionPermissions(ObjVer[] objVers)
		{
			List<ObjectVersionPermissions> result = new List<ObjectVersionPermissions>();

			foreach (ObjVer var in objVers)
			{
				ObjectVersionPermissions versionPermissions = GetObjectVersionPermissions(var.toMFType());
				result.Add(versionPermissions);
			}
			return result.ToArray();
		}

		/// <summary>
		/// Get Objects
		/// </summary>
		/// <param name="objVers">List of ObjVers to find</param>
		/// <returns>List of Found Objects</returns>
		[RestMethod("/objects", Method = "put")]
		public ExtendedObjectVersion[] GetObjects(ObjVer[] objVers)
		{
			List<ExtendedObjectVersion> result = new List<ExtendedObjectVersion>();

			foreach (ObjVer var in objVers)
			{
				ExtendedObjectVersion objvv = GetObject(var.toMFType());
				result.Add(objvv);
			}

			return result.ToArray();
		}
		/// <summary>
		/// Returns Object Version Information
		/// </summary>
		[RestMethod("/objects/objectVersionsOrFiles", Method = "put")]
		public ObjectVersion[] GetObjects(ObjVerOrFileVer[] objVerOrFileVerArray)
		{
			var result = new List<ObjectVersion>();
			MFilesAPI.ObjectVersion objVer = null;
			foreach (ObjVerOrFileVer objVerOrFileVer in objVerOrFileVerArray)
			{
				if (!objVerOrFileVer.IsFile)
					objVer = LogicContext.Vault.ObjectOperations.GetObjectInfo(objVerOrFileVer.ObjVer.toMFType(), false, false);
				else
					objVer = GetObjectVersionFromFile(objVerOrFileVer.FileVer);
				result.Add(new ObjectVersion(objVer));
			}
			return result.ToArray();
		}

		private MFilesAPI.ObjectVersion GetObjectVersionFromFile(FileVer fileVer)
		{
			MFilesAPI.ObjectVersion objVer = null;
			var objID = LogicContext.Vault.ObjectFileOperations.GetObjIDOfFile(fileVer.ID);
			ObjectVersions objectVersions = LogicContext.Vault.ObjectOperations.GetHistory(objID);
			foreach (MFilesAPI.ObjectVersion version in objectVersions)
			{
				foreach (ObjectFile file in version.Files)
				{
					if (file.FileVer.ID == fileVer.ID &&
						file.FileVer.Version == fileVer.Version &&
						file.FileVer.ExternalRepositoryFileID == fileVer.ExternalRepositoryFileID &&
						file.FileVer.ExternalRepositoryFileVersionID == fileVer.ExternalRepositoryFileVersionID)
					{
						objVer = version;
						break;
					}
				}
				if (objVer != null)
					break;
			}
			return objVer;
		}

		/// <summary>
		/// Returns properties for list of Objects.
		/// </summary>
		/// <param name="objVers">The objects to find.</param>
		/// <returns>The properties representation for list of objects.</returns>
		[RestMethod("/objects/getproperties", Method = "PUT")]
		public PropertiesWithIconClues[] GetProperties(List<ObjVer> objVers)
		{
			List<PropertiesWithIconClues> propertiesList = new List<PropertiesWithIconClues>();

			foreach (ObjVer var in objVers)
			{
				var result = GetProperties(var.toMFType());
				propertiesList.Add((PropertiesWithIconClues)result.Value);
			}
			return propertiesList.ToArray();
		}
		/// <summary>
		/// Gets effective permissions for a list of Objects obj-ver.
		/// </summary>
		/// <param name="objVers">ObjVers to find the permissions for.</param>
		/// <returns>Effective permissions for a list of ObjVers.</returns>
		[RestMethod("/objects/effectivePermissions", Method = "put")]
		public EffectivePermissions[] GetEffectivePermissions(ObjVer[] objVers)
		{
			List<EffectivePermissions> result = new List<EffectivePermissions>();
			foreach (ObjVer var in objVers)
			{
				EffectivePermissions versionPermissions = GetEffectivePermissions(var.toMFType());
				versionPermissions.ObjVer = var;
				result.Add(versionPermissions);
			}
			return result.ToArray();
		}

		/// <summary>
		/// Return the title or name or description property of the class based on the Language Preference.
		/// </summary>
		/// <param name="classID">classID to find</param>
		/// <param name="properties">List of PropertyValues</param>
		/// <param name="objVer">objVer of the object to find</param>
		/// <param name="objType">object type of the object to find</param>
		/// <returns>returns title or name or description property id</returns>
		private int GetTranslatedProperty(int classID, PropertyValues properties, MFilesAPI.ObjVer objVer, ObjType objType)
		{
			var objClass = LogicContext.Vault.ClassOperations.GetObjectClass(classID);
			var nameProperty = objClass.NamePropertyDef;
			var vaultLanguageId = LogicContext.Settings.UpdatedVaultLanguage;
			if (vaultLanguageId <= 0)
			{
				vaultLanguageId = LogicContext.Vault.UserSettingOperations.GetVaultLanguage();
			}

			if (vaultLanguageId > 0)
			{
				for (int i = 1; i <= properties.Count; i++)
				{
					if (objType.TitlePropertyID == properties[i].PropertyDef)
					{
						isTranslatedTextEffective = true; // Setting value of the translatable text as true.
						return objType.TitlePropertyID;// If translatable text is true then it uses TitlePropertyID.
					}
				}
			}

			return nameProperty;
		}

		#region obsolete 20.3.5951

		/// <summary>
		/// Renames Object
		/// </summary>
		/// <param name="typeID">typeID to find</param>
		/// <param name="objectID">objectID to find</param>
		/// <param name="version">version to find</param>
		/// <param name="newObjectName">new object name</param>
		/// <returns></returns>
		[RestMethod("/objects/(int:typeID)/(int:objID)/(latest)/titlews", Method = "PUT", Deprecated = true)]
		[RestMethod("/objects/(int:typeID)/(id:objID)/(ver:version)/titlews", Method = "PUT", Deprecated = true)]
		[RestMethod("/objects/(int:typeID)/(id:objID)/(:version)/rename", Method = "PUT", Deprecated = true)]
		[RestMethod("/objects/(type)/(objectid)/(version)/title", Method = "PUT")]
		public ObjectVersion RenameObject(string typeID, string objectID, string version, PrimitiveType<string> newObjectName)
		{
			string newName = newObjectName.Value;
			// Get the object.
			var objVer = Parser.GetObjVer(typeID, objectID, version);
			var objectVersionAndProperties = LogicContext.Vault.ObjectOperations.GetObjectVersionAndProperties(objVer, true);
			var objVersion = objectVersionAndProperties.VersionData;

			if (objVersion.Title == newName)
			{
				return new ObjectVersion(objVersion);
			}

			int nameProperty = 0;
			if (objVer.ExternalRepositoryObjectID == null)
			{
				// Get the class of the object, this will determine whether we have name or title as the identifying property.
				var type = LogicContext.Vault.ObjectTypeOperations.GetObjectType(objVer.Type);
				var classID = objectVersionAndProperties.Properties.SearchForProperty((int)MFBuiltInPropertyDef.MFBuiltInPropertyDefClass).TypedValue.GetValueAsLookup().Item;
				var oc = LogicContext.Vault.ClassOperations.GetObjectClass(classID);

				var nameOrTitle = oc.NamePropertyDef;
				var nameOrTranslatedText = type.Translatable ? GetTranslatedProperty(classID, objectVersionAndProperties.Properties, objVer, type) : nameOrTitle;
				//Rename handling for mobile app
				nameProperty = LogicContext.Options.IsMobileApp ? nameOrTitle : nameOrTranslatedText;

				// Check that the property does not have an associated automatic value.
				var pd = LogicContext.Vault.PropertyDefOperations.GetPropertyDef(nameProperty);
				if (pd.AutomaticValueType != MFAutomaticValueType.MFAutomaticValueTypeNone)
				{
					// Property is automatic, renaming is practically impossible.
					throw new System.Web.HttpException(403, "The property '" + pd.Name + "' has an automatically generated value.");
				}
			}
			using (var c = new PRIVITOR.Utils.CheckOutScope(LogicContext, objVersion))
			{
				PropertyValue title = new PropertyValue();
				title.PropertyDef = nameProperty;
				title.TypedValue.SetValue(MFDataType.MFDatatypeText, newName);
				PropertyValues propertyvalues = new PropertyValues();
				propertyvalues.Add(1, title);
				objVersion = LogicContext.Vault.ObjectPropertyOperations.SetProperties(c.ObjectVersion.ObjVer, propertyvalues).VersionData;

				// filename change doesnt required when isTranslatableText is true.
				if (objVersion.SingleFile && !isTranslatedTextEffective) // If translatable text is true then it doesn't set the file name.
				{
					var f = objVersion.Files[1];
					LogicContext.Vault.ObjectFileOperations.RenameFile(objVersion.ObjVer, f.FileVer, newName, f.Extension, false);
				}
				// Commit checkout.
				c.Commit();
				// Fetch full object when necessary.
				MFilesAPI.ObjectVersion objVer2;
				if (c.ObjectVersion.ObjectCheckedOut)
					objVer2 = LogicContext.Vault.ObjectOperations.GetObjectInfo(c.ObjectVersion.ObjVer, false, false);
				else
					objVer2 = c.ObjectVersion;

				return new ObjectVersion(objVer2);
			}
		}

		/// <summary>
		/// Set Single File Pattern
		/// </summary>
		/// <param name="typeID">typeID to find</param>
		/// <param name="objectID">objectID to find</param>
		/// <param name="version">version to find</param>
		/// <param name="singleFile">whether object has single file</param>
		/// <returns></returns>
		[RestMethod("/objects/(type)/(objectid)/(version)/singlefile", Method = "PUT")]
		public ObjectVersion SetSingleFileObject(string typeID, string objectID, string version, bool singleFile)
		{
			// Get the object.
			var objVer = Parser.GetObjVer(typeID, objectID, version);
			return SetSingleFileObject(objVer, singleFile);
		}

		public ObjectVersion SetSingleFileObject(MFilesAPI.ObjVer objVer, bool singleFile)
		{
			LogicContext.Vault.ObjectOperations.SetSingleFileObject(objVer, singleFile);
			return new ObjectVersion(LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, false, false));
		}

		/// <summary>
		/// Deprecated method to maintain Backwards Compatibility.
		/// Set Single File Pattern
		/// </summary>
		/// <param name="typeIDParam">typeID to find</param>
		/// <param name="objectIDParam">objectID to find</param>
		/// <param name="versionParam">versionID to find</param>
		[RestMethod("/objects/(type)/(objectid)/(version)/setsinglefile", Deprecated = true)]
		public ObjectVersion SetSingleFileObject(string typeIDParam, string objectIDParam, string versionParam)
		{
			return SetSingleFileObject(typeIDParam, objectIDParam, versionParam, true);
		}

		/// <summary>
		/// Deprecated method to maintain Backward Compatibility.
		/// Set Multiple File Pattern
		/// </summary>
		/// <param name="typeIDParam">typeID to find</param>
		/// <param name="objectIDParam">objectID to find</param>
		/// <param name="versionParam">versionID to find</param>
		[RestMethod("/objects/(type)/(objectid)/(version)/setmultifile", Deprecated = true)]
		public ObjectVersion SetMultiFileObject(string typeIDParam, string objectIDParam, string versionParam)
		{
			return SetSingleFileObject(typeIDParam, objectIDParam, versionParam, false);
		}

		/// <summary>
		/// Marks a workflow assignment for an object to complete state.
		/// </summary>
		/// <param name="typeIDParam">Object Type ID</param>
		/// <param name="objectIDParam">Object ID</param>
		/// <param name="versionParam">Object Version</param>
		[RestMethod("/objects/(type)/(objectid)/(version)/complete", Method = "PUT")]
		public ObjectVersion MarkComplete(string typeIDParam, string objectIDParam, string versionParam, AssignmentState assignmentState)
		{
			if (!assignmentState.Value)
			{
				throw new ArgumentException("Value must be 'true'", "complete");
			}
			MFilesAPI.ObjectVersion objVersion = null;
			objVersion = CompleteAssignment(typeIDParam, objectIDParam, versionParam, assignmentState, 45);
			if (objVersion == null)
			{
				return null;
			}
			return new ObjectVersion(objVersion);
		}

		[RestMethod("/objects/(type)/(objectid)/(version)/markcomplete", Deprecated = true)]
		public ObjectVersion MarkComplete(string typeIDParam, string objectIDParam, string versionParam)
		{
			MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeIDParam, objectIDParam, versionParam);
			return new ObjectVersion(LogicContext.Vault.ObjectPropertyOperations.MarkAssignmentComplete(objVer).VersionData);
		}

		/// <summary>
		/// Marks a workflow assignment for an object to cancelled state.
		/// </summary>
		/// <param name="typeIDParam">Object Type ID</param>
		/// <param name="objectIDParam">Object ID</param>
		/// <param name="versionParam">Object Version</param>
		/// <returns></returns>
		[RestMethod("/objects/(type)/(objectid)/(version)/reject", Method = "PUT", Deprecated = true)]
		public ObjectVersion Reject(string typeIDParam, string objectIDParam, string versionParam, AssignmentState assignmentState)
		{
			if (!assignmentState.Value)
			{
				throw new ArgumentException("Value must be 'true'", "reject");
			}
			return new ObjectVersion(CompleteAssignment(typeIDParam, objectIDParam, versionParam, assignmentState, 97));
		}
		#endregion
	}
}
