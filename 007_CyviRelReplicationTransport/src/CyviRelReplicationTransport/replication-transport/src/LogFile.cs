/*
 * Writes and reads an encrypted log of file records, each stored as three text lines. Create opens
 * a file and returns a write-only instance, and Open returns a read-only instance; both derive an
 * encryption key from the passkey. RecordFile encrypts the name and size and base64-encodes them,
 * and stores the hash in base64 only; ReadFiles reverses this lazily. Disposing the log closes
 * whichever stream it holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.Win32.SafeHandles;

namespace CyviRel.ReplicationTransport
{
    /// <summary>
    /// Each instance holds either a writer or a reader, chosen by the private constructor that
    /// built it, and the other property stays null.
    /// </summary>
    internal class LogFile : IDisposable
    {
        private StreamWriter Writer { get; }
        private StreamReader Reader { get; }
        private Encryption.EncryptionKey Key { get; }

        /// <summary>
        /// Creates the log file. Please remember to call Close() or dispose this object afterwards so that it gets closed correctly.
        /// </summary>
        public static LogFile Create(string path, string passkey)
        {
            IntPtr handle = IntPtr.Zero;
            SafeFileHandle safeHandle = null;
            FileStream stream = null;
            StreamWriter writer = null;
            LogFile log = null;
            try
            {
                // Once the writer wraps the stream it owns it, so clearing the local keeps finally
                // from disposing a stream still in use.
                stream = CommonRoutines.FileRoutines.OpenFile(path, true);
                writer = new StreamWriter(stream);
                stream = null;
                // If key derivation throws, writer is still set and finally disposes it together
                // with its stream; after the log takes the writer, the local is cleared so the
                // returned log keeps it open.
                log = new LogFile(writer, Encryption.GetKeyForLogFile(passkey));
                writer = null;
                return log;
            }
            catch(Exception)
            {
                if (log != null)
                    log.Dispose();
                throw;
            }
            finally
            {
                if (writer != null)
                    writer.Dispose();
                if (stream != null)
                    stream.Dispose();
                if (safeHandle != null)
                    safeHandle.Dispose();
                if (handle != IntPtr.Zero)
                    CommonRoutines.FileRoutines.CloseFileHandle(handle);
            }
        }

        public static LogFile Open(string path, string passkey)
        {
            IntPtr handle = IntPtr.Zero;
            SafeFileHandle safeHandle = null;
            FileStream stream = null;
            StreamReader reader = null;
            LogFile log = null;
            try
            {
                // Same ownership hand-off as Create, but the stream is wrapped in a reader for an
                // instance that can only read.
                stream = CommonRoutines.FileRoutines.OpenFile(path, false);
                reader = new StreamReader(stream);
                stream = null;
                log = new LogFile(reader, Encryption.GetKeyForLogFile(passkey));
                reader = null;
                return log;
            }
            catch (Exception)
            {
                if (log != null)
                    log.Dispose();
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
                if (stream != null)
                    stream.Dispose();
                if (safeHandle != null)
                    safeHandle.Dispose();
                if (handle != IntPtr.Zero)
                    CommonRoutines.FileRoutines.CloseFileHandle(handle);
            }
        }

        public void RecordFile(FileRecord record)
        {
            if (Writer == null)
                throw new InvalidOperationException();
            // One record is three lines in a fixed order (name, size, hash), and ReadFiles depends
            // on that order.
            Writer.WriteLine(Convert.ToBase64String( Encryption.Encrypt(record.Name, Key)));
            Writer.WriteLine(Convert.ToBase64String(Encryption.Encrypt(record.Size.ToString(), Key)));
            // The hash is base64-encoded but not encrypted.
            Writer.WriteLine(Convert.ToBase64String(record.Hash));
        }

        public IEnumerable<FileRecord> ReadFiles()
        {
            // ReadFiles is an iterator, so this check and the rest of the body run on the first
            // MoveNext, not when the method is called.
            if (Reader == null)
                throw new InvalidOperationException();

            while (false == Reader.EndOfStream)
            {
                if (disposedValue)
                    throw new ObjectDisposedException("LogFile");

                // Each pass reads three lines, so the file must hold whole groups of three.
                var name = Encryption.Decrypt(Convert.FromBase64String(Reader.ReadLine()), Key);
                var sizeString = Encryption.Decrypt(Convert.FromBase64String(Reader.ReadLine()), Key);
                var hashString = Reader.ReadLine();

                // A size written as 1024 comes back as the decrypted text "1024" and parses to
                // 1024.
                var size = Convert.ToInt64(sizeString);

                var record = FileRecord.Create(name, size, Convert.FromBase64String(hashString));

                yield return record;
            }
        }

        public struct FileRecord
        {
            /// <summary>
            /// Uses the MD5 object's finished digest, so hashing must be complete before this call.
            /// </summary>
            public static FileRecord Create(string fileName, long fileSize, MD5 hash)
            {
                return Create(fileName, fileSize, hash.Hash);
            }

            public static FileRecord Create(string fileName, long fileSize, byte[] hash)
            {
                return new FileRecord
                {
                    Name = fileName,
                    Size = fileSize,
                    Hash = hash
                };
            }

            public string Name { get; private set; }
            public long Size { get; private set; }
            public byte[] Hash { get; private set; }

            /// <summary>
            /// Hashes of different lengths throw ArgumentException instead of returning false;
            /// equal lengths are compared byte by byte.
            /// </summary>
            public bool IsValid(byte[] expectedHash)
            {
                if (Hash.Length != expectedHash.Length)
                    throw new ArgumentException();

                return Hash.SequenceEqual(expectedHash);
            }
        }

        public void Close()
        {
            this.Dispose();
        }

        private LogFile(StreamWriter writer, Encryption.EncryptionKey key)
        {
            Writer = writer;
            Key = key;
        }

        private LogFile(StreamReader reader, Encryption.EncryptionKey key)
        {
            Reader = reader;
            Key = key;
        }


        #region IDisposable Support
        /// <summary>
        /// Dispose sets this once, so later calls do nothing, and ReadFiles checks it before each
        /// record.
        /// </summary>
        private bool disposedValue = false; // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (Writer != null)
                        Writer.Dispose();
                    if (Reader != null)
                        Reader.Dispose();
                }
                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
