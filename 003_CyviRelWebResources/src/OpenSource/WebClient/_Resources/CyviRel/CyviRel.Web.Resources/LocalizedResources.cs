/*
 * Resolves localized strings by dot-separated path from a JSON tree and caches each result per
 * path. GetString checks the cache under a read lock. On a miss it takes the write lock, walks the
 * tree one key per segment and stores the string. Missing keys or nodes of the wrong kind surface
 * as ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace CyviRel.Web.Resources
{
	public class LocalizedResources
	{
		public CultureInfo Culture { get; private set; }
		/// <summary>
		/// Shared by all callers of GetString; it is read and written only under m_cacheLock.
		/// </summary>
		private Dictionary<string, string> StringCache { get; set; }
		public JObject TranslatedResources { get; private set; }
		public bool Translated { get; private set; }
		private ReaderWriterLockSlim m_cacheLock = new ReaderWriterLockSlim();

		public LocalizedResources( CultureInfo culture, JObject translatedResources, bool translatedUICulture )
		{
			StringCache = new Dictionary<string, string>();
			this.Culture = culture;
			this.TranslatedResources = translatedResources;
			this.Translated = translatedUICulture;
		}

		public string GetString( string path )
		{
			string text = null;
			m_cacheLock.EnterReadLock();
			try
			{
				StringCache.TryGetValue( path, out text );
			}
			finally
			{
				m_cacheLock.ExitReadLock();
			}
			if( text == null )
			{
				m_cacheLock.EnterWriteLock();
				try
				{
					// Re-checks because another thread may have filled this path between the two
					// locks; without it Add would throw on the duplicate key.
					if( !StringCache.TryGetValue( path, out text ) )
					{
						try
						{
							JToken token = TranslatedResources;
							// For "Menu.File.Open" the loop descends three levels. A missing key
							// leaves token null, so the next cast throws.
							var poskey = path.Split( '.' );
							foreach( var s in poskey )
							{
								( ( JObject ) token ).TryGetValue( s, out token );
							}
							text = ( string ) ( ( JValue ) token ).Value;
							StringCache.Add( path, text );
						}
						catch( NullReferenceException exception )
						{
							throw new ArgumentException( string.Format( "Bad path: {0}", path ), "path", exception );
						}
						catch( FieldAccessException exception2 )
						{
							throw new ArgumentException( string.Format( "Bad path: {0}", path ), "path", exception2 );
						}
						catch( MemberAccessException exception3 )
						{
							throw new ArgumentException( string.Format( "Bad path: {0}", path ), "path", exception3 );
						}
						catch( InvalidCastException exception4 )
						{
							throw new ArgumentException( string.Format( "Bad path: {0}", path ), "path", exception4 );
						}
					}
				}
				finally
				{
					m_cacheLock.ExitWriteLock();
				}
			}
			return text;
		}
	}
}
