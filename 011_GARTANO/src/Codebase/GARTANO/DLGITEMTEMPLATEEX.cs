using System;

namespace GARTANO
{
    /// <summary>
    /// An item of an extended dialog template (Win32 DLGITEMTEMPLATEEX), as read and written by DialogResource.
    /// </summary>
    internal struct DLGITEMTEMPLATEEX
    {
        public uint helpID;
        public uint exStyle;
        public uint style;
        public Int16 x;
        public Int16 y;
        public Int16 cx;
        public Int16 cy;
        public uint id;
        public byte[] windowClass; // sz_Or_Ord
        public byte[] title; // sz_Or_Ord
        public UInt16 extraCount;
        public byte[] creationData;
    }
}
