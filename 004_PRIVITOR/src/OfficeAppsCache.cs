/*
 * Builds and caches, per vault, the office applications listed in a WOPI discovery XML document,
 * each with its name, icon URL and the file extensions it can view or edit. GetApps finds the
 * cache in application state under a key built from the vault GUID. It refreshes the cache from
 * supplied XML or, when the cache is older than 24 hours, from the discovery URL in vault
 * settings, then writes the cache back. Failures are logged and yield null instead of an
 * exception.
 */
using BriviNor.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace BriviNor.WOPI
{
    /// <summary>
    /// Based on the https://backup.blog.armedia.cl/2014/08/26/session-less-applications-wopi-part-3-create-server-side-wopi-client/ 
    /// and https://msdn.microsoft.com/en-us/44961c88-e258-4169-a940-5d6c7faf82f4 (for implementing the 24h cache)
    /// </summary>
    public class OfficeAppsCache
    {
        public OfficeAppsCache()
        {
            // MinValue makes a new cache report as stale, so its first GetApps call loads
            // discovery data.
            LastRefreshTime = DateTime.MinValue;
        }

        public static readonly string WOPI_OFFICE_APPS_CACHE = "_WopiOfficeAppsCache";

        // Get office apps from discovery XML document.
        public static List<OfficeApp> GetApps(MivaLia.LogicContext logicContext, XDocument xdocWopiDiscovery = null)
        {
            List<OfficeApp> apps = null;
            try
            {
                if ((null == logicContext))
                {
                    throw new ArgumentException("Office Apps: Invalid LogicContext");
                }
                if (null == logicContext.Vault)
                {
                    throw new ArgumentException("Office Apps: Invalid Vault");
                }


                // Each vault gets its own entry, so vaults with different discovery settings keep
                // separate app lists.
                string cacheKey = logicContext.Vault.GetGUID() + WOPI_OFFICE_APPS_CACHE;
                OfficeAppsCache cache = (OfficeAppsCache)logicContext.HttpContext.Application[cacheKey] ?? new OfficeAppsCache();
                XDocument wopiDiscovery = null;
                // Supplied XML is used even while the cache is fresh, skipping the age check.
                if (xdocWopiDiscovery != null)
                {
                    PRIVITOR.Utils.Helper.log("OfficeAppsCache > GetApps > Use provided XML.");
                    wopiDiscovery = xdocWopiDiscovery;
                }
                else if (cache.RequiresRefresh() == true)
                {
                    string discoveryURI = logicContext.Settings.VaultLevel.WOPIDiscoveryURI;
                    PRIVITOR.Utils.Helper.log(String.Format("OfficeAppsCache > GetApps > refresh cache with URL '{0}'.", discoveryURI));

                    if (String.IsNullOrEmpty(discoveryURI) == true)
                    {
                        // Caught by the handler below, so the caller gets null.
                        throw (new Exception("WOPI discovery setting not defined."));
                    }

                    // Refresh the cache
                    wopiDiscovery = PRIVITOR.Utils.Helper.GetWopiDiscovery(discoveryURI);
                }
                else
                {
                    PRIVITOR.Utils.Helper.log("OfficeAppsCache > GetApps > Use cache.");
                }

                // When the cache is fresh, or no document was obtained, the stored Apps are kept
                // as they are; a brand-new cache then yields null.
                if (wopiDiscovery != null)
                {
                    // Apps lacking a non-empty name or favicon URL are skipped; extensions come
                    // from edit or view actions with an ext attribute, deduplicated, so an app
                    // with both edit and view actions for docx lists docx once.
                    cache.Apps = wopiDiscovery.Descendants("app")
                        .Where(appItem => appItem.Attribute("favIconUrl") != null
                            && !String.IsNullOrEmpty(appItem.Attribute("favIconUrl").Value)
                            && appItem.Attribute("name") != null
                            && !String.IsNullOrEmpty(appItem.Attribute("name").Value))
                        .Select(appItem => new OfficeApp()
                        {
                            ApplicationName = appItem.Attribute("name").Value,
                            FavIconUrl = appItem.Attribute("favIconUrl").Value,
                            Extensions = appItem.Descendants("action")
                                .Where(x => x.Attribute("name") != null
                                           && x.Attribute("name") != null
                                           && (x.Attribute("name").Value == "edit" || x.Attribute("name").Value == "view")
                                           && x.Attribute("ext") != null)
                                .Select(x => x.Attribute("ext").Value)
                                .Distinct()
                                .ToList()
                        }).ToList();

                    // Update cache
                    cache.LastRefreshTime = DateTime.UtcNow;
                    PRIVITOR.Utils.Helper.log(String.Format("OfficeAppsCache > GetApps > Cache refresh time updated to {0} {1}.", cache.LastRefreshTime.ToShortDateString(), cache.LastRefreshTime.ToShortTimeString()));
                }

                // Written back on every successful call, including when the cache was simply
                // reused.
                logicContext.HttpContext.Application[cacheKey] = cache;
                apps = cache.Apps;
            }
            catch (Exception ex)
            {
                // Every error, including an invalid context or vault, ends here, leaving apps
                // null.
                PRIVITOR.Utils.Helper.log(String.Format("OfficeAppsCache > GetApps > Exception : {0}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace));
            }
            return apps;
        }

        public List<OfficeApp> Apps { get; private set; }

        private DateTime LastRefreshTime { get; set; }

        /// <summary>
        /// Determines if we need to refresh the WOPI Client cache
        /// </summary>
        /// <returns></returns>
        private bool RequiresRefresh()
        {
            // LastRefreshTime is set from UtcNow, so the age is in UTC; a refresh 25 hours ago
            // returns true, while one exactly 24 hours ago does not.
            TimeSpan cacheAge = DateTime.UtcNow - LastRefreshTime;

            // Check 24 hours apart
            double refreshHours = 24;
            PRIVITOR.Utils.Helper.log(String.Format("OfficeAppsCache > Cache age {0} out of {1} hours", cacheAge.ToString(), refreshHours));
            return cacheAge > TimeSpan.FromHours(refreshHours);
        }
    }

    public class OfficeApp
    {
        public string ApplicationName { get; set; }
        public string FavIconUrl { get; set; }
        public List<string> Extensions { get; set; }
    }
}
