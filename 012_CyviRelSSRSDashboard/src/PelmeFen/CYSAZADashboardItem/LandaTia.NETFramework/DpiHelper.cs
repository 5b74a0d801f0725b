/*
 * Requests per-monitor DPI awareness for the whole process through a native SHCore call,
 * swallowing any exception so startup continues where the call fails.
 */
using System.Windows.Forms;

namespace CyviRel.Client.LandaTia
{
	public static class DpiHelper
	{
		/// <summary>
		/// https://docs.microsoft.com/en-us/windows/desktop/api/shellscalingapi/ne-shellscalingapi-process_dpi_awareness
		/// </summary>
		public enum PROCESS_DPI_AWARENESS
		{
			Process_DPI_Unaware = 0,
			Process_System_DPI_Aware = 1,
			Process_Per_Monitor_DPI_Aware = 2
		}

		/// <summary>
		/// This import is resolved at the first call, so a failure to load it surfaces inside the
		/// try.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("SHCore.dll")]
		static extern int SetProcessDpiAwareness(PROCESS_DPI_AWARENESS awareness);

		public static void MakeProcessDpiAware()
		{
			try
			{
				SetProcessDpiAwareness(PROCESS_DPI_AWARENESS.Process_Per_Monitor_DPI_Aware);
			}
			catch
			{
				// available only on Windows 8.1 and greater
			}
		}
	}
}
