using System;
using System.Collections.Generic;
using System.Linq;
using MFilesAPI;

namespace PRIVITOR.Utils
{
    /// <summary>
    /// Folder paths of the REST API and their folder definitions. A path is made of segments separated by "/":
    /// "V&lt;id&gt;" a view, "Y&lt;id&gt;" a traditional folder, "U&lt;repository&gt;:&lt;id&gt;" an external view, and
    /// the letter of a data type with a value a property folder ("L12", "T" + text). Segments starting with "_" are
    /// markers of the client and no folders.
    /// </summary>
    public static class FolderDefConverter
    {
        public static FolderDefs ToFolderDefs(string path)
        {
            var folderDefs = new FolderDefsClass();
            foreach (string segment in (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (segment.StartsWith("_"))
                    continue;
                var folderDef = new FolderDefClass();
                string value = segment.Substring(1);
                switch (segment[0])
                {
                    case 'V':
                    case 'v':
                        folderDef.SetView(int.Parse(value));
                        break;
                    case 'Y':
                    case 'y':
                        folderDef.SetTraditionalFolder(int.Parse(value));
                        break;
                    case 'U':
                    case 'u':
                        string[] parts = value.Split(new[] { ':' }, 2);
                        folderDef.SetExternalView(Uri.UnescapeDataString(parts[0]), Uri.UnescapeDataString(parts[1]));
                        break;
                    default:
                        var dataType = DataTypeCharMapping.GetDataType(segment[0]);
                        folderDef.SetPropertyFolder(TypedValueConverter.ToValue(Helper.DecodeURIPart(value), dataType));
                        break;
                }
                folderDefs.Add(-1, folderDef);
            }
            return folderDefs;
        }

        public static string ToPath(FolderDefs folderDefs)
        {
            var segments = new List<string>();
            foreach (FolderDef folderDef in folderDefs)
            {
                switch (folderDef.FolderDefType)
                {
                    case MFFolderDefType.MFFolderDefTypeViewFolder:
                        segments.Add("V" + folderDef.View);
                        break;
                    case MFFolderDefType.MFFolderDefTypeTraditionalFolder:
                        segments.Add("Y" + folderDef.TraditionalFolder);
                        break;
                    case MFFolderDefType.MFFolderDefTypeExternalView:
                        segments.Add("U" + Uri.EscapeDataString(folderDef.ExternalFolder.ExternalRepositoryName) + ":" + Uri.EscapeDataString(folderDef.ExternalFolder.ID));
                        break;
                    case MFFolderDefType.MFFolderDefTypePropertyFolder:
                        segments.Add(DataTypeCharMapping.GetDataType(folderDef.PropertyFolder.DataType) + Helper.EncodeURIPart(TypedValueConverter.ToString(folderDef.PropertyFolder)));
                        break;
                }
            }
            return string.Join("/", segments);
        }

        /// <summary>
        /// The parameters of the innermost view of a path: the ID its display settings are saved under, the
        /// expression of the level that groups the current folder's contents, and that level's definition (the
        /// property or status it groups by; empty when the folder is not grouped).
        /// </summary>
        public static void ExtractViewParametersFromFolderPath(MivaLia.LogicContext logicContext, FolderDefs folderDefs,
            out string viewSettingsID, out ExpressionEx levelExpression, out string levelDefinition)
        {
            viewSettingsID = "_vaultroot";
            levelExpression = null;
            levelDefinition = string.Empty;
            int view = -1, level = 0;
            foreach (FolderDef folderDef in folderDefs)
            {
                if (folderDef.FolderDefType == MFFolderDefType.MFFolderDefTypeViewFolder)
                {
                    view = folderDef.View;
                    level = 0;
                }
                else if (folderDef.FolderDefType == MFFolderDefType.MFFolderDefTypePropertyFolder)
                {
                    level++;
                }
                else if (folderDef.FolderDefType == MFFolderDefType.MFFolderDefTypeSearchFolder)
                {
                    viewSettingsID = "_searchfolder";
                    return;
                }
            }
            if (view < 0)
                return;

            viewSettingsID = "V" + view;
            var levels = logicContext.Vault.ViewOperations.GetView(view).Levels;
            if (level >= levels.Count)
                return;
            levelExpression = levels[level + 1];
            var expression = levelExpression.Expression;
            if (expression.Type == MFExpressionType.MFExpressionTypePropertyValue)
                levelDefinition = "p" + expression.DataPropertyValuePropertyDef;
            else if (expression.Type == MFExpressionType.MFExpressionTypeStatusValue)
                levelDefinition = "s" + (int)expression.DataStatusValueType;
        }
    }
}
