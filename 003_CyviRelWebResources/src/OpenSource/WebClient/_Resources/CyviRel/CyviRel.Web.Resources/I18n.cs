using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace CyviRel.Web.Resources
{
	/// <summary>
	/// Reads the translations of a locale from the JSON files embedded as "Translations.&lt;language&gt;.json".
	/// </summary>
	public static class I18n
	{
		private const string DefaultLanguage = "en";

		/// <summary>
		/// The translations of the locale ("fi-FI" reads "fi-FI", then "fi"), or English when there are none.
		/// </summary>
		public static LocalizedResources CreateTranslations( string locale )
		{
			CultureInfo culture;
			try
			{
				culture = new CultureInfo( locale, false );
			}
			catch( CultureNotFoundException )
			{
				culture = CultureInfo.InvariantCulture;
			}

			foreach( var name in new[] { culture.Name, culture.TwoLetterISOLanguageName } )
			{
				var translations = Read( name );
				if( translations != null )
					return new LocalizedResources( culture, translations, true );
			}
			return new LocalizedResources( culture, Read( DefaultLanguage ), false );
		}

		private static JObject Read( string language )
		{
			var stream = typeof( I18n ).Assembly.GetManifestResourceStream( "Translations." + language + ".json" );
			if( stream == null )
				return null;
			using( var reader = new StreamReader( stream ) )
				return JObject.Parse( reader.ReadToEnd() );
		}
	}
}
