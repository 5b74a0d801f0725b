namespace PRIVITOR.Utils
{
    public static class UriExtensions
    {
        /// <summary>
        /// Decodes a URI component the way the client encoded it (Helper.DecodeURIPart).
        /// </summary>
        public static string DecodeURIPart(this string value)
        {
            return Helper.DecodeURIPart(value);
        }
    }
}
