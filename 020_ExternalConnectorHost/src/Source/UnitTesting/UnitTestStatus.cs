using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;

namespace CyviRel.ExternalConnectorHost
{
	/// <summary>
	/// Helpers for determining whether we are in unit testing scenario.
	/// </summary>
	public static class UnitTestStatus
	{
		/// <summary>
		/// Whether setting is true.
		/// </summary>
		public static bool Testing { get; private set; } = false;

		/// <summary>
		/// Whether NOT in unit testing scenario.
		/// </summary>
		public static bool NotTesting => !Testing;

		/// <summary>
		/// Set testing.
		/// </summary>
		public static void SetUnitTesting()
		{
			Testing = true;
		}

		/// <summary>
		/// Report errors from this component (used by unit testing only).
		/// </summary>
		public static Action<string, string, EventLogEntryType> ReportErrorImplementation { get; set; }

		/// <summary>
		/// Report exceptions from this component (used by unit testing only).
		/// </summary>
		public static Action<string, Exception, IServerVaultDataAccess> ReportExceptionImplementation { get; set; }

		/// <summary>
		/// For unit test scenario only.
		/// </summary>
		public static void ReportError(string source, string message, EventLogEntryType type = EventLogEntryType.Error)
		{
			if (null != ReportErrorImplementation)
			{
				CaptureErrors(source, ReportErrorImplementation, f => f(source, message, type));
				return;
			}
			throw new Exception(source + ": " + message);
		}

		/// <summary>
		/// For unit test scenario only.
		/// </summary>
		public static void ReportException(string contextName, Exception ex, IServerVaultDataAccess serverVaultDataAccess)
		{
			if (null != ReportExceptionImplementation)
			{
				CaptureErrors(contextName, ReportExceptionImplementation, f => f(contextName, ex, serverVaultDataAccess));
				return;
			}
			try
			{
				serverVaultDataAccess.ReportException(contextName, ex, false);
			}
			catch (Exception vaultAccessException)
			{
				exceptions.Add(new CapturedException { ContextName = contextName, Exception = vaultAccessException });
			}
		}
		/// <summary>
		/// For unit test scenario only.
		/// </summary>
		public class CapturedException
		{
			public string ContextName { get; set; }
			public Exception Exception { get; set; }
		}

		/// <summary>
		/// For unit test scenario only.
		/// </summary>
		public static List<CapturedException> TakeExceptions()
		{
			var retval = new List<CapturedException>();
			while (exceptions.TryTake(out var e))
				retval.Add(e);
			return retval;
		}
		
		/// <summary>
		/// For unit test scenario only.
		/// </summary>
		public static void ResetErrorReporting()
		{
			ReportErrorImplementation = null;
			ReportExceptionImplementation = null;
		}

		private static ConcurrentBag<CapturedException> exceptions = new ConcurrentBag<CapturedException>();

		private static void CaptureErrors<TAction>(string contextName, TAction impl, Action<TAction> action)
		{
			try
			{
				action(impl);
			}
			catch (Exception e)
			{
				exceptions.Add(new CapturedException { ContextName = contextName, Exception = e });
			}
		}
	}
}
