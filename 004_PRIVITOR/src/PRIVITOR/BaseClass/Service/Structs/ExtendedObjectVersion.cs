/*
 * Builds an object version that also carries parsed properties and display properties. The static
 * factory reads a comma-separated include string into flags and fetches from the vault only the
 * requested data that was not passed in, and only when the version is visible after the operation.
 * It then hands everything to the constructor, which parses each non-null collection. Properties
 * are parsed with the LogicContext; display properties are parsed without it.
 */
using System;
using System.Linq;
using System.Runtime;
using MFilesAPI;
using MivaLia;
using CyviRel;

namespace BriviNor.Structs
{
	/// <summary>
	/// The extended object version contains all of the object data.
	/// The object version, the properties and the propertiesfordisplay
	/// </summary>
	public class ExtendedObjectVersion : ObjectVersion
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ovAndProps"></param>
		/// <param name="forDisplay"></param>
		public ExtendedObjectVersion(MFilesAPI.ObjectVersionAndProperties ovAndProps, MFilesAPI.PropertyValuesForDisplay forDisplay, MivaLia.LogicContext lc) :
			this(ovAndProps.VersionData, ovAndProps.Properties, forDisplay, lc)
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ov"></param>
		/// <param name="pvs"></param>
		/// <param name="forDisplay"></param>
		public ExtendedObjectVersion(MFilesAPI.ObjectVersion ov, MFilesAPI.PropertyValues pvs, MFilesAPI.PropertyValuesForDisplay forDisplay, MivaLia.LogicContext lc) :
			base(ov)
		{
			// A null collection leaves Properties null, so callers see absent data rather than an
			// empty array.
			if (pvs != null)
			{
				this.Properties = PropertyValue.ParseProperties(pvs, lc);
			}
			if (forDisplay != null)
			{
				this.PropertiesForDisplay = PropertyValue.ParseProperties(forDisplay);
			}
		}

		public PropertyValue[] Properties { get; set; }

		public PropertyValue[] PropertiesForDisplay { get; set; }

		public string[] DuplicateFilesUploadFailed { get; set; }

		public FileVer[] AddedFiles { get; set; }

		/// <summary>
		/// These are bit flags, so one include string can ask for both extensions: Properties |
		/// PropertiesForDisplay is 0x03.
		/// </summary>
		[FlagsAttribute]
		private enum Extensions
		{
			None = 0x00,
			Properties = 0x01,
			PropertiesForDisplay = 0x02
		}

		public static ExtendedObjectVersion CreateAndFillMissingExtensionsFromServer(MFilesAPI.ObjectVersion objectVersion, MFilesAPI.PropertyValues properties, string include, LogicContext lc)
		{
			// include must not be null either, because ParseIncludedExtensions splits it without a
			// check.
			if (objectVersion == null)
				throw new ArgumentNullException("objectVersion");

			var parsedInclude = ParseIncludedExtensions(include);
			var objver = objectVersion.ObjVer;
			MFilesAPI.PropertyValuesForDisplay propertiesForDisplay = null;
			// A version that is not visible after the operation gets no fetched extensions, but
			// properties passed in are still parsed.
			if (objectVersion.VisibleAfterOperation)
			{
				// Properties passed in take priority over a server fetch. Display properties have
				// no parameter, so they are fetched whenever they are requested.
				if (properties == null && parsedInclude.HasFlag(Extensions.Properties))
				{
					properties = FetchProperties(objver, lc);
				}
				if (parsedInclude.HasFlag(Extensions.PropertiesForDisplay))
				{
					propertiesForDisplay = FetchPropertiesForDisplay(objver, lc);
				}
			}
			return new ExtendedObjectVersion(objectVersion, properties, propertiesForDisplay, lc);
		}

		public static ExtendedObjectVersion CreateAndFillMissingExtensionsFromServer(MFilesAPI.ObjectVersionAndProperties ovAndProps, string include, LogicContext lc)
		{
			return CreateAndFillMissingExtensionsFromServer(ovAndProps.VersionData, ovAndProps.Properties, include, lc);
		}

		private static MFilesAPI.PropertyValues FetchProperties(MFilesAPI.ObjVer objver, LogicContext lc)
		{
			return lc.Vault.ObjectPropertyOperations.GetProperties(objver, false);
		}

		private static MFilesAPI.PropertyValuesForDisplay FetchPropertiesForDisplay(MFilesAPI.ObjVer objver, LogicContext lc)
		{
			return lc.Vault.ObjectPropertyOperations.GetPropertiesForDisplay(objver, false);
		}

		private static Extensions ParseIncludedExtensions(string include)
		{
			// Example: "Properties, propertiesForDisplay," gives ["properties",
			// "propertiesfordisplay"] and sets both flags. A blank entry such as " " trims to ""
			// and matches nothing, and unknown names are ignored.
			var parsedString = include.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select<string, string>((s) => { return s.Trim().ToLowerInvariant(); }).ToArray();
			var extensions = Extensions.None;
			if (parsedString.Contains("properties"))
			{
				extensions |= Extensions.Properties;
			}
			if (parsedString.Contains("propertiesfordisplay"))
			{
				extensions |= Extensions.PropertiesForDisplay;
			}
			return extensions;
		}
	}
}
