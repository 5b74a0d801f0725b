using System;
using CyviRel.Server.Extensions;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	/// <summary>
	/// A connection to the data source of an external object type: reads its items and, where allowed, changes them.
	/// Reading and altering are the data source SDK's <see cref="IDataSourceConnection2"/> and <see cref="IDataAlteration"/>;
	/// this adds what a plug-in service's connection tells its host beside them.
	/// </summary>
	public interface IExternalObjectTypeConnection : IDataSourceConnection2, IDataAlteration
	{
		ExternalObjectTypeDeclaration Declaration { get; }

		/// <summary>
		/// True if the connection only stands in for a data source that is not available.
		/// </summary>
		bool PlaceholderOnly { get; }
	}
}
