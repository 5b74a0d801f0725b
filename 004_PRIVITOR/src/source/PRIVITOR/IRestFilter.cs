using System.Web;
using MFilesAPI;
using PRIVITOR.RestHandlers;
using PRIVITOR.RestMethods;
using BriviNor.Structs;
using ParserTree;
using System.IO;

namespace PRIVITOR
{
    /// <summary>
    /// Provides an interface for a RESTful service provider to be invoked after the
    /// shared HttpHandler a request has been parsed by the DataLayer.
    /// </summary>
    public interface IRestFilter
    {
        void Filter(RestMethodInfo methodInfo, HttpContext httpContext, 
            MivaLia.LogicContext logicContext, ref Stream inputStream);
    }
}
