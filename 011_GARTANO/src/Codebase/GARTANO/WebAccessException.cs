using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Web;

namespace GARTANO
{
	/// <summary>
	/// Exception used to wrap catched exceptions from GARTANO.
	/// </summary>
	public class WebAccessException : HttpException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public WebAccessException() : base() { }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">Error message.</param>
		public WebAccessException(string message) : base(message) { }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">Error message.</param>
		/// <param name="innerException">Inner COM exception.</param>
		public WebAccessException(string message, Exception innerException) : base(message, innerException) { }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="sInfo">Serialization info.</param>
		/// <param name="sContext">Starting context.</param>
		public WebAccessException(SerializationInfo sInfo, StreamingContext sContext) :base(sInfo, sContext) { }

		/// <summary>
		/// Throws a WebAccessException with the message cut to the length given in parentheses at its end,
		/// or a SystemException when no such length is present.
		/// </summary>
		/// <param name="lastException">Last COM-exception from request.</param>
		public static void ThrowFromCOMException(COMException lastException)
		{
			// get last exception message and code
			Match allMatches = comRegex.Match(lastException.Message);
			if (allMatches.Success)
			{
				int comma = Int32.Parse(allMatches.Groups[1].Value);
				throw new WebAccessException(lastException.Message.Substring(0, comma), lastException);
			}
			throw new SystemException(lastException.Message, lastException);
		}

		private static Regex comRegex = new Regex(@"\((\d*)\)$", RegexOptions.Compiled);
	}
}
