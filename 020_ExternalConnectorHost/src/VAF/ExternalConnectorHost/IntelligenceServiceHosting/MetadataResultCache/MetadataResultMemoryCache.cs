using System;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Caching;

using CyviRel.Common.Types;
using CyviRel.Extensibility.IntelligenceServices;

namespace CyviRel.ExternalConnectorHost.IntelligenceServiceHosting.MetadataResultCache
{
    /// <summary>
    /// Contains the in-memory implementation of <see cref="IMetadataResultCache"/>.
    /// </summary>
    public class MetadataResultMemoryCache
        : IMetadataResultCache
        , IDisposable
    {
        /// <summary>
        /// The underlying in-memory cache.
        /// </summary>
        private MemoryCache memoryCache;

        /// <summary>
        /// The number of elements stored in the cache.
        /// </summary>
        public long Count
        {
            get
            {
                return memoryCache.GetCount();
            }
        }

        /// <summary>
        /// Expiration of cache entries in milliseconds. A value of 0 indicates that there is no expiration for entries. 
        /// Note: If there is no expiration the entries are never removed unless the cache entry is overwritten.
        /// </summary>
        public UInt64 ExpirationMillis
        {
            get;
            set;
        } = 24UL * 60UL * 60UL * 1000UL; // 24 hours

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MetadataResultMemoryCache()
            : this(0, 0)
        {
        }

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        /// <param name="cacheMemoryLimit">Set memory limit for cache in megabytes. Default is 100 MB.</param>
        /// <param name="physicalMemoryLimit">Set percentage of total physical memory available for cache (0-100). Value of 0 defaults cache to 10 % of total physical memory.</param>
        public MetadataResultMemoryCache(int cacheMemoryLimit, int physicalMemoryLimit)
        {
            var config = new NameValueCollection
            {
                { "cacheMemoryLimitMegabytes", cacheMemoryLimit.ToString() },
                { "physicalMemoryLimitPercentage", physicalMemoryLimit.ToString() },
            };

            memoryCache = new MemoryCache("MetadataResultMemoryCache", config);
        }

        /// <inheritdoc />
        public bool Contains(int userId, string providerId, ObjVer objVer)
        {
            var key = SerializeKey(userId, providerId, objVer);
            return memoryCache.Contains(key);
        }

        /// <inheritdoc />
        public MetadataResult Get(int userId, string providerId, ObjVer objVer)
        {
            var key = SerializeKey(userId, providerId, objVer);
            return memoryCache.Get(key) as MetadataResult;
        }

        /// <inheritdoc />
        public void Set(int userId, string providerId, ObjVer objVer, MetadataResult metadataResult)
        {
            var key = SerializeKey(userId, providerId, objVer);
            var cachePolicy = GetCacheItemPolicy();
            memoryCache.Add(key, metadataResult, cachePolicy);
        }

        /// <inheritdoc />
        public MetadataResult Remove(int userId, string providerId, ObjVer objVer)
        {
            var key = SerializeKey(userId, providerId, objVer);
            return memoryCache.Remove(key) as MetadataResult;
        }

        /// <inheritdoc />
        public void RemoveAll(int userId)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void RemoveAll(string providerId)
        {
            foreach (var key in memoryCache.Select(kvp => kvp.Key).ToList())
            {
                if (key.StartsWith(providerId))
                    memoryCache.Remove(key);
            }
        }

        /// <inheritdoc />
        public void RemoveAll()
        {
            // Empty out the cache by removing all items currently in it.
            memoryCache.Trim(100);
        }

        /// <summary>
        /// Create a cache policy for new cache records.
        /// </summary>
        /// <returns></returns>
        private CacheItemPolicy GetCacheItemPolicy()
        {
            var result = new CacheItemPolicy();

            if (ExpirationMillis > 0)
            {
                result.AbsoluteExpiration = DateTime.Now.AddMilliseconds(ExpirationMillis);
            }

            return result;
        }

        /// <summary>
        /// Serialize the provider and vault object version as an unique string.
        /// </summary>
        /// <param name="userId">The vault user ID.</param>
        /// <param name="providerId">The intelligence service provider ID.</param>
        /// <param name="objVer">The vault object version.</param>
        /// <returns></returns>
        private string SerializeKey(int userId, string providerId, ObjVer objVer)
        {
            if (string.IsNullOrEmpty(objVer.RepositoryConnectionId))
                return $"{providerId}--{objVer.ID}--{objVer.Version.Version}--MANAGED";

            return $"{providerId}--{objVer.RepositoryConnectionId}--{objVer.RepositoryItemId}--UNMANAGED";
        }

        #region IDisposable Support
        private bool disposedValue = false; // To detect redundant calls

        // This code added to correctly implement the disposable pattern.
        void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    memoryCache.Dispose();
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
