using System;
using System.IO;

namespace CyviRel.Win32Api.IO
{
  /// <summary>
  /// Path helpers for the Win32 file API.
  /// </summary>
  public static class FileApiWrapper
  {
    const string LongPathIdentifier = @"\\?\";

    /// <summary>
    /// Prepends the long path identifier to an absolute Windows path that lacks it; other paths are returned as they are.
    /// </summary>
    public static string PrependLongPathIdentifier(string path)
    {
      if (Path.DirectorySeparatorChar != '\\' || path.StartsWith(LongPathIdentifier) || !Path.IsPathRooted(path))
        return path;
      if (path.StartsWith(@"\\"))
        return LongPathIdentifier + @"UNC\" + path.Substring(2);
      return LongPathIdentifier + path;
    }

    /// <summary>
    /// Gets the parent directory of the given directory, with a trailing separator.
    /// </summary>
    public static string GetParentDirectoryName(string path)
    {
      var directory = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
      return directory.Substring(0, directory.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }) + 1);
    }
  }
}
