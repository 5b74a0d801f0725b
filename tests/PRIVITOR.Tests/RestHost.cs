using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;

namespace PRIVITOR.Tests
{
	/// <summary>
	/// Sends requests through RestHandlerFactory as the site does (011's PRIVITORRestHandler), each with its own
	/// HttpContext over one browser session, and returns the status and the body written.
	/// </summary>
	public class RestHost
	{
		private readonly SessionStateItemCollection session = new SessionStateItemCollection();

		static RestHost()
		{
			// The application paths the ASP.NET runtime reads (cache, configuration), as a host would set them.
			var domain = AppDomain.CurrentDomain;
			string root = Path.GetTempPath();
			domain.SetData( ".appPath", root );
			domain.SetData( ".appVPath", "/" );
			domain.SetData( ".hostingVirtualPath", "/" );
			domain.SetData( ".hostingInstallDir", root );
			domain.SetData( ".appId", "PRIVITOR.Tests" );
		}

		public int Status { get; private set; }

		public string Body { get; private set; }

		public HttpContext Context { get; private set; }

		/// <summary>
		/// The Authorization header of the requests, if any.
		/// </summary>
		public string Authorization { get; set; }

		/// <summary>
		/// Sends a request; path and query as in "/REST/objects?q=x" minus the "/REST" prefix.
		/// </summary>
		public string Send( string verb, string path, string body = null, string contentType = "application/json" )
		{
			var output = new StringWriter();
			string query = "";
			int q = path.IndexOf( '?' );
			if( q >= 0 )
			{
				query = path.Substring( q + 1 );
				path = path.Substring( 0, q );
			}
			Context = new HttpContext( new Request( path, query, verb, body, contentType, Authorization, output ) );
			SessionStateUtility.AddHttpSessionStateToContext( Context, new HttpSessionStateContainer( "test", session,
				new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false ) );
			HttpContext.Current = Context;
			Context.Application[ "Version" ] = "23.1.0";

			RestHandlerFactory.GetRestHandlerInfo( path, verb, Context ).ProcessRequest( Context );
			Context.Response.Flush();
			Status = Context.Response.StatusCode;
			Body = output.ToString();
			return Body;
		}

		private class Request : SimpleWorkerRequest
		{
			private readonly string verb;
			private readonly byte[] body;
			private readonly string contentType;
			private readonly string path;
			private readonly string authorization;

			public Request( string path, string query, string verb, string body, string contentType, string authorization, TextWriter output )
				: base( "/", Path.GetTempPath(), "REST", query, output )
			{
				this.path = path;
				this.authorization = authorization;
				this.verb = verb;
				this.body = Encoding.UTF8.GetBytes( body ?? "" );
				this.contentType = contentType;
			}

			public override string GetHttpVerbName() { return verb; }

			public override string GetUriPath() { return "/REST" + path; }

			public override string GetFilePath() { return "/REST"; }

			public override string GetPathInfo() { return path; }

			public override string GetRawUrl() { return GetUriPath() + ( GetQueryString().Length > 0 ? "?" + GetQueryString() : "" ); }

			public override string MapPath( string virtualPath )
			{
				return Path.Combine( Path.GetTempPath(), ( virtualPath ?? "" ).TrimStart( '/', '~' ) );
			}

			public override byte[] GetPreloadedEntityBody() { return body; }

			public override int GetPreloadedEntityBodyLength() { return body.Length; }

			public override int GetTotalEntityBodyLength() { return body.Length; }

			public override bool IsEntireEntityBodyIsPreloaded() { return true; }

			public override string GetKnownRequestHeader( int index )
			{
				if( index == HeaderContentLength )
					return body.Length.ToString();
				if( index == HeaderContentType )
					return contentType;
				if( index == HeaderAuthorization )
					return authorization;
				return base.GetKnownRequestHeader( index );
			}
		}
	}
}
