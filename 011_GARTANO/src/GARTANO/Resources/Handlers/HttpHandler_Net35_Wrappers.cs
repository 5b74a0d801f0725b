/*
 * Forwards an IHttpHandler entry point to a handler type named by an assembly-qualified string,
 * loaded by reflection when the wrapper is constructed. Subclasses pass a fixed type string to the
 * base constructor. Each request then reaches ProcessRequest, which delegates to the loaded
 * instance when one was created.
 */
using System;
using System.Web;

using System.Reflection;
using System.Text.RegularExpressions;

namespace GARTANO.Net35_Wrappers
{
    #region .NET 3.5 API Wrapper

    public abstract class HttpHandlerWrapperBase : System.Web.IHttpHandler
    {
        private readonly System.Web.IHttpHandler wrappedHandler;

        public HttpHandlerWrapperBase(string handler)
        {
            try
            {
                // The pattern splits at the first comma, so "A.B, Asm, Version=1" gives typename
                // "A.B" and assembly " Asm, Version=1". Any exception from matching, loading,
                // creating or casting is caught, and an unknown type name makes CreateInstance
                // return null; either way wrappedHandler stays null.
                var match = Regex.Match(handler, @"^(?<typename>[^,]+),(?<assembly>.*)$");
                var assem = Assembly.Load(match.Groups["assembly"].Value);
                this.wrappedHandler = (System.Web.IHttpHandler)assem.CreateInstance(match.Groups["typename"].Value);
            }
            catch
            {
            }
        }

        public bool IsReusable
        {
            // With no wrapped handler this returns true, and ProcessRequest then writes nothing.
            get { return (wrappedHandler == null) || wrappedHandler.IsReusable; }
        }

        public void ProcessRequest(HttpContext context)
        {
            if (wrappedHandler != null)
                wrappedHandler.ProcessRequest(context);
        }
    }

    public class ScriptHandlerFactory : HttpHandlerWrapperBase
    {
        public ScriptHandlerFactory() : base("System.Web.Script.Services.ScriptHandlerFactory, System.Web.Extensions, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31BF3856AD364E35")
        { }
    }

    #endregion
}
