// Stand-in for MFiles.VAF.Configuration (validation logic): checks the vault references of a configuration object against the vault,
// and the members that [RequireWhen] makes required.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using MFiles.VAF.Configuration.Validation;
using MFilesAPI;

namespace MFiles.VAF.Configuration
{
	/// <summary>The findings of one validation run.</summary>
	public class ValidationResultForValidation
	{
		public List<ValidationFinding> Findings { get; private set; } = new List<ValidationFinding>();

		public void Add( ValidationFindingType type, string path, string message )
		{
			this.Findings.Add( new ValidationFinding( type, null, path, path, message, null ) );
		}

		/// <summary>The findings; hints only when asked for.</summary>
		public IEnumerable<ValidationFinding> GetAsValidationFindings( bool includeHints )
		{
			return this.Findings.Where( f => includeHints || f.Type != ValidationFindingType.Hint ).ToList();
		}
	}

	public class MetadataStructureValidator
	{
		/// <summary>Walks the object's data members: every vault reference must resolve (and a property definition must
		/// have one of the allowed data types), and members required by [RequireWhen] must not be empty.</summary>
		public void ValidateItem( Vault vault, string name, object item, ValidationResultForValidation result, ResourceManager resourceManager = null )
		{
			this.Validate( vault, name, item, result, new SchemaGenerator { ResourceManager = resourceManager }, 0 );
		}

		private void Validate( Vault vault, string path, object item, ValidationResultForValidation result, SchemaGenerator texts, int depth )
		{
			if( item == null || depth > 64 )
				return;
			foreach( var dm in DataMemberInfo.Of( item.GetType() ) )
			{
				if( dm.GetAttribute<MFSkipAttribute>() != null )
					continue;
				var value = ( (System.Reflection.PropertyInfo)dm.Member ).GetValue( item, null );
				var editor = dm.GetAttribute<JsonConfEditorAttribute>();
				var label = texts.Text( editor?.Label, editor?.ResourceIdPrefix ) ?? dm.Name;
				var memberPath = path + "." + dm.Name;
				var values = value == null ? new object[ 0 ] : dm.IsList ? ( (IEnumerable)value ).Cast<object>().ToArray() : new[] { value };

				foreach( var requireWhen in dm.GetAttributes<RequireWhenAttribute>() )
				{
					var requirement = (IConditionalRequirement)Activator.CreateInstance( requireWhen.Requirement, true );
					if( requirement.IsRequired( item ) && ( values.Length == 0 || values.All( v => v is string s && s == "" ) ) )
						result.Add( ValidationFindingType.Error, memberPath, label + " is required when " + requirement.Description + "." );
				}

				var reference = dm.GetAttribute<VaultElementReferenceAttribute>();
				if( dm.UnderlyingType == typeof( MFIdentifier ) && reference != null )
				{
					foreach( MFIdentifier id in values.Where( v => v != null ) )
					{
						if( id.IsEmpty )
						{
							if( !reference.AllowEmpty && reference.Required )
								result.Add( ValidationFindingType.Error, memberPath, label + ": a value is required." );
							continue;
						}
						if( !id.Resolve( vault, reference.AttributeType, false ).IsResolved )
						{
							result.Add( ValidationFindingType.Error, memberPath, label + ": " + reference.AttributeType.Name + " '" + id + "' was not found in the vault." );
							continue;
						}
						var datatypes = ( reference as MFPropertyDefAttribute )?.Datatypes;
						if( datatypes != null && datatypes.Length > 0 )
						{
							var dataType = vault.PropertyDefOperations.GetPropertyDef( id.ID ).DataType;
							if( !datatypes.Contains( dataType ) )
								result.Add( ValidationFindingType.Error, memberPath, label + ": property definition '" + id + "' has the data type " + dataType + ", expected " + string.Join( " or ", datatypes ) + "." );
						}
					}
				}
				else if( reference != null && reference.Required && values.Length == 0 )
					result.Add( ValidationFindingType.Error, memberPath, label + ": a value is required." );

				if( DataMemberInfo.IsNode( dm.UnderlyingType ) )
					for( int i = 0; i < values.Length; i++ )
						this.Validate( vault, dm.IsList ? memberPath + "[" + i + "]" : memberPath, values[ i ], result, texts, depth + 1 );
			}
		}
	}
}
