using System;
using System.Runtime.InteropServices;
using System.Web;
using BriviNor.Exceptions;
using PRIVITOR.Utils;

namespace PRIVITOR
{
    /// <summary>
    /// The error body the REST service returns for a failed call.
    /// </summary>
    public class RESTError
    {
        public RESTError()
        {
        }

        public RESTError(string url, string verb, Exception exception)
        {
            URL = url;
            Method = verb;
            Status = GetStatus(exception);
            Message = ErrorHelper.GetShortMessage(exception);
            Stack = exception.StackTrace;
            Exception = new RESTException(exception);
        }

        public string URL { get; set; }

        public string Method { get; set; }

        public int Status { get; set; }

        public string Message { get; set; }

        public string Stack { get; set; }

        public RESTException Exception { get; set; }

        public string ExceptionName
        {
            get { return Exception != null ? Exception.Name : null; }
        }

        /// <summary>
        /// The HTTP status of an exception.
        /// </summary>
        public static int GetStatus(Exception exception)
        {
            if (exception is NotFoundException || exception is System.IO.FileNotFoundException)
                return 404;
            if (exception is ForbiddenException || exception is AuthenticationFailedException || exception is UnauthorizedAccessException)
                return 403;
            if (exception is HttpException httpException && !(exception is WebAccessException) && httpException.GetHttpCode() != 500)
                return httpException.GetHttpCode();
            if (exception is ArgumentException || exception is FormatException)
                return 400;
            // The server's error code, read from the innermost exception when the outer one carries none.
            int status = ErrorHelper.GetHttpStatusCode(exception);
            return status == 500 && exception.InnerException != null ? ErrorHelper.GetHttpStatusCode(exception.GetBaseException()) : status;
        }
    }

    /// <summary>
    /// An exception as the REST service reports it.
    /// </summary>
    public class RESTException
    {
        public RESTException()
        {
        }

        public RESTException(Exception exception)
        {
            Name = exception.GetType().Name;
            Message = ErrorHelper.GetShortMessage(exception);
            if (exception is COMException || exception.InnerException is COMException)
                ErrorCode = ErrorHelper.ExtractMFilesErrorCode((exception as COMException ?? exception.InnerException).Message).ToString();
            if (exception.InnerException != null)
                InnerException = new RESTException(exception.InnerException);
        }

        public string Name { get; set; }

        public string ExceptionName
        {
            get { return Name; }
        }

        public string Message { get; set; }

        public string ErrorCode { get; set; }

        public RESTException InnerException { get; set; }
    }
}
