using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ExternalRepositories;
using System;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	public class StoredConnection
    {
        public IRepositoryConnection Connection => this.ConnectionHandle.Target;

        public RemoteRef<IRepositoryConnection> ConnectionHandle { get; }

		public IApplicationContext ApplicationContext { get; }

		public IRepositoryConnectorService Service => this.ServiceHandle.Target;

        public RemoteRef<IRepositoryConnectorService> ServiceHandle { get; }

        public string Id { get; private set; }

		public StoredConnection.ResponsivenessCheckOptions ResponsivenessCheck { get; private set; }

		public StoredConnection(
			string connectionId,
			RemoteRef<IRepositoryConnection> connection,
			IApplicationContext applicationContext,
            RemoteRef<IRepositoryConnectorService> serviceHandle)
        {
            this.Id = connectionId;
            this.ConnectionHandle = connection;
			this.ApplicationContext = applicationContext;
			this.ServiceHandle = serviceHandle;


			this.ResponsivenessCheck = new ResponsivenessCheckOptions(
				connection.Target.Declaration.DebugOptions.ResponsivenessCheck);
		}

		public string GetConnectionFullNameAndId()
		{
			// Name of the service is same as host or some service specified
			var hostName = this.ApplicationContext?.ApplicationInfo?.Name ?? "";
			var serviceName = this.Service?.Name ?? "";
			var repositoryName = this.Connection?.Declaration?.DisplayName ?? "";

			// We want to know the service name if it is not same as host
			// If same, we omit it and list just the repository names

			// Hosting ConnectorHost
			// Service MyService
			// Repository RepoName

			// Hosting ConnectorHost
			// Repository RepoName
			// (omits the service name if it is the same as host)

			var starter = "";
			if (hostName != serviceName)
			{
				starter = hostName + ": " + serviceName;
			}
			else
			{
				starter = serviceName ?? "";
			}

			if (!string.IsNullOrWhiteSpace(starter))
				starter += ", ";

			starter += repositoryName;

			// Append id
			return starter + " (" + this.Id + ")";
		}

		public class ResponsivenessCheckOptions
		{
			public bool Enabled { get; private set; }
			public uint TimeoutInSeconds { get; private set; }
			public uint PeriodInSeconds { get; private set; }
			public bool ReportErrors { get; private set; }

			public ResponsivenessCheckOptions(CyviRel.Extensibility.ExternalRepositories.ResponsivenessCheckOptions configuration)
			{
				this.Enabled = configuration.Enabled;
				this.ReportErrors = configuration.ReportErrorsToEventLog;

				if (!UnitTestStatus.Testing)
					this.TimeoutInSeconds = Math.Max(configuration.TimeoutInSeconds, 5);
				else
					this.TimeoutInSeconds = configuration.TimeoutInSeconds;

				if (!UnitTestStatus.Testing)
					this.PeriodInSeconds = Math.Max(configuration.CheckPeriodInSeconds, 5);
				else
					this.PeriodInSeconds = configuration.CheckPeriodInSeconds;
			}
		}
    }
}
