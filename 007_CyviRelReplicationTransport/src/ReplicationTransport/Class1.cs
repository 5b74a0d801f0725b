using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;
using StreamSplitter;
using CommonRoutines;
using Microsoft.Win32.SafeHandles;
using CyviRel.DataTransport;
using CyviRel.Win32Api.IO;

namespace CyviRel.IntermediateReplication
{
  public class ReplicationClass
  {
    const String TemplateString = "MFREPacket";
    internal const String ReadyFile = "Ready.ebin";
    const String TransportSignal = "TransportSignal";
    const string FileMask = "*.ebin";

    private CyviRel.DataTransport.IDirectoryTransport transportPlugin;

    public string GetTargetLocationId(string dirSelected, string connectionString)
    {
      dirSelected = FileApiWrapper.PrependLongPathIdentifier(dirSelected);
      var transportInitializer = new DataTransport.TransportInitializer();
      var plugin = transportInitializer.Initialize(dirSelected, connectionString);
      return plugin.GetUploadTargetId();
    }

    //------------------------
    // ProcessDirectory
    //------------------------
    public void ProcessDirectory(String dirSelected, String passkey, String connectionString, Boolean destroyContentPackageAfterFailedUpload)
    {
      dirSelected = FileApiWrapper.PrependLongPathIdentifier(dirSelected);
      try
      {
        // Set buffer
        byte[] buffer = new byte[65536];

        // Initialize Encryption & Compression
        var key = new PasswordDeriveBytes(passkey,
          new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
        var cryptoMethod = Aes.Create();

        cryptoMethod.Key = key.GetBytes(32);  //32 bytes = AesCryptoServiceProvider.KeySizeValue 
        cryptoMethod.IV = key.GetBytes(16);   //16 bytes = AesCryptoServiceProvider.BlockSizeValue

        // PKCS7 is the default padding
        cryptoMethod.Padding = PaddingMode.PKCS7;

        // Initialize file lists
        List<string> fileList = new List<string>();
        List<string> directories = new List<string>();

        int filesProcessed = 0;

        //First add the directory itself
        directories.Add(String.Empty);

        //Then add all directories and their subdirectories in the root (add path directly from the root where applicable. 
        //directories[0] is the root (empty string), subdirectories start from 1.)
        while (filesProcessed < directories.Count)
        {
          var currentDir = FileRoutines.CombinePath(dirSelected, directories[filesProcessed]);
          FileRoutines.GetDirectories(currentDir);
          var dirs = FileRoutines.GetDirectories(currentDir);
          foreach (string dir in dirs)
          {
            directories.Add(FileRoutines.CombinePath(directories[filesProcessed], dir));
          }
          filesProcessed++;
        }

        //Then add all files in all directories, and the root
        foreach (string dir in directories)
        {
          var files = FileRoutines.GetFiles(FileRoutines.CombinePath(dirSelected, dir), "*.*");
          foreach (string fil in files)
          {
            fileList.Add(FileRoutines.CombinePath(dir, fil));
          }
        }

        // Initialize transport module
        var initializer = new DataTransport.TransportInitializer();
        this.transportPlugin = initializer.Initialize(dirSelected, connectionString);

        //Initialize the splitter and encrypter/compressor
        using (SplitStream outputFile = new SplitStream(((int)transportPlugin.OptimalFileSplitSizeInMB) * 1024 * 1024, TemplateString, dirSelected))
        {
          using (CryptoStream encryptedOutputFile = new CryptoStream(outputFile, cryptoMethod.CreateEncryptor(), CryptoStreamMode.Write))
          {
            using (DeflateStream compressedEncryptedOutputFile = new DeflateStream(encryptedOutputFile, CompressionLevel.Fastest))
            {
              using (ReplicationTransport.LogFile logFile = ReplicationTransport.LogFile.Create(FileRoutines.CombinePath(dirSelected, ReadyFile), passkey))
              {
                foreach (string ofile in fileList)
                {
                  FileStream inFile = FileRoutines.OpenFile(FileRoutines.CombinePath(dirSelected, ofile), false);
                  MD5 md5Writer = MD5.Create();
                  int readBytes = buffer.Length;
                  while (readBytes == buffer.Length)
                  {
                    readBytes = inFile.Read(buffer, 0, buffer.Length);
                    md5Writer.TransformBlock(buffer, 0, readBytes, buffer, 0);
                    compressedEncryptedOutputFile.Write(buffer, 0, readBytes);
                  }
                  md5Writer.TransformFinalBlock(new byte[0], 0, 0);
                  logFile.RecordFile(ReplicationTransport.LogFile.FileRecord.Create(ofile, inFile.Length, md5Writer));
                  inFile.Close();
                }
                logFile.Close();
                foreach (string ofile in fileList)
                {
                  FileRoutines.DeleteFile(FileRoutines.CombinePath(dirSelected, ofile));
                }
              }
            }
          }
          outputFile.Close();
        }

        //Remove subdirectories (has to be done in reverse order since the list is not sorted and because of foreach)
        for (int i = directories.Count; i > 1; i--)
        {
          FileRoutines.DeleteDirectory(FileRoutines.CombinePath(dirSelected, directories[i - 1]));
          directories.RemoveAt(i - 1);
        }

        //Upload over network.

        DataTransport.TransportOptions options = new DataTransport.TransportOptions();
        options.ReadyFileName = ReadyFile;
        options.TransportFileMask = FileMask;
        options.DestroyContentPackageAfterFailedUpload = destroyContentPackageAfterFailedUpload;
        this.transportPlugin.UploadDirectory(options);
      }

      catch 
      {
        throw;
      }
    }

    //------------------------
    // ProcessPackages
    //------------------------
    public void ProcessPackages(String dirSelected, String passkey, String connectionString, string vaultGuid, string vaultName)
    {
      string path="";

      //Fix path length when applicable
      dirSelected = FileApiWrapper.PrependLongPathIdentifier(dirSelected);

      try
      {
        // Set buffers
        byte[] buffer = new byte[65536];

        // Initialize Encryption & Compression
        var key = new PasswordDeriveBytes(passkey,
          new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
        var cryptoMethod = Aes.Create();

        cryptoMethod.Key = key.GetBytes(32);  //32 bytes = AesCryptoServiceProvider.KeySizeValue 
        cryptoMethod.IV = key.GetBytes(16);   //16 bytes = AesCryptoServiceProvider.BlockSizeValue

        // PKCS7 is the default padding
        cryptoMethod.Padding = PaddingMode.PKCS7;

        // Initialize transport module
        var initializer = new DataTransport.TransportInitializer();
        this.transportPlugin = initializer.Initialize(dirSelected, connectionString);

        //Initialize file names
        DataTransport.TransportOptions options = new DataTransport.TransportOptions();
        options.ReadyFileName = ReadyFile;
        options.IgnoreFileName = "Imported_" + vaultGuid;
        options.CheckIgnoreFileExistence = true;
        options.TransportFileMask = FileMask;
        options.VaultName = vaultName;
        var directoriesToDownload = transportPlugin.DownloadDirectories(options);

        foreach (string directory in directoriesToDownload)
        { 
          path = FileRoutines.CombinePath(dirSelected, directory);
        
          //Process and decrypt, then uncompress the data
          using (JoinStream inputFile = new JoinStream(TemplateString, path))
          {
            using (CryptoStream decryptedInputFile = new CryptoStream(inputFile, cryptoMethod.CreateDecryptor(), CryptoStreamMode.Read))
            {
              using (DeflateStream uncompressedInputFile = new DeflateStream(decryptedInputFile, CompressionMode.Decompress))
              {
                using (ReplicationTransport.LogFile logFile = ReplicationTransport.LogFile.Open(FileRoutines.CombinePath(path, ReadyFile), passkey))
                {
                  foreach (ReplicationTransport.LogFile.FileRecord file in logFile.ReadFiles())
                  {
                    //Create underlying directories of file path if they do not exist
                    FileRoutines.CreateDirectory(FileRoutines.GetDirectoryName(FileRoutines.CombinePath(path, file.Name)));

                    FileStream outFile = FileRoutines.OpenFile(FileRoutines.CombinePath(path, file.Name), true);

                    MD5 md5Reader = MD5.Create();
                    Int64 writtenBytes = 0;

                    while (writtenBytes < file.Size)
                    {
                      if (file.Size - writtenBytes < buffer.Length)
                      {
                        int outlen = uncompressedInputFile.Read(buffer, 0, (int)(file.Size - writtenBytes));
                        md5Reader.TransformBlock(buffer, 0, outlen, buffer, 0);
                        outFile.Write(buffer, 0, outlen);
                        writtenBytes += file.Size - writtenBytes;
                      }
                      else
                      {
                        int outlen = uncompressedInputFile.Read(buffer, 0, buffer.Length);
                        md5Reader.TransformBlock(buffer, 0, outlen, buffer, 0);
                        outFile.Write(buffer, 0, outlen);
                        writtenBytes += buffer.Length;
                      }
                    }

                    outFile.Close();
                    md5Reader.TransformFinalBlock(new byte[0], 0, 0);

                    if (!file.IsValid(md5Reader.Hash))
                    {
                      throw new System.Exception("File MD5 mismatch");
                    }
                  }
                  logFile.Close();
                  uncompressedInputFile.Read(buffer, 0, buffer.Length);
                }

              }
            }
          }
          //Extracting done, clean up and remove the joinfiles
          var splitFileNames = FileRoutines.GetFiles(path, TemplateString + "*.ebin");
          foreach (string splitFileName in splitFileNames)
          {
            FileRoutines.DeleteFile(FileRoutines.CombinePath(path, splitFileName));
          }

          //Also clean up the decrypted log file
          FileRoutines.DeleteFile(FileRoutines.CombinePath(path, ReadyFile));

          //Clean up potential left over IgnoreFile (Do not remove Imported_ with .ebin extension)
          var ignoreFiles = FileRoutines.GetFiles(path, "Imported_*");
          foreach (string ignoreFile in ignoreFiles)
          {
            FileRoutines.DeleteFile(FileRoutines.CombinePath(path, ignoreFile));
          }

          //Need to open and close the files to flush them on the network side. Otherwise the network drive may return a stale filesize for delete (and crash)
          FileRoutines.OpenFile(FileRoutines.CombinePath(path, "Ready"), true).Close();
          FileRoutines.OpenFile(FileRoutines.CombinePath(path, TransportSignal), true).Close();
        }
      }

      catch
      {
        //Failed to decrypt file. Not sure which file failed, but is larger than zero
        //Remove all files that match the extension - the files were not decrypted correctly
        try
        {
          if (!string.IsNullOrEmpty(path))
          {
            var fileNames = FileRoutines.GetFiles(path, FileMask);
            foreach (string fileName in fileNames)
            {
              try
              {
                FileRoutines.DeleteFile(FileRoutines.CombinePath(path, fileName));
              }
              catch
              {
              }
            }
          }
        }
        catch
        {
        }

              
        throw; 
      }
    }

    //------------------------
    // ProcessPackagesFinalize
    //------------------------
    public void ProcessPackagesFinalize(String dirSelected, String connectionString)
    {
      //Fix path length when applicable
      dirSelected = FileApiWrapper.PrependLongPathIdentifier(dirSelected);

      try
      {
        //Get the external connection key (relative path)
        var externalKey = FileApiWrapper.GetParentDirectoryName(dirSelected);
        externalKey = dirSelected.Replace(externalKey, string.Empty);

        //Only finalize download on directory under the ReplicationTransport node
        var signalFileName = FileRoutines.GetFiles(dirSelected, TransportSignal);
        if (signalFileName.Count > 0)
        {

          //If TransportSignal was found, Only clean up the signal file if there are no more package downloads left
          signalFileName.Clear();

          //Clean up potential left over IgnoreFile (Do not remove Imported_ with .ebin extension)
          signalFileName = FileRoutines.GetFiles(dirSelected, "Imported_*");
          if (signalFileName.Count > 0)
          {
            foreach (string ignoreFile in signalFileName)
            {
              var initializer = new DataTransport.TransportInitializer();
              this.transportPlugin = initializer.Initialize(dirSelected, connectionString);
              this.transportPlugin.FinalizeDownload(ignoreFile, externalKey);
            }
          }
          else
          {
            var initializer = new DataTransport.TransportInitializer();
            this.transportPlugin = initializer.Initialize(dirSelected, connectionString);
            this.transportPlugin.RemoveExternalDirectory(externalKey, ReadyFile, true);
          }
          FileRoutines.DeleteFile(FileRoutines.CombinePath(dirSelected, TransportSignal));
        }
      }

      catch
      {
        //Failed to delete Imported_ file.
        throw;
      }
    }

    //------------------------
    // Cancel 
    //------------------------
    public void Cancel()
    {
      //Cancel any on going operation in the network layer
      try
      {
        this.transportPlugin.Cancel();
      }
      catch
      {
        //Do not complain - the cancel was successfull since we might get here.
      }
    }

    //-----------------------
    // GetExternalDirectories
    //-----------------------
    public System.Collections.Generic.IEnumerable<String> GetExternalDirectories(String connectionString, String vaultGuid)
    {
      //This is to allow multiple requests from the UI to be served. Since no exchange or differential update / peeks are stored,
      //this will not have any effect on the replication process
      var initializer = new DataTransport.TransportInitializer();
      this.transportPlugin = initializer.Initialize(Path.GetTempPath(), connectionString);

      //This is only to pacify the parameter interface. It is not relevant in this context, but generalized where applicable
      DataTransport.TransportOptions options = new DataTransport.TransportOptions();
      options.IgnoreFileName = "Imported_" + vaultGuid;
      options.CheckIgnoreFileExistence = true;

      return this.transportPlugin.GetExternalDirectories(options);
    }

    //------------------------
    // RemoveExternalDirectories 
    //------------------------
    public void RemoveExternalDirectories(String connectionString, String[] directoriesToDelete)
    {
      var initializer = new DataTransport.TransportInitializer();
      this.transportPlugin = initializer.Initialize(Path.GetTempPath(), connectionString);
      this.transportPlugin.RemoveExternalDirectories(directoriesToDelete, ReadyFile, false);
    }
  }
}
