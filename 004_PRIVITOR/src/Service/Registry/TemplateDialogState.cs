using BriviNor.Structs;
using BriviNor.Utils;
using MFilesAPI;
using PRIVITOR.Utils;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

namespace BriviNor.Registry
{
    public class TemplateDialogState : RegistryAccessBase
    {
        /// <summary>
        /// Creates a new instance of <see cref="TemplateDialogState" />.
        /// </summary>
        /// <param name="context">The M-Files core-level logic context.</param>
        public TemplateDialogState(MivaLia.LogicContext context)
            : base(context)
        { }

        /// <summary>
        /// Reads recently used templates.
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public List<ObjectTemplateSelectorItem> GetRecentTemplates( int objectType )
        {
            string[] filenames;

            // Pay attention close this key already in getting data.
            lock (this.LogicContext.VaultUserRegistryLock)
            {
                // Fetch the string
                using (RegKey key = this.OpenVaultUserKey(@"TemplateDialog", @"OT" + objectType, @"RecentTemplates"))
                {
                    // Get the filenames, split into lines and remove \r in case core uses \r\n
                    filenames = (key.GetValue("Templates") ?? "").ToString().Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }

            return filenames
                .Select( ObjectTemplateSelectorItem.TryParse )
                .Where( t => t != null )
                .ToList();
        }

        /// <summary>
        /// Reads the default template ids.
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public Dictionary<int, int> GetDefaultTemplates( int objectType )
        {
            string str;

            // Pay attention close this key already in getting data.
            lock (this.LogicContext.VaultUserRegistryLock)
            {
                // Fetch the string
                using (RegKey key = this.OpenVaultUserKey(@"TemplateDialog", @"OT" + objectType, @"DefaultTemplates"))
                {
                    // Get the string
                    str = (key.GetValue("OT" + objectType) ?? "").ToString();
                }
            }

            return ParseDefaultTemplates(str);
        }

        /// <summary>
        /// Lists the blank templates available.
        /// </summary>
        /// <param name="objectType">The object type ID.</param>
        /// <returns>The available templates.</returns>
        public List<ObjectTemplateSelectorItem> GetBlankTemplates( int objectType )
        {
            List<ObjectTemplateSelectorItem> templates = new List<ObjectTemplateSelectorItem>();

            var relativePath = Path.Combine( "templates", objectType.ToString( CultureInfo.InvariantCulture ) );
            var basePath = Path.Combine( HostingEnvironment.ApplicationPhysicalPath, relativePath );

            if ( Directory.Exists( basePath ) )
            {
				foreach (var template in Directory.GetFileSystemEntries(basePath)
					.Where( f => !f.EndsWith(".icon.png", StringComparison.InvariantCultureIgnoreCase))
					.Where( f => !f.EndsWith(".translation.txt", StringComparison.InvariantCultureIgnoreCase)))
				{
                    ObjectTemplateSelectorItem t = new ObjectTemplateSelectorItem()
                    {
                        Type = ObjectTemplateSelectorItemType.BlankFile,
                        FileName = Path.GetFileName( template ),
                        FileExtension = Path.GetExtension( template ),
                        Title = TranslateTemplateName( template )
                    };

                    templates.Add( t );

                    if (File.Exists( Path.ChangeExtension( template, ".icon.png" ) ))
                    {
                        t.FileIcon = Path.ChangeExtension( Path.Combine( relativePath, Path.GetFileName( template ) ), ".icon.png" );
                    }
                }
            }

            return templates;
        }

        /// <summary>
        /// Resolves the root path of the templates by object type.
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public static string GetTemplatePath( int objectType )
        {
            var relativePath = Path.Combine( "templates", objectType.ToString( CultureInfo.InvariantCulture ) );
            return Path.Combine( HostingEnvironment.ApplicationPhysicalPath, relativePath );
        }

        /// <summary>
        /// Translate the filename to a title.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private static string TranslateTemplateName( string filename )
        {
            var translationfilename = Path.ChangeExtension( filename, ".translation.txt" );

            if (!File.Exists( translationfilename ))
            {
                return Path.GetFileNameWithoutExtension( filename );
            }

            var translations = File.ReadAllLines( translationfilename, Encoding.UTF8 );

            if (translations.Length == 0)
            {
                return Path.GetFileNameWithoutExtension( filename );
            }
            else if (translations.Length == 1
                     && translations[0].StartsWith( "@" ))
            {
                return I18n.GetString( translations[0].Substring( 1 ) );
            }

            var mre = new Regex( @"^([^=]*)=(.*)$" );
            var map = translations
                .Select( l => mre.Match( l ) )
                .Where( m => m.Success )
                .ToDictionary
                (
                    m => m.Groups[1].Value.ToLowerInvariant(),
                    m => m.Groups[2].Value
                );

            var lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLowerInvariant();
            string title;
            if (!map.TryGetValue( lang, out title ))
            {
                return Path.GetFileNameWithoutExtension( filename );
            }
            return title;

        }

        /// <summary>
        /// Registers the recent templates.
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="templates"></param>
        public void WriteRecentTemplates( int objectType, IEnumerable<ObjectTemplateSelectorItem> templates )
        {
            // Pay attention close this key already in acquiring data.
            lock (this.LogicContext.VaultUserRegistryLock)
            {
                // Fetch the string
                using (RegKey key = this.OpenVaultUserKey(@"TemplateDialog", @"OT" + objectType, @"RecentTemplates"))
                {
                    // Keep at most six distinct templates.
                    var files = templates.Select( t => t.Serialize() ).Distinct().Take( 6 );

                    // Create the new regisitry value
                    string regvalue = string.Join("\r\n", files);

                    // Write the multi-string value
                    key.SetValue("Templates", regvalue, RegistryValueKind.MultiString);
                }
           }
        }

        /// <summary>
        /// Writes the default templates.
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="classId"></param>
        /// <param name="templateId"></param>
        public void WriteDefaultTemplate( int objectType, int classId, int templateId)
        {
            // Pay attention close this key already in acquiring data.
            lock (this.LogicContext.VaultUserRegistryLock)
            {
                // Open the key for updating default templates
                using (OpenVaultUserKey(@"TemplateDialog", @"OT" + objectType, @"RecentTemplates"))
                {
                    // Fetch the existing settings
                    using (RegKey key = OpenVaultUserKey(@"TemplateDialog", @"OT" + objectType, @"DefaultTemplates"))
                    {
                        // Get the string
                        string str = (key.GetValue("OT" + objectType) ?? "").ToString();

                        // Parse the default templates
                        var dict = this.ParseDefaultTemplates( str );

                        // Update the default template.
                        dict[classId] = templateId;

                        // Create a new value
                        var strdef = String.Join("\r\n", dict.Select(kv => kv.Key + ":" + kv.Value).ToArray());

                        // Write the new registry value
                        key.SetValue("OT" + objectType, strdef, RegistryValueKind.MultiString);
                    }
                }
            }
        }

        /// <summary>
        /// Parse the string from the registry value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private Dictionary<int, int> ParseDefaultTemplates( string value )
        {
            // Get the entries and clean up
            var entries = value.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            // Return value
            var dict = new Dictionary<int, int>();

            foreach (var entry in entries)
            {
                try
                {
                    // Split parts
                    var parts = entry.Split( new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries );

                    // Continue if wrong.
                    if ( parts.Length != 2 )
                    {
                        continue;
                    }

                    // Set the key / value pair
                    int k = Int32.Parse( parts[0] ), v = Int32.Parse( parts[1] );
                    dict[k] = v;
                }
                catch (FormatException)
                {
                    // If not valid, continue.
                }
            }

            return dict;
        }
    }
}
