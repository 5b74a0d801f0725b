using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// How a connector is to treat one part (object info, properties, permissions, ...) of a data request.
	/// </summary>
	public enum RequestPartUsage
	{
		/// <summary>The part is not requested.</summary>
		NotRequired,
		NotNeeded,
		Unnecessary,
		NoRequest,
		NotUsed,

		/// <summary>The part is not requested, and whatever the connector has of it is ignored.</summary>
		Ignored,

		/// <summary>The part must not be returned to the user.</summary>
		ReturnForbidden,

		/// <summary>The part is fetched with a separate request.</summary>
		OutOfBand,

		/// <summary>The connector may return the part if it has it at hand.</summary>
		Optional,
		MayBeUsed,

		/// <summary>The part is needed for the search index.</summary>
		Indexing,

		/// <summary>The connector must return the part.</summary>
		Required,
		Request,
		MustBeUsedIfNoError,

		/// <summary>The part is required, and the request carries its current value.</summary>
		InputOutput,
	}

	public static class RequestPartUsageExtensions
	{
		/// <summary>
		/// True if the connector is asked to return the part.
		/// </summary>
		public static bool IsRequested(this RequestPartUsage usage)
		{
			return usage >= RequestPartUsage.Optional;
		}

		/// <summary>
		/// True if the connector must return the part.
		/// </summary>
		public static bool IsRequired(this RequestPartUsage usage)
		{
			return usage >= RequestPartUsage.Required;
		}
	}
}
