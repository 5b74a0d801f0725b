/*
 * Adapts any IApplication to the ApplicationBase shape by forwarding Initialize, Reinitialize,
 * Uninitialize and Services to a wrapped instance. WrapAsNeeded is the entry point: it returns an
 * existing ApplicationBase unchanged, wraps a plain IApplication in a new proxy, and throws for
 * anything else. The licensing members forward only when the wrapped object also implements
 * ILicensedApplication. Otherwise they fall back to "no license needed" answers, and
 * SetApplicationLicense does nothing.
 */
using System;
using System.Collections.Generic;

using CyviRel.Extensibility.Applications;
using MFilesAPI;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
    /// <summary>
    /// A proxy class that allows cross-domain calls to an <see cref="IApplication" /> implementation.
    /// </summary>
    class ApplicationBaseProxy
        : ApplicationBase, ILicensedApplication
    {
        /// <summary>
        /// Assigned once in the constructor and read by every override. WrapAsNeeded never passes
        /// null here, because a null candidate fails both type tests and throws.
        /// </summary>
        IApplication application;

        /// <summary>
        /// A proxy class that allows cross-domain calls to an <see cref="IApplication" /> implementation.
        /// </summary>
        public ApplicationBaseProxy(IApplication application)
        {
            this.application = application;
        }

        public override void Initialize(IOperationContext operationContext, IApplicationContext applicationContext)
        {
            application.Initialize(operationContext, applicationContext);
        }

        public override void Reinitialize(IOperationContext operationContext, IApplicationContext applicationContext)
        {
            application.Reinitialize(operationContext, applicationContext);
        }

        public override void Uninitialize(IOperationContext operationContext, IApplicationContext applicationContext)
        {
            application.Uninitialize(operationContext, applicationContext);
        }

        public override IEnumerable<IService> Services
        {
            get
            {
                return application.Services;
            }
        }

        public void SetApplicationLicense( string license )
        {
            // The soft cast lets applications without licensing support be wrapped. For them the
            // license is silently discarded.
            ILicensedApplication licensed = application as ILicensedApplication;
            if ( null != licensed )
            {
                licensed.SetApplicationLicense(license);
            }
        }

        public MFApplicationLicenseStatus GetApplicationLicenseStatus( string license = null )
        {
            ILicensedApplication licensed = application as ILicensedApplication;
            if ( null != licensed )
            {
                return licensed.GetApplicationLicenseStatus(license);
            }

            // Reported for wrapped applications that do not implement ILicensedApplication, so
            // callers see them as needing no license.
            return MFApplicationLicenseStatus.MFApplicationLicenseStatusNoLicenseNeeded;
        }

        public string GetApplicationLicenseDetails( string license = null )
        {
            ILicensedApplication licensed = application as ILicensedApplication;
            if ( null != licensed )
            {
                return licensed.GetApplicationLicenseDetails(license);
            }

            return "No license needed.";
        }

        /// <summary>
        /// Wrap an IApplication as an ApplicationBase, or cast it to ApplicationBase
        /// </summary>
        public static ApplicationBase WrapAsNeeded( object applicationCandidate )
        {
            // ApplicationBase is tested first, so a candidate that already is an ApplicationBase
            // is returned as is and not wrapped again, even if it also implements IApplication.
            if ( applicationCandidate is ApplicationBase )
            {
                return applicationCandidate as ApplicationBase;
            }
            else if ( applicationCandidate is IApplication )
            {
                return new ApplicationBaseProxy( applicationCandidate as IApplication );
            }
            else
            {
                // Reached for null or for any object that is neither type; the exception carries
                // no message.
                throw new Exception();
            }
        }
    }
}
