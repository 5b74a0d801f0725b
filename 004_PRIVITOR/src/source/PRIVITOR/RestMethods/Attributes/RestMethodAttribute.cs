using System;

namespace PRIVITOR
{
    /// <summary>
    /// Marks a method of a <see cref="RestHandler"/> as the target of a REST route.
    /// The route is a path whose placeholders, such as (type), (int:id), (:name), (*rest) or a
    /// regular expression group, bind in order onto the first parameters of the method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class RestMethodAttribute : Attribute
    {
        public RestMethodAttribute(string route)
        {
            Route = route;
            Method = Methods.GET;
        }

        /// <summary>
        /// The route of the method, relative to the REST root.
        /// </summary>
        public string Route { get; private set; }

        /// <summary>
        /// The HTTP verb the route answers (GET by default).
        /// </summary>
        public string Method { get; set; }

        public bool Deprecated { get; set; }

        /// <summary>
        /// The query parameters are read with case-sensitive names.
        /// </summary>
        public bool CaseSensitiveParameters { get; set; }

        /// <summary>
        /// The method writes the response itself.
        /// </summary>
        public bool RawOutput { get; set; }

        /// <summary>
        /// The request body is handed to the method as a string.
        /// </summary>
        public bool RawInput { get; set; }

        public bool RequiresWriteLock { get; set; }

        /// <summary>
        /// The client extension that the route belongs to.
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// The response may be cached by the client.
        /// </summary>
        public bool Cache { get; set; }
    }

    /// <summary>
    /// The HTTP verbs of the REST routes.
    /// </summary>
    public static class Methods
    {
        public const string GET = "GET";
        public const string POST = "POST";
        public const string PUT = "PUT";
        public const string DELETE = "DELETE";
    }
}
