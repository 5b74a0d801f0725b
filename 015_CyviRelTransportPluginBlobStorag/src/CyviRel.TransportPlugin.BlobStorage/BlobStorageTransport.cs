using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;

namespace CyviRel.DataTransport.BlobStorage
{
	/// <summary>
	/// Directory transport over an Azure blob storage container. Each package is a virtual directory
	/// of the container: &lt;container&gt;/&lt;package&gt;/&lt;file&gt;, with its ready file uploaded last.
	/// </summary>
	public class BlobStorageTransport : IDirectoryTransport
	{
		private const string ContainerSetting = "Container=";

		private readonly BlobStoragePluginOptions options = new BlobStoragePluginOptions();
		private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

		/// <summary>
		/// Constructor, called by the transport initializer.
		/// </summary>
		/// <param name="localDirectory">Local work directory.</param>
		/// <param name="transportOptions">Storage connection string plus the container name, e.g. "UseDevelopmentStorage=true;Container=replication".</param>
		public BlobStorageTransport( string localDirectory, string transportOptions )
		{
			options.LocalDirectory = localDirectory;
			options.PrintableLocalDirectory = localDirectory.StartsWith( @"\\?\UNC\" ) ? @"\\" + localDirectory.Substring( 8 ) :
				localDirectory.StartsWith( @"\\?\" ) ? localDirectory.Substring( 4 ) : localDirectory;

			// The storage account parser rejects unknown keys: take the container name out first.
			var settings = transportOptions.Split( new[] { ';' }, StringSplitOptions.RemoveEmptyEntries ).Select( s => s.Trim() ).ToList();
			var container = settings.FirstOrDefault( s => s.StartsWith( ContainerSetting, StringComparison.OrdinalIgnoreCase ) );
			if( container == null )
				throw new ArgumentException( "The blob storage transport options do not name a container (" + ContainerSetting + "<name>)." );
			settings.Remove( container );
			var account = CloudStorageAccount.Parse( string.Join( ";", settings ) );
			options.Container = account.CreateCloudBlobClient().GetContainerReference( container.Substring( ContainerSetting.Length ) );
			Wait( options.Container.CreateIfNotExistsAsync( options.BlobOptions, null, cancellation.Token ) );
			Log( "Container " + options.Container.Uri + ", local directory " + options.PrintableLocalDirectory );
		}

		public uint OptimalFileSplitSizeInMB => options.OptimalFileSplitSizeInMB;

		public IEnumerable<string> DownloadDirectories() => DownloadDirectories( new TransportOptions() );

		/// <summary>
		/// Downloads the ready packages, oldest first, that are not marked to be ignored, into the local directory.
		/// </summary>
		public IEnumerable<string> DownloadDirectories( TransportOptions transportOptions )
		{
			var downloaded = new List<string>();
			foreach( var directory in GetExternalDirectories().OrderBy( d => d, StringComparer.Ordinal ) )
			{
				if( downloaded.Count >= options.MaximumDirectoriesToFetch )
					break;
				var blobs = ListBlobs( directory );
				if( transportOptions.CheckReadyFileExistence && !blobs.Any( b => IsNamed( directory, b, transportOptions.ReadyFileName ) ) )
					continue;
				if( transportOptions.CheckIgnoreFileExistence && blobs.Any( b => IsNamed( directory, b, transportOptions.IgnoreFileName ) ) )
					continue;

				var localDirectory = Path.Combine( options.LocalDirectory, directory );
				try
				{
					Directory.CreateDirectory( localDirectory );
					Parallel.ForEach( blobs.Where( b => Matches( Name( directory, b ), transportOptions.TransportFileMask ) ), Concurrency(),
						blob => Transfer( () => blob.DownloadToFileAsync( Path.Combine( localDirectory, Name( directory, blob ) ), FileMode.Create, null, options.BlobOptions, null, cancellation.Token ) ) );
				}
				catch
				{
					if( options.DeleteFilesAfterFailure )
						Directory.Delete( localDirectory, true );
					throw;
				}
				Log( "Downloaded " + directory + " to " + options.PrintableLocalDirectory );
				downloaded.Add( directory );
			}
			return downloaded;
		}

		/// <summary>
		/// Marks a package imported by uploading an empty ignore file into it.
		/// </summary>
		public void FinalizeDownload( string ignoreFileName, string directory )
		{
			Transfer( () => Blob( directory, ignoreFileName ).UploadTextAsync( "", null, null, options.BlobOptions, null, cancellation.Token ) );
			Log( "Marked " + directory + " with " + ignoreFileName );
		}

		public void FinalizeDownload( string ignoreFileName, IEnumerable<string> directories )
		{
			foreach( var directory in directories )
				FinalizeDownload( ignoreFileName, directory );
		}

		public void UploadDirectory() => UploadDirectory( new TransportOptions() );

		/// <summary>
		/// Uploads the files of the local directory that match the transport file mask as a new package, the ready file last.
		/// </summary>
		public void UploadDirectory( TransportOptions transportOptions )
		{
			var directory = DateTime.UtcNow.ToString( "yyyyMMddHHmmssfff" ) + "-" + Guid.NewGuid().ToString( "N" );
			var files = Directory.GetFiles( options.LocalDirectory ).Where( f => Matches( Path.GetFileName( f ), transportOptions.TransportFileMask ) ).ToList();
			var readyFile = files.FirstOrDefault( f => string.Equals( Path.GetFileName( f ), transportOptions.ReadyFileName, StringComparison.OrdinalIgnoreCase ) );
			try
			{
				Parallel.ForEach( files.Where( f => f != readyFile ), Concurrency(), file => Upload( directory, file ) );
				if( readyFile != null )
					Upload( directory, readyFile );
				Log( "Uploaded " + files.Count + " files from " + options.PrintableLocalDirectory + " to " + directory );
			}
			catch
			{
				if( transportOptions.DestroyContentPackageAfterFailedUpload )
				{
					foreach( var file in files )
						File.Delete( file );
					foreach( var file in files )
						Blob( directory, Path.GetFileName( file ) ).DeleteIfExistsAsync( DeleteSnapshotsOption.None, null, options.BlobOptions, null, CancellationToken.None ).Wait();
				}
				throw;
			}
		}

		public string GetUploadTargetId() => options.Container.Uri.ToString();

		public string GetUploadTargetId( TransportOptions transportOptions ) => GetUploadTargetId();

		public void Cancel()
		{
			Log( "Cancel" );
			cancellation.Cancel();
		}

		public void RemoveExternalDirectories( IEnumerable<string> directories, string readyFileName, bool failIfReadyFileIsNotFound )
		{
			foreach( var directory in directories )
				RemoveExternalDirectory( directory, readyFileName, failIfReadyFileIsNotFound );
		}

		/// <summary>
		/// Deletes a package, its ready file first.
		/// </summary>
		public void RemoveExternalDirectory( string directory, string readyFileName, bool failIfReadyFileIsNotFound )
		{
			var blobs = ListBlobs( directory );
			var readyBlob = blobs.FirstOrDefault( b => IsNamed( directory, b, readyFileName ) );
			if( readyBlob == null && failIfReadyFileIsNotFound )
				throw new InvalidOperationException( "The directory " + directory + " has no ready file " + readyFileName + "." );
			foreach( var blob in blobs.OrderBy( b => b == readyBlob ? 0 : 1 ) )
				Transfer( () => blob.DeleteIfExistsAsync( DeleteSnapshotsOption.None, null, options.BlobOptions, null, cancellation.Token ) );
			Log( "Removed " + directory );
		}

		public IEnumerable<string> GetExternalDirectories() => GetExternalDirectories( new TransportOptions() );

		/// <summary>
		/// Lists the packages of the container, whether ready or not.
		/// </summary>
		public IEnumerable<string> GetExternalDirectories( TransportOptions transportOptions )
		{
			return List( null, false ).OfType<CloudBlobDirectory>().Select( d => d.Prefix.TrimEnd( '/' ) ).ToList();
		}

		private List<CloudBlockBlob> ListBlobs( string directory ) => List( directory + "/", true ).OfType<CloudBlockBlob>().ToList();

		private List<IListBlobItem> List( string prefix, bool flat )
		{
			var items = new List<IListBlobItem>();
			BlobContinuationToken token = null;
			do
			{
				var segment = Wait( options.Container.ListBlobsSegmentedAsync( prefix, flat, BlobListingDetails.None, null, token, options.BlobOptionsForListing, null, cancellation.Token ) );
				items.AddRange( segment.Results );
				token = segment.ContinuationToken;
			} while( token != null );
			return items;
		}

		private void Upload( string directory, string file )
		{
			Transfer( () => Blob( directory, Path.GetFileName( file ) ).UploadFromFileAsync( file, null, options.BlobOptions, null, cancellation.Token ) );
		}

		/// <summary>
		/// Runs a transfer, retrying it up to MaximumTransferRetries times unless cancelled.
		/// </summary>
		private void Transfer( Func<Task> transfer )
		{
			for( uint attempt = 0; ; attempt++ )
			{
				try
				{
					transfer().GetAwaiter().GetResult();
					return;
				}
				catch( Exception ex ) when( attempt < options.MaximumTransferRetries && !cancellation.IsCancellationRequested )
				{
					Log( "Transfer failed, retrying: " + ex.Message );
				}
			}
		}

		private ParallelOptions Concurrency() =>
			new ParallelOptions { MaxDegreeOfParallelism = options.MaximumConcurrentTransfers, CancellationToken = cancellation.Token };

		private CloudBlockBlob Blob( string directory, string name ) => options.Container.GetBlockBlobReference( directory + "/" + name );

		private static string Name( string directory, CloudBlockBlob blob ) => blob.Name.Substring( directory.Length + 1 );

		private static bool IsNamed( string directory, CloudBlockBlob blob, string name ) =>
			string.Equals( Name( directory, blob ), name, StringComparison.OrdinalIgnoreCase );

		/// <summary>
		/// True if the file name matches the file mask (* and ?); an empty mask matches every file.
		/// </summary>
		private static bool Matches( string fileName, string fileMask ) => string.IsNullOrEmpty( fileMask ) ||
			Regex.IsMatch( fileName, "^" + Regex.Escape( fileMask ).Replace( @"\*", ".*" ).Replace( @"\?", "." ) + "$", RegexOptions.IgnoreCase );

		private static T Wait<T>( Task<T> task ) => task.GetAwaiter().GetResult();

		private void Log( string message )
		{
			if( options.DebugLogging )
				Trace.WriteLine( "BlobStorage transport: " + message );
		}
	}
}
