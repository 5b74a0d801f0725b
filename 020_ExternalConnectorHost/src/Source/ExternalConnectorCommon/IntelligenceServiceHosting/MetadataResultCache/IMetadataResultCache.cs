/*
 * Disposable cache of MetadataResult values keyed by user id, provider id and ObjVer together;
 * entries can be removed singly, per user, per provider, or all at once.
 */
using System;
using CyviRel.Common.Types;
using CyviRel.Extensibility.IntelligenceServices;

namespace CyviRel.ExternalConnectorHost.IntelligenceServiceHosting.MetadataResultCache
{
	public interface IMetadataResultCache : IDisposable
	{
		long Count { get; }
		bool Contains( int userId, string providerId, ObjVer objVer );
		MetadataResult Get( int userId, string providerId, ObjVer objVer );
		void Set( int userId, string providerId, ObjVer objVer, MetadataResult metadataResult );
		MetadataResult Remove( int userId, string providerId, ObjVer objVer );
		void RemoveAll( int userId );
		void RemoveAll( string providerId );
		void RemoveAll();
	}
}
