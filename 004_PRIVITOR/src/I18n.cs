using CyviRel.Web.Resources;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;

namespace BriviNor
{
    /// <summary>
    /// Provides localized strings
    /// </summary>
    public class I18n
    {
        /// <summary>
        /// Gets or sets the M-Files version.
        /// </summary>
        public static string MFVersion { get; set; }

        private static ReaderWriterLockSlim m_resourceLock = new ReaderWriterLockSlim();
        private static ConcurrentDictionary<string, LocalizedResources> m_localizedResources = new ConcurrentDictionary<string, LocalizedResources>();

        /// <summary>
        /// Returns translations for the current UI culture
        /// </summary>
        /// <returns>Translations</returns>
        public static LocalizedResources GetTranslations()
        {
            return GetTranslations(CultureInfo.CurrentUICulture.Name);
        }

        /// <summary>
        /// Returns translations for a given UI Culture (locale), like "fi-fi" or "en-us"
        /// </summary>
        /// <param name="uiCulture">Locale identifier</param>
        /// <returns>Translations</returns>
        public static LocalizedResources GetTranslations(string uiCulture)
        {
            LocalizedResources resources = null;
            string currentLocale = uiCulture;

            // Get culture with read
            m_resourceLock.EnterReadLock();
            try
            {
                m_localizedResources.TryGetValue(currentLocale, out resources);
            }
            finally
            {
                m_resourceLock.ExitReadLock();
            }

            // If not found, get the write lock and create
            if (resources == null)
            {
                m_resourceLock.EnterWriteLock();
                try
                {
                    // Check once again
                    if (m_localizedResources.TryGetValue(currentLocale, out resources) == false)
                    {
                        // Read the actual translations
                        resources = CyviRel.Web.Resources.I18n.CreateTranslations(currentLocale);

                        // And add to locales
                        m_localizedResources.TryAdd(currentLocale, resources);
                    }
                }
                finally
                {
                    m_resourceLock.ExitWriteLock();
                }
            }

            return resources;
        }
        
        /// <summary>
        /// Returns the translation for the key, or the key itself if not found.
        /// </summary>
        /// <param name="path">Key or path</param>
        /// <returns>Translation in current language</returns>
        public static string GetString(string path)
        {
            return GetTranslations().GetString(path);
        }

        /// <summary>
        /// Return the translation and formats it, returning same as String.Format would.
        /// </summary>
        /// <param name="path">Key or path</param>
        /// <param name="args">Arguents to formatting</param>
        /// <returns>Translations</returns>
        public static string GetString(string path, params object[] args)
        {
            return string.Format(GetString(path), args);
        }

        /// <summary>
        /// Checks if the given UI Culture (locale) is translated
        /// </summary>
        /// <param name="uiCulture">Locale identifier</param>
        /// <returns>true if translated, false if falling back to English</returns>
        public static bool IsTranslatedUICulture(string uiCulture)
        {
            return GetTranslations(uiCulture).Translated;
        }

        /// <summary>
        /// Sets the cultures based on the given language strings.
        /// </summary>
        /// <param name="userLanguages">User languages</param>
        public static void SetCurrentUICulture(string[] userLanguages)
        {
            if (userLanguages == null) return;

            List<UserLanguage> list = new List<UserLanguage>();
            foreach (var lang in userLanguages)
            {
                // Split to lang+qfactor
                string[] nfo = lang.Trim().Split(';');
                string loc = nfo[0];
                loc = loc.Trim();
                if (loc == "*")
                {
                    continue;
                }
                list.Add(new UserLanguage()
                {
                    Locale = loc,
                    Quality = ParseQuality(nfo),
                });
            }

            // Set the culture for UI to be the first translated language the user has requested
            // or the first language if none found translated
            UserLanguage uiC = list
                .OrderByDescending(language => language.Quality)
                .FirstOrDefault(language => IsTranslatedUICulture(language.Locale));
            if (uiC != null)
            {
                CultureInfo c = CultureInfo.CurrentCulture;
                try
                {
                    c = new CultureInfo(uiC.Locale, false);
                }
                catch (CultureNotFoundException)
                {
                    // Accept languages like "fi" but not .net native "fi-fi" + fallback to "en-us" (electron specific)
                    if (uiC.Locale.Contains("-"))
                    {
                        c = new CultureInfo(uiC.Locale.Substring(0, uiC.Locale.IndexOf("-", StringComparison.InvariantCulture)), false);
                    }
                }

                Thread.CurrentThread.CurrentUICulture = c;
            }

            // Set the natural culture
            UserLanguage c1 = list
                .OrderByDescending(language => language.Quality)
                .FirstOrDefault();
            if (c1 != null)
            {
                CultureInfo ci = CultureInfo.CurrentCulture;
                try
                {
                    ci = new CultureInfo(c1.Locale, false);
                }
                catch (CultureNotFoundException)
                {
                    // Accept languages like "fi" but not .net native "fi-fi" + fallback to "en-us" (electron specific)
                    if (c1.Locale.Contains("-"))
                    {
                        try
                        {
                            ci = new CultureInfo(c1.Locale.Substring(0, c1.Locale.IndexOf("-", StringComparison.InvariantCulture)), false);
                        }
                        catch (CultureNotFoundException)
                        {
                            // Mono has no culture for some languages (like "ast"): as for a request without a language
                        }
                    }
                }

                Thread.CurrentThread.CurrentCulture = ci;
            }
        }

        private class UserLanguage
        {
            public string Locale { get; set; }
            public double Quality { get; set; }
        }

        private static double ParseQuality(string[] languageParts)
        {
            double q = 1.0;
            if (languageParts.Length > 1)
            {
                // Parse q-factor into var q
                string qpart = languageParts[1];
                qpart = qpart.Trim();
                string[] qs = qpart.Split(new[] { '=' });
                qs[0] = qs[0].Trim();
                if (qs[0] == "q" && qs.Length > 1)
                {
                    q = Double.Parse(qs[1], CultureInfo.InvariantCulture);
                }
            }
            return q;
        }
    }
}
