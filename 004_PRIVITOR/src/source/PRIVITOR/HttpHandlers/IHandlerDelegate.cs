/*
 * Contract exposing a REST method description and an object built from an HttpContext.
 */
using System.Web;
using PRIVITOR.RestMethods;

namespace PRIVITOR.HttpHandlers
{
    public interface IHandlerDelegate
    {
        object  GetObject(HttpContext context);
        RestMethodInfo Method { get; }
    }
}
