/*
 * Parses an extended dialog template (a DLGTEMPLATEEX header followed by its DLGITEMTEMPLATEEX
 * items) from unmanaged memory into managed structs, lets callers edit the title, size and items,
 * and writes the result back as a byte array. The constructor walks the resource with one running
 * offset that each Parse helper advances by the bytes it consumes, applying word and DWORD
 * alignment between fields; Serialize repeats the walk in the same order with the Serialize
 * helpers and zero padding. Only extended templates with DS_FONT and without a menu or custom
 * window class are accepted. Items are addressed by their x/y position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace GARTANO
{
    /// <summary>
    /// Holds one parsed dialog resource: the header in m_dlgex and the items in m_listDlgItems in
    /// resource order, so Serialize can emit them back in the same sequence.
    /// </summary>
    class DialogResource
    {
        /// <summary>
        /// Win32 dialog style bit: when set, the header carries point size, weight, italic, charset
        /// and typeface after the title.
        /// </summary>
        public const int DS_FONT = 0x00000040;

        struct DLGITEMTEMPLATE
        {
            public uint style;
            public uint dwExtendedStyle;
            public Int16 x;
            public Int16 y;
            public Int16 cx;
            public Int16 cy;
            public UInt16 id;
        };

        struct DLGTEMPLATE
        {
            public uint style;
            public uint dwExtendedStyle;
            public UInt16 cdit;
            public Int16 x;
            public Int16 y;
            public Int16 cx;
            public Int16 cy;
            // .. sz_Or_Ord menu; // must be null
            // .. sz_Or_Ord windowClass; // must be null
            // .. WCHAR title[titleLen];
            // .. Button font pointsize: WORD
            // .. Button font name: WCHAR[fontNameLen]
        };

        /// <summary>
        /// Managed copy of an extended dialog header: fixed fields are read straight from the
        /// resource, menu and class are kept as empty arrays because only their zero form is
        /// accepted, and strings are decoded from UTF-16.
        /// </summary>
        struct DLGTEMPLATEEX
        {
            public UInt16 dlgVer;
            public UInt16 signature;
            public uint helpID;
            public uint exStyle;
            public uint style;
            public UInt16 cDlgItems;
            public Int16 x;
            public Int16 y;
            public Int16 cx;
            public Int16 cy;
            public byte[] menu; // must be null
            public byte[] windowClass; // must be null
            public string title;
            public byte[] paddingTitle; // WORD-aligned respectively
            // .. if DS_FONT
            public UInt16 pointsize;
            public UInt16 weight; // DWORD in Unicode
            public byte italic; // BOOL in Unicode
            public byte charset; // BOOL in Unicode
            public string typeface;
            /// <summary>
            /// Holds the bytes skipped after the typeface up to the next DWORD boundary;
            /// SerializeDialogTemplateEx writes zero padding there instead of these bytes.
            /// </summary>
            public byte[] paddingTypeface; // WORD-aligned respectively

        }

        /// <summary>
        /// Reads the template directly from pResource with Marshal, so the memory must stay
        /// readable for the whole parse. resourceId is only stored and returned by ResourceId.
        /// </summary>
        public DialogResource(IntPtr pResource, uint resourceId)
        {
            m_resourceId = resourceId;
            bool isDialogEx = false;

            // An extended template starts with dlgVer followed by the signature 0xFFFF, so a word
            // of -1 at byte offset 2 marks DLGTEMPLATEEX; in a classic template those bytes are
            // the high half of the style.
            if (Marshal.ReadInt16(pResource, 2) == -1)
            {
                isDialogEx = true;
            }

            int iOffset = 0;

            if (isDialogEx)
            {

                m_dlgex = ParseDialogTemplateEx(pResource, ref iOffset);
                // Reads exactly cDlgItems items; each ParseDialogItemEx call starts where the
                // previous one stopped, so the list keeps resource order.
                for (UInt16 i = 0; i < m_dlgex.cDlgItems; ++i)
                {
                    DLGITEMTEMPLATEEX item = ParseDialogItemEx(pResource, ref iOffset);
                    m_listDlgItems.Add(item);

                }
            }
            else
            {
                // Classic DLGTEMPLATE resources are rejected before any field is read.
                throw new ArgumentException("Normal dialogs are not supported.");
            }
        }

        /// <summary>
        /// Rebuilds the resource bytes from m_dlgex and the item list, in the same order and with
        /// the same alignment rules as the parser, and returns an array trimmed to the bytes
        /// actually written.
        /// </summary>
        public byte[] Serialize()
        {
            byte[] arResource;

            // Scratch buffer of 0x100000 bytes (1 MiB); the header plus all items must fit in it.
            arResource = new byte[0x100000];

            int iOffset = 0;

            IntPtr pTargetResource = Marshal.UnsafeAddrOfPinnedArrayElement(arResource, 0);

            // The header is written with the current cDlgItems value, so that count and the item
            // list have to agree; RemoveDialogItem keeps them in step.
            SerializeDialogTemplateEx(m_dlgex, pTargetResource, ref iOffset);
            foreach (DLGITEMTEMPLATEEX dlgitemex in m_listDlgItems)
            {
                SerializeDialogTemplateItemEx(dlgitemex, pTargetResource, ref iOffset);

            }

            // iOffset now equals the number of bytes written, including alignment padding; only
            // that prefix is copied out.
            int targetSize = iOffset;
            byte[] exactTargetCopy = new byte[targetSize];
            System.Array.Copy(arResource, exactTargetCopy, targetSize);

            return exactTargetCopy;
        }


        byte[] SerializeDialogTemplate()
        {
            throw new SystemException("Not fully implemented.");
        }

        /// <summary>
        /// Title, Width and Height edit the header in place and take effect on the next Serialize.
        /// </summary>
        public string Title
        {
            get { return m_dlgex.title; }
            set { m_dlgex.title = value; }
        }

        public Int16 Width
        {
            get { return m_dlgex.cx; }
            set { m_dlgex.cx = value; }
        }

        public Int16 Height
        {
            get { return m_dlgex.cy; }
            set { m_dlgex.cy = value; }
        }

        public uint ResourceId
        {
            get { return m_resourceId; }
        }

        private uint m_resourceId;

        private DLGTEMPLATEEX m_dlgex;

        /// <summary>
        /// Items are identified by their exact x/y dialog coordinates, not by control id. Exactly
        /// one item must sit at that position; none or several both raise ArgumentException.
        /// </summary>
        public DialogItem GetDialogItem(Int16 x, Int16 y)
        {
            List<DLGITEMTEMPLATEEX> filtered = new List<DLGITEMTEMPLATEEX>();
            foreach (DLGITEMTEMPLATEEX item in m_listDlgItems)
            {
                if (item.x == x && item.y == y)
                {
                    filtered.Add(item);
                }
            }
            if (filtered.Count != 1)
            {
                throw new ArgumentException("Not found.");
            }
            else
            {
                return new DialogItem(filtered[0]);
            }
        }

        /// <summary>
        /// Finds entries by the item's OriginalX/OriginalY rather than by the coordinates in its
        /// template; every entry at that old position is replaced, nothing happens if none matches,
        /// and the item count is unchanged.
        /// </summary>
        public void UpdateDialogItem(DialogItem item)
        {

            for (int i = 0; i < m_listDlgItems.Count; ++i)
            {
                var existing = m_listDlgItems[i];
                if (existing.x == item.OriginalX && existing.y == item.OriginalY)
                {
                    m_listDlgItems[i] = item.Template;
                }
            }
        }

        /// <summary>
        /// Deletes items at the given position and lowers the header's cDlgItems by one for each
        /// removal, so the count written by Serialize follows the list length.
        /// </summary>
        public void RemoveDialogItem(Int16 x, Int16 y)
        {

            for (int i = 0; i < m_listDlgItems.Count; ++i)
            {
                var existing = m_listDlgItems[i];
                if (existing.x == x && existing.y == y)
                {

                    m_listDlgItems.RemoveAt(i);
                    m_dlgex.cDlgItems--;
                }
            }
        }

        /// <summary>
        /// Items in resource order; Serialize writes them in this order.
        /// </summary>
        private List<DLGITEMTEMPLATEEX> m_listDlgItems = new List<DLGITEMTEMPLATEEX>();

        static DLGTEMPLATE ParseDialogTemplate(IntPtr pResource, ref int iOffset)
        {
            DLGTEMPLATE dlg;
            dlg.style = (uint)Marshal.ReadInt32(pResource, iOffset);
            iOffset += 4;
            dlg.dwExtendedStyle = (uint)Marshal.ReadInt32(pResource, iOffset);
            iOffset += 4;
            dlg.cdit = (UInt16)Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            dlg.x = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            dlg.y = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            dlg.cx = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            dlg.cy = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;

            Int16 menu = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;

            // Only 0x0000 allowed
            if (menu != 0)
            {
                throw new ArgumentException("Dialogs with menus are not supported.");
            }

            Int16 windowClass = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            if (windowClass != 0)
            {
                throw new ArgumentException("Dialogs with custom classes are not supported.");
            }

            string title = ParseUnicodeString(pResource, ref iOffset);


            if ((dlg.style & DS_FONT) != 0)
            {
                Int16 pointSize = Marshal.ReadInt16(pResource, iOffset);
                iOffset += 2;
                string typeface = ParseUnicodeString(pResource, ref iOffset);
            }


            return dlg;
        }

        /// <summary>
        /// Reads the extended header and leaves iOffset just past the font block and its DWORD
        /// padding, where the first item starts. Example: the fixed fields take 26 bytes, so from
        /// offset 0 the menu word is at 26, the class word at 28 and the title at 30.
        /// </summary>
        private static DLGTEMPLATEEX ParseDialogTemplateEx(IntPtr pResource, ref int iOffset)
        {
            DLGTEMPLATEEX dlgEx = new DLGTEMPLATEEX();
            dlgEx.dlgVer = (UInt16)Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;

            dlgEx.signature = (UInt16)Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;

            dlgEx.helpID = (uint)Marshal.ReadInt32(pResource, iOffset);
            iOffset += 4;
            dlgEx.exStyle = (uint)Marshal.ReadInt32(pResource, iOffset);
            iOffset += 4;
            dlgEx.style = (uint)Marshal.ReadInt32(pResource, iOffset);
            iOffset += 4;
            dlgEx.cDlgItems = (UInt16)Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            dlgEx.x = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            dlgEx.y = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            dlgEx.cx = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            dlgEx.cy = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;

            // For a header at an even offset these alignment calls skip nothing, but they keep
            // iOffset on a word boundary before each variable field.
            AlignReadWordBoundary(pResource, ref iOffset);

            Int16 menu = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;

            // Only 0x0000 allowed
            if (menu != 0)
            {
                throw new ArgumentException("Dialogs with menus are not supported.");
            }
            // Only zero menu and class words are accepted, so they are stored as empty arrays and
            // rewritten as 0x0000 by SerializeDialogTemplateEx.
            dlgEx.menu = new byte[0];

            AlignReadWordBoundary(pResource, ref iOffset);

            Int16 windowClass = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            if (windowClass != 0)
            {
                throw new ArgumentException("Dialogs with custom classes are not supported.");
            }
            dlgEx.windowClass = new byte[0];

            AlignReadWordBoundary(pResource, ref iOffset);

            dlgEx.title = ParseUnicodeString(pResource, ref iOffset);

            // Font block: point size, weight, italic and charset take 6 bytes, then the typeface
            // string follows on a word boundary.
            if ((dlgEx.style & DS_FONT) != 0)
            {
                dlgEx.pointsize = (UInt16)Marshal.ReadInt16(pResource, iOffset);
                iOffset += 2;
                dlgEx.weight = (UInt16)Marshal.ReadInt16(pResource, iOffset);
                iOffset += 2;
                dlgEx.italic = Marshal.ReadByte(pResource, iOffset);
                iOffset += 1;
                dlgEx.charset = Marshal.ReadByte(pResource, iOffset);
                iOffset += 1;
                AlignReadWordBoundary(pResource, ref iOffset);

                dlgEx.typeface = ParseUnicodeString(pResource, ref iOffset);

                // Skips to the next DWORD boundary, where the first item begins: the offset is
                // even after a UTF-16 string, so at 46 two bytes are read (46 % 4 = 2) reaching
                // 48, and at 44 none.
                byte[] arTypefacePadding = new byte[iOffset % 4];
                for (int i = 0; i < arTypefacePadding.GetLength(0); ++i)
                {
                    arTypefacePadding[i] = Marshal.ReadByte(pResource, iOffset);
                    iOffset++;
                }
                dlgEx.paddingTitle = new byte[0];
                dlgEx.paddingTypeface = arTypefacePadding;

            }
            else
            {
                // Templates without DS_FONT are rejected here and likewise in
                // SerializeDialogTemplateEx.
                throw new SystemException("Dialogs without DS_FONT not supported.");
            }


            return dlgEx;
        }

        private static DLGITEMTEMPLATE ParseDialogItem(IntPtr pResource, ref int iOffset)
        {
            DLGITEMTEMPLATE item;
            item.style = (uint)Marshal.ReadInt32(pResource, iOffset);
            iOffset += 4;
            item.dwExtendedStyle = (uint)Marshal.ReadInt32(pResource, iOffset);
            iOffset += 4;
            item.x = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            item.y = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            item.cx = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            item.cy = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            item.id = (UInt16)Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;

            return item;
        }

        /// <summary>
        /// Reads one extended item and leaves iOffset after its creation data. The item starts on a
        /// DWORD boundary; its fixed part is 24 bytes (help id, exStyle, style, four coordinates,
        /// 32-bit id), followed by class, title, a count word and that many creation-data bytes.
        /// </summary>
        static DLGITEMTEMPLATEEX ParseDialogItemEx(IntPtr pResource, ref int iOffset)
        {
            AlignReadDWordBoundary(pResource, ref iOffset);

            DLGITEMTEMPLATEEX item = new DLGITEMTEMPLATEEX();
            item.helpID = (uint)Marshal.ReadInt32(pResource, iOffset);
            iOffset += 4;
            item.exStyle = (uint)Marshal.ReadInt32(pResource, iOffset);
            iOffset += 4;
            item.style = (uint)Marshal.ReadInt32(pResource, iOffset);
            iOffset += 4;
            item.x = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            item.y = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            item.cx = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            item.cy = Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;
            item.id = (uint)Marshal.ReadInt32(pResource, iOffset);
            iOffset += 4;

            AlignReadWordBoundary(pResource, ref iOffset);

            // Class and title are each either a 0xFFFF ordinal or a UTF-16 string; ParseSz_Or_Ord
            // keeps them as raw bytes so WriteSz_Or_OrdToResource can write them back in the same
            // form.
            item.windowClass = ParseSz_Or_Ord(pResource, ref iOffset);

            AlignReadWordBoundary(pResource, ref iOffset);

            item.title = ParseSz_Or_Ord(pResource, ref iOffset);

            // Number of creation-data bytes; zero yields an empty array, and the serializer then
            // writes just the count word.
            item.extraCount = (UInt16)Marshal.ReadInt16(pResource, iOffset);
            iOffset += 2;

            if (item.extraCount != 0)
            {
                AlignReadWordBoundary(pResource, ref iOffset);

                byte[] creationData = new byte[(int)item.extraCount];
                for (UInt16 i = 0; i < item.extraCount; ++i)
                {
                    creationData[i] = Marshal.ReadByte(pResource, iOffset);
                    iOffset++;
                }

                item.creationData = creationData;
            }
            else
            {
                item.creationData = new byte[0];
            }


            return item;
        }

        static void SerializeDialogItem(DLGITEMTEMPLATE dlgitem, IntPtr pResource, ref int iOffset)
        {
            Marshal.WriteInt32(pResource, iOffset, (int)dlgitem.style);
            iOffset += 4;
            Marshal.WriteInt32(pResource, iOffset, (int)dlgitem.dwExtendedStyle);
            iOffset += 4;
            Marshal.WriteInt16(pResource, iOffset, dlgitem.x);
            iOffset += 2;
            Marshal.WriteInt16(pResource, iOffset, dlgitem.y);
            iOffset += 2;
            Marshal.WriteInt16(pResource, iOffset, dlgitem.cx);
            iOffset += 2;
            Marshal.WriteInt16(pResource, iOffset, dlgitem.cy);
            iOffset += 2;
            Marshal.WriteInt16(pResource, iOffset, (Int16)dlgitem.id);
            iOffset += 2;

        }

        /// <summary>
        /// Writes the header in the order ParseDialogTemplateEx reads it. Menu and class are always
        /// written as single zero words, and the block ends with zero padding to a DWORD boundary
        /// so the first item lands where ParseDialogItemEx expects it.
        /// </summary>
        static void SerializeDialogTemplateEx(DLGTEMPLATEEX dlgex, IntPtr pResource, ref int iOffset)
        {
            AlignWriteDWordBoundary(pResource, ref iOffset);
            Marshal.WriteInt16(pResource, iOffset, (Int16)dlgex.dlgVer);
            iOffset += 2;

            Marshal.WriteInt16(pResource, iOffset, (Int16)dlgex.signature);
            iOffset += 2;

            Marshal.WriteInt32(pResource, iOffset, (int)dlgex.helpID);
            iOffset += 4;
            Marshal.WriteInt32(pResource, iOffset, (int)dlgex.exStyle);
            iOffset += 4;
            Marshal.WriteInt32(pResource, iOffset, (int)dlgex.style);
            iOffset += 4;
            Marshal.WriteInt16(pResource, iOffset, (Int16)dlgex.cDlgItems);
            iOffset += 2;
            Marshal.WriteInt16(pResource, iOffset, dlgex.x);
            iOffset += 2;
            Marshal.WriteInt16(pResource, iOffset, dlgex.y);
            iOffset += 2;
            Marshal.WriteInt16(pResource, iOffset, dlgex.cx);
            iOffset += 2;
            Marshal.WriteInt16(pResource, iOffset, dlgex.cy);
            iOffset += 2;

            AlignWriteWordBoundary(pResource, ref iOffset);

            Marshal.WriteInt16(pResource, iOffset, (Int16)0);
            iOffset += 2;

            AlignWriteWordBoundary(pResource, ref iOffset);

            Marshal.WriteInt16(pResource, iOffset, (Int16)0);
            iOffset += 2;

            AlignWriteWordBoundary(pResource, ref iOffset);

            WriteUnicodeStringToResource(dlgex.title, pResource, ref iOffset);

            if ((dlgex.style & DS_FONT) != 0)
            {
                Marshal.WriteInt16(pResource, iOffset, (Int16)dlgex.pointsize);
                iOffset += 2;
                Marshal.WriteInt16(pResource, iOffset, (Int16)dlgex.weight);
                iOffset += 2;
                Marshal.WriteByte(pResource, iOffset, dlgex.italic);
                iOffset += 1;
                Marshal.WriteByte(pResource, iOffset, dlgex.charset);
                iOffset += 1;
                AlignWriteWordBoundary(pResource, ref iOffset);

                WriteUnicodeStringToResource(dlgex.typeface, pResource, ref iOffset);

                AlignWriteDWordBoundary(pResource, ref iOffset);
            }
            else
            {
                throw new SystemException("Dialogs without DS_FONT not supported.");
            }

        }

        /// <summary>
        /// Writes one item in the layout ParseDialogItemEx reads, starting with zero padding up to
        /// a DWORD boundary; no padding follows the creation data, since the next item's own
        /// alignment covers that gap.
        /// </summary>
        static void SerializeDialogTemplateItemEx(DLGITEMTEMPLATEEX dlgitemex, IntPtr pResource, ref int iOffset)
        {
            AlignWriteDWordBoundary(pResource, ref iOffset);

            Marshal.WriteInt32(pResource, iOffset, (int)dlgitemex.helpID);
            iOffset += 4;
            Marshal.WriteInt32(pResource, iOffset, (int)dlgitemex.exStyle);
            iOffset += 4;
            Marshal.WriteInt32(pResource, iOffset, (int)dlgitemex.style);
            iOffset += 4;
            Marshal.WriteInt16(pResource, iOffset, dlgitemex.x);
            iOffset += 2;
            Marshal.WriteInt16(pResource, iOffset, dlgitemex.y);
            iOffset += 2;
            Marshal.WriteInt16(pResource, iOffset, dlgitemex.cx);
            iOffset += 2;
            Marshal.WriteInt16(pResource, iOffset, dlgitemex.cy);
            iOffset += 2;
            Marshal.WriteInt32(pResource, iOffset, (int)dlgitemex.id);
            iOffset += 4;

            AlignWriteWordBoundary(pResource, ref iOffset);

            WriteSz_Or_OrdToResource(dlgitemex.windowClass, pResource, ref iOffset);

            AlignWriteWordBoundary(pResource, ref iOffset);

            WriteSz_Or_OrdToResource(dlgitemex.title, pResource, ref iOffset);

            // extraCount is written from the field, not from creationData's length, so the two
            // must agree for the output to parse back.
            Marshal.WriteInt16(pResource, iOffset, (Int16)dlgitemex.extraCount);
            iOffset += 2;

            if (dlgitemex.extraCount != 0)
            {
                AlignWriteWordBoundary(pResource, ref iOffset);
                WriteBufferToResource(dlgitemex.creationData, pResource, ref iOffset);
            }
        }


        /// <summary>
        /// Decodes a zero-terminated UTF-16LE string at iOffset and moves iOffset past the
        /// terminator. Example: bytes 41 00 42 00 00 00 give "AB" and advance iOffset by 6.
        /// </summary>
        private static string ParseUnicodeString(IntPtr pResource, ref int iOffset)
        {
            List<byte> lstBytes = new List<byte>();

            bool bContinue;

            // A first byte of 0 is taken as an empty string: the two-byte terminator is skipped
            // and the loop does not run.
            bContinue = (Marshal.ReadByte(pResource, iOffset) != 0);
            if (!bContinue)
            {
                iOffset += 2;
            }
            while (bContinue)
            {
                byte b1 = Marshal.ReadByte(pResource, iOffset);
                iOffset++;
                byte b2 = Marshal.ReadByte(pResource, iOffset);

                iOffset++;
                // Characters are read as byte pairs; the pair 00 00 ends the string and is
                // consumed but not added.
                if (b1 == 0 && b2 == 0)
                {
                    bContinue = false;
                    break;
                }
                lstBytes.Add(b1);
                lstBytes.Add(b2);

            }

            byte[] unicodeString = lstBytes.ToArray();
            return System.Text.Encoding.Unicode.GetString(unicodeString, 0, unicodeString.GetLength(0));
        }

        /// <summary>
        /// Reads a sz_Or_Ord field: 0xFFFF followed by a 16-bit ordinal is returned as all 4 bytes
        /// including the marker; otherwise the string's UTF-16 bytes are returned without
        /// terminator, so an empty field (a single 0x0000) becomes an empty array.
        /// </summary>
        static private byte[] ParseSz_Or_Ord(IntPtr pResource, ref int iOffset)
        {
            byte b1 = Marshal.ReadByte(pResource, iOffset);
            byte b2 = Marshal.ReadByte(pResource, iOffset + 1);
            byte[] result;
            if (b1 == 0xff && b2 == 0xff)
            {
                result = new byte[4];
                // Parse as resource number
                iOffset += 2;
                result[0] = b1;
                result[1] = b2;
                result[2] = Marshal.ReadByte(pResource, iOffset);
                iOffset++;
                result[3] = Marshal.ReadByte(pResource, iOffset);
                iOffset++;


            }
            else
            {
                // Use as unicode string, 0 when not present
                string resultStr = ParseUnicodeString(pResource, ref iOffset);
                result = System.Text.Encoding.Unicode.GetBytes(resultStr);
            }

            return result;
        }

        /// <summary>
        /// Inverse of ParseSz_Or_Ord: an array starting FF FF is written as is, any other non-empty
        /// array is written followed by a 0x0000 terminator, and an empty array becomes a single
        /// 0x0000 word.
        /// </summary>
        static void WriteSz_Or_OrdToResource(byte[] sz_Or_Ord, IntPtr pResource, ref int iOffset)
        {
            byte firstByte = 0;
            byte secondByte = 0;
            bool noValue = true;
            // A non-empty array needs at least two bytes here; ParseSz_Or_Ord produces only even
            // lengths.
            if (sz_Or_Ord.GetLength(0) > 0)
            {
                noValue = false;
                firstByte = sz_Or_Ord[0];
                secondByte = sz_Or_Ord[1];
            }

            if (firstByte == 0xff && secondByte == 0xff)
            {
                // Numeric identifier, serialize as is
                WriteBufferToResource(sz_Or_Ord, pResource, ref iOffset);
            }
            else
            {
                if (!noValue)
                {
                    // Non-resource string
                    WriteBufferToResource(sz_Or_Ord, pResource, ref iOffset);
                    Marshal.WriteByte(pResource, iOffset, 0);
                    iOffset++;
                    Marshal.WriteByte(pResource, iOffset, 0);
                    iOffset++;
                }
                else
                {
                    // No value
                    Marshal.WriteByte(pResource, iOffset, 0);
                    iOffset++;
                    Marshal.WriteByte(pResource, iOffset, 0);
                    iOffset++;
                }

            }
        }

        /// <summary>
        /// Alignment is measured on iOffset, the offset from the start of the resource, not on the
        /// absolute address. The skipped padding bytes are read and discarded.
        /// </summary>
        private static void AlignReadWordBoundary(IntPtr pResource, ref int iOffset)
        {
            while (iOffset % 2 != 0)
            {
                Marshal.ReadByte(pResource, iOffset);
                iOffset++;
            }
        }

        /// <summary>
        /// Pads with zero bytes up to the next even offset, e.g. from 31 one zero byte to 32.
        /// </summary>
        private static void AlignWriteWordBoundary(IntPtr pResource, ref int iOffset)
        {
            while (iOffset % 2 != 0)
            {
                Marshal.WriteByte(pResource, iOffset, 0);
                iOffset++;
            }

        }

        private static void AlignReadDWordBoundary(IntPtr pResource, ref int iOffset)
        {
            while (iOffset % 4 != 0)
            {
                Marshal.ReadByte(pResource, iOffset);
                iOffset++;
            }
        }

        /// <summary>
        /// Pads with zero bytes up to a multiple of 4, e.g. from 46 two bytes to 48; writes nothing
        /// if already aligned.
        /// </summary>
        private static void AlignWriteDWordBoundary(IntPtr pResource, ref int iOffset)
        {
            while (iOffset % 4 != 0)
            {
                Marshal.WriteByte(pResource, iOffset, 0);
                iOffset++;
            }

        }

        /// <summary>
        /// Writes the string as UTF-16LE bytes plus a 0x0000 terminator, the form
        /// ParseUnicodeString reads back; an empty string becomes just the terminator.
        /// </summary>
        public static void WriteUnicodeStringToResource(string unicodeString, IntPtr pTargetResource, ref int iOffset)
        {
            byte[] arTitleBytes = System.Text.Encoding.Unicode.GetBytes(unicodeString);
            WriteBufferToResource(arTitleBytes, pTargetResource, ref iOffset);

            // Null-terminator
            Marshal.WriteByte(pTargetResource, iOffset, 0);
            iOffset++;
            Marshal.WriteByte(pTargetResource, iOffset, 0);
            iOffset++;
        }

        /// <summary>
        /// Copies the buffer byte by byte at iOffset and advances iOffset by its length.
        /// </summary>
        static void WriteBufferToResource(byte[] buffer, IntPtr pTargetResource, ref int iOffset)
        {
            foreach (var b in buffer)
            {
                Marshal.WriteByte(pTargetResource, iOffset, b);
                iOffset++;
            }

        }
    }
}
