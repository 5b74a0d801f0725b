using System;
using System.Web;

namespace BriviNor.Exceptions
{
    /// <summary>
    /// The requested item does not exist (HTTP 404).
    /// </summary>
    public class NotFoundException : HttpException
    {
        public NotFoundException() : base(404, "Not found.") { }

        public NotFoundException(string message) : base(404, message) { }
    }

    /// <summary>
    /// The caller may not do what was asked (HTTP 403).
    /// </summary>
    public class ForbiddenException : HttpException
    {
        public ForbiddenException(string message, Exception innerException) : base(403, message, innerException) { }
    }

    /// <summary>
    /// The caller is not logged in or the login failed (HTTP 403).
    /// </summary>
    public class AuthenticationFailedException : HttpException
    {
        public AuthenticationFailedException() : base(403, "Login to application failed") { }

        public AuthenticationFailedException(string message) : base(403, message) { }
    }
}
