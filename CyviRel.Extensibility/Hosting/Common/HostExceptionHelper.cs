using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CyviRel.Extensibility.Hosting.Common
{
	/// <summary>
	/// Helpers for exceptions that cross AppDomains.
	/// </summary>
	public static class HostExceptionHelper
	{
		/// <summary>
		/// True if the exception or one of its inner exceptions cannot be serialized.
		/// </summary>
		public static bool HasNonSerializableException(Exception exception)
		{
			return GetExceptionTree(exception).Any(e => !e.GetType().IsSerializable);
		}

		/// <summary>
		/// A copy of the exception tree in which each exception that cannot be serialized is replaced by a plain
		/// exception with its type name, message and stack trace.
		/// </summary>
		public static Exception ConvertToAppDomainSafeException(Exception exception)
		{
			if (exception == null)
				return null;
			if (!HasNonSerializableException(exception))
				return exception;
			if (exception is AggregateException aggregate)
				return new AggregateException(aggregate.Message, aggregate.InnerExceptions.Select(ConvertToAppDomainSafeException));
			var inner = ConvertToAppDomainSafeException(exception.InnerException);
			if (exception.GetType().IsSerializable && inner == exception.InnerException)
				return exception;
			return new Exception(exception.GetType().FullName + ": " + exception.Message + Environment.NewLine + exception.StackTrace, inner);
		}

		/// <summary>
		/// The type name to show for the exception: the one that the given function tells, or the type's full name.
		/// </summary>
		public static string GetExceptionTypeName(Exception exception, Func<Exception, string> getTypeName)
		{
			return getTypeName?.Invoke(exception) ?? exception.GetType().FullName;
		}

		/// <summary>
		/// The exception as <see cref="Exception.ToString"/> writes it, with the type names that the given function tells.
		/// </summary>
		public static string ToString(Exception exception, Func<Exception, string> getTypeName)
		{
			var text = new StringBuilder(GetExceptionTypeName(exception, getTypeName));
			if (!string.IsNullOrEmpty(exception.Message))
				text.Append(": ").Append(exception.Message);
			if (exception.InnerException != null)
				text.Append(" ---> ").Append(ToString(exception.InnerException, getTypeName)).AppendLine().Append("   --- End of inner exception stack trace ---");
			if (exception.StackTrace != null)
				text.AppendLine().Append(exception.StackTrace);
			return text.ToString();
		}

		private static IEnumerable<Exception> GetExceptionTree(Exception exception)
		{
			if (exception == null)
				yield break;
			yield return exception;
			var children = exception is AggregateException aggregate ? aggregate.InnerExceptions : (IEnumerable<Exception>)new[] { exception.InnerException };
			foreach (var child in children)
				foreach (var e in GetExceptionTree(child))
					yield return e;
		}
	}
}
