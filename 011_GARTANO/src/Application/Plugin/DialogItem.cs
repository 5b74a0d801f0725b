/*
 * Wraps one extended dialog item template and exposes its caption, size and position as properties
 * that read and write the held template. The position at construction is kept apart, so a caller
 * can compare a moved item with where it began. Title converts between UTF-16 bytes and text, and
 * Template hands back the held template after edits.
 */
using System.Text;

namespace GARTANO
{
    /// <summary>
    /// Wraps a single item of a dialog template.
    /// </summary>
    internal class DialogItem
    {
        /// <summary>
        /// The template that every property reads and writes, and that Template returns.
        /// </summary>
        private DLGITEMTEMPLATEEX m_dlgitemex;
        /// <summary>
        /// Position captured once by the constructor; later writes to X and Y leave these values
        /// unchanged.
        /// </summary>
        private short m_originalX;
        private short m_originalY;

        public DialogItem(DLGITEMTEMPLATEEX dlgitemex)
        {
            m_dlgitemex = dlgitemex;
            m_originalX = m_dlgitemex.x;
            m_originalY = m_dlgitemex.y;
        }

        public string Title
        {
            get
            {
                byte[] title = m_dlgitemex.title;
                // An empty byte array gives an empty title.
                if (title.GetLength(0) == 0)
                {
                    return "";
                }

                // 0xFFFF marks an ordinal instead of a text.
                byte first = title[0];
                byte second = title[1];
                // A title that starts with 0xFF 0xFF gives an empty string instead of decoded
                // text.
                if (first == 0xFF && second == 0xFF)
                {
                    return "";
                }

                int length = title.GetLength(0);
                // A trailing two-byte zero terminator is dropped before decoding. Example: the
                // bytes 4F 00 4B 00 00 00 give length 6 and terminatorLength 2, and the first 4
                // bytes decode to "OK".
                int terminatorLength = 0;
                if (length >= 2 && title[length - 2] == 0 && title[length - 1] == 0)
                {
                    terminatorLength = 2;
                }
                return Encoding.Unicode.GetString(title, 0, title.GetLength(0) - terminatorLength);
            }
            set
            {
                // Encoding.Unicode.GetBytes adds no terminator, so a title set here is stored
                // without the trailing zero pair that the getter strips when it is present.
                byte[] title = Encoding.Unicode.GetBytes(value);
                m_dlgitemex.title = title;
            }
        }

        public short Width
        {
            get
            {
                return m_dlgitemex.cx;
            }
            set
            {
                m_dlgitemex.cx = value;
            }
        }

        public short Height
        {
            get
            {
                return m_dlgitemex.cy;
            }
            set
            {
                m_dlgitemex.cy = value;
            }
        }

        public short X
        {
            get
            {
                return m_dlgitemex.x;
            }
            set
            {
                // Width is read before x is written and written back afterwards, so Width reads
                // the same after the move.
                short width = Width;
                m_dlgitemex.x = value;
                Width = width;
            }
        }

        public short Y
        {
            get
            {
                return m_dlgitemex.y;
            }
            set
            {
                // Height is read before y is written and written back afterwards, so Height reads
                // the same after the move.
                short height = Height;
                m_dlgitemex.y = value;
                Height = height;
            }
        }

        public short OriginalX
        {
            get
            {
                return m_originalX;
            }
        }

        public short OriginalY
        {
            get
            {
                return m_originalY;
            }
        }

        public DLGITEMTEMPLATEEX Template
        {
            get
            {
                return m_dlgitemex;
            }
        }
    }
}
