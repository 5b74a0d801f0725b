// Stand-in for the document server's COM API (MFilesAPI): errors as COMExceptions with the server's codes in the message.
using System;
using System.Runtime.InteropServices;

namespace MFilesAPI
{
	// Codes that callers compare with the code in an error's message.
	public enum MFilesErrorCodes
	{
		MFErrorNotFound = 0xB, MFErrorAuthenticationFailed = 0x1A, MFErrorInvalidSession = 0x1B, MFErrorServerAlreadyRunning = 0x1C,
		MFErrorAnotherLoginAlreadyInProgress = 0x1D, MFErrorRESTProxyError = 0x1E, MFErrorAccessDenied = 0x7E4
	}

	internal static class Errors
	{
		internal const int NotFound = 0xB, AuthenticationFailed = 0x1A, InvalidSession = 0x1B, VaultOffline = 0x61,
			InvalidArgument = 0x57, AlreadyExists = 0x1F, NotCheckedOut = 0x80, CheckedOutToOtherUser = 0xA1,
			AccessDenied = 0x7E4, NotSupported = 0x32, ObjectDeleted = 0x8A4, InvalidPassword = 0x959;

		// The message carries "<file>.cpp, <line> (0x8004XXXX)" and ends with "(<length of the short text>)", as the callers parse it.
		internal static COMException Error( int code, string text )
		{
			int hr = unchecked( (int)0x80040000 | code );
			string message = text + "\n\nMFilesAPIStandIn.cpp, 1, " + text + " (0x" + hr.ToString( "X8" ) + ")\n(" + text.Length + ")";
			return new COMException( message, hr );
		}

		internal static COMException NotFoundError( string what ) { return Error( NotFound, "Not found: " + what + "." ); }
	}
}
