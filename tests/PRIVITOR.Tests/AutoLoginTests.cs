using Microsoft.Win32;
using Xunit;

namespace PRIVITOR.Tests
{
	public class AutoLoginTests
	{
		[Fact]
		public void AutoLoginFilterLogsInWithTheConfiguredAccount()
		{
			// The site's common settings key for the version RestHost gives the application.
			const string key = @"SOFTWARE\Motive\M-Files\23.1.0\Server\GARTANO";
			using( var settings = Registry.LocalMachine.CreateSubKey( key ) )
			{
				settings.SetValue( "AutoLoginEnabled", 1, RegistryValueKind.DWord );
				settings.SetValue( "Username", "alice" );
				settings.SetValue( "Password", "alice" );
				settings.SetValue( "Vault", SessionTests.Vault );
			}
			RestHandlerFactory.PrependFilter( new RestFilters.AutoLoginFilter() );
			try
			{
				var host = new RestHost();
				host.Send( "GET", "/session/username" );
				Assert.True( 200 == host.Status, host.Body );
				Assert.Equal( "\"Alice Example\"", host.Body );
			}
			finally
			{
				using( var settings = Registry.LocalMachine.CreateSubKey( key ) )
					settings.SetValue( "AutoLoginEnabled", 0, RegistryValueKind.DWord );
			}
		}
	}
}
