using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost;
using CyviRel.ExternalConnectorHost.ApplicationHosting;
using CyviRel.Extensibility.ExternalRepositories;
using MFInt = MFilesAPI;

namespace CyviRel.ExternalConnectorHost.IntelligenceServiceHosting
{
	/// <summary>
	/// Class for converting suggested values to typed property values.
	/// </summary>
	public class MetadataSuggestionMapper
	{
		/// <summary>
		/// The callinfo.
		/// </summary>
		CallInformation callinfo;

		/// <summary>
		/// Property definition.
		/// </summary>
		public PropertyDef PropertyDef { get; private set; }

		/// <summary>
		/// Server vault data access.
		/// </summary>
		IServerVaultDataAccess ServerDataAccess { get { return ApplicationHost.ServerVaultDataAccess; } }

		/// <summary>
		/// Object type of the main object.
		/// </summary>
		int objectTypeOfMainObject;

		/// <summary>
		/// Application host.
		/// </summary>
		public ApplicationHost ApplicationHost { get; }

		/// <summary>
		/// Name of the calling context
		/// </summary>
		public string ContextName { get; }

		/// <summary>
		/// If true, truncates texts to maximum allowed.
		/// </summary>
		bool truncateTooLongTexts = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MetadataSuggestionMapper"/> class.
		/// </summary>
		/// <param name="callinfo">The callinfo. Must not be null.</param>
		/// <param name="propDef">The property definition to which the mapper is applied.</param>
		/// <param name="objectType">The object type which is currently where the property is
		/// suggested to. -1 if unable to resolve the property.</param>
		/// <param name="applicationHost">The application host instance.</param>
		/// <param name="contextName">Name of the calling context.</param>
		/// <param name="truncateTooLongTexts">If true, too long texts are truncated.</param>
		public MetadataSuggestionMapper(CallInformation callinfo, int propDef, int objectType, bool truncateTooLongTexts, ApplicationHost applicationHost, string contextName)
		{
			// Sanity.
			if (callinfo == null)
				throw new ArgumentNullException("callinfo");
			if (applicationHost == null)
				throw new ArgumentNullException("applicationHost");
			if (contextName == null)
				throw new ArgumentNullException("contextName");

			this.objectTypeOfMainObject = objectType;
			this.callinfo = callinfo;
			this.truncateTooLongTexts = truncateTooLongTexts;
			this.ApplicationHost = applicationHost;
			this.ContextName = contextName;
			PropertyDef propertyDef = null;

			if (!this.ServerDataAccess.PropertyDefs.TryGetValue(propDef, out propertyDef))
				throw new ArgumentNullException("Property definition not found.");

			this.PropertyDef = propertyDef;
			this.CanSuggestValue = new Lazy<bool>(() => this.EvaluateCanSuggestValue());

			this.CanSuggestNewValue = new Lazy<bool>(() => this.EvaluateCanSuggestNewValue());
		}

		/// <summary>
		/// Resolves a pure <see cref="TypedValue"/> which can be used as a property value.
		/// </summary>
		/// <param name="value">The displayed value.</param>
		/// <returns></returns>
		public TypedValue GetTypedValue(TextPropertyValue value)
		{
			return this.GetTypedValues(value.Value).FirstOrDefault();
		}

		/// <summary>
		/// Gets all typed values
		/// </summary>
		/// <param name="displayValue">The value to be parsed.</param>
		/// <returns></returns>
		public IEnumerable<TypedValue> GetTypedValues(string displayValue)
		{
			if (!this.CanSuggestValue.Value)
				yield break;

			if (this.PropertyDef.Datatype == DataType.Lookup || this.PropertyDef.Datatype == DataType.MultiSelectLookup)
			{
				const int maxResultCount = 1000;

				// Lookup value.
				var results = this.ServerDataAccess.SearchForItems(this.callinfo,
					new List<ItemSearchParameters>()
					{ new ItemSearchParameters(this.PropertyDef.ID, ConditionType.StartsWithAtWordBoundary,
					displayValue, maxResultCount)
					});

				if (results.Count != 1)
					throw new InvalidOperationException("Received incorrect number of item results.");

				var result = results.First();

				// Find all matches which pass validation
				foreach (var itemResult in result.FoundItems)
				{
					var finalValue = new TypedValue(DataType.Lookup,
							new Lookup(itemResult, ObjVerVersion.Latest()));

					if (this.CanSuggestThisValue(finalValue))
						yield return finalValue;
				}
			}
			else if (this.PropertyDef.Datatype == DataType.Text || this.PropertyDef.Datatype == DataType.MultiLineText)
			{
				if (this.PropertyDef.Datatype == DataType.Text && this.truncateTooLongTexts && displayValue.Length > 100)
					displayValue = displayValue.Substring(0, 100);

				// Text value.
				var value = new TypedValue(this.PropertyDef.Datatype, displayValue);

				if (this.CanSuggestThisValue(value))
					yield return value;
			}
			else
			{
				// Something unsupported.
				throw new NotImplementedException(string.Format(ErrorStrings.UnsupportedDataType, this.PropertyDef.ID));
			}
		}

		/// <summary>
		/// Resolves a value based on a type and an ID.
		/// </summary>
		/// <param name="objid">The object whose ID is inspected.</param>
		/// <returns>The typed value or null if suggested value cannot be used.</returns>
		public TypedValue GetTypedValue(MFInt.ObjID objid)
		{
			return this.GetTypedValue(objid.Type, objid.ID);
		}

		/// <summary>
		/// Resolves a value based on a type and an ID.
		/// </summary>
		/// <param name="objid">The object whose ID is inspected.</param>
		/// <returns>The typed value or null if suggested value cannot be used.</returns>
		public TypedValue GetTypedValue(ObjID objid)
		{
			return this.GetTypedValue(objid.Type, objid.ID);
		}

		/// <summary>
		/// Resolves an item based on a value list and an item ID.
		/// </summary>
		/// <param name="valueList">The category whose items we want to suggest.</param>
		/// <param name="valueListItem">The item ID.</param>
		/// <returns>The typed value or null if suggested value cannot be used, or if the datatype mismatches the suggested value.</returns>
		public TypedValue GetTypedValue(int valueList, int valueListItem)
		{
			if (!this.CanSuggestValue.Value)
				return null;

			TypedValue typedValue = null;

			if (this.PropertyDef.Datatype == DataType.Lookup || this.PropertyDef.Datatype == DataType.MultiSelectLookup)
			{
				if (valueList < 0)
					valueList = PropertyDef.ValueList;

				if (PropertyDef.ValueList == valueList)
				{
					// Lookup value.
					var finalValueItem = this.ServerDataAccess.GetValueListItem(this.callinfo, -2, this.PropertyDef.ID, valueListItem);

					if (finalValueItem != null)
					{
						typedValue = new TypedValue(DataType.Lookup,
							new Lookup(finalValueItem, ObjVerVersion.Latest()));
					}
				}
				else
				{
					this.ApplicationHost.ErrorReporter.ReportError(this.ContextName, string.Format(ErrorStrings.PropertyTypeMismatchToLookup, valueList, valueListItem, PropertyDef.ID));
				}
			}
			else if (this.PropertyDef.Datatype == DataType.Text || this.PropertyDef.Datatype == DataType.MultiLineText)
			{
				// Text value.
				var item = this.ServerDataAccess.GetValueListItem(this.callinfo, valueList, -2, valueListItem);

				if (item != null)
					typedValue = new TypedValue(DataType.Text, item.Name);
			}
			else
			{
				// Something unsupported or a property type mismatch.
				this.ApplicationHost.ErrorReporter.ReportError(this.ContextName, string.Format(ErrorStrings.PropertyTypeMismatchToProperty, valueList, valueListItem, PropertyDef.ID));
			}

			// Verify its validity.
			if (typedValue != null && !this.CanSuggestThisValue(typedValue))
				typedValue = null;

			return typedValue;
		}

		/// <summary>
		/// Gets a lazily-loaded value about whether we can actually suggest this value or not.
		/// </summary>
		public Lazy<bool> CanSuggestValue { get; }

		/// <summary>
		/// Method that implements the logic for <see cref="CanSuggestValue"/>.
		/// </summary>
		/// <returns></returns>
		private bool EvaluateCanSuggestValue()
		{
			if (!this.PropertyDef.AllowForAllObjectTypes && this.objectTypeOfMainObject != -1 // -1 is used to imply NA.
				&& this.PropertyDef.AllowedObjectType != this.objectTypeOfMainObject)
				// This is used only on a specific object type but it is not the specific type of the context.
				return false;

			if ( this.PropertyDef.AutomaticPropertyValueType != AutomaticPropertyValueType.NotAutomatic )
				// This property cannot be suggested because it has an Automatic value source type.
				return false;

			if (!this.ServerDataAccess.CheckPropertyDefAccess(this.callinfo, this.PropertyDef.Acl,
				Common.Types.Acl.PropertyDefAccess.Read))
				// Cannot read this property definition.
				return false;

			return true;
		}

		/// <summary>
		/// Gets a lazily-loaded value about whether new values can be suggested or not.
		/// </summary>
		public Lazy<bool> CanSuggestNewValue { get; }

		/// <summary>
		/// Method that implements the logic for <see cref="CanSuggestNewValue"/>.
		/// </summary>
		/// <returns></returns>
		public bool EvaluateCanSuggestNewValue()
		{
			if (!this.CanSuggestValue.Value)
				// Cannot suggest values at all so no point to check new.
				return false;

			if (this.PropertyDef.Datatype != DataType.Lookup && this.PropertyDef.Datatype != DataType.MultiSelectLookup)
				// Cannot add new values to non-lookup properties.
				return false;

			ObjectTypeBasic objType;
			this.ServerDataAccess.ObjectTypes.TryGetValue(this.PropertyDef.ValueList, out objType);

			if (objType == null)
				// Could not get the object type.
				return false;

			if (!objType.ObjectTypeFlags.AllowAdding)
				// No permissions to add new values.
				return false;

			if (!this.ServerDataAccess.CheckObjectTypeAccess(
				this.callinfo, objType.AccessControlList, Common.Types.Acl.ObjectTypeAccess.CreateNew))
				// Cannot create new values, permissions missing.
				return false;

			return true;
		}

		/// <summary>
		/// Evaluates whether the value can be accepted for the given property definition.
		/// </summary>
		/// <param name="typedValue">The typed value.</param>
		/// <returns></returns>
		protected bool CanSuggestThisValue(TypedValue typedValue)
		{
			// Validate things.
			if ((this.PropertyDef.ValueList == (int)MFInt.MFBuiltInValueList.MFBuiltInValueListClasses))
			{
				if (typedValue.DataType == DataType.Lookup)
				{
					Class classResult = null;
					this.ServerDataAccess.Classes.TryGetValue(((ItemInfo)typedValue.Value.Lookup).ObjID.ID, out classResult);

					if (classResult == null)
						// Cannot read the class. Doesn't fit.
						return false;

					// Do we match the main object type? Let everything pass if NA.
					if (this.objectTypeOfMainObject != -1 && classResult.ObjectType != this.objectTypeOfMainObject)
						// Different object type.
						return false;
				}
			}

			// Are we deleted?
			if (typedValue.DataType == DataType.Lookup && ((ItemInfo)typedValue.Value.Lookup).ItemFlags.IsDeleted)
				return false;

			// All good.
			return true;
		}
	}
}
