using System.Web;
using MFiles.AuthenticationProviders;

namespace BriviNor.Context.Connection
{
	/// <summary>
	/// What an authentication plugin's web page calls to authenticate against the server.
	/// </summary>
	public interface IServerCommunication
	{
		AuthenticationResult Authenticate(HttpContext httpContext, IStringDictionary authdata, string attempt);

		AuthenticationResult Authenticate(HttpContext httpContext, IStringDictionary authdata, string attempt, string redirectUrl);
	}
}
