using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace CyviRel.Common.Settings
{
	/// <summary>
	/// Holds the settings JSON of each group, as a subclass loads it, and hands out its nodes by dotted path.
	/// </summary>
	public abstract class SettingsManager<TGroup>
	{
		private readonly Dictionary<TGroup, JObject> cache = new Dictionary<TGroup, JObject>();

		protected void SetSettingsIntoCache( TGroup group, string json )
		{
			this.cache[ group ] = JObject.Parse( json );
		}

		/// <summary>
		/// The node at the dotted path (e.g. "MFServer.PDFConverter") of the group; an empty node if the group or the path is missing.
		/// </summary>
		public ImmutableNode GetNode( TGroup group, string path )
		{
			JObject node;
			this.cache.TryGetValue( group, out node );
			foreach( string name in path.Split( '.' ) )
				node = node?[ name ] as JObject;
			return new SettingsNode( node );
		}
	}
}
