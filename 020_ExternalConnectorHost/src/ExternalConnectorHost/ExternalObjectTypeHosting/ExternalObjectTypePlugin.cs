using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ExternalObjectTypes;

namespace CyviRel.ExternalConnectorHost.ExternalObjectTypeHosting
{
    /// <summary>
    /// This class holds the service extension and the application context and provides methods to call them
    /// in the appropriate transactions.
    /// </summary>
    public class ExternalObjectTypePlugin
    {
        /// <summary>
        /// The context where this service extension resides within the parent host.
        /// Within the host app domain.
        /// </summary>
        public IApplicationContext ApplicationContext { get; }

        /// <summary>
        /// The service extension of the plugin within the host app domain.
        /// </summary>
        public IExternalObjectTypeService Service => ServiceHandle.Target;

        /// <summary>
        /// The <see cref="ServiceHandle"/> of <see cref="Service"/>
        /// </summary>
        public RemoteRef<IExternalObjectTypeService> ServiceHandle { get; }

        /// <summary>
        /// Creates a plugin and assigns
        /// </summary>
        /// <param name="applicationContext">The application context.</param>
        /// <param name="eotService">The service extension.</param>
        public ExternalObjectTypePlugin(IApplicationContext applicationContext, IExternalObjectTypeService eotService)
        {
            ApplicationContext = applicationContext;
            ServiceHandle = RemoteRef.Wrap(eotService);
        }

        /// <summary>
        /// Releases the <see cref="ServiceHandle"/>.
        /// </summary>
        public void Dispose()
            => ServiceHandle.Release();

        /// <summary>
        /// Opens an external connection that is later proxied to other app domains.
        /// </summary>
        /// <param name="operationContext">The operation context.</param>
        /// <param name="connectionString">The connection string to use when opening.</param>
        /// <returns>An external object type connection.</returns>
        public ExternalObjectTypeConnection GetExternalConnection(IOperationContext operationContext, string connectionString)
            => new ExternalObjectTypeConnection(this.Service.OpenConnection(operationContext, connectionString, false));
    }
}
