/*
 * Cuts a stream of written bytes into numbered files of a fixed size, and reads such a set of
 * files back as one continuous stream. SplitStream writes to the file named template plus index
 * plus ".ebin". When a write would reach the size limit, it fills the current file, opens the next
 * index and puts the rest there. JoinStream opens index 0 and, whenever a read comes up short,
 * moves to the next index. The pieces are therefore read back in the same numbered order they were
 * written.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using CommonRoutines;

namespace StreamSplitter
{
  public class SplitStream : Stream
  {
    private Stream outputStream;
    /// <summary>
    /// Largest number of bytes one piece may hold; bytesWritten counts the bytes in the current
    /// piece, and index is the number in the current file name.
    /// </summary>
    private int splitSize;
    private int bytesWritten;
    private int index;
    private String fileTemplate;
    private IntPtr streamHandle = IntPtr.Zero;

    //------------------------
    // SplitStream
    //------------------------
    public SplitStream(int pacSize, String fileTemplateStr, String directory)
    {
      splitSize = pacSize;
      // The template becomes a full path prefix: with template "pkg", the pieces are "pkg0.ebin",
      // "pkg1.ebin" and so on inside the directory.
      fileTemplate = FileRoutines.CombinePath(directory, fileTemplateStr);

      //Check if the directory is empty, and so can be used without any overwriting
      if (FileRoutines.GetFiles(directory, fileTemplateStr + "*.ebin").Count > 0)
      {
        throw new System.Exception("Folder " + directory + " already contains files with template " + fileTemplateStr);
      }

      // index is still 0 here, so the first piece is always template plus "0.ebin".
      outputStream = FileRoutines.OpenFile(fileTemplate + index + ".ebin", true);
    }

    /// <summary>
    /// Closes only the piece currently open; each earlier piece was closed as it filled.
    /// </summary>
    public override void Close()
    {
      outputStream.Close();
    }

    public override bool CanRead
    {
      get { return false; }
    }

    public override bool CanSeek
    {
      get { return false; }
    }

    public override bool CanWrite
    {
      get { return true; }
    }

    public override void Flush()
    {
      outputStream.Flush();
    }

    /// <summary>
    /// Reports the current piece's length, not the total of all pieces; Position and SetLength
    /// likewise act on the current piece only.
    /// </summary>
    public override long Length
    {
      get { return outputStream.Length; }
    }

    public override long Position
    {
      get
      {
        return outputStream.Position;
      }
      set
      {
        outputStream.Position = value;
      }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
      throw new NotSupportedException();
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
      throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
      outputStream.SetLength(value);
    }

    /// <summary>
    /// Writes that keep the piece under splitSize go straight in; otherwise the piece is topped up
    /// to exactly splitSize and the remainder starts the next piece. Example: splitSize 100,
    /// bytesWritten 90, count 30: 10 bytes finish piece 0, piece 1 gets the last 20 bytes from
    /// offset+10, and bytesWritten becomes 20.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count)
    {
      // The test is strictly less than, so a write that ends exactly at splitSize takes the split
      // path and leaves a new, empty piece open with bytesWritten at 0.
      if (bytesWritten + count < splitSize)
      {
        outputStream.Write(buffer, offset, count);
        bytesWritten += count;
        // Each write is flushed at once, so the file on disk holds everything written so far.
        outputStream.Flush();
        return;
      }

      outputStream.Write(buffer, offset, splitSize - bytesWritten);
      outputStream.Flush();
      // The filled piece is closed before index advances, so only one piece is open at a time.
      outputStream.Close();
      index++;
      outputStream = FileRoutines.OpenFile(fileTemplate + index + ".ebin", true);
      outputStream.Write(buffer, offset + splitSize - bytesWritten, count - splitSize + bytesWritten);
      outputStream.Flush();
      bytesWritten = count - splitSize + bytesWritten;
    }
  }

  public class JoinStream : Stream
  {
    private Stream inputStream;
    private int index;
    private String fileTemplate;
    private IntPtr streamHandle;

    /// <summary>
    /// Piece 0 is opened here, so any error from opening it is raised by the constructor.
    /// </summary>
    public JoinStream(String fileTemplateStr, String directory)
    {
      fileTemplate = FileRoutines.CombinePath(directory, fileTemplateStr);
      inputStream = FileRoutines.OpenFile(fileTemplate + index + ".ebin", false);
    }

    public override bool CanRead
    {
      get { return true; }
    }

    public override bool CanSeek
    {
      get { return false; }
    }

    public override bool CanWrite
    {
      get { return false; }
    }

    /// <summary>
    /// Closes whichever piece is current and ignores any error from closing it before the base
    /// cleanup runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      try
      {
        inputStream.Close();
      }

      catch
      {
        // Do nothing
      }

      base.Dispose(disposing);
    }

    public override void Flush()
    {
      // Do nothing
    }

    public override long Length
    {
      get { throw new NotSupportedException(); }
    }

    public override long Position
    {
      get
      {
        throw new NotSupportedException();
      }
      set
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Reads from the current piece and, on a short read, moves to the next index once and fills
    /// the rest of the buffer from it. Example: with count 100 and 30 bytes left in piece 2, it
    /// reads 30, opens piece 3 and asks it for 70 bytes at offset+30. If no next piece opens, the
    /// short count is returned, and 0 marks the end of the set.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count)
    {
      int readfiles = 0;
      if (inputStream != null)
      {
        try
        {
          readfiles = inputStream.Read(buffer, offset, count);
        }

        catch
        {
          // A read error is returned as the count so far, which is 0 at this point, rather than
          // thrown.
          return readfiles;
        }

        if (readfiles < count)
        {
          inputStream.Close();
          index++;

          try
          {
            inputStream = FileRoutines.OpenFile(fileTemplate + index + ".ebin", false);
          }

          catch
          {
            return readfiles;
          }
          // Only one further piece is read per call, so the result may still be below count;
          // callers have to keep reading until Read returns 0.
          readfiles += inputStream.Read(buffer, offset + readfiles, count - readfiles);
        }
      }

      return readfiles;
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
      throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
      throw new NotSupportedException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
      throw new NotSupportedException();
    }
  }
}
