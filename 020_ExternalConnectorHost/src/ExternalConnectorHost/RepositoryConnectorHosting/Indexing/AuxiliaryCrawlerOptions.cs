using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    internal class AuxiliaryCrawlerOptions : FolderCrawlerOptions
    {
        public override int RefreshPeriodInHours { get; }

        public override int NewObjectCheckPeriodInHours { get; }

        public override bool IndexObjectDataAssociatedWithFolders { get; }

        public AuxiliaryCrawlerOptions(int refreshPeriodInHours, int newObjectCheckPeriodInHours, bool indexObjectDataAssociatedWithFolders)
        {
            RefreshPeriodInHours = refreshPeriodInHours;
            NewObjectCheckPeriodInHours = newObjectCheckPeriodInHours;
            IndexObjectDataAssociatedWithFolders = indexObjectDataAssociatedWithFolders;
        }
    }
}
