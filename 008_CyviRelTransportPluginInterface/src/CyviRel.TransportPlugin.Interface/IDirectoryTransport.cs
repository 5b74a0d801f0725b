using System.Collections.Generic;

namespace CyviRel.DataTransport
{
	/// <summary>
	/// DirectoryTransport interface.
	/// </summary>
	public interface IDirectoryTransport
	{
		/// <summary>
		/// Maximum optimal file size in Megabytes.
		/// </summary>
		uint OptimalFileSplitSizeInMB { get; }
		
		/// <summary>
		/// Downloads directories from external system.
		/// </summary>
		/// <returns>List of names of stored directories.</returns>
		IEnumerable<string> DownloadDirectories();

		/// <summary>
		/// Downloads directories from external system.
		/// </summary>
		/// <param name="options">Transport options.</param>
		/// <returns>List of names of stored directories.</returns>
		IEnumerable<string> DownloadDirectories(TransportOptions options);

		/// <summary>
		/// Finalizes download (marks file imported as successful in external system).
		/// </summary>
		/// <param name="ignoreFileName">Name of the file that was used to mark the directory to be ignored.</param>
		/// <param name="directory">Name of the directory to be finalized.</param>
		void FinalizeDownload(string ignoreFileName, string directory);

		/// <summary>
		/// Finalizes download (marks file imported as successful in external system).
		/// </summary>
		/// <param name="ignoreFileName">Name of the file that was used to mark the directory to be ignored.</param>
		/// <param name="directories">List of names of directories to be finalized.</param>
		void FinalizeDownload(string ignoreFileName, IEnumerable<string> directories);

		/// <summary>
		/// Uploads the directory.
		/// </summary>
		void UploadDirectory();

		/// <summary>
		/// Uploads the directory.
		/// </summary>
		/// <param name="options">Transport options.</param>
		void UploadDirectory(TransportOptions options);

		/// <summary>
		/// Gets upload target id.
		/// </summary>
		/// <returns>ID value for upload target.</returns>
		string GetUploadTargetId();

		/// <summary>
		/// Gets upload target id.
		/// </summary>
		/// <param name="options">Options.</param>
		/// <returns>ID value for upload target.</returns>
		string GetUploadTargetId(TransportOptions options);

		/// <summary>
		/// Cancels the process.
		/// </summary>
		void Cancel();

		/// <summary>
		/// Removes ready directories from external system.
		/// </summary>
		/// <param name="directories">Directories to be removed.</param>
		/// <param name="readyFileName">Name of the file that tells that the directory is ready.</param>
		/// <param name="failIfReadyFileIsNotFound">True if method should fail if ready file is not found.</param>
		void RemoveExternalDirectories(IEnumerable<string> directories, string readyFileName, bool failIfReadyFileIsNotFound);

		/// <summary>
		/// Removes a ready directory from external system.
		/// </summary>
		/// <param name="directory">Directory to be removed.</param>
		/// <param name="readyFileName">Name of the file that tells that the directory is ready.</param>
		/// <param name="failIfReadyFileIsNotFound">True if method should fail if ready file is not found.</param>
		void RemoveExternalDirectory(string directory, string readyFileName, bool failIfReadyFileIsNotFound);

		/// <summary>
		/// Lists all external directories from external system.
		/// </summary>
		/// <returns>List of names of external system in the external system.</returns>
		IEnumerable<string> GetExternalDirectories();

		/// <summary>
		/// Lists all external directories from external system.
		/// </summary>
		/// <returns>List of names of external system in the external system.</returns>
		IEnumerable<string> GetExternalDirectories(TransportOptions options);
	}
}
