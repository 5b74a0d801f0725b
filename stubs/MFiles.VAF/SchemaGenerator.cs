// Stand-in for MFiles.VAF.Configuration.JsonEditor: the editor schema of a configuration class, with labels and help
// texts from resources and members hidden by ISchemaMemberControlAttribute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.JsonMapping;
using MFiles.VAF.Configuration.Validation;
using Newtonsoft.Json.Linq;

namespace MFiles.VAF.Configuration.JsonEditor
{
	/// <summary>The editor schema, as JSON.</summary>
	public class Schema
	{
		public JObject Json { get; private set; }

		public Schema( JObject json )
		{
			this.Json = json;
		}

		public override string ToString()
		{
			return this.Json.ToString();
		}
	}

	public class SchemaGenerator
	{
		/// <summary>Resolves "$$$..." texts: the key is the member's ResourceIdPrefix followed by the text after "$$$".</summary>
		public ResourceManager ResourceManager { get; set; }

		public IConfigurationRequestContext ConfigurationRequestContext { get; set; }

		public Schema GenerateSchema( Type type )
		{
			var json = this.ForType( type, new Stack<Type>() );
			return new Schema( json );
		}

		private JObject ForType( Type type, Stack<Type> visiting )
		{
			var editor = type.GetCustomAttribute<JsonConfEditorAttribute>( false );
			var schema = new JObject { [ "type" ] = "object" };
			this.AddTexts( schema, editor, null );
			if( visiting.Contains( type ) )
			{
				schema[ "ref" ] = type.FullName;
				return schema;
			}
			visiting.Push( type );
			var members = new JArray();
			foreach( var dm in DataMemberInfo.Of( type ) )
			{
				if( !this.CanGenerate( dm.Member ) )
					continue;
				members.Add( this.ForMember( dm, visiting ) );
			}
			visiting.Pop();
			schema[ "members" ] = members;
			return schema;
		}

		private JObject ForMember( DataMemberInfo dm, Stack<Type> visiting )
		{
			var editor = dm.GetAttribute<JsonConfEditorAttribute>();
			var value = this.ForValue( dm.UnderlyingType, dm, visiting );
			var member = dm.IsList ? new JObject { [ "type" ] = "array", [ "items" ] = value } : value;
			member[ "key" ] = dm.Name;
			this.AddTexts( member, editor, dm.Member.Name );
			if( editor != null )
			{
				if( dm.IsList && editor.ChildName != null )
					member[ "childLabel" ] = this.Text( editor.ChildName, editor.ResourceIdPrefix );
				if( editor.DefaultValue != null )
					member[ "defaultValue" ] = JToken.FromObject( editor.DefaultValue is Enum ? editor.DefaultValue.ToString() : editor.DefaultValue );
				if( editor.Hidden ) member[ "hidden" ] = true;
				if( editor.IsRequired ) member[ "required" ] = true;
				if( editor.ShowWhen != null ) member[ "showWhen" ] = editor.ShowWhen;
				if( editor.HideWhen != null ) member[ "hideWhen" ] = editor.HideWhen;
				if( editor.TypeEditor != null ) member[ "typeEditor" ] = editor.TypeEditor;
				if( editor.NameMember != null ) member[ "nameMember" ] = editor.NameMember;
				if( editor.RegExMask != null ) member[ "regExMask" ] = editor.RegExMask;
				if( editor.Options != null ) member[ "options" ] = editor.Options;
				if( editor is JsonConfIntegerEditorAttribute integer )
				{
					if( integer.Min != int.MinValue ) member[ "min" ] = integer.Min;
					if( integer.Max != int.MaxValue ) member[ "max" ] = integer.Max;
				}
				if( editor is TextEditorAttribute text && text.MaxLength > 0 )
					member[ "maxLength" ] = text.MaxLength;
			}
			var security = dm.GetAttribute<SecurityAttribute>();
			if( security != null )
			{
				member[ "changeBy" ] = security.ChangeBy.ToString();
				if( security.IsPassword ) member[ "isPassword" ] = true;
			}
			var requirements = dm.GetAttributes<RequireWhenAttribute>()
				.Select( r => (IConditionalRequirement)Activator.CreateInstance( r.Requirement, true ) ).ToList();
			if( requirements.Count > 0 )
				member[ "requiredWhen" ] = new JArray( requirements.Select( r => new JObject { [ "description" ] = r.Description, [ "jsPath" ] = r.JsPath } ) );
			var options = dm.GetAttribute<ValueOptionsAttribute>();
			if( options != null )
			{
				var provider = (IStableValueOptionsProvider)Activator.CreateInstance( options.ProviderType, true );
				member[ "valueOptions" ] = new JArray( provider.GetOptions( this.ConfigurationRequestContext )
					.Select( o => new JObject { [ "value" ] = JToken.FromObject( o.Value ), [ "label" ] = o.Label, [ "helpText" ] = o.HelpText } ) );
			}
			return member;
		}

		private JObject ForValue( Type type, DataMemberInfo dm, Stack<Type> visiting )
		{
			if( DataMemberInfo.IsNode( type ) )
				return this.ForType( type, visiting );
			if( type == typeof( MFIdentifier ) )
			{
				var reference = dm.GetAttribute<VaultElementReferenceAttribute>();
				return new JObject { [ "type" ] = "reference", [ "referenceType" ] = reference?.AttributeType.Name };
			}
			if( type.IsEnum )
			{
				var values = new JArray();
				foreach( var field in type.GetFields( BindingFlags.Public | BindingFlags.Static ) )
				{
					var editor = field.GetCustomAttribute<JsonConfEditorAttribute>( false );
					if( editor?.Hidden == true || !this.CanGenerate( field ) )
						continue;
					var option = new JObject { [ "value" ] = field.Name };
					this.AddTexts( option, editor, field.Name );
					values.Add( option );
				}
				return new JObject { [ "type" ] = type.IsDefined( typeof( FlagsAttribute ), false ) ? "flags" : "enum", [ "values" ] = values };
			}
			if( type == typeof( bool ) ) return new JObject { [ "type" ] = "boolean" };
			if( type == typeof( int ) || type == typeof( long ) || type == typeof( short ) || type == typeof( uint ) ) return new JObject { [ "type" ] = "integer" };
			if( type == typeof( double ) || type == typeof( float ) || type == typeof( decimal ) ) return new JObject { [ "type" ] = "number" };
			if( type == typeof( Guid ) ) return new JObject { [ "type" ] = "guid" };
			return new JObject { [ "type" ] = "string" };
		}

		private bool CanGenerate( MemberInfo member )
		{
			return member.GetCustomAttributes( true ).OfType<ISchemaMemberControlAttribute>()
				.All( a => a.CanGenerateMember( member, this.ConfigurationRequestContext ) );
		}

		private void AddTexts( JObject schema, JsonConfEditorAttribute editor, string fallbackLabel )
		{
			var label = this.Text( editor?.Label, editor?.ResourceIdPrefix ) ?? fallbackLabel;
			if( label != null )
				schema[ "label" ] = label;
			var help = this.Text( editor?.HelpText, editor?.ResourceIdPrefix );
			if( help != null )
				schema[ "helpText" ] = help;
		}

		/// <summary>The text itself; for "$$$suffix" the resource at the member's prefix + suffix, for "$$key" the resource at
		/// the key (null when there is none).</summary>
		public string Text( string text, string resourceIdPrefix )
		{
			if( text == null || !text.StartsWith( "$$" ) )
				return text;
			bool suffix = text.StartsWith( "$$$" );
			if( this.ResourceManager == null || ( suffix && resourceIdPrefix == null ) )
				return null;
			return this.ResourceManager.GetString( suffix ? resourceIdPrefix + text.Substring( 3 ) : text.Substring( 2 ) );
		}
	}
}
