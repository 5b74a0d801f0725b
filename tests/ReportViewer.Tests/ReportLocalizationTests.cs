using System;
using CyviRel.Client.LandaTia;
using CyviRel.Client.TelleMexItf;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace ReportViewer.Tests
{
	public class ReportLocalizationTests
	{
		// The client's data source: it hands out its localized strings by resource ID.
		class DataSource : IMFSSRSDataSource
		{
			public string GetLocalizedString( int resID ) { return "text " + resID; }
			public void GetParameterValues( int parameterInfoCount, SSRSParameterInfo[] parameterInfos, out int parameterValueCount, out SSRSParameterValue[] parameterValues ) { throw new NotSupportedException(); }
			public void GetParameterValues35( int parameterInfoCount, SSRSParameterInfo[] parameterInfos, out int parameterValueCount, out SSRSParameterValueFixedArray parameterValues ) { throw new NotSupportedException(); }
			public void GetReportAccessAccountDetails( out string username, out string domain, out string password, out bool useFormsAuthentication ) { throw new NotSupportedException(); }
			public void GetDisplayProperties( out bool defaults, out SSRSZoomMode zoomMode, out int zoomPercent, out bool paramsVisible ) { throw new NotSupportedException(); }
			public void SetDisplayProperties( SSRSZoomMode zoomMode, int zoomPercent, bool paramsVisible ) { }
			public void NotifyReportReady() { }
			public void NotifyError( string error ) { }
			public void NotifyErrorHR( int error ) { }
			public void TriggerDatasetRefreshBasedOnURL( string url, out bool refreshStartedOrOngoing ) { refreshStartedOrOngoing = false; }
			public void QueryRefreshState( string url, out bool isFinished ) { isFinished = true; }
		}

		[Fact]
		public void ViewerTextsComeFromTheClientsStringsOrViewerDefaults()
		{
			var localization = new ReportLocalization( new DataSource() );
			IReportViewerMessages messages = localization;
			IReportViewerMessages2 messages2 = localization;
			IReportViewerMessages3 messages3 = localization;

			Assert.Equal( "text 10443", messages.ExportMenuItemText );
			Assert.Equal( "text 10468", messages.ExportButtonToolTip );
			Assert.Equal( "text 26853", messages2.ExportDialogCancelButton );
			Assert.Equal( "text 26038", messages2.AllFilesFilter );

			// null lets the viewer use its own text.
			Assert.Null( messages.FindButtonText );
			Assert.Null( messages3.TotalPages( 3, PageCountMode.Actual ) );
		}
	}
}
