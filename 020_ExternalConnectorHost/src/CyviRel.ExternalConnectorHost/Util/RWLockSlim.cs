/*
 * Extension methods that wrap a ReaderWriterLockSlim in an AutoReaderWriterLock in read or write
 * mode, so callers can write rwLock.Read() or rwLock.Write().
 */
using System.Threading;

namespace CyviRel.ExternalConnectorHost
{
    public static class ReaderWriterLockSlimExtensions
    {
        public static AutoReaderWriterLock Read(this ReaderWriterLockSlim readerWriter)
        {
            return new AutoReaderWriterLock(AutoReaderWriterLock.Mode.Read, readerWriter);
        }
        
        /// <summary>
        /// Passes the millisecond timeout through to AutoReaderWriterLock. The overloads without a
        /// timeout use its constructor that takes none.
        /// </summary>
        public static AutoReaderWriterLock Read(this ReaderWriterLockSlim readerWriter, int millisecondsTimeout)
        {
            return new AutoReaderWriterLock(AutoReaderWriterLock.Mode.Read, readerWriter, millisecondsTimeout);
        }

        public static AutoReaderWriterLock Write(this ReaderWriterLockSlim readerWriter)
        {
            return new AutoReaderWriterLock(AutoReaderWriterLock.Mode.Write, readerWriter);
        }

        public static AutoReaderWriterLock Write(this ReaderWriterLockSlim readerWriter, int millisecondsTimeout)
        {
            return new AutoReaderWriterLock(AutoReaderWriterLock.Mode.Write, readerWriter, millisecondsTimeout);
        }
    }
}
