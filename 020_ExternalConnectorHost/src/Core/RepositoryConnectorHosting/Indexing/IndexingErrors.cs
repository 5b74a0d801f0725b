/*
 * Collects exceptions raised during indexing up to a configurable limit, and drops not-found
 * errors when the reporting level is coarser than individual objects. AddErrors and
 * CollectAndFilterErrors both feed AddError, and a false return from AddError makes AddErrors
 * stop. CollectAndFilterErrors also turns failed responses into exceptions while passing
 * successful ones through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// Tracks indexing errors and decides if indexing shall halt based on them.
	/// </summary>
	public class IndexingErrors
	{
		public IndexingErrors(int errorLimit, ErrorReportingLevel reportingLevel)
		{
			this.ErrorLimit = errorLimit;
			this.ReportingLevel = reportingLevel;
		}

		public IReadOnlyList<Exception> Errors { get { return this.errors; } }

		public int ErrorLimit { get; private set; }

		public ErrorReportingLevel ReportingLevel { get; private set; }

		private List<Exception> errors = new List<Exception>();

		public bool Any()
		{
			return this.errors.Any();
		}

		public void AddErrors(IEnumerable<Exception> errors)
		{
			foreach (var error in errors)
				if (!this.AddError(error))
					break;
		}

		public bool AddError(Exception error)
		{
			// An ErrorLimit of -1 disables the limit. Otherwise the check runs before adding, so
			// with a limit of 2, errors are still added at counts 0, 1 and 2.
			if (ErrorLimit != -1 && errors.Count > ErrorLimit)
				return false;

			if (ErrorHelper.HasException<CyviRel.Extensibility.ExternalRepositories.Exceptions.NotFoundException>(error))
			{
				// Returning false here also makes AddErrors stop, so errors that follow a filtered
				// not-found error in the same batch are not added.
				if (this.ReportingLevel > ErrorReportingLevel.IndividualObjects)
					return false;
			}

			errors.Add(CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain.CrossDomainException.Clean(error));

			return true;
		}

		/// <summary>
		/// Collects the errors from the call results and selects only successful calls.
		/// </summary>
		/// <typeparam name="TResult">Type of the result items.</typeparam>
		/// <param name="results">Results to be filtered.</param>
		/// <returns>The filtered items.</returns>
		public IEnumerable<TResult> CollectAndFilterErrors<TResult>(IEnumerable<TResult> results)
			where TResult : IResponse
		{
			// Errors are recorded only as the caller enumerates. Failed results are dropped from
			// the output even when AddError refuses them.
			foreach (var result in results)
			{
				if (result.Successful)
					yield return result;
				else
				{
					var error = result.Error;
					Exception exception;
					// The exception is the error's own exception if it has one, else one built
					// from its message, else one built from its type name.
					if (error.Exception != null)
						exception = error.Exception;
					else if (!string.IsNullOrEmpty(error.Message))
						exception = CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions.ExtensionMethods.CreateException(error.Type, error.Message);
					else
						exception = CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions.ExtensionMethods.CreateException(error.Type, error.Type.ToString());
					this.AddError(exception);

				}
			}
		}
	}
}
