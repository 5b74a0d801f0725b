/*
 * Property values to prefill, tied to an upload by its numeric ID.
 */
using PRIVITOR.Utils;

namespace BriviNor.Structs
{
	public class PrefillProperties
	{
		public PrefillProperties() { }
		public PropertyValue[] Properties { get; set; }
		public int UploadID { get; set; }
	}
}
