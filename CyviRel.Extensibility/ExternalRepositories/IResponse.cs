using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The answer of a connector about one requested item: its data, or an error.
	/// </summary>
	public interface IResponse
	{
		Identity RequestedIdentity { get; }

		bool Successful { get; }

		object Result { get; }

		ErrorInfo Error { get; }
	}

	/// <summary>
	/// A response about an item of a given kind, with a result of a given type.
	/// </summary>
	[Serializable]
	public abstract class Response<TIdentity, TResult> : IResponse
		where TIdentity : Identity
		where TResult : class
	{
		protected Response(TIdentity requestedIdentity, TResult result)
		{
			this.RequestedIdentity = requestedIdentity;
			this.Result = result;
		}

		protected Response(TIdentity requestedIdentity, ErrorInfo error)
		{
			this.RequestedIdentity = requestedIdentity;
			this.Error = error;
		}

		public TIdentity RequestedIdentity { get; }

		public TResult Result { get; }

		public ErrorInfo Error { get; }

		public bool Successful => this.Error == null;

		Identity IResponse.RequestedIdentity => this.RequestedIdentity;

		object IResponse.Result => this.Result;
	}
}
