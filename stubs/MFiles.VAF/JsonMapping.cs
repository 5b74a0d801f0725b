// Stand-in for MFiles.VAF.Configuration.JsonMapping: maps the editor's settings JSON to stored JSON documents and back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace MFiles.VAF.Configuration.JsonMapping
{
	public enum JsonListMappingMode
	{
		Default,
		NO_CHANGE,
		SingleItem,
		SameMapperForEachArrayItem,
		MapToSingleArrayOnExport
	}

	/// <summary>Maps a data member to a path in the stored document named by the target.</summary>
	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true )]
	public class JsonMappingAttribute : Attribute
	{
		public string Target { get; private set; }
		public string JsonPath { get; private set; }
		public JsonListMappingMode ListMode { get; private set; }

		public JsonMappingAttribute( string node, string jsonPath, JsonListMappingMode mode = JsonListMappingMode.Default )
		{
			this.Target = node;
			this.JsonPath = jsonPath;
			this.ListMode = mode;
		}
	}

	public interface IJsonValueConverter
	{
		/// <summary>Converts the value already copied to the target, in place.</summary>
		void ConvertValue( JToken sourceValue, JToken targetValue );

		IJsonValueConverter Invert();
	}

	public interface IJsonValueMapper
	{
		bool CanMap( DataMemberInfo dm, JsonMappingAttribute mapAttr );

		JsonValueMapping CreateMapping( DataMemberInfo dm, JsonMappingAttribute mapAttr, JsonValueMapping mapping );
	}

	/// <summary>One value copied from a source path to a target path, optionally converted.</summary>
	public class JsonValueMapping
	{
		public string SourcePath { get; set; }
		public string TargetPath { get; set; }
		public IJsonValueConverter Converter { get; set; }
		public JsonListMappingMode ListMode { get; set; }
	}

	/// <summary>A data member of a configuration class.</summary>
	public class DataMemberInfo
	{
		public MemberInfo Member { get; private set; }
		public string Name { get; private set; }
		public Type MemberType { get; private set; }
		public bool IsList { get; private set; }
		/// <summary>The member type without Nullable, or the element type of a list.</summary>
		public Type UnderlyingType { get; private set; }

		public DataMemberInfo( PropertyInfo property, string name )
		{
			this.Member = property;
			this.Name = name;
			this.MemberType = property.PropertyType;
			var t = this.MemberType;
			if( t != typeof( string ) && typeof( IEnumerable ).IsAssignableFrom( t ) && !typeof( IDictionary ).IsAssignableFrom( t ) )
			{
				this.IsList = true;
				t = t.IsArray ? t.GetElementType() : ( t.IsGenericType ? t.GetGenericArguments()[ 0 ] : typeof( object ) );
			}
			this.UnderlyingType = Nullable.GetUnderlyingType( t ) ?? t;
		}

		public T GetAttribute<T>() where T : class
		{
			return this.GetAttributes<T>().FirstOrDefault();
		}

		public IEnumerable<T> GetAttributes<T>() where T : class
		{
			return this.Member.GetCustomAttributes( true ).OfType<T>();
		}

		/// <summary>The data members of a [DataContract] class, in member order.</summary>
		public static IEnumerable<DataMemberInfo> Of( Type type )
		{
			return type.GetProperties( BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance )
				.Select( p => new { p, dm = p.GetCustomAttribute<DataMemberAttribute>( true ) } )
				.Where( x => x.dm != null )
				.OrderBy( x => x.dm.Order )
				.Select( x => new DataMemberInfo( x.p, x.dm.Name ?? x.p.Name ) );
		}

		/// <summary>Whether the type is a configuration class with members of its own.</summary>
		public static bool IsNode( Type type )
		{
			return type.IsClass && type != typeof( string ) && type.GetCustomAttribute<DataContractAttribute>( false ) != null;
		}
	}

	/// <summary>A list of mappings between the source (editor) JSON and one target document.</summary>
	public class JsonMap : IEnumerable<JsonValueMapping>
	{
		private readonly List<JsonValueMapping> mappings = new List<JsonValueMapping>();

		public void Add( JsonValueMapping mapping ) { this.mappings.Add( mapping ); }

		public IEnumerator<JsonValueMapping> GetEnumerator() { return this.mappings.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

		/// <summary>Copies every mapped value found in the source to its place in the target.</summary>
		public void MapAllValues( JObject source, JObject target )
		{
			foreach( var mapping in this.mappings )
			{
				var from = new JsonPathInfo( mapping.SourcePath );
				var to = new JsonPathInfo( mapping.TargetPath );
				foreach( var match in from.Match( source ).ToList() )
				{
					if( match.Token.Type == JTokenType.Null )
						continue;
					var placed = to.Place( target, match.Bindings, match.Token.DeepClone() );
					if( placed != null && mapping.Converter != null )
						mapping.Converter.ConvertValue( match.Token, placed );
				}
			}
		}

		/// <summary>The map from the target document back to the source.</summary>
		public JsonMap CreateReverseMap()
		{
			var reverse = new JsonMap();
			foreach( var m in this.mappings )
				reverse.Add( new JsonValueMapping
				{
					SourcePath = m.TargetPath,
					TargetPath = m.SourcePath,
					Converter = m.Converter?.Invert(),
					ListMode = m.ListMode
				} );
			return reverse;
		}
	}

	/// <summary>Builds the map of a configuration class for one target from its [JsonMapping] attributes.</summary>
	public class JsonMapGenerator
	{
		public List<IJsonValueMapper> CustomMappers { get; private set; } = new List<IJsonValueMapper>();

		public JsonMap Generate( Type type, string targetName )
		{
			var map = new JsonMap();
			this.Walk( type, "$", targetName, map, new Stack<Type>() );
			return map;
		}

		private void Walk( Type type, string prefix, string targetName, JsonMap map, Stack<Type> visiting )
		{
			visiting.Push( type );
			foreach( var dm in DataMemberInfo.Of( type ) )
			{
				var path = prefix + "." + dm.Name;
				var attributes = dm.GetAttributes<JsonMappingAttribute>().Where( a => a.Target == targetName ).ToList();
				foreach( var attr in attributes )
				{
					var mapping = new JsonValueMapping { SourcePath = path, TargetPath = attr.JsonPath, ListMode = attr.ListMode };
					var mapper = this.CustomMappers.FirstOrDefault( m => m.CanMap( dm, attr ) );
					if( mapper != null )
						mapping = mapper.CreateMapping( dm, attr, mapping );
					map.Add( mapping );
				}
				if( attributes.Count == 0 && DataMemberInfo.IsNode( dm.UnderlyingType ) && !visiting.Contains( dm.UnderlyingType ) )
					this.Walk( dm.UnderlyingType, path + ( dm.IsList ? "[*]" : "" ), targetName, map, visiting );
			}
			visiting.Pop();
		}
	}

	/// <summary>A path such as <c>$.a.b[*].c</c>, <c>$.a.&lt;name&gt;.c</c> or <c>$.a/*.c</c>.
	/// Each wildcard ([*], /*, &lt;member&gt;) binds one array element or object property; bindings pair up in order
	/// between a source and a target path. A &lt;member&gt; key is the value of that member of the bound element.</summary>
	public class JsonPathInfo
	{
		private enum StepKind { Property, AnyIndex, AnyKey, Pattern }

		private class Step
		{
			public StepKind Kind;
			public string Name;
			public Regex Pattern;
			public List<string> Placeholders;
			public string[] Parts;
		}

		/// <summary>What one wildcard matched.</summary>
		public class Binding
		{
			public int Index;
			public string Key;
			public JToken Element;
			public Dictionary<string, string> Values = new Dictionary<string, string>();
		}

		public class PathMatch
		{
			public JToken Token;
			public List<Binding> Bindings;
		}

		private static readonly Regex PlaceholderRegex = new Regex( "<([^<>]+)>" );

		public string Path { get; private set; }
		private readonly List<Step> steps = new List<Step>();

		public JsonPathInfo( string path )
		{
			this.Path = path;
			foreach( var segment in GetSegments( path ) )
			{
				if( segment == "$" )
					continue;
				var s = segment;
				if( PlaceholderRegex.IsMatch( s ) )
				{
					var names = PlaceholderRegex.Matches( s ).Cast<Match>().Select( m => m.Groups[ 1 ].Value ).ToList();
					var regex = "^" + string.Join( "", PlaceholderRegex.Split( s ).Select( ( part, i ) => i % 2 == 0 ? Regex.Escape( part ) : "(.*?)" ) ) + "$";
					this.steps.Add( new Step { Kind = StepKind.Pattern, Pattern = new Regex( regex ), Placeholders = names, Parts = PlaceholderRegex.Split( s ) } );
					continue;
				}
				var tail = new List<StepKind>();
				while( true )
				{
					if( s.EndsWith( "[*]" ) ) { tail.Insert( 0, StepKind.AnyIndex ); s = s.Substring( 0, s.Length - 3 ); }
					else if( s.EndsWith( "/*" ) ) { tail.Insert( 0, StepKind.AnyKey ); s = s.Substring( 0, s.Length - 2 ); }
					else break;
				}
				if( s != "" )
					this.steps.Add( new Step { Kind = StepKind.Property, Name = s } );
				this.steps.AddRange( tail.Select( k => new Step { Kind = k } ) );
			}
		}

		/// <summary>The dot-separated segments of a path, "$" first.</summary>
		public static string[] GetSegments( string path )
		{
			var segments = new List<string>();
			int depth = 0, start = 0;
			for( int i = 0; i < path.Length; i++ )
			{
				char c = path[ i ];
				if( c == '[' || c == '<' ) depth++;
				else if( c == ']' || c == '>' ) depth--;
				else if( c == '.' && depth == 0 )
				{
					segments.Add( path.Substring( start, i - start ) );
					start = i + 1;
				}
			}
			segments.Add( path.Substring( start ) );
			return segments.Where( s => s != "" ).ToArray();
		}

		/// <summary>The placeholders of a path by segment index (as in <see cref="GetSegments"/>).</summary>
		public static Dictionary<int, string> ResolvePlaceholders( string path )
		{
			var result = new Dictionary<int, string>();
			var segments = GetSegments( path );
			for( int i = 0; i < segments.Length; i++ )
			{
				var m = PlaceholderRegex.Match( segments[ i ] );
				if( m.Success )
					result[ i ] = m.Groups[ 1 ].Value;
			}
			return result;
		}

		public IEnumerable<JToken> SelectMatchingTokens( JToken root )
		{
			return this.Match( root ).Select( m => m.Token );
		}

		/// <summary>Every token at this path with the bindings of its wildcards.</summary>
		public IEnumerable<PathMatch> Match( JToken root )
		{
			return this.Match( root, 0, new List<Binding>() );
		}

		private IEnumerable<PathMatch> Match( JToken current, int index, List<Binding> bindings )
		{
			if( index == this.steps.Count )
			{
				yield return new PathMatch { Token = current, Bindings = bindings };
				yield break;
			}
			var step = this.steps[ index ];
			if( step.Kind == StepKind.Property )
			{
				var value = ( current as JObject )?.GetValue( step.Name );
				if( value != null )
					foreach( var m in this.Match( value, index + 1, bindings ) )
						yield return m;
			}
			else if( step.Kind == StepKind.AnyIndex )
			{
				var array = current as JArray;
				if( array == null )
					yield break;
				for( int i = 0; i < array.Count; i++ )
					foreach( var m in this.Match( array[ i ], index + 1, With( bindings, new Binding { Index = i, Element = array[ i ] } ) ) )
						yield return m;
			}
			else
			{
				var obj = current as JObject;
				if( obj == null )
					yield break;
				int i = 0;
				foreach( var p in obj.Properties().ToList() )
				{
					var binding = new Binding { Index = i++, Key = p.Name, Element = p.Value };
					if( step.Kind == StepKind.Pattern )
					{
						var pm = step.Pattern.Match( p.Name );
						if( !pm.Success )
							continue;
						for( int g = 0; g < step.Placeholders.Count; g++ )
							binding.Values[ step.Placeholders[ g ] ] = pm.Groups[ g + 1 ].Value;
					}
					foreach( var m in this.Match( p.Value, index + 1, With( bindings, binding ) ) )
						yield return m;
				}
			}
		}

		private static List<Binding> With( List<Binding> bindings, Binding binding )
		{
			return new List<Binding>( bindings ) { binding };
		}

		/// <summary>Puts a value at this path, creating what is missing, with wildcards taken from the bindings of a
		/// source match in order. Returns the placed token, or null when a key cannot be built.</summary>
		public JToken Place( JObject root, List<Binding> bindings, JToken value )
		{
			JToken current = root;
			int w = 0;
			for( int i = 0; i < this.steps.Count; i++ )
			{
				var step = this.steps[ i ];
				bool last = i == this.steps.Count - 1;
				Binding binding = step.Kind == StepKind.Property ? null : ( w < bindings.Count ? bindings[ w++ ] : null );
				if( step.Kind == StepKind.AnyIndex )
				{
					var array = current as JArray;
					if( array == null )
						return null;
					int index = binding?.Index ?? 0;
					while( array.Count <= index )
						array.Add( last ? JValue.CreateNull() : this.NewContainer( i + 1 ) );
					if( last )
						array[ index ] = value;
					else if( array[ index ].Type == JTokenType.Null )
						array[ index ] = this.NewContainer( i + 1 );
					current = array[ index ];
					if( binding != null && current is JObject element )
						foreach( var kv in binding.Values )
							if( element[ kv.Key ] == null )
								element[ kv.Key ] = kv.Value;
					continue;
				}
				var obj = current as JObject;
				if( obj == null )
					return null;
				string key;
				if( step.Kind == StepKind.Property )
					key = step.Name;
				else if( step.Kind == StepKind.AnyKey )
					key = binding == null ? "0" : ( binding.Key ?? binding.Index.ToString() );
				else
				{
					key = BuildKey( step, binding );
					if( key == null )
						return null;
				}
				if( last )
					obj[ key ] = value;
				else if( obj[ key ] == null || obj[ key ].Type == JTokenType.Null || !( obj[ key ] is JContainer ) )
					obj[ key ] = this.NewContainer( i + 1 );
				current = obj[ key ];
			}
			return current;
		}

		private static string BuildKey( Step step, Binding binding )
		{
			if( binding == null )
				return null;
			var parts = new List<string>();
			foreach( var name in step.Placeholders )
			{
				string v;
				if( !binding.Values.TryGetValue( name, out v ) )
				{
					var token = ( binding.Element as JObject )?.GetValue( name );
					if( token == null || token.Type == JTokenType.Null )
						return null;
					v = token.ToString();
				}
				parts.Add( v );
			}
			// Parts alternate literal text and placeholder names.
			return string.Concat( step.Parts.Select( ( p, i ) => i % 2 == 0 ? p : parts[ i / 2 ] ) );
		}

		private JContainer NewContainer( int stepIndex )
		{
			return this.steps[ stepIndex ].Kind == StepKind.AnyIndex ? (JContainer)new JArray() : new JObject();
		}
	}

	/// <summary>Value helpers for converters and targets.</summary>
	public class JObjectHelper
	{
		/// <summary>Sets a value at a plain path (<c>$.a.b.c</c>), creating the objects on the way.</summary>
		public void SetValue( JObject root, string path, JToken value )
		{
			new JsonPathInfo( path ).Place( root, new List<JsonPathInfo.Binding>(), value );
		}

		/// <summary>Replaces a token in its parent.</summary>
		public void ReplaceValue( JToken token, JToken newValue )
		{
			if( token.Parent is JProperty property )
				property.Value = newValue;
			else
				token.Replace( newValue );
		}

		/// <summary>Finds the original value kept beside a converted value (property name + suffix).</summary>
		public bool TryFindOriginalValue( JToken value, out JToken original, string suffix )
		{
			original = null;
			var property = value?.Parent as JProperty;
			var owner = property?.Parent as JObject;
			if( owner == null )
				return false;
			original = owner.GetValue( property.Name + suffix );
			return original != null;
		}

		/// <summary>Keeps the original value beside a converted value (property name + suffix).</summary>
		public void SetOriginalValue( JToken value, JToken original, string suffix )
		{
			var property = value?.Parent as JProperty;
			if( property?.Parent is JObject owner )
				owner[ property.Name + suffix ] = original.DeepClone();
		}
	}

	/// <summary>Keeps the editor's comments, which no stored setting holds, in their own document.</summary>
	public class JsonAdminCommentPreserver
	{
		/// <summary>Copies the comments at the path of the stored document into the source.</summary>
		public void RestoreComments( JObject stored, JObject source, string commentPath )
		{
			var comments = stored.SelectToken( commentPath );
			if( comments != null )
				new JObjectHelper().SetValue( source, commentPath, comments.DeepClone() );
		}

		/// <summary>Copies the comments at the path of the source into the document to store.</summary>
		public void PreserveComments( JObject source, JObject target, string commentPath )
		{
			var comments = source.SelectToken( commentPath );
			if( comments != null )
				new JObjectHelper().SetValue( target, commentPath, comments.DeepClone() );
		}
	}
}
