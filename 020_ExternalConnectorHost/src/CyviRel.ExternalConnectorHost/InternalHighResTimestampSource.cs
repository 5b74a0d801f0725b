using System;
using System.Linq;
using CyviRel.ExternalConnectorHost.ApplicationHosting;
using System.Diagnostics;
using System.Threading;

namespace CyviRel.ExternalConnectorHost
{
    /// <summary>
    /// High-resolution timestamp source aiming for being usable for
    /// logical timestamps.
    /// 
    /// General rule in indexing logical timestamps are: always begin to take a timestamp value a tick before logical modification.
    /// </summary>
    public class HighResolutionTimestampSource
    {

        /// <summary>
        /// Reset baseline timestamp from time to time: 15 minutes.
        /// </summary>
        public const int ResetPeriodInMinutes = 15;

		/// <summary>
		/// Constructor: initializes high resolution timer and takes baseline timestamp.
		/// </summary>
		public HighResolutionTimestampSource(ApplicationHost host)
        {
            this.stopwatch = new Stopwatch();
            this.baselineTimestampUtc = DateTime.UtcNow;
            this.stopwatch.Start();

            if (!Stopwatch.IsHighResolution)
            {
                // Log warning about underlaying mechanism.
                host.ErrorReporter.ReportWarning("M-Files", ErrorStrings.HighResolutionTimerUnavailable);
            }
        }

        /// <summary>
        /// Gets current timestamp
        /// </summary>
        /// <returns></returns>
        public DateTime GetTimestamp()
        {
            // Take elapsed timespan: If it is over 15 minutes
            var elapsed = this.stopwatch.Elapsed;
            // Calculate current timestamp
            var currentTimestampUtc = this.baselineTimestampUtc.Add(elapsed);

            if (elapsed.TotalMinutes > HighResolutionTimestampSource.ResetPeriodInMinutes)
            {
                currentTimestampUtc = ResetBaselineTimestamp(currentTimestampUtc);
            }

            return currentTimestampUtc;
        }

		/// <summary>
		/// Sleeps until the hte clock ticks.
		/// </summary>
		public void SleepResolutionTick()
        {
            var currentTimestampUtc = GetTimestamp();
            if (!Stopwatch.IsHighResolution)
                Thread.Sleep(20);

            while (currentTimestampUtc.Ticks == GetTimestamp().Ticks)
            {
                // Do nothing as long as the timestamp failes to change.
            }
        }

        /// <summary>
        /// Resets the baseline timestamp used to calculate times
        /// and stopwatch used for measuring relative change from the baseline.
        /// </summary>
        /// <param name="lastTimestamp">Last timestamp.</param>
        /// <returns>New timestamp; guaranteed to be greater than the lastTimestamp</returns>
        private DateTime ResetBaselineTimestamp(DateTime lastTimestamp)
        {
            var retry = true;
            while (retry)
            {
                retry = false;
                var nowUtc = DateTime.UtcNow;
                if (nowUtc.Ticks <= lastTimestamp.Ticks + 1)
                {
                    // Sleep to prevent infinite loop.
                    Thread.Sleep((int)lastTimestamp.Subtract(nowUtc).TotalMilliseconds + 1);
                    retry = true;
                    continue;
                }
                else
                {
                    this.stopwatch.Restart();
                    this.baselineTimestampUtc = nowUtc;
                }
            }

            return this.baselineTimestampUtc.Add(this.stopwatch.Elapsed);
        }

        /// <summary>
        /// Base time read from the system.
        /// </summary>
        private DateTime baselineTimestampUtc;

        /// <summary>
        /// High resolution timer, which is reset
        /// </summary>
        Stopwatch stopwatch;


    }
}
