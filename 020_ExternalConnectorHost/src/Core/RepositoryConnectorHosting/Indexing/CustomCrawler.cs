using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using CyviRel.Extensibility.ExternalRepositories;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// Provides services for crawling for objects in an external repository.
	/// </summary>
	/// <typeparam name="TCrawlerPosition"></typeparam>
	public abstract class CustomCrawler<TCrawlerPosition> : MarshalByRefObject, IDeltaCrawler
	{
		protected CustomCrawler() { }

		/// <summary>
		/// Does the crawler have more objects
		/// to return?
		/// </summary>
		public abstract bool HasMoreObjects { get; }

		/// <summary>
		/// Does the crawler detect removals?
		/// </summary>
		public abstract bool CanReturnRemovedObjects { get; }

		#region Position methods

		/// <summary>
		/// Moves to the position.
		/// </summary>
		/// <param name="position">The position.</param>
		public abstract void MoveToPosition(TCrawlerPosition position);

		/// <summary>
		/// Moves to first position.
		/// </summary>
		public abstract void MoveToFirstPosition();

		/// <summary>
		/// Moves to latest position.
		/// </summary>
		public abstract void MoveToLatestPosition();

		/// <summary>
		/// Gets the current position.
		/// </summary>
		/// <returns>Returns the current position</returns>
		public abstract TCrawlerPosition GetCurrentPosition();
		#endregion
		#region Crawl methods

		/// <summary>
		/// Gets the next batch of objects.
		/// </summary>
		/// <param name="preferredBatchSize">Maximum number of objects to return. This is just a preference and the crawler
		/// may not always be able to oblige.</param>
		/// <returns>
		/// Returns objects to be considered new or modified.
		/// </returns>
		/// <remarks>
		/// <para>Every call to this method must fetch new objects (i.e. this method does not
		/// return new objects upon second call, unless a new position is explicitly set in between the calls).</para>
		/// </remarks>
		public abstract CrawlerResponse GetNextBatch(int preferredBatchSize);

		#endregion Crawl methods

		/// <summary>
		/// Deserializes the position from a string.
		/// This is used to when CyviRel Server wants to start crawling.
		/// It is not recommended that you return <c>null</c> from this method.
		/// </summary>
		/// <remarks>
		/// <para>The default implementation uses a data contract serializer with certain default settings.</para>
		/// <para>If you are using the default settings and they do in fact work,
		/// you don't need to implement this method.</para>
		/// </remarks>
		/// <param name="position">The position in an external repository-specific textual format.</param>
		/// <returns>The position object.</returns>
		public static TCrawlerPosition DeserializePosition(string position, Func<string, ErrorLevel, bool> errorFunction)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(
				typeof(TCrawlerPosition),
				new DataContractJsonSerializerSettings() { UseSimpleDictionaryFormat = true }
			);
			using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(position)))
			{
				try
				{
					return (TCrawlerPosition)serializer.ReadObject(stream);
				}
				catch (Exception ex)
				{
					// Report the exception by default.
					if (errorFunction(string.Format(ErrorStrings.FailedDeserializingCrawlerPosition, ex), ErrorLevel.Major))
					{
						// Return default.
						return default(TCrawlerPosition);
					}
					else
						throw;
				}
			}

		}

		/// <summary>
		/// Serializes the position into a string.
		/// </summary>
		/// <remarks>
		/// <para>The default implementation uses a data contract serializer with certain default settings.</para>
		/// <para>If you are using the default settings and they do in fact work,
		/// you don't need to implement this method.</para>
		/// </remarks>
		/// <param name="position">The position object.</param>
		/// <returns>The position in a textual format that can be used in the <see cref="DeserializePosition"/> method.</returns>
		public static string SerializePosition(TCrawlerPosition position)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(
				typeof(TCrawlerPosition),
				new DataContractJsonSerializerSettings()
				{
					UseSimpleDictionaryFormat = true,
				}
			);

			using (var stream = new MemoryStream())
			{
				serializer.WriteObject(stream, position);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}


		/// <summary>
		/// Moves to a given position.
		/// The position can either be null (for the crawler to interpret as it deems fit)
		/// or a previously stored position (returned by <see cref="GetCurrentPositionAsString"/>).
		/// </summary>
		/// <remarks>
		/// <para>The default implementation of this method uses <see cref="DeserializePosition"/> to
		/// convert the textual position to a position object.</para>
		/// </remarks>
		/// <param name="position">The position.</param>
		/// <returns>
		///   <c>true</c>, if moved to the position; <c>false</c> if the crawler does not
		/// support the position format.
		/// </returns>
		public bool MoveToPosition(string position)
		{
			Func<string, ErrorLevel, bool> errorFunction = this.ReportError;

			var positionObject = DeserializePosition(position, errorFunction);
			if (positionObject == null)
				return false;

			this.MoveToPosition(positionObject);
			return true;
		}
		/// <summary>
		/// Gets the current position of the crawler (i.e. where the crawler would continue
		/// incremental crawling). The position must be usable with the
		/// <see cref="MoveToPosition(string)"/> method.
		/// </summary>
		/// <remarks>
		/// <para>The default implementation of this method uses <see cref="SerializePosition"/> to
		/// convert the position object to a string.</para>
		/// </remarks>
		/// <returns></returns>
		public string GetCurrentPositionAsString()
		{
			return SerializePosition(this.GetCurrentPosition());
		}

		/// <summary>
		/// Reports an error to the host system.
		/// </summary>
		/// <param name="msg">Message</param>
		/// <param name="errorLevel">Error level.</param>
		/// <returns><c>true</c> if handled. If the error wasn't handled
		/// the <see cref="Exception"/> should be rethrown.</returns>
		protected virtual bool ReportError(string msg, ErrorLevel errorLevel)
		{
			return errorLevel < ErrorLevel.FailureNotification;
		}

		#region Destructors
		/// <summary>
		/// To detect redundant calls
		/// </summary>
		private bool disposedValue = false;

		/// <summary>
		/// Disposes this object, optionally also disposing of managed resources.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposedValue)
			{
				this.disposedValue = true;
			}
		}

		/// <summary>
		/// This code added to correctly implement the disposable pattern.
		/// </summary>
		~CustomCrawler()
		{
			// Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
			Dispose(false);
		}

		/// <summary>
		/// This code added to correctly implement the disposable pattern.
		/// </summary>
		public void Dispose()
		{
			// Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion Destructors
	}
}
