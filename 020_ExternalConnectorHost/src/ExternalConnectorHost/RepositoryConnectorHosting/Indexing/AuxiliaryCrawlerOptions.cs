/*
 * Holds crawler settings that are fixed when the object is built and returns them through the
 * overridden FolderCrawlerOptions properties: the refresh period, the new-object check period and
 * whether object data tied to folders is indexed.
 */
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    internal class AuxiliaryCrawlerOptions : FolderCrawlerOptions
    {
        private readonly int refreshPeriodInHours;
        private readonly int newObjectCheckPeriodInHours;
        private readonly bool indexObjectDataAssociatedWithFolders;

        public override int RefreshPeriodInHours => this.refreshPeriodInHours;

        public override int NewObjectCheckPeriodInHours => this.newObjectCheckPeriodInHours;

        public override bool IndexObjectDataAssociatedWithFolders => this.indexObjectDataAssociatedWithFolders;

        /// <summary>
        /// Each value is stored exactly as given, with no range check, so a zero or negative hour
        /// period reaches callers unchanged.
        /// </summary>
        public AuxiliaryCrawlerOptions(int refreshPeriodInHours, int newObjectCheckPeriodInHours, bool indexObjectDataAssociatedWithFolders)
        {
            this.refreshPeriodInHours = refreshPeriodInHours;
            this.newObjectCheckPeriodInHours = newObjectCheckPeriodInHours;
            this.indexObjectDataAssociatedWithFolders = indexObjectDataAssociatedWithFolders;
        }
    }
}
