/*
 * Creates uniquely named temporary files in a directory built by Helper from a LogicContext,
 * appends up to a given number of bytes from a stream to a file, and deletes a file if present.
 * The methods share no state and are linked only by the file path the caller passes between them.
 */
using System;
using System.IO;
using MivaLia;
using BriviNor;
using PRIVITOR.Utils;

namespace PRIVITOR.Utils
{
    public static class TemporaryFile
    {
        /// <summary>
        /// Create a temperory file
        /// </summary>
        /// <param name="fileExtension"></param>
        /// <param name="logiccontext"></param>
        public static string CreateTempFile(string fileExtension, LogicContext logiccontext)
        {
            string filePath = string.Empty;
            try
            {

                // FileMode.CreateNew throws if the file already exists, so an existing file is
                // never overwritten even in the unlikely case of a GUID clash.
                filePath = Helper.BuildTemporaryPath(logiccontext) + @"\" + Guid.NewGuid() + "." + fileExtension;
                using (var fileNew = new FileStream(filePath, FileMode.CreateNew))
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    // Assigning Attributes replaces every attribute the new file had with
                    // Temporary alone.
                    fileInfo.Attributes = FileAttributes.Temporary;
                }
            }
            catch (Exception exception)
            {
                // Any failure here, such as a missing directory or denied write access, reaches
                // the caller as this one localized message.
                throw new Exception(I18n.GetString("FileUpload.TempPathPermission", exception));
            }

            return filePath;

        }

        /// <summary>
        /// Append data from a stream to a file in chunks.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="inputStream"></param>
        /// <param name="size"></param>
        public static void WriteFile(String filePath, Stream inputStream, long size)
        {
            var bufferlength = 512000;
            var buffer = new byte[bufferlength];
            var totalbytesRead = 0;
            long currentBytesRead = 0;
            using (var fileStream = new FileStream(filePath, FileMode.Append, FileAccess.Write))
            {
                while (currentBytesRead < size)
                {
                    // Reads go in full buffers and the last read is trimmed, so for size 1,200,000
                    // the reads ask for 512000, 512000 and then 176000 bytes.
                    var bytesToRead = Math.Min(bufferlength, (int)(size - currentBytesRead));
                    if (buffer.Length != bytesToRead)
                    {
                        ////Resetting the buffer to the new buffer size so that we dont write kb we dont read
                        buffer = new byte[bytesToRead];
                    }

                    totalbytesRead = inputStream.Read(buffer, 0, bytesToRead);
                    // A zero read means the stream ended early; the loop stops quietly and the
                    // file gets fewer than size bytes.
                    if (totalbytesRead == 0)
                    {
                        break;
                    }
                    fileStream.Write(buffer, 0, totalbytesRead);
                    currentBytesRead += totalbytesRead;

                }
            }
        }

        /// <summary>
        /// Delete a temperory file
        /// </summary>
        /// <param name="filePath"></param>
        public static void DeleteTmpFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    // A path that does not exist is skipped without error.
                    File.Delete(filePath);
                }
            }
            catch (Exception e)
            {
                // Only the message of the caught exception is kept in the new one.
                throw new Exception("Error deleteing file: " + e.Message);
            }
        }
    }
}
