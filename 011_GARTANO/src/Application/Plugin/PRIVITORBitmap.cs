/*
 * Loads a .bmp file from disk and keeps every byte after its 14-byte file header. That is the form
 * a bitmap takes as a resource inside a resource DLL. The resource ID it is to be stored under is
 * kept with it. SerializeForResourceDLL returns the stored buffer as it is.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace GARTANO
{
    /// <summary>
    /// Summary description for BitmapResource.
    /// </summary>
    internal class BitmapResource
    {
        /// <summary>
        /// Layout of the bitmap file header; the field sizes 2+4+2+2+4 add up to the 14 bytes the
        /// constructor skips.
        /// </summary>
        private struct BITMAPFILEHEADER
        {
            public ushort bfType;
            public uint bfSize;
            public ushort bfReserved1;
            public ushort bfReserved2;
            public uint bfOffset;
        }

        private BITMAPFILEHEADER m_bmpHeader;
        private byte[] m_buffer;
        private uint m_resourceID;

        public BitmapResource(string file, uint resourceID)
        {
            // A missing file is reported as an ArgumentException before any stream is opened.
            if (!System.IO.File.Exists(file))
            {
                throw new System.ArgumentException("File does not exist: " + file);
            }

            m_resourceID = resourceID;

            System.IO.FileStream fs = new System.IO.FileStream(file,
                System.IO.FileMode.OpenOrCreate, FileAccess.Read);

            long bitmapSize = fs.Length;

            byte[] content = new byte[bitmapSize];

            // Only a read that returns zero bytes is treated as failure, which is what an empty
            // file produces.
            if (fs.Read(content, 0, (int) bitmapSize) == 0)
            {
                throw new System.SystemException("Could not read the file.");
            }

            IntPtr data = System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(content, 0);
            // offset advances by each field's size and ends at 14, where the bitmap info header
            // starts.
            int offset = 0;
            // Fill in the header.
            BITMAPFILEHEADER header;
            header.bfType = (ushort) System.Runtime.InteropServices.Marshal.ReadInt16(data, offset);
            offset += 2;
            header.bfSize = (uint) System.Runtime.InteropServices.Marshal.ReadInt32(data, offset);
            offset += 4;
            header.bfReserved1 = (ushort) System.Runtime.InteropServices.Marshal.ReadInt16(data, offset);
            offset += 2;
            header.bfReserved2 = (ushort) System.Runtime.InteropServices.Marshal.ReadInt16(data, offset);
            offset += 2;
            header.bfOffset = (uint) System.Runtime.InteropServices.Marshal.ReadInt32(data, offset);
            offset += 4;

            m_bmpHeader = header;

            // Example: a 1,000-byte file gives a 986-byte buffer holding everything from byte 14
            // onward.
            m_buffer = new byte[bitmapSize - offset];

            System.Array.Copy(content, offset, m_buffer, 0, bitmapSize - offset);
        }

        public byte[] SerializeForResourceDLL()
        {
            return m_buffer;
        }

        public uint ResourceID
        {
            get
            {
                return m_resourceID;
            }
        }
    }
}
