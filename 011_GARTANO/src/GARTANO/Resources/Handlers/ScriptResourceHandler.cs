/*
 * Exposes the System.Web.Extensions 3.5 ScriptResourceHandler through the reflection-loading base
 * wrapper, so requests reach that type whenever it loads.
 */
using System.Web.Handlers;

namespace GARTANO.Net35_Wrappers
{
    public class ScriptResourceHandler : HttpHandlerWrapperBase
    {
        public ScriptResourceHandler() : base("System.Web.Handlers.ScriptResourceHandler, System.Web.Extensions, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31BF3856AD364E35")
        {
        }
    }
}
