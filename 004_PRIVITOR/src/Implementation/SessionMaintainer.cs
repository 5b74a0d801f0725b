/*
 * Caches values in the logicContext's session under "Cache-Path:"-prefixed keys, each wrapped with
 * the time it was written. The keys are also listed in the session under
 * "sessionMaintainer.cacheIds", so ClearItems can remove them all. The indexer getter hides
 * entries older than 15 minutes by returning null.
 */
namespace MivaLia
{
    using System;
    using System.Collections.Generic;

    public class SessionMaintainer
    {
        private LogicContext logicContext;

        public SessionMaintainer(LogicContext logicContext)
        {
            this.logicContext = logicContext;
        }

        public object this[string cacheId]
        {
            get
            {
                cacheId = GetCacheId(cacheId);
                CachedItems cachedItems = (CachedItems)logicContext.Session[cacheId];
                if (cachedItems != null)
                {
                    // Age counts from the last write, because reading does not update
                    // LastAccessed. An entry written 14 minutes ago is returned, while one written
                    // 16 minutes ago gives null but stays in the session until it is overwritten
                    // or cleared.
                    TimeSpan age = DateTime.Now.Subtract(cachedItems.LastAccessed);
                    if (age.TotalMinutes <= 15)
                    {
                        return cachedItems.Items;
                    }
                }
                return null;
            }
            set
            {
                cacheId = GetCacheId(cacheId);
                if (cacheIds == null)
                {
                    cacheIds = new List<string>();
                }
                // The Contains check keeps each key once, so rewriting an entry does not grow the
                // list.
                if (!cacheIds.Contains(cacheId))
                {
                    cacheIds.Add(cacheId);
                }
                CachedItems cachedItems = new CachedItems();
                cachedItems.LastAccessed = DateTime.Now;
                cachedItems.Items = value;
                logicContext.Session[cacheId] = cachedItems;
            }
        }

        private List<string> cacheIds
        {
            get
            {
                List<string> ids = (List<string>)logicContext.Session["sessionMaintainer.cacheIds"];
                if (ids == null)
                {
                    // Stores a new empty list in the session when none exists, so this getter
                    // never returns null.
                    ids = cacheIds = new List<string>();
                }
                return ids;
            }
            set
            {
                logicContext.Session["sessionMaintainer.cacheIds"] = value;
            }
        }

        private string GetCacheId(string cacheId)
        {
            // For example, "views" becomes "Cache-Path:views", which keeps cache entries apart
            // from the key-list entry.
            return string.Format("Cache-Path:{0}", cacheId);
        }

        public void ClearItems()
        {
            if (cacheIds == null)
            {
                return;
            }
            foreach (string id in cacheIds)
            {
                logicContext.Session.Remove(id);
            }
            // Empties the list returned by cacheIds after its entries have been removed from the
            // session.
            cacheIds.Clear();
        }

        public class CachedItems
        {
            public DateTime LastAccessed;
            public object Items;
        }
    }
}
