// Stand-in for MFiles.VAF.Configuration: [Security] rules over the editor JSON (passwords are not sent out, edits above
// the user's level are not taken in).
using System;
using System.Linq;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json.Linq;

namespace MFiles.VAF.Configuration
{
	public class SecuritySettings<T>
	{
		/// <summary>The level of a request that carries no user session (the server's own call, already checked).</summary>
		public SecurityAttribute.UserLevel DefaultUserLevel { get; private set; }

		public SecuritySettings( SecurityAttribute.UserLevel defaultUserLevel )
		{
			this.DefaultUserLevel = defaultUserLevel;
		}

		/// <summary>The user level of a request.</summary>
		public virtual SecurityAttribute.UserLevel GetUserLevel( IConfigurationRequestContext context )
		{
			return this.DefaultUserLevel;
		}

		/// <summary>The JSON with the values of password members removed.</summary>
		public string StripPasswords( IConfigurationRequestContext context, JObject json )
		{
			var copy = (JObject)json.DeepClone();
			Walk( typeof( T ), copy, null, ( security, owner, name, currentProperty ) =>
			{
				if( security.IsPassword )
					owner.Remove( name );
			} );
			return copy.ToString();
		}

		/// <summary>Puts back the current value of every member the user may not change, and of passwords left out
		/// (they were stripped when sent out). Returns the resulting JSON.</summary>
		public string EnforceSecurityAttribute( IConfigurationRequestContext context, JObject current, ref JObject submitted )
		{
			var level = this.GetUserLevel( context );
			Walk( typeof( T ), submitted, current, ( security, owner, name, currentProperty ) =>
			{
				if( security.ChangeBy <= level && !( security.IsPassword && owner.Property( name ) == null ) )
					return;
				owner.Remove( name );
				if( currentProperty != null )
					owner.Add( name, currentProperty.Value.DeepClone() );
			} );
			return submitted.ToString();
		}

		/// <summary>Calls the action for each [Security] member of the submitted objects, with the matching current
		/// property if any; list elements are paired by index.</summary>
		private static void Walk( Type type, JObject submitted, JObject current, Action<SecurityAttribute, JObject, string, JProperty> action )
		{
			if( submitted == null )
				return;
			foreach( var dm in DataMemberInfo.Of( type ) )
			{
				var security = dm.GetAttribute<SecurityAttribute>();
				if( security != null )
					action( security, submitted, dm.Name, current?.Property( dm.Name ) );
				var submittedValue = submitted[ dm.Name ];
				var currentValue = current?[ dm.Name ];
				if( !DataMemberInfo.IsNode( dm.UnderlyingType ) )
					continue;
				if( dm.IsList && submittedValue is JArray submittedItems )
				{
					var currentItems = currentValue as JArray;
					for( int i = 0; i < submittedItems.Count; i++ )
						Walk( dm.UnderlyingType, submittedItems[ i ] as JObject, currentItems != null && i < currentItems.Count ? currentItems[ i ] as JObject : null, action );
				}
				else if( !dm.IsList )
					Walk( dm.UnderlyingType, submittedValue as JObject, currentValue as JObject, action );
			}
		}
	}
}
