using System;

namespace CyviRel
{
	/// <summary>
	/// Facts about Windows error codes.
	/// </summary>
	public static class Win32Api
	{
		public static class SystemErrorCodes
		{
			/// <summary>
			/// True for the network errors that usually go away when the call is tried again.
			/// </summary>
			public static bool IsLikelyTransientNetworkError(int errorCode)
			{
				switch (errorCode)
				{
				case 53:    // ERROR_BAD_NETPATH
				case 54:    // ERROR_NETWORK_BUSY
				case 58:    // ERROR_BAD_NET_RESP
				case 59:    // ERROR_UNEXP_NET_ERR
				case 64:    // ERROR_NETNAME_DELETED
				case 121:   // ERROR_SEM_TIMEOUT
				case 1225:  // ERROR_CONNECTION_REFUSED
				case 1231:  // ERROR_NETWORK_UNREACHABLE
				case 1232:  // ERROR_HOST_UNREACHABLE
				case 1236:  // ERROR_CONNECTION_ABORTED
				case 1460:  // ERROR_TIMEOUT
				case 10053: // WSAECONNABORTED
				case 10054: // WSAECONNRESET
				case 10060: // WSAETIMEDOUT
				case 10061: // WSAECONNREFUSED
					return true;
				default:
					return false;
				}
			}
		}
	}
}
