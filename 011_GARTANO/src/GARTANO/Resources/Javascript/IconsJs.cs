/*
 * Builds and serves a script that registers 'GARTANO.Icons' through MFNamespace. The script holds
 * an Extensions group filled from Icons.GetIcons, then one group per entry of the static icons
 * dictionary, with each icon name mapped to a path from Icons.GetIconPath. The static constructor
 * fills the dictionary once. A request that finds the cached text empty assembles it with a
 * StringBuilder and the nested IconWriter, then stores it through the JSON property in the static
 * mJSON. Requests that find the cached text non-empty send it unchanged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Linq;

namespace GARTANO.js
{
    public class IconsJs : IHttpHandler
    {
        /// <summary>
        /// You will need to configure this handler in the web.config file of your 
        /// web and register it with IIS before being able to use it. For more information
        /// see the following link: http://go.microsoft.com/?linkid=8101007
        /// </summary>

        public static ConcurrentDictionary<String, List<String>> icons = new ConcurrentDictionary<string, List<string>>();
        /// <summary>
        /// Holds the generated script shared by all instances; an empty string means it has not
        /// been built yet.
        /// </summary>
        private static String mJSON = "";

        /// <summary>
        /// Initialize all Icons.
        /// 
        /// Order of lists are important when creating the enumerations! 
        ///     Please, add to end of Collection
        /// </summary>
        static IconsJs()
        {
            // Each key becomes a group name in the script. Each string becomes an icon key whose
            // path is looked up under that key, joined to it through Path.Combine.
            icons["Listing"] = new List<String>()
            {
                "vault",
                "CommonViewFolder",
                "UserViewFolder",
                "CommonOverlappingViewFolder",
                "UserOverlappingViewFolder",
                "virtual_folder",
                "standard_folder",
                "MultiFileDocument",
                "DocumentCollection",
                "Default",
                "assignment",
                "assignment_completed",
                "RelationshipsFrom",
                "RelationshipsTo",
                "RelationshipsFromAndTo",
                "CommonViewFolder48",
                "UserViewFolder48",
                "CommonOverlappingViewFolder48",
                "UserOverlappingViewFolder48",
                "PropertyFolder48",
                "TraditionalFolder48",
                "IconFavoritesView48",
                "MultiFileDocument48",
                "DocumentCollection48",
                "WorkflowStates",
                "favorites",
                "ArrowDown",
                "ArrowUp",
                "ArrowDownWhite",
                "ArrowUpWhite",
                "CollectionMembers",
                "assigned_to_me",
                "checked_out_to_me",
                "recently_accessed",
                "go_to",
                "IconsAssignedToMe",
                "IconsRecentlyAccessedByMe",
                "IconsCheckedOutToMe",
                "Assignment32", 
                "AssignmentCompleted32",
                "upload_files",
                "file_transfers",
                "AssignmentCompleted48",
                "AssignmentRejected48",
                "AssignmenRejectedt32",
                "assignment_rejected",
                "Assignment48",
                "MultipleItems48"
            };

            icons["Overlays"] = new List<String>()
            {
                "CheckedOutCurrent",
                "checkedoutotheroverlay",
                "PreviousVersion",
                "SharedFilesUs",
                "SharedFilesOthers",
                "waiting_overlay",
                "CheckedOutCurrentGIF",
                "CheckedOutOtherGIF",
                "PreviousVersionGIF",
                "PendingGIF",
                "CheckedOutCurrent48c32",
                "CheckedOutOther48c32",
                "PreviousVersion48c32",
                "Pending48c32",
                "SharedFilesUs48c32",
                "SharedFilesOthers48c32"
            };

            icons["Commands"] = new List<String>()
            {
                "Assignments",
                "CheckIn",
                "CheckOut",
                "History",
                "GetShareLink",
                "Properties",
                "Delete",
                "Refresh",
                "UndoCheckOut",
                "new_item_icon",
                "SetFilter",
                "AddRemove",
                "Skydrive",
                "ShareasPDFviaSkyDrive",
                "RemoveProperty",
                "Checked",
                "MakeCopy",
                "LogOut",
                "show_metadata",
                "hide_metadata",
                "Vaults",
                "NewAnnotation",
                "ShowAnnotation",
                "HideAnnotation",
                "EditAnnotation",
                "SaveAnnotation",
                "CommandPalette",
                "download_file",
                "OpenFile",
                "add_file",
                "CompareVersion",
                "CompareTwo",
                "CompareOther"
            };

            icons["Expand_Collapse"] = new List<String>()
            {
                "FilesandRelatedObjectsCollapsed",
                "FilesandRelatedObjectsExpanded",
                "FilesOnlyCollapsed",
                "FilesOnlyExpanded",
                "RelatedObjectsCollapsed",
                "RelatedObjectsExpanded",
                "IconGroupsExpanded",
                "IconGroupsCollapsed",
                "IconOnlyRelatedObjectsCollapsed",
                "IconOnlyRelatedObjectsExpanded",
                "Throbber",
                "IconRefinementExpandCollapse"
            };

            icons["Dialog"] = new List<String>()
            {
                "Warning",
                "Information",
                "Close",
                "Close_white"
            };

            icons["Common"] = new List<String>()
            {
                "ImageSpacer"
            };
        }


        public void ProcessRequest(HttpContext context)
        {
            // Reads the shared cached script; the build below runs only while it is still empty.
            var jsonFromFile = JSON;

            if (jsonFromFile == "")
            {
                var builder = new StringBuilder();
                // IconWriter appends to this same builder, indenting each icon line by eight
                // spaces.
                var indenter = new IconWriter(builder, 8);
                builder.AppendLine("MFNamespace('GARTANO.Icons', {");


                {
                    builder.AppendLine("\tExtensions: {");

                    {
                        var first = true;


                        // The comma goes before every pair except the first, so no comma follows
                        // the last pair before the closing brace.
                        foreach (var pair in Icons.GetIcons(context, "Extensions"))
                        {
                            if (!first) builder.AppendLine(",");
                            builder.Append($"\t\t'{pair.Key}': '{pair.Value}'");
                            first = false;
                        }
                    }

                    builder.AppendLine();
                    builder.AppendLine("\t}");
                }


                // Groups come out in the enumeration order of the ConcurrentDictionary, which that
                // type does not tie to insertion order.
                foreach (var group in icons)
                {
                    // Extensions is always written first, so each dictionary group begins with the
                    // comma that separates it from the group before.
                    builder.Append(",\t");

                    builder.Append(group.Key);
                    builder.AppendLine(": {");

                    // BasePath is reset for each group so that WriteIcon resolves each name under
                    // that group's key.
                    indenter.BasePath = group.Key;

                    // The last flag is true only for the final index: with 4 icons, index 3 gets
                    // no trailing comma, which keeps the group's object literal closed cleanly.
                    for (var index = 0; index < group.Value.Count; ++index)
                        indenter.WriteIcon(group.Value[index], index + 1 == group.Value.Count);

                    builder.AppendLine("\t}");
                }

                builder.AppendLine("});");
                // Stores the text in the shared field, so a later request that reads it skips this
                // build.
                JSON = builder.ToString();
                jsonFromFile = builder.ToString();
            }

            context.Response.ContentType = "text/javascript";
            context.Response.Write(jsonFromFile);
        }

        

        /// <summary>
        /// This instance property wraps the static mJSON field, so every instance reads and writes
        /// one shared value.
        /// </summary>
        public string JSON
        {
            get { lock(mJSON) { return mJSON; } }
            set { lock (mJSON) { mJSON = value; } }
        }

        public bool IsReusable
        {
            // Returning false makes ASP.NET create a new instance for each request; the cached
            // script stays shared because it is static.
            get { return false; }
        }

        /// <summary>
        /// Appends one "name: 'path'" line per icon to a caller-owned StringBuilder, resolving
        /// paths relative to BasePath, which starts empty.
        /// </summary>
        private class IconWriter
        {
            public IconWriter(StringBuilder builder, int indentCount)
            {
                this.builder = builder;
                indent = new string(' ', indentCount);
                BasePath = "";
            }

            /// <summary>
            /// This overload always writes a trailing comma.
            /// </summary>
            public void WriteIcon(string name)
            {
                WriteIcon(name, false);
            }

            public void WriteIcon(string name, bool last)
            {
                // BasePath and name are joined with the platform path separator before lookup. For
                // example, BasePath "Dialog" and name "Close" pass Dialog joined to Close to
                // Icons.GetIconPath.
                builder.Append(indent).Append(name).Append(": '")
                    .Append(Icons.GetIconPath(System.IO.Path.Combine(BasePath, name))).Append("'");

                if (!last)
                    builder.Append(",");

                builder.AppendLine();
            }

            public string BasePath { get; set; }

            private StringBuilder builder;
            private string indent;
        }

        
    }
}
