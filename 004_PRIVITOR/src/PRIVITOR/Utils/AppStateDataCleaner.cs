using System.Collections.Generic;
using System.Threading;
using System.Web;

namespace PRIVITOR.Utils
{
    /// <summary>
    /// Removes temporary values (access tokens and their data) from the application state after a delay.
    /// </summary>
    public static class AppStateDataCleaner
    {
        public const int SecondsInWeek = 7 * 24 * 60 * 60;

        /// <summary>
        /// What to do when a cleanup of the same key is already scheduled: None keeps the earlier one, All replaces it.
        /// </summary>
        public enum AllowIfScheduled { None, All }

        private static readonly Dictionary<string, Timer> scheduled = new Dictionary<string, Timer>();

        public static void EnqueCleanup(string appKey, int seconds, AllowIfScheduled mode = AllowIfScheduled.None)
        {
            // The timer callback has no HttpContext: capture the application state now.
            HttpApplicationState application = HttpContext.Current.Application;
            lock (scheduled)
            {
                Timer earlier;
                if (scheduled.TryGetValue(appKey, out earlier))
                {
                    if (mode != AllowIfScheduled.All)
                        return;
                    earlier.Dispose();
                }
                Timer timer = null;
                timer = new Timer(state =>
                {
                    lock (scheduled)
                    {
                        Timer current;
                        if (!scheduled.TryGetValue(appKey, out current) || current != timer)
                            return;
                        scheduled.Remove(appKey);
                    }
                    timer.Dispose();
                    application.Remove(appKey);
                }, null, seconds * 1000L, Timeout.Infinite);
                scheduled[appKey] = timer;
            }
        }
    }
}
