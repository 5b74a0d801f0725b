/*
 * Translates the vault's search engine selection into the extensibility API's engine enumeration.
 * IDOL options are built only when IDOL is the chosen engine. The choice is made once in the
 * constructor and returned as stored; an optional repository template is also wrapped as a remote
 * reference.
 */
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    public class SharedSearchEngineOptions
        : SearchEngineOptions
    {
        public SharedSearchEngineOptions
        (
            Common.Types.SearchEngineOptions fromVault,
            SearchEngineOptions optionsTemplate
        )
        {
            this.fromVault = fromVault;
            // The template is optional. Without one, the remote reference is left null.
            if (null != optionsTemplate)
                this.fromRepository = RemoteRef.Wrap<SearchEngineOptions>
                (
                    optionsTemplate
                );

            // fromVault must be non-null because it is dereferenced here unconditionally. Each
            // vault engine maps one-to-one onto the API enum value of the same name. An engine
            // value outside the five handled cases makes construction fail with
            // NotImplementedException carrying that value's name.
            switch (fromVault.Engine)
            {
            case Common.Types.SearchEngine.DefaultEngine:
                this.searchEngine = SearchEngine.DefaultEngine;
                break;
            case Common.Types.SearchEngine.Idol:
                this.searchEngine = SearchEngine.Idol;
                // Only the IDOL case reads the engine-specific options, so the vault's IDOL
                // settings are needed only when IDOL is selected.
                this.idol = new SharedIdolOptions(fromVault.EngineSpecificOptions.Idol);
                break;
            case Common.Types.SearchEngine.Sql:
                this.searchEngine = SearchEngine.Sql;
                break;
            case Common.Types.SearchEngine.MF5:
                this.searchEngine = SearchEngine.MF5;
                break;
            case Common.Types.SearchEngine.MF5_Indexer:
                this.searchEngine = SearchEngine.MF5_Indexer;
                break;
            default:
                throw new System.NotImplementedException(string.Format("{0}", fromVault.Engine));
            }
        }

        public override SearchEngine Engine
        {
            get { return this.searchEngine; }
        }

        public override IdolOptions Idol
        {
            // Returns null for every engine except Idol, because no other case assigns this field.
            get { return this.idol; }
        }

        private Common.Types.SearchEngineOptions fromVault;
        private RemoteRef<SearchEngineOptions> fromRepository;

        private SearchEngine searchEngine;
        private IdolOptions idol;
    }
}
