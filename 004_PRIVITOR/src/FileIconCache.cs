using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Hosting;

namespace BriviNor.Utils
{
	/// <summary>
	/// Provides methods for fetching file type-specific icons.
	/// </summary>
	public class FileIconCache
	{
		#region Members

		private static FileIconCache instance = new FileIconCache();
		private Dictionary<string, string> fileTypes;
		private string BasePath;

		#endregion

	#region Properties

	/// <summary>
	/// The default instance.
	/// </summary>
	public static FileIconCache Default
	{
		get
		{
			return instance;
		}
	}
	#endregion

	#region Private methods

		/// <summary>
		/// Ensures that the file extension to type mapping is created
		/// </summary>
		private void EnsureMapping()
		{
			if (fileTypes != null)
				return;

			var types = new Dictionary<string, string>();

			var relative = Path.Combine("icons", "filetype");

			var filetypes = Path.Combine(HostingEnvironment.ApplicationPhysicalPath, relative);
			var mapping = Path.Combine(filetypes, "filetypes.txt");

			//Path B, fallback
			this.BasePath =  filetypes;

			foreach (var line in File.ReadAllLines(mapping))
			{
				var type = line.Substring(0, line.IndexOf('='));
				var e = line.Substring(type.Length + 1).Split(new []{','}, StringSplitOptions.RemoveEmptyEntries);

				var bFolder = Path.Combine(filetypes, type);
				foreach (var t in e)
				{
					types.Add(t.ToLowerInvariant(), bFolder);
				}
			}

			this.fileTypes = types;
		}

		/// <summary>
		/// Gets a file icon for a file extension.
		/// </summary>
		/// <param name="extension">File extension.</param>
		/// <param name="requiredSize">Required file size.</param>
		/// <returns>The path to the icon or null if unknown type.</returns>
		public string GetFileIconPath(string extension, int requiredSize)
		{
			EnsureMapping();

			extension = extension.ToLowerInvariant();

			string bestMatchIconFolder;
			if (!this.fileTypes.TryGetValue(extension, out bestMatchIconFolder))
			{
				bestMatchIconFolder = Path.Combine(this.BasePath , "default");
			}

			var icons = Directory.GetFiles(bestMatchIconFolder);
			string currentBestMatchIconPath = null;
			int currentBestMatchIconSize = 0;
			foreach (var icon in icons)
			{
				int size;
				if (!int.TryParse(Path.GetFileNameWithoutExtension(icon), out size))
					continue;

				// If we have not yet found an icon and this is larger than the current size or
				// this is larger than the required size but smaller than the current icons size,
				// accept the current icon.
				if((currentBestMatchIconSize < requiredSize && size > currentBestMatchIconSize) 
					|| (size > requiredSize && size < currentBestMatchIconSize))
				{
					currentBestMatchIconPath = icon;
					currentBestMatchIconSize = size;
				}
				
				// If we hit or exceed the required icon size, break
				if(currentBestMatchIconSize == requiredSize)
					break;
			}

			return currentBestMatchIconPath;
		}
		#endregion
	}
}
