// Stand-in for MFiles.AuthenticationProviders: the interfaces an authentication plug-in implements and the dictionary it exchanges.
using System;
using System.Collections.Generic;

namespace MFiles.AuthenticationProviders
{
	/// <summary>
	/// Names and values a plug-in exchanges with its host.
	/// </summary>
	public interface IStringDictionary
	{
		string this[ string key ] { get; set; }

		IList<string> Keys { get; }

		void Add( string key, string value );

		bool Contains( string key );
	}

	public class StringDictionary : IStringDictionary
	{
		private readonly Dictionary<string, string> values = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );
		private readonly List<string> keys = new List<string>();

		public string this[ string key ]
		{
			get { return values.TryGetValue( key, out string value ) ? value : null; }
			set
			{
				if( !values.ContainsKey( key ) )
					keys.Add( key );
				values[ key ] = value;
			}
		}

		public IList<string> Keys
		{
			get { return keys.AsReadOnly(); }
		}

		public void Add( string key, string value )
		{
			this[ key ] = value;
		}

		public bool Contains( string key )
		{
			return values.ContainsKey( key );
		}

		public string GetValueOrDefault( string key, string defaultValue )
		{
			return values.TryGetValue( key, out string value ) ? value : defaultValue;
		}
	}

	/// <summary>
	/// An intermediate step of a plug-in authentication: the attempt and the data the client must answer.
	/// </summary>
	public class AuthenticationResult
	{
		public AuthenticationResult( string attemptIdentifier, IStringDictionary authenticationData )
		{
			AttemptIdentifier = attemptIdentifier;
			AuthenticationData = authenticationData;
		}

		public string AttemptIdentifier { get; private set; }

		public IStringDictionary AuthenticationData { get; private set; }
	}

	/// <summary>
	/// The web side of an authentication plug-in.
	/// </summary>
	public interface IWebAuthentication
	{
		/// <summary>
		/// The address to send the user to at log out, or an empty string when the plug-in needs none.
		/// </summary>
		string GetLogoutEndpoint( IStringDictionary configuration, string endpoint );
	}

	/// <summary>
	/// The client side of an authentication plug-in.
	/// </summary>
	public interface IClientAuthentication
	{
		IStringDictionary Authenticate( IStringDictionary authentication, IStringDictionary configuration, ref bool cancelled );
	}
}
