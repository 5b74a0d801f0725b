// Plain stand-in for IIS's Windows authentication: every request is signed in as the user account that the site runs under.
using System.Security.Principal;
using System.Web;

namespace IIS
{
	public class WindowsAuthenticationModule : IHttpModule
	{
		public void Init(HttpApplication application)
		{
			application.AuthenticateRequest += (sender, e) =>
				application.Context.User = new WindowsPrincipal(WindowsIdentity.GetCurrent());
		}

		public void Dispose()
		{
		}
	}
}
