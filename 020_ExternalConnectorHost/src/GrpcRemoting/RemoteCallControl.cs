using System;
namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	/// <summary>
	/// Controller for wrapped remote calls.
	/// </summary>
	public static class RemoteCallControl
	{
		[ThreadStatic]
		private static RemoteCallTimeout timeout;

		/// <summary>
		/// Gets the current timeout for remote calls on the calling thread.
		/// </summary>
		public static RemoteCallTimeout Timeout => timeout;

		/// <summary>
		/// Does the current wrapper call execution have a positive execution timeout i.e., not a "no timeout".
		/// Also false, if the timeout actually gets overriden by a specific call/method level, but by default the timeout is positive.
		/// </summary>
		public static bool HasTimeout => timeout != RemoteCallTimeout.None;

		/// <summary>
		/// Does the current wrapper call execution have immediate timeout?
		/// </summary>
		/// <remarks>
		/// DANGER! Immediate timeouts will cause the task to just fail right away.
		/// This really is just a check for testing/debugging purposes. See RemoteCallTimeout.Immediate for details.
		/// </remarks>
		public static bool TimeoutImmediately => timeout == RemoteCallTimeout.Immediate;

		/// <summary>
		/// Call the method with the quick remote call timeout given by application features, and if not set, the SDK defaults.
		/// </summary>
		/// <typeparam name="T">Return type of the call.</typeparam>
		/// <param name="action">Action to call with the timeout context.</param>
		/// <returns>Output of the given call.</returns>
		public static T Quick<T>(Func<T> action)
		{
			return Call(action, RemoteCallTimeout.Quick);
		}

		/// <summary>
		/// Call the method with the quick remote call timeout given by application features, and if not set, the SDK defaults.
		/// </summary>
		/// <param name="action">Action to call with the timeout context.</param>
		public static void Quick(Action action)
		{
			Call(action, RemoteCallTimeout.Quick);
		}

		/// <summary>
		/// Call the method with the extended remote call timeout given by application features, and if not set, the SDK defaults.
		/// </summary>
		/// <typeparam name="T">Return type of the call.</typeparam>
		/// <param name="action">Action to call with the timeout context.</param>
		/// <returns>Output of the given call.</returns>
		public static T Extended<T>(Func<T> action)
		{
			return Call(action, RemoteCallTimeout.Extended);
		}

		/// <summary>
		/// Call the method with the extended remote call timeout given by application features, and if not set, the SDK defaults.
		/// </summary>
		/// <param name="action">Action to call with the timeout context.</param>
		public static void Extended(Action action)
		{
			Call(action, RemoteCallTimeout.Extended);
		}

		/// <summary>
		/// Call the method with no timeout for remote calls.
		/// 
		/// WARNING: Because no timeout will be in effect, there is a chance that the desktop or object model may end up being blocked
		/// if the remote call fails to return due to timeout in the remote service executing the remote method.
		/// </summary>
		/// <typeparam name="T">Return type of the call.</typeparam>
		/// <param name="action">Action to call with the timeout context.</param>
		/// <returns>Output of the given call.</returns>
		public static T NoTimeout<T>(Func<T> action)
		{
			return Call(action, RemoteCallTimeout.None);
		}

		/// <summary>
		/// Call the method with no timeout for remote calls.
		/// 
		/// WARNING: Because no timeout will be in effect, there is a chance that the desktop or object model may end up being blocked
		/// if the remote call fails to return due to timeout in the remote service executing the remote method.
		/// </summary>
		/// <param name="action">Action to call with the timeout context.</param>
		public static void NoTimeout(Action action)
		{
			Call(action, RemoteCallTimeout.None);
		}

		/// <summary>
		/// Call the method and set the remote call timeout to applicable type.
		/// 
		/// WARNING: If you want to insert modification to timeout logic in place, you must also
		///			 remember to reset the timeout back to the standard setting.
		///			 
		///			 The "standard setting" is to not set the context i.e, just call the method
		///			 and let the method dispatch logic set the applicable timeout.
		///			 The "safe way" is to use the approriate or use the provided fedault constructs.
		/// </summary>
		/// <param name="action">Method to call.</param>
		/// <param name="timeout">Remote call timeout context to operate in..</param>
		public static void Call(Action action, RemoteCallTimeout timeout)
		{
			RemoteCallControl.timeout = timeout;

			try
			{
				action.Invoke();
			}
			finally
			{
				RemoteCallControl.timeout = RemoteCallTimeout.Default;
			}
		}

		/// <summary>
		/// Call the method and set the remote call timeout to applicable type.
		/// 
		/// WARNING: If you want to insert modification to timeout logic in place, you must also
		///			 remember to reset the timeout back to the standard setting.
		///			 
		///			 The "standard setting" is to not set the context i.e, just call the method
		///			 and let the method dispatch logic set the applicable timeout.
		///			 The "safe way" is to use the approriate or use the provided fedault constructs.
		/// </summary>
		/// <typeparam name="T">Type of output of the action given.</typeparam>
		/// <param name="action">Method to call.</param>
		/// <param name="timeout">Remote call timeout context to operate in..</param>
		/// <returns>Output of the method call.</returns>
		public static T Call<T>(Func<T> action, RemoteCallTimeout timeout)
		{
			RemoteCallControl.timeout = timeout;

			try
			{
				return action.Invoke();
			}
			finally
			{
				RemoteCallControl.timeout = RemoteCallTimeout.Default;
			}
		}
	}
}
