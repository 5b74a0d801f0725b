/*
 * Copies an M-Files folder definition into a serializable form that holds its type and the one
 * value that type uses.
 */
using MFilesAPI;

namespace BriviNor.Structs
{
    public class FolderDef
    {
        /// <summary>
        /// Only the member for the given type is set; the other members, and all members for an
        /// unhandled type, stay null.
        /// </summary>
        public FolderDef(MFilesAPI.FolderDef mfFolderDef)
        {
            FolderDefType = mfFolderDef.FolderDefType;
            if (FolderDefType == MFFolderDefType.MFFolderDefTypeViewFolder)
            {
                View = mfFolderDef.View;
            }
            else if (FolderDefType == MFFolderDefType.MFFolderDefTypePropertyFolder)
            {
                PropertyFolder = new TypedValue(mfFolderDef.PropertyFolder);
            }
            else if (FolderDefType == MFFolderDefType.MFFolderDefTypeTraditionalFolder)
            {
                TraditionalFolder = mfFolderDef.TraditionalFolder;
            }
            else if (FolderDefType == MFFolderDefType.MFFolderDefTypeExternalView)
            {
                ExternalFolder = new ExternalViewID(mfFolderDef.ExternalFolder);
            }

        }

        /// <summary>
        /// Builds a definition from a type and a view ID without checking that the type is a view
        /// folder.
        /// </summary>
        public FolderDef(MFFolderDefType folderDefType, long view)
        {
            FolderDefType = folderDefType;
            View = view;
        }

        public MFFolderDefType FolderDefType { get; set; }

        /// <summary>
        /// Can be set only through the constructors.
        /// </summary>
        public long? View { get; private set; }

        public TypedValue PropertyFolder { get; set; }

        public long? TraditionalFolder { get; set; }

        public ExternalViewID ExternalFolder { get;  set; }
    }
}
