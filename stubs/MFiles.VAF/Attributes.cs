// Stand-in for MFiles.VAF.Configuration: the editor, security, vault-reference and option attributes.
using System;
using System.Collections.Generic;
using System.Reflection;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFilesAPI;

namespace MFiles.VAF.Configuration
{
	/// <summary>How a member is shown in the configuration editor (labels are resource keys when they start with "$$$").</summary>
	[AttributeUsage( AttributeTargets.All, AllowMultiple = false )]
	public class JsonConfEditorAttribute : Attribute
	{
		public string Label { get; set; }
		public string HelpText { get; set; }
		public string ChildName { get; set; }
		public string ResourceIdPrefix { get; set; }
		public object DefaultValue { get; set; }
		public string ShowWhen { get; set; }
		public string HideWhen { get; set; }
		public bool Hidden { get; set; }
		public bool IsRequired { get; set; }
		public string TypeEditor { get; set; }
		public bool ClearOnCopy { get; set; }
		public string NameMember { get; set; }
		public string Options { get; set; }
		public string RegExMask { get; set; }
		public bool Commentable { get; set; }
	}

	public class JsonConfIntegerEditorAttribute : JsonConfEditorAttribute
	{
		public int Min { get; set; } = int.MinValue;
		public int Max { get; set; } = int.MaxValue;
	}

	public class TextEditorAttribute : JsonConfEditorAttribute
	{
		public int MaxLength { get; set; }
	}

	/// <summary>Who may change a member, and whether it holds a password (never sent to the editor).</summary>
	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class )]
	public class SecurityAttribute : Attribute
	{
		/// <summary>User levels, lowest first; several names stand for the same rank.</summary>
		public enum UserLevel
		{
			NamedUserOrService = 1,
			PowerUser = 2,
			AdminPluginRead = 3,
			VaultSettings = 4,
			VaultOwner = 4,
			VaultAdministration = 4,
			VaultAdmin = 4,
			VaultAdmins = 4,
			ConfigurationAdmin = 4,
			ACCOUNT_ADMINISTRATOR = 5,
			Administrator = 5,
			SystemAdministrator = 6,
			SystemAdmin = 6,
			SYSTEM_ADMINISTRATOR = 6,
			FullAdmin = 6,
			GlobalAdministrator = 6,
			Protected = 100
		}

		public UserLevel ChangeBy { get; set; } = UserLevel.VaultAdmin;
		public bool IsPassword { get; set; }
	}

	/// <summary>A member that decides per request whether it appears in the schema.</summary>
	public interface ISchemaMemberControlAttribute
	{
		bool CanGenerateMember( MemberInfo member, IConfigurationRequestContext configurationRequestContext );
	}

	/// <summary>An option for a value.</summary>
	public class ValueOption
	{
		public object Value { get; set; }
		public string Label { get; set; }
		public string HelpText { get; set; }
	}

	public interface IStableValueOptionsProvider
	{
		IEnumerable<ValueOption> GetOptions( IConfigurationRequestContext context );
	}

	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field )]
	public class ValueOptionsAttribute : Attribute
	{
		public Type ProviderType { get; private set; }
		public ValueOptionsAttribute( Type providerType ) { this.ProviderType = providerType; }
	}

	/// <summary>A list member shown in the editor as an object keyed by the given member.</summary>
	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field )]
	public class MapObjectToArrayAttribute : Attribute
	{
		public string KeyMember { get; private set; }
		public MapObjectToArrayAttribute( string keyMember ) { this.KeyMember = keyMember; }
	}

	/// <summary>Base of the attributes that mark a member as a reference to a vault element.</summary>
	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class, AllowMultiple = true )]
	public abstract class VaultElementReferenceAttribute : Attribute
	{
		/// <summary>The MFilesAPI type of the referenced element.</summary>
		public Type AttributeType { get; private set; }
		/// <summary>When placed on a class: the member it describes.</summary>
		public string RefMember { get; set; }
		public bool AllowEmpty { get; set; }
		public bool Required { get; set; }
		protected VaultElementReferenceAttribute( Type attributeType ) { this.AttributeType = attributeType; }
	}

	public class MFPropertyDefAttribute : VaultElementReferenceAttribute
	{
		public MFDataType[] Datatypes { get; set; }
		public MFBuiltInValueList ValueList { get; set; }
		public MFPropertyDefAttribute() : base( typeof( PropertyDef ) ) { }
	}

	public class MFObjTypeAttribute : VaultElementReferenceAttribute
	{
		public MFObjTypeAttribute() : base( typeof( ObjType ) ) { }
	}

	public class MFViewAttribute : VaultElementReferenceAttribute
	{
		public MFViewAttribute() : base( typeof( View ) ) { }
	}

	public class MFValueListAttribute : VaultElementReferenceAttribute
	{
		public bool AllowObjTypes { get; set; }
		public MFValueListAttribute() : base( typeof( ObjType ) ) { }
	}

	public class MFClassAttribute : VaultElementReferenceAttribute
	{
		public MFBuiltInObjectType ObjectType { get; set; }
		public MFClassAttribute() : base( typeof( ObjectClass ) ) { }
	}

	public class MFValueListItemAttribute : VaultElementReferenceAttribute
	{
		public MFBuiltInValueList ValueList { get; set; }
		public MFValueListItemAttribute() : base( typeof( ValueListItem ) ) { }
	}

	public class MFUserGroupAttribute : VaultElementReferenceAttribute
	{
		public MFUserGroupAttribute() : base( typeof( UserGroup ) ) { }
	}

	public class MFObjectAttribute : VaultElementReferenceAttribute
	{
		public MFObjectAttribute() : base( typeof( ObjectVersion ) ) { }
	}

	/// <summary>Excludes a member from the vault-reference validation.</summary>
	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class )]
	public class MFSkipAttribute : Attribute { }
}

namespace MFiles.VAF.Configuration.DynamicList
{
	/// <summary>Marks a member whose values make up a named list.</summary>
	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field )]
	public class DynamicListMemberAttribute : System.Attribute
	{
		public string ListName { get; set; }
	}

	/// <summary>Marks a member that picks its value from a named list.</summary>
	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field )]
	public class DynamicListSubscriberAttribute : System.Attribute
	{
		public string ListName { get; set; }
	}
}

namespace MFiles.VAF.Configuration.Validation
{
	/// <summary>A condition under which a member is required.</summary>
	public interface IConditionalRequirement
	{
		string Description { get; }
		string JsPath { get; }
		bool IsRequired( object conf );
	}

	/// <summary>The member is required (may not be empty) while the requirement says so for the object that holds it.</summary>
	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true )]
	public class RequireWhenAttribute : System.Attribute
	{
		/// <summary>The first argument, kept as given.</summary>
		public bool Option { get; private set; }
		public System.Type Requirement { get; private set; }
		public RequireWhenAttribute( bool value, System.Type requirement )
		{
			this.Option = value;
			this.Requirement = requirement;
		}
	}
}
