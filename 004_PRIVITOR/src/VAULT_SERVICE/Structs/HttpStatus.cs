/*
 * Carries an HTTP status code that only a constructor or subclass can set.
 */
using System.Web;

namespace BriviNor.Structs
{
    public class HttpStatus
    {
        public int Status { get; protected set; }

        public HttpStatus(int status)
        {
            Status = status;
        }
    }
}
