using System;
using System.Collections.Generic;
using CyviRel.Extensibility.Applications;
using MFilesAPI;

namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent
{
    /// <summary>
    /// Ground Agent wrapper base class to be used in either multi server or single server mode.
    /// </summary>
    public abstract class GroundApplicationWrapperBase : ApplicationBase, ILicensedApplication, IService
    {
        /// <summary>
        /// Specifies the factory to process wrapping of remote application instances in multi server mode.
        /// </summary>
        protected GroundApplicationFactory AppFactory { get; private set; }
        /// <summary>
        /// Application context for the local instance.
        /// </summary>
        public IApplicationContext LocalAppContext { get; protected set; }
        /// <summary>
        /// Vault acquired by the local application - intended for implementing a VAF custom application.
        /// </summary>
        public Vault PermanentVault { get { return LocalAppContext.PermanentVault; } }
        /// <summary>
        /// Represents the local instance of the application.
        /// </summary>
        public ApplicationBase LocalApp { get; protected set; }
        /// <summary>
        /// Local logger used by the agent.
        /// </summary>
        internal GroundLinkLogger Logger { get; private set; }

        /// <summary>
        /// Constructor call set up
        /// </summary>
        /// <param name="appFactory">Local only: Ground Agent specific factory for creating application instances in multi server mode.</param>
        /// <param name="logger">Logger instance being used by Ground Agent.</param>
        public GroundApplicationWrapperBase(GroundApplicationFactory appFactory, GroundLinkLogger logger = null)
        {
            if (appFactory == null)
                throw new ArgumentNullException("appFactory");
            AppFactory = appFactory;
            Logger = logger ?? new GroundLinkLogger();
        }

        #region ApplicationBase

        /// <summary>
        /// Services provided by this application - the wrapper itself is the only service.
        /// </summary>
        public override IEnumerable<IService> Services
        {
            get
            {
                return new IService[] { this };
            }
        }

        #endregion ApplicationBase

        #region ILicensedApplication

        /// <summary>
        /// Sets the license of a locally instantiated application.
        /// </summary>
        /// <param name="license">License key for the application being Set.</param>
        public virtual void SetApplicationLicense(string license)
        {
            (LocalApp as ILicensedApplication)?.SetApplicationLicense(license);
            SetApplicationLicenseForRemoteApplicationInstances(license);
        }

        /// <summary>
        /// Sets the license of the application instances in remote default appdomains.
        /// </summary>
        /// <param name="license">License key for the application being set.</param>
        protected abstract void SetApplicationLicenseForRemoteApplicationInstances(string license = null);

        /// <summary>
        /// Gets the license status of the agent/wrapped application based on the license key provided as parameter.
        /// License key is validated in the agent/wrappe applications license management.
        /// In multi-server operation configuration, license management defines the application specific licensing model.
        /// </summary>
        /// <param name="license">License key subject to validation by the asset being wrapped.</param>
        /// <returns>License key validation outcome determined by the wrapped application asset.</returns>
        public MFApplicationLicenseStatus GetApplicationLicenseStatus(string license = null)
        {
            var licensedApp = LocalApp as ILicensedApplication;
            if (licensedApp != null)
            {
                return licensedApp.GetApplicationLicenseStatus(license);
            }
            else
                return MFApplicationLicenseStatus.MFApplicationLicenseStatusValid;
        }

        /// <summary>
        /// Gets the license details of the application, if defined by it - informative only, may include license management service address.
        /// </summary>
        /// <param name="license">License key subject to validation by the asset being wrapped.</param>
        /// <returns>Informative message on the license the agent/wrapped application asset based on the license key provided as a parameter.</returns>
        public string GetApplicationLicenseDetails(string license = null)
        {
            var licensedApp = LocalApp as ILicensedApplication;
            if (licensedApp != null)
            {
                return licensedApp.GetApplicationLicenseDetails(license);
            }
            else
                return Strings.GroundLink_NoLicenseNeeded;
        }
        #endregion ILicensedApplication

        #region IService

        /// <summary>
        /// Locally visible name of the instantiated service.
        /// </summary>
        public string Name
        {
            get { return "GroundApplicationWrapper"; }
        }
        /// <summary>
        /// GUID of the local application context.
        /// </summary>
        public System.Guid Guid
        {
            get { return LocalAppContext.Guid; }
        }
        #endregion IService
    }

    /// <summary>
    /// Provides service wrapping for ground applications in multi server process mode.
    /// </summary>
    public class GroundApplicationWrapperMultiServer : GroundApplicationWrapperBase
    {
        /// <summary>
        /// Constructor used for wrapping ground central.
        /// </summary>
        /// <param name="appFactory">Factory for instantiating a remote application instance within a a vault session.</param>
        /// <param name="logger">Ground Link logger instance.</param>
        public GroundApplicationWrapperMultiServer(GroundApplicationFactory appFactory, GroundLinkLogger logger = null) : base(appFactory, logger)
        {
        }

        #region ApplicationBase
        /// <summary>
        /// Not performed, instantiate remote instances using <see cref="GroundApplicationFactory.CreateAndInitializeApplication"/>.
        /// </summary>
        /// <param name="operationContext">Operation context not needed for none.</param>
        /// <param name="applicationContext">Application context not needed for none.</param>
        public override void Initialize(IOperationContext operationContext, IApplicationContext applicationContext)
        {
            //The wrapper itself isn't the factory for the instances it wraps in multi server mode.
        }
        /// <summary>
        /// Not performed.
        /// </summary>
        /// <param name="operationContext">Operation context not needed for none.</param>
        /// <param name="applicationContext">Application context not needed for none.</param>
        public override void Reinitialize(IOperationContext operationContext, IApplicationContext applicationContext)
        {
        }
        /// <summary>
        /// Not performed.
        /// </summary>
        /// <param name="operationContext">Operation context not needed for none.</param>
        /// <param name="applicationContext">Application context not needed for none.</param>
        public override void Uninitialize(IOperationContext operationContext, IApplicationContext applicationContext)
        {
        }
        /// <summary>
        /// Not performed.
        /// </summary>
        /// <param name="operationContext">Operation context not needed for none.</param>
        /// <param name="applicationContext">Application context not needed for none.</param>
        public override void PrepareToStop(IOperationContext operationContext, IApplicationContext applicationContext)
        {
        }
        #endregion ApplicationBase

        #region ILicensedApplication

        /// <summary>
        /// Setting the license of remote application instances is not supported in multi server process mode.
        /// </summary>
        /// <param name="license">License code for the application.</param>
        protected override void SetApplicationLicenseForRemoteApplicationInstances(string license = null)
        {
            throw new NotSupportedException();
        }
        #endregion ILicensedApplication
    }
}
