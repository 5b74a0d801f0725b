namespace CyviRel.ExternalConnectorHost
{
    /// <summary>
    /// Loader for the Indexing Intelligence Layer.
    /// This class is a shell: the actual implementation is compiled and created conditionally.
    /// </summary>
    public class IntelligenceServiceLoader
    {
	    /// <summary>
		/// Default constructor.
		/// </summary>
        public IntelligenceServiceLoader()
        {
        }
    }
}
