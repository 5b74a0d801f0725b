/*
 * Serves installed applications over REST: their list and details, their resource files, and one
 * JavaScript bundle built from an application's modules. Every endpoint first asks
 * ApplicationCache.Default for a provider by guid, using the request's LogicContext. The provider
 * supplies ApplicationInfo, resource streams and modification times. GetResource uses
 * SetConditionalGetHeaders so clients can revalidate with ETags. The script endpoint writes
 * straight into the response writer and ends with either a JSONP call or a 'loaded-<guid>' event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using BriviNor.Structs;
using PRIVITOR.Applications;
using PRIVITOR.Utils;
using BriviNor.Exceptions;

namespace PRIVITOR.RestHandlers
{
    public class ApplicationHandler : RestHandler
    {
        /// <summary>
        /// Writes one JavaScript function that builds an array of module objects and hands it to a
        /// callback. With two matching modules the output defines module0 and module1. Each is a
        /// function whose body is the concatenated module files, and which returns an object that
        /// holds at most its environment's hook function. Both end up in modules in filter order.
        /// </summary>
        [RestMethod( "/applications/(:guid)/scripts/(:environment)", Method = "GET", RawOutput = true)]
        public void GetApplicationScripts( string guid, string environment )
        {
            var provider = ApplicationCache.Default.GetApplication( guid, LogicContext );

            var application = provider.ApplicationInfo;

            // Maps a module's lower-cased environment name to the global hook function the bundle
            // exports. A module whose environment is not one of these three keys makes the lookup
            // further down throw KeyNotFoundException.
            var environments = new Dictionary<string, string>
            {
                { "shellui",    "OnNewShellUI" },
                { "vaultui",    "OnNewVaultUI" },
                { "vaultcore",  "OnNewVaultCore" }
            };

            var modules = application.Modules.AsEnumerable();
            int moduleId = 0;
            // An empty environment or "all" keeps every module. Any other value must equal the
            // module's Environment exactly, including case.
            if( !string.IsNullOrWhiteSpace( environment ) && environment != "all" )
                modules = modules.Where( m => m.Environment == environment );
            // With no matching modules, nothing is written and the content type stays unset, so
            // the response body is empty.
            if( modules == null || !modules.Any() )
                return;
            HttpContext.Response.ContentType = "text/javascript";
            var output = HttpContext.Response.Output;

            // Only the newline argument is used by the format string. The doubled braces produce
            // the opening brace of the wrapper function.
            output.Write( "( function() {{{1}", application.Guid, Environment.NewLine );
            output.WriteLine( "var modules = [];" );
            foreach( var module in modules )
            {
                output.WriteLine( "var module{0} = ( function() {{", moduleId );
                foreach( var file in module.Files )
                {
                    // Copies each file in chunks of up to 512K characters, so a large resource is
                    // never held whole in memory.
                    using( var sr = new StreamReader( provider.GetResource( file ) ) )
                    {
                        var buffer = new char[ 1024 * 512 ];
                        int read;
                        while( ( read = sr.Read( buffer, 0, buffer.Length ) ) > 0 )
                            output.Write( buffer, 0, read );
                    }
                    output.WriteLine( Environment.NewLine );
                }
                output.WriteLine( Environment.NewLine + "var functions = {};" );
                // Exposes the hook only if the module's own code defined a function with that
                // name. Otherwise the module returns an empty object.
                output.WriteLine( "if( typeof {0} === \"function\" ) functions.{0} = {0};", environments[ module.Environment.ToLower() ] );
                output.WriteLine( "return functions;" );
                output.WriteLine( "} )();" );
                output.WriteLine( "modules.push( module{0} );", moduleId++ );
            }

            var jsonpCallback = HttpContext.Request.QueryString[ "jsonp" ];
            // Only a plain identifier or a dotted path is accepted, such as "cb" or "app.onLoad".
            // Anything else, such as "x(1)", is dropped, and the default event is used instead.
            if( !string.IsNullOrEmpty( jsonpCallback ) && !Regex.IsMatch( jsonpCallback, @"^[A-Za-z_$][A-Za-z0-9_$.]*$" ) )
                jsonpCallback = null;
            if( string.IsNullOrEmpty( jsonpCallback ) )
                output.WriteLine( "GARTANO.UIExt.Applications.events.emit( 'loaded-{0}', {{", application.Guid );
            else
                output.WriteLine( "{0}({{", jsonpCallback );
            output.WriteLine( "modules: modules" );
            output.WriteLine( "});" );
            output.WriteLine( "})();" );
        }

        [RestMethod( "/applications", Method = "GET" )]
        public IEnumerable<Application> getApplications()
        {
            // Projects every cached provider to its ApplicationInfo.
            return ApplicationCache.Default.GetApplications( LogicContext, true ).Providers.Values
                                            .Select( p => p.ApplicationInfo );
        }

        [RestMethod( "/applications/(:guid)", Method = "GET" )]
        public Application GetApplication( string guid )
        {
            var provider = ApplicationCache.Default.GetApplication( guid, LogicContext );
            // Turns a missing application into a NotFoundException, rather than dereferencing
            // null.
            if( provider == null )
                throw new NotFoundException( string.Format( "Application {0} not found", guid ) );
            return provider.ApplicationInfo;
        }

        [RestMethod( "/applications/(:guid)/resources/(path)", Method = "GET", RawOutput = true, Cache = true )]
        public void GetResource( string guid, string path )
        {
            var provider = ApplicationCache.Default.GetApplication( guid, LogicContext );
            HttpContext.Response.ContentType = ApplicationContentType( path );

            // The ETag is the resource's last modification time as a UTC Windows file time. A
            // changed file therefore gets a new tag. On a 304 the following WriteTo still runs,
            // but the body is suppressed.
            SetConditionalGetHeaders( provider.GetResourceModifiedTime( path ).ToFileTimeUtc().ToString(), HttpContext );

            provider.WriteTo( path, HttpContext.Response.OutputStream );
        }

        /// <summary>
        /// Adds a quoted ETag header and marks the cached response as varying by If-None-Match. If
        /// the client's tag matches, it turns the response into an empty 304.
        /// </summary>
        public static void SetConditionalGetHeaders( string etag, HttpContext context )
        {
            var ifNoneMatch = Helper.GetRequestHeaderValue( context.Request.Headers, "If-None-Match" );
            etag = "\"" + etag + "\"";
            // When the header lists several tags, only the first is compared. For "\"5\", \"7\""
            // that is "\"5\"", so a match on "\"7\"" alone is not found.
            if( ifNoneMatch != null && ifNoneMatch.Contains( "," ) )
                ifNoneMatch = ifNoneMatch.Substring( 0, ifNoneMatch.IndexOf( "," , StringComparison.Ordinal) );

            context.Response.AppendHeader( "Etag", etag );
            context.Response.Cache.VaryByHeaders[ "If-None-Match" ] = true;

            // The comparison is exact and case-sensitive, and it includes the quotes added above.
            if( etag == ifNoneMatch )
            {
                context.Response.ClearContent();
                context.Response.StatusCode = 304;
                context.Response.SuppressContent = true;
            }
        }

        private string ApplicationContentType( string path )
        {
            // Extensions match case-sensitively and include the dot. "x.JS" or a path without an
            // extension gets application/octet-stream.
            switch( Path.GetExtension( path ) )
            {
                case ".js":
                    return "application/javascript";
                case ".png":
                    return "image/png";
                case ".jpg":
                    return "image/jpg";
                case ".gif":
                    return "image/gif";
                case ".css":
                    return "text/css";
                case ".htm":
                case ".html":
                    return "text/html";
                case ".ico":
                    return "image/x-icon";
                default:
                    return "application/octet-stream";
            }
        }

    }
}
