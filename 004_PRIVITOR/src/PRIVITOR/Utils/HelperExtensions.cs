namespace PRIVITOR.Utils
{
    /// <summary>
    /// Helper's string functions in the extension form some callers use.
    /// </summary>
    public static class HelperExtensions
    {
        /// <summary>
        /// Decodes a URI component the way the client encoded it.
        /// </summary>
        public static string DecodeURIPart(this string value)
        {
            return Helper.DecodeURIPart(value);
        }

        public static bool CompareGUIDs(this string guidLeft, string guidRight)
        {
            return Helper.CompareGUIDs(guidLeft, guidRight);
        }
    }
}
