using System;

namespace CyviRel.DataTransport
{
	/// <summary>
	/// Class for transport options.
	/// </summary>
	public class TransportOptions
	{
		/// <summary>
		/// Constructor for TransportOptions.
		/// </summary>
		public TransportOptions()
		{
			this.CheckIgnoreFileExistence = false;
			this.IgnoreFileName = "";
			this.ReadyFileName = "Ready";
			this.CheckReadyFileExistence = true;
			this.TransportFileMask = "";
			this.VaultName = "";
		}

		private bool _checkIgnoreFileExistence;
		private bool _checkReadyFileExistence;
		private string _ignoreFileName;
		private string _readyFileName;

		/// <summary>
		/// Name of the file that was used to mark a directory to be ignored.
		/// </summary>
		public string IgnoreFileName
		{
			get
			{
				return _ignoreFileName;
			}
			set
			{
				if (_checkIgnoreFileExistence &&
					String.IsNullOrWhiteSpace(value))
				{
					throw new ArgumentNullException("IgnoreFileName");
				}

				_ignoreFileName = value;
			}
		}

		/// <summary>
		/// True if plugin checks that a directory contains and ignore file that notes that the directory must be ignored.
		/// </summary>
		public bool CheckIgnoreFileExistence
		{
			get
			{
				return _checkIgnoreFileExistence;
			}
			set
			{
				if (value == true && String.IsNullOrWhiteSpace(_ignoreFileName))
				{
					throw new ArgumentNullException("IgnoreFileName");
				}

				_checkIgnoreFileExistence = value;
			}
		}

		/// <summary>
		/// Name of the file that notes that the directory is ready.
		/// </summary>
		public string ReadyFileName
		{
			get
			{
				return _readyFileName;
			}
			set
			{
				if (_checkReadyFileExistence &&
					String.IsNullOrWhiteSpace(value))
				{
					throw new ArgumentNullException("ReadyFileName");
				}

				_readyFileName = value;
			}
		}
		
		/// <summary>
		/// True if plugin checks that a directory contains a ready file that notes that the directory is ready.
		/// </summary>
		public bool CheckReadyFileExistence
		{
			get
			{
				return _checkReadyFileExistence;
			}
			set
			{
				if (value == true && String.IsNullOrWhiteSpace(_readyFileName))
				{
					throw new ArgumentNullException("ReadyFileName");
				}

				_checkReadyFileExistence = value;
			}
		}
		
		/// <summary>
		/// Mask for the external directories.
		/// </summary>
		public string TransportFileMask { get; set; }

		/// <summary>
		/// Name of the destination vault.
		/// </summary>
		public string VaultName { get; set; }
		
		/// <summary>
		/// Specifies if the ZIP package needs to be removed in case of failure.
		/// </summary>
		public bool DestroyContentPackageAfterFailedUpload { get; set; } = true;
	}
}
