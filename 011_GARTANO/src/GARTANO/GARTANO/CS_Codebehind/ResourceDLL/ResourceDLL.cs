/*
 * Reads and rewrites Win32 resources in a module file through kernel32 and user32 calls. Edits
 * follow a fixed order: BeginUpdateResource stores an update handle, the Update methods stage
 * icon, dialog, string-table and bitmap data against it, and EndUpdateResource commits or discards
 * the batch. The finalizer discards a batch that is still open. Reads such as LoadString,
 * LoadDialog and the language lookup each load the module, use it and free it again, so no loaded
 * module handle is kept between calls. Every staged update reuses the language the resource
 * already has, found by enumerating its languages through a callback that writes into instance
 * state.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;

namespace GARTANO
{

    class ResourceDLL
    {
        /// <summary>
        /// One entry of a string-table block: length counts UTF-16 characters and buffer holds
        /// length * 2 bytes of their text, with no terminator.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct StringBlock
        {
            public Int16 length;
            public byte[] buffer;
        }


        /// <summary>
        /// The values equal the Win32 RT_* type IDs; they are cast to IntPtr and passed where the
        /// API accepts an integer resource type in place of a name.
        /// </summary>
        public enum enumReseourceType
        {
            eRT_CURSOR = 1,
            eRT_BITMAP = 2,
            eRT_ICON = 3,
            eRT_MENU = 4,
            eRT_DIALOG = 5,
            eRT_STRING = 6,
            eRT_FONTDIR = 7,
            eRT_FONT = 8,
            eRT_ACCELERATOR = 9,
            eRT_RCDATA = 10,
            eRT_MESSAGETABLE = 11,
        }

        // Native function declarations from KERNEL32.DLL
        public const string KERNEL32_DLL = "kernel32.dll";
        public const string USER32_DLL = "user32.dll";
        /// <summary>
        /// Returns a handle that batches changes to the file, or zero on failure.
        /// </summary>
        [DllImport(ResourceDLL.KERNEL32_DLL, EntryPoint = "BeginUpdateResourceW", CharSet = CharSet.Auto)]
        private static extern IntPtr BeginUpdateResourceWin32(string file, bool bDeleteExistingResource);
        [DllImport(ResourceDLL.KERNEL32_DLL, EntryPoint = "EndUpdateResourceW", CharSet = CharSet.Auto)]
        private static extern bool EndUpdateResourceWin32(IntPtr handle, bool bDiscardChanges);
        [DllImport(ResourceDLL.KERNEL32_DLL, EntryPoint = "UpdateResourceW", CharSet = CharSet.Auto)]
        private static extern bool UpdateResourceWin32(IntPtr handle, IntPtr type, IntPtr name, Int16 language, IntPtr pData, Int32 dataSize);

        [DllImport(ResourceDLL.USER32_DLL, EntryPoint = "LoadStringW", CharSet = CharSet.Auto)]
        private static extern Int32 LoadStringWin32(IntPtr handle, UInt32 resource, IntPtr buffer, Int32 bufferSize);

        [DllImport(ResourceDLL.KERNEL32_DLL, EntryPoint = "LoadLibraryW", CharSet = CharSet.Auto)]
        private static extern IntPtr LoadLibraryWin32(string file);        
        [DllImport(ResourceDLL.KERNEL32_DLL, EntryPoint = "FreeLibrary", CharSet=CharSet.Auto)]
        private static extern bool FreeLibraryWin32(IntPtr handle);

        [DllImport(ResourceDLL.KERNEL32_DLL, EntryPoint = "LoadResource", CharSet = CharSet.Auto)]
        private static extern IntPtr LoadResourceWin32(IntPtr handle, IntPtr hsrc);

        [DllImport(ResourceDLL.KERNEL32_DLL, EntryPoint = "FindResourceW", CharSet= CharSet.Auto)]
        private static extern IntPtr FindResourceWin32(IntPtr handle, IntPtr name, IntPtr type);

        [DllImport(ResourceDLL.KERNEL32_DLL, EntryPoint = "LockResource", CharSet = CharSet.Auto)]
        private static extern IntPtr LockResourceWin32(IntPtr handle);
        [DllImport(ResourceDLL.KERNEL32_DLL, EntryPoint = "FreeResource", CharSet = CharSet.Auto)]
        private static extern bool FreeResourceWin32(IntPtr hglbResource);

        /// <summary>
        /// The callback runs once for each language the resource has; returning true keeps the
        /// enumeration going.
        /// </summary>
        [DllImport(ResourceDLL.KERNEL32_DLL, EntryPoint = "EnumResourceLanguages", CharSet = CharSet.Auto)]
        private static extern bool EnumResourceLanguagesWin32(IntPtr handle, IntPtr type, IntPtr name, EnumResourceLanguagesProcDelegate callback, IntPtr lParam);
        private delegate bool EnumResourceLanguagesProcDelegate(IntPtr handle, IntPtr type, IntPtr name, UInt16 wIDLanguage, IntPtr lParam);        

        /// <summary>
        /// Holds a module handle only while a read method runs; it is reset to zero after
        /// FreeLibrary.
        /// </summary>
        private IntPtr m_hLoadLibrary = IntPtr.Zero;
        /// <summary>
        /// Handle from BeginUpdateResource; every Update method passes it on, so a batch must be
        /// open before any of them is called.
        /// </summary>
        private IntPtr m_hUpdate = IntPtr.Zero;
        /// <summary>
        /// Written by EnumResourceLanguagesProc, then read and cleared by GetLanguageID.
        /// </summary>
        private UInt16 m_uiLangID;
        private string m_fileDLL;
        /// <summary>
        /// Number of strings in one string-table block; it is used both to locate a string's block
        /// and to read and write a whole block.
        /// </summary>
        private const int NUM_OF_STRING_BLOCKS = 16;

        public ResourceDLL(string file)
        {
            m_fileDLL = file;
        }

        /// <summary>
        /// A batch still open when the object is collected is ended with its changes discarded, so
        /// staged updates are lost unless EndUpdateResource(false) ran first.
        /// </summary>
        ~ResourceDLL()
        {
            if(m_hUpdate != IntPtr.Zero)
                EndUpdateResource(true);
        }

        public void BeginUpdateResource(bool bDeleteExistingResource)
        {
            // A zero handle becomes a Win32Exception; passing true removes all existing resources
            // from the file once the batch is committed.
            m_hUpdate = Win32Error(BeginUpdateResourceWin32(m_fileDLL, bDeleteExistingResource));
        }

        public void EndUpdateResource(bool bDiscardChanges)
        {
            if (m_hUpdate == IntPtr.Zero)  
                throw new System.SystemException("Update handle is empty.");
            if (!EndUpdateResourceWin32(m_hUpdate, bDiscardChanges))            
                throw new Win32Exception(Marshal.GetLastWin32Error());
            // Clearing the handle only after a successful end lets the finalizer skip it; after a
            // failure the handle stays set.
            m_hUpdate = IntPtr.Zero;
        }

        public void UpdateIcon(uint iResourceID, string iconFile)
        {
            // The file's whole byte content becomes the icon resource data.
            FileStream fs = new FileStream(iconFile, FileMode.OpenOrCreate);
            int iDataSize = (int)fs.Length;
            byte[] dataBuffer = new byte[iDataSize];
            fs.Read(dataBuffer, 0, iDataSize);
            // The icon is written under the language it already has, so the resource must already
            // exist for the language enumeration to succeed.
            Int16 uiLangID = GetLanguageID(enumReseourceType.eRT_ICON, iResourceID);
            IntPtr pData = Marshal.UnsafeAddrOfPinnedArrayElement(dataBuffer, 0);
            UpdateResource(m_hUpdate, enumReseourceType.eRT_ICON, iResourceID, uiLangID, pData, iDataSize);
        }

        public string LoadString(uint iResourceID)
        {           
            // The module is loaded only for this call and freed before returning.
            m_hLoadLibrary = Win32Error(LoadLibraryWin32(m_fileDLL));
            const int bufferSize = 256;
            byte[] buffer = new byte[bufferSize];
            IntPtr pBuffer = Marshal.UnsafeAddrOfPinnedArrayElement(buffer, 0);
            Int32 iResult = LoadStringWin32(m_hLoadLibrary, iResourceID, pBuffer, bufferSize);
            // Zero means the string is missing or the call failed; both raise a Win32Exception.
            if (iResult == 0)
                throw new Win32Exception(Marshal.GetLastWin32Error());
            // iResult is a count of characters, which PtrToStringUni reads as UTF-16 from the
            // buffer.
            string sResult = Marshal.PtrToStringUni(pBuffer, iResult);
            bool bResult = FreeLibraryWin32(m_hLoadLibrary);
            m_hLoadLibrary = IntPtr.Zero;
            if (!bResult)
                throw new Win32Exception(Marshal.GetLastWin32Error());
            return sResult;
        }

        /// <summary>
        /// returns 1 language of dialog IDialog (it is possible to have multiple dialog languages or
        /// missing language)
        /// </summary>
        /// <param name="dialog"></param>
        public DialogResource LoadDialog(uint dialog)
        {
            m_hLoadLibrary = Win32Error(LoadLibraryWin32(m_fileDLL));
            DialogResource dl = null;
            try
            {
                IntPtr rc = FindResource(m_hLoadLibrary, dialog, enumReseourceType.eRT_DIALOG);
                // LoadResource is checked for zero through Win32Error; the pointer from
                // LockResource is checked separately below.
                IntPtr dp = LockResourceWin32(Win32Error(LoadResourceWin32(m_hLoadLibrary, rc)));
                if (dp == IntPtr.Zero)
                    throw new ArgumentException("Could not load the resource.");
                // The resource pointer lies inside the loaded module, which the finally block
                // frees, so the DialogResource is built from it before that happens.
                dl = new DialogResource(dp, dialog);
            }
            finally
            {
                // Runs after both success and failure; a failed FreeLibrary raises here and
                // replaces any exception from the try block.
                bool bResult = FreeLibraryWin32(m_hLoadLibrary);
                m_hLoadLibrary = IntPtr.Zero;
                if (!bResult)
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            return dl;
        }

        public void UpdateDialog(DialogResource dl)
        {
            // The serialized bytes replace the dialog under its existing ID and language.
            byte[] buffer = dl.Serialize();
            IntPtr pData = Marshal.UnsafeAddrOfPinnedArrayElement(buffer, 0);
            Int16 uiLangID = GetLanguageID(enumReseourceType.eRT_DIALOG, dl.ResourceId);
            UpdateResource(m_hUpdate, enumReseourceType.eRT_DIALOG, dl.ResourceId, uiLangID, pData, buffer.GetLength(0));
        }

        public void UpdateString(uint iResourceID, string newValue)
        {
            //the resource is split to blocks of 16 strings,
                //char ix is determined from iResourceID, then we have to load this block, modify it and save it back
            uint resBlock = iResourceID / NUM_OF_STRING_BLOCKS + 1;

            m_hLoadLibrary = Win32Error(LoadLibraryWin32(m_fileDLL));
            IntPtr rc = FindResource(m_hLoadLibrary, resBlock, enumReseourceType.eRT_STRING);
            IntPtr rcLoaded = Win32Error(LoadResourceWin32(m_hLoadLibrary, rc));
            IntPtr pData = LockResourceWin32(rcLoaded);
            if (pData == IntPtr.Zero)
                throw new ArgumentException("Could not load the resource.");
            // Copies all entries of the block out of module memory into managed byte arrays, so
            // the rebuilt block no longer depends on the loaded module.
            List<StringBlock> blocks = ParseStringBlocks(pData);
            // The index is the position inside the block, which equals iResourceID modulo 16; for
            // ID 35, resBlock is 35 / 16 + 1 = 3 and index is 35 - 2 * 16 = 3, the fourth entry of
            // block 3.
            int index = (int)iResourceID - ((int)resBlock - 1) * NUM_OF_STRING_BLOCKS;
            StringBlock block = blocks[index];
            byte[] bytes = Encoding.Unicode.GetBytes(newValue);
            // length counts UTF-16 code units, which matches the Encoding.Unicode byte count
            // divided by two; an empty string gives length 0 and no bytes.
            block.length = (Int16)(newValue.Length);
            block.buffer = bytes;
            blocks[index] = block;

            int resourceSize = 0;
            // resourceSize receives the byte count of the rebuilt buffer, and that count is passed
            // as the data size below.
            IntPtr ptrData = Marshal.UnsafeAddrOfPinnedArrayElement(CreateResourceBuffer(blocks, ref resourceSize), 0);
            ParseStringBlocks(ptrData);

            // The language lookup loads and frees the module through its own handle, separate from
            // m_hLoadLibrary.
            Int16 uiLangID = GetLanguageID(enumReseourceType.eRT_STRING, resBlock);
            UpdateResource(m_hUpdate, enumReseourceType.eRT_STRING, resBlock, uiLangID, ptrData, resourceSize);

            FreeResourceWin32(rcLoaded);
            bool bResult = FreeLibraryWin32(m_hLoadLibrary);
            m_hLoadLibrary = IntPtr.Zero;
            if (!bResult)
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        public void UpdateBitmap(BitmapResource br)
        {
            byte[] buffer = br.SerializeForResourceDLL();
            IntPtr pData = Marshal.UnsafeAddrOfPinnedArrayElement(buffer, 0);
            Int16 uiLangID = GetLanguageID(enumReseourceType.eRT_BITMAP, br.ResourceID);
            UpdateResource(m_hUpdate, enumReseourceType.eRT_BITMAP, br.ResourceID, uiLangID, pData, buffer.GetLength(0));
        }
        
        /// <summary>
        /// Walks a block laid out as 16 consecutive entries, each a 16-bit character count followed
        /// by that many UTF-16 characters; iPtr advances 2 + 2 * length bytes per entry, so an
        /// empty entry takes only 2 bytes.
        /// </summary>
        private static List<StringBlock> ParseStringBlocks(IntPtr pData)
        {
            int iPtr = 0;
            List<StringBlock> blocks = new List<StringBlock>();
            for (int i = 0; i < NUM_OF_STRING_BLOCKS; i++)
            {
                StringBlock block = new StringBlock();
                block.length = Marshal.ReadInt16(pData, iPtr);
                iPtr += 2;
                block.buffer = new byte[block.length * 2];
                for (int j = 0; j < block.length * 2; j++)
                {
                    block.buffer[j] = Marshal.ReadByte(pData, iPtr);
                    iPtr++;
                }
                blocks.Add(block);
            }
            return blocks;
        }

        /// <summary>
        /// Writes the same layout that ParseStringBlocks reads; the size is the sum of 2 + 2 *
        /// length over the entries, so 16 empty entries give 32 bytes and setting one of them to
        /// "Hi" gives 36.
        /// </summary>
        private static byte[] CreateResourceBuffer(List<StringBlock> blocks, ref int updatedResourceSizeInBytes)
        {
            UInt32 bufferSize = 0;
            foreach (var block in blocks)
            {
                bufferSize += 2; //size of length prefix of the string (UINT16)...
                bufferSize += (UInt32)(block.length * 2); //...and length of the string itself
            }
            byte[] buffer = new byte[bufferSize];
            updatedResourceSizeInBytes = buffer.GetLength(0);
            int iPtr = 0;
            IntPtr ptrBuffer = Marshal.UnsafeAddrOfPinnedArrayElement(buffer, 0);
            foreach (var block in blocks)
            {
                Marshal.WriteInt16(ptrBuffer, iPtr, block.length);
                iPtr += 2;
                for (int i = 0; i < block.length * 2; i++)
                {
                    Marshal.WriteByte(ptrBuffer, iPtr, block.buffer[i]);
                    iPtr++;
                }
            }
            return buffer;
        }

        /// <summary>
        /// Enumerates every language of the resource; the callback keeps overwriting m_uiLangID, so
        /// when several languages exist the last one reported is returned.
        /// </summary>
        private Int16 GetLanguageID(enumReseourceType type, uint resource)
        {
            IntPtr handle = Win32Error(LoadLibraryWin32(m_fileDLL));
            try
            {
                if (!EnumResourceLanguagesWin32(handle, (IntPtr)type, (IntPtr)resource, new EnumResourceLanguagesProcDelegate(EnumResourceLanguagesProc), IntPtr.Zero))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            finally
            {
                if (handle != IntPtr.Zero)
                {
                    bool bResult = FreeLibraryWin32(handle);
                    handle = IntPtr.Zero;
                    if (!bResult)
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            Int16 ret = (Int16)m_uiLangID;
            // The field is reset after reading so the next lookup starts from 0.
            m_uiLangID = 0;
            return ret;
        }

        private static IntPtr FindResource(IntPtr handle, uint resource, enumReseourceType type)
        {
            return FindResourceWin32(handle, (IntPtr)resource, (IntPtr)type);
        }

        private static IntPtr FindResource(IntPtr handle, string resource, enumReseourceType type)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(resource);
            return FindResourceWin32(handle, Marshal.UnsafeAddrOfPinnedArrayElement(bytes, 0), (IntPtr)type);
        }

        /// <summary>
        /// Any failure from UpdateResource becomes a Win32Exception carrying the last Win32 error
        /// code.
        /// </summary>
        private static void UpdateResource(IntPtr handle, enumReseourceType type, uint resource, Int16 language, IntPtr pData, Int32 dataSize)
        {            
            if (!UpdateResourceWin32(handle, (IntPtr)type, (IntPtr)resource, language, pData, dataSize))
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// Returning true asks for the next language, so only the final one stays in m_uiLangID.
        /// </summary>
        private bool EnumResourceLanguagesProc(IntPtr handle, IntPtr type, IntPtr name, UInt16 wIDLanguage, IntPtr lParam)
        {
            m_uiLangID = wIDLanguage;
            return true;
        }

        /// <summary>
        /// Turns a zero handle or pointer from a Win32 call into a Win32Exception built from the
        /// last error code; any other value is passed through unchanged.
        /// </summary>
        private IntPtr Win32Error(IntPtr result)
        {
            if (result == IntPtr.Zero)            
                throw new Win32Exception(Marshal.GetLastWin32Error());
            return result;
        }
    }
}
