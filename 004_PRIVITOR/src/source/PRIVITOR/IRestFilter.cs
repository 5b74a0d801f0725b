using System.Web;
using PRIVITOR.RestMethods.Attributes;
using MFilesAPI;
using PRIVITOR.RestHandlers;
using PRIVITOR.RestMethods;
using BriviNor.Structs;
using ParserTree;
using ParserTree.Primitives;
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
