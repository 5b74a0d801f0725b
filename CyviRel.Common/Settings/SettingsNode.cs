using Newtonsoft.Json.Linq;

namespace CyviRel.Common.Settings
{
	/// <summary>
	/// A node of a settings JSON as it was when the node was handed out; later loads do not change it.
	/// </summary>
	public class ImmutableNode
	{
		protected readonly JObject Json;

		protected ImmutableNode( JObject json )
		{
			this.Json = json ?? new JObject();
		}
	}

	/// <summary>
	/// Reads the values and child nodes of a settings node. A missing value gives the default, a missing child an empty node.
	/// </summary>
	public class SettingsNode : ImmutableNode
	{
		public SettingsNode( JObject json )
			: base( json )
		{
		}

		public bool HasValue( string name )
		{
			JToken token = this.Json[ name ];
			return token != null && token.Type != JTokenType.Null;
		}

		public T GetValue<T>( string name, T defaultValue )
		{
			return this.HasValue( name ) ? this.Json[ name ].ToObject<T>() : defaultValue;
		}

		public ImmutableNode GetNode( string name )
		{
			return new SettingsNode( this.Json[ name ] as JObject );
		}
	}
}
