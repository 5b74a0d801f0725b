using System;
using System.Linq;
using System.Net;
using CyviRel.DataTransport.BlobStorage;
using Microsoft.Win32;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.RetryPolicies;

namespace CyviRel.DataTransport.BlobStorage
{
	public class BlobStoragePluginOptions
	{
		public BlobStoragePluginOptions()
		{
			//
			// Register configuration
			//
			MFServerRegistryPathKey = string.Format( @"HKEY_LOCAL_MACHINE\SOFTWARE\Motive\M-Files\{0}\Server\MFServer", "20.5.9099.4" );

			//
			// Concurrency, performance and stability values - reading from Registry
			//
			InitializeConcurrency();
			Expect100Continue = false;
			// Performance for small files
			UseNagleAlgorithm = false;

			//
			// BLOB Transfer robustness values - reading from Registry
			//
			InitializeRobustness();
			// How many times to retry transfer before giving up
			MaximumTransferRetries = GetTransferMaxRetries();
			OptimalFileSplitSizeInMB = GetSplitSize();

			//
			// Storage management values
			//
			// Our local, temporary work directory
			LocalDirectory = null;
			PrintableLocalDirectory = null;
			// BLOB storage container to upload and download files
			Container = null;
			InitializeStorageTimeValues();

			//
			// BLOB Upload and Download rules
			//
			BlobOptions = new BlobRequestOptions
			{
				MaximumExecutionTime = GetMaximumTransferTime(),
				// RetryPolicy instructs the client transfer process what to do to fix temporary failures.
				RetryPolicy = new ExponentialRetry( TimeSpan.FromSeconds( 3 ), 4 ),
				StoreBlobContentMD5 = true,
				UseTransactionalMD5 = false,
				DisableContentMD5Validation = false
				
			};

			// other stuff
			DebugLogging = GetDebugLoggingState();
		}

		public static T GetRegistryValue<T>( string registryKeyPath, string valueName, T defaultValue = default(T) )
		{
			try
			{
				return (T) Registry.GetValue( registryKeyPath, valueName, defaultValue );
			}
			catch
			{
				return defaultValue;
			}
		}

		#region "Properties"
		public bool DeleteFilesAfterFailure { get; set; }

		public bool Expect100Continue
		{
			get => ServicePointManager.Expect100Continue;
			set => ServicePointManager.Expect100Continue = value;
		}

		public bool UseNagleAlgorithm
		{
			get => ServicePointManager.UseNagleAlgorithm;
			set => ServicePointManager.UseNagleAlgorithm = value;
		}

		public int DefaultConnectionLimit
		{
			get => ServicePointManager.DefaultConnectionLimit;
			set => ServicePointManager.DefaultConnectionLimit = value;
		}

		public int MaximumConcurrentTransfers { get; set; }
		public uint MaximumTransferRetries { get; set; }
		public uint MaximumStorageTimeInHours { get; set; }
		public uint MinimumStorageTimeInHours { get; set; }
		public int MaximumDirectoriesToFetch { get; set; }
		public uint OptimalFileSplitSizeInMB { get; set; }
		public string LocalDirectory { get; set; }
		public string PrintableLocalDirectory { get; set; }
		public CloudBlobContainer Container { get; set; }
		public BlobRequestOptions BlobOptions { get; set; }

		public BlobRequestOptions BlobOptionsForListing
		{
			get
			{
				var options = new BlobRequestOptions
				{
					RetryPolicy = BlobOptions.RetryPolicy,
					StoreBlobContentMD5 = BlobOptions.StoreBlobContentMD5,
					UseTransactionalMD5 = BlobOptions.UseTransactionalMD5,
					DisableContentMD5Validation = BlobOptions.DisableContentMD5Validation
				};
				options.MaximumExecutionTime = null;
				return options;
			}
		}

		public bool DebugLogging { get; set; }
		#endregion

		#region "Read configuration"
		/// <summary>
		/// Read maximum batch transfers from registry, sets DefaultConnectionLimit and MaximumConcurrentTransfers
		/// </summary>
		private void InitializeConcurrency()
		{
			var defaultConcurrency = 10;
			var userSetConcurrency = GetRegistryValue( MFServerRegistryPathKey, @"MaximumConcurrentTransfersInBlobReplication", defaultConcurrency );

			// Disable concurrent connections
			if ( userSetConcurrency == 0 )
			{
				DefaultConnectionLimit = 1;
				MaximumConcurrentTransfers = 1;
			}
			else
			{
				// declare no more than this amount of concurrent connections at a time
				DefaultConnectionLimit = userSetConcurrency;
				// also declare no more than this amount of concurrent file transfers at a time
				MaximumConcurrentTransfers = userSetConcurrency;
			}
		}

		/// <summary>
		/// Read maximum directories to fetch and whether to delete files after a failure from registry
		/// </summary>
		private void InitializeRobustness()
		{
			var maxDirs = 9999;
			var currentDirs = GetRegistryValue( MFServerRegistryPathKey, @"MaximumDirectoriesToFetch", maxDirs );
			if ( currentDirs < 1 )
			{
				MaximumDirectoriesToFetch = 1;
			}
			else
			{
				MaximumDirectoriesToFetch = currentDirs;
			}

			// delete downloaded file if subsequent upload fails
			var deleteFailure = 1;
			var userSetDeleteFailure = GetRegistryValue( MFServerRegistryPathKey, @"DeleteFilesAfterFailure", deleteFailure );
			if ( userSetDeleteFailure != 0 )
			{
				DeleteFilesAfterFailure = true;
			}
			else
			{
				DeleteFilesAfterFailure = false;
			}
		}

		private void InitializeStorageTimeValues()
		{
			MinimumStorageTimeInHours = GetMinimumStorageTimeHours();
			MaximumStorageTimeInHours = GetMaximumStorageTimeHours();
		}

		/// <summary>
		/// How long should we try to process a file part before giving up? Default [10] mins
		/// </summary>
		private TimeSpan GetMaximumTransferTime()
		{
			var defaultValue = 600;
			var limitValue = GetRegistryValue( MFServerRegistryPathKey, @"MaximumBlobReplicationTransferTimeInSeconds", defaultValue );
			if ( limitValue == 0 )
			{
				return new TimeSpan( 0, 0, defaultValue );
			}
			else
			{
				return new TimeSpan( 0, 0, limitValue );
			}
		}

		/// <summary>
		/// We want to store local file version data in smaller chunks if needed.
		/// Default is 32Mb.
		/// </summary>
		private uint GetSplitSize()
		{
			var defaultValue = 32;
			var limitValue = GetRegistryValue( MFServerRegistryPathKey, @"BlobReplicationFileSplitSizeInMB", defaultValue );
			if ( limitValue == 0 )
			{
				return (uint) defaultValue;
			}

			return (uint) limitValue;
		}

		/// <summary>
		/// Default is 2
		/// </summary>
		private uint GetTransferMaxRetries()
		{
			var defaultValue = 2;
			return (uint) GetRegistryValue( MFServerRegistryPathKey, @"BlobReplicationMaximumTransferRetries", defaultValue );
		}

		/// <summary>
		/// Default is 168 hours.
		/// </summary>
		private uint GetMinimumStorageTimeHours()
		{
			var defaultValue = 168;
			return (uint) GetRegistryValue( MFServerRegistryPathKey, @"BlobReplicationMinimumStorageTimeInHours", defaultValue );
		}

		/// <summary>
		/// How long should we keep blobs? This value should always be higher than MinimumStorageTimeHours. Default is 672 hours.
		/// </summary>
		private uint GetMaximumStorageTimeHours()
		{
			var defaultValue = 672;
			return (uint) GetRegistryValue( MFServerRegistryPathKey, @"BlobReplicationMaximumStorageTimeInHours", defaultValue );
		}

		/// <summary>
		/// Read debugging status from registry. Default is [ false ]
		/// </summary>
		private bool GetDebugLoggingState()
		{
			var defaultStatus = 0;
			var loggingStatus = GetRegistryValue( MFServerRegistryPathKey, @"BlobReplicationDebugLogging", defaultStatus );
			return loggingStatus == 1 ? true : false;
		}
		#endregion

		private string MFServerRegistryPathKey { get; set; }
	}
}
