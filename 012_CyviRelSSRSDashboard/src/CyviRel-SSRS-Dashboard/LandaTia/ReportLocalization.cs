using Microsoft.Reporting.WinForms;
using CyviRel.Client.TelleMexItf;

namespace CyviRel.Client.LandaTia
{
	public class ReportLocalization : IReportViewerMessages, IReportViewerMessages2, IReportViewerMessages3
	{
		private IMFSSRSDataSource m_reportDataSource;

		public ReportLocalization(IMFSSRSDataSource reportDataSource)
		{
			m_reportDataSource = reportDataSource;
		}

		public string DocumentMapMenuItemText
		{
			get { return m_reportDataSource.GetLocalizedString(10442); }
		}
		public string ExportMenuItemText
		{
			get { return m_reportDataSource.GetLocalizedString(10443); }
		}
		public string PageSetupMenuItemText
		{
			get { return m_reportDataSource.GetLocalizedString(10444); }
		}
		public string PrintLayoutMenuItemText
		{
			get { return m_reportDataSource.GetLocalizedString(10445); }
		}
		public string PrintMenuItemText
		{
			get { return m_reportDataSource.GetLocalizedString(10446); }
		}
		public string RefreshMenuItemText
		{
			get { return m_reportDataSource.GetLocalizedString(10447); }
		}
		public string ZoomMenuItemText
		{
			get { return m_reportDataSource.GetLocalizedString(10448); }
		}
		public string ZoomToPageWidth
		{
			get { return m_reportDataSource.GetLocalizedString(10449); }
		}
		public string ZoomToWholePage
		{
			get { return m_reportDataSource.GetLocalizedString(10450); }
		}
		public string StopMenuItemText
		{
			get { return m_reportDataSource.GetLocalizedString(10451); }
		}

		/// <summary>
		/// Gets the text for accessibility support.
		/// </summary>
		/// <remarks>
		/// <para>Use this member in an accessibility management library to provide 
		/// additional descriptive text for the View Report button.</para>
		/// </remarks>
		public string ViewReportButtonText
		{
			get { return m_reportDataSource.GetLocalizedString(10454); }
		}

		/// <summary>
		/// Gets the tool tip text for the current page text box.
		/// </summary>
		/// <returns>Tool tip text for the current page text box.</returns>
		public string CurrentPageTextBoxToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10455); }
		}

		/// <summary>
		/// Gets the tool tip text for the first page button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for first page button.</returns>
		public string FirstPageButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10456); }
		}

		/// <summary>
		/// Gets the tool tip text for last page button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for last page button.</returns>
		public string LastPageButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10457); }
		}

		/// <summary>
		/// Gets the tool tip text for next page button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for next page button; localized based on the user’s culture.</returns>
		public string NextPageButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10458); }
		}

		/// <summary>
		/// Gets the tool tip text for the previous page button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for previous page button.</returns>
		public string PreviousPageButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10459); }
		}

		/// <summary>
		/// Gets the tool tip text for the stop button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for stop button.</returns>
		public string StopButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10460); }
		}

		/// <summary>
		/// Gets the tool tip text for the refresh button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for refresh button.</returns>
		public string RefreshButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10461); }
		}

		/// <summary>
		/// Gets the tool tip text for the print button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for print button.</returns>
		public string PrintButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10462); }
		}

		/// <summary>
		/// Gets the tool tip text for the print layout button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for print layout button.</returns>
		public string PrintLayoutButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10463); }
		}

		/// <summary>
		/// Gets the tool tip text for page setup button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for page setup button.</returns>
		public string PageSetupButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10464); }
		}

		/// <summary>
		/// Gets the tool tip text for zoom button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for zoom button.</returns>
		public string ZoomControlToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10465); }
		}

		/// <summary>
		/// Gets the tool tip text for view report button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for view report button.</returns>
		public string ViewReportButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10466); }
		}

		/// <summary>
		/// Gets the tool tip text for parameter area button of <see cref="T:Microsoft.Reporting.WinForms.ReportViewer"/>.
		/// </summary>
		/// <returns>Tool tip text for parameter area button.</returns>
		public string ParameterAreaButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10467); }
		}

		/// <summary>
		/// Gets the tool tip text for export button.
		/// </summary>
		/// <returns>tool tip text for export button.</returns>
		public string ExportButtonToolTip
		{
			get { return m_reportDataSource.GetLocalizedString(10468); }
		}
		public string DocumentMapButtonToolTip
		{
			get { return null; }
		}

		public string FindButtonText
		{
			get { return null; }
		}

		public string FindButtonToolTip
		{
			get { return null; }
		}

		public string FindNextButtonText
		{
			get { return null; }
		}

		public string FindNextButtonToolTip
		{
			get { return null; }
		}

		public string ProgressText
		{
			get { return null; }
		}

		public string TotalPagesToolTip
		{
			get
			{
				return null;
			}
		}

		public string TotalPages(int pageCount, PageCountMode pageCountMode)
		{
			return null;
		}

		public string BackButtonToolTip
		{
			get { return null; }
		}

		public string BackMenuItemText
		{
			get { return null; }
		}

		public string ChangeCredentialsText
		{
			get { return null; }
		}

		public string FalseValueText
		{
			get { return null; }
		}


		public string NoMoreMatches
		{
			get { return null; }
		}

		public string NullCheckBoxText
		{
			get { return null; }
		}

		public string NullCheckBoxToolTip
		{
			get { return null; }
		}

		public string NullValueText
		{
			get { return null; }
		}

		public string PageOf
		{
			get { return null; }
		}

		public string PasswordPrompt
		{
			get { return null; }
		}

		public string SearchTextBoxToolTip
		{
			get { return null; }
		}

		public string SelectAValue
		{
			get { return null; }
		}

		public string SelectAll
		{
			get { return null; }
		}

		public string TextNotFound
		{
			get { return null; }
		}

		public string TrueValueText
		{
			get { return null; }
		}

		public string UserNamePrompt
		{
			get { return null; }
		}
		public string AllFilesFilter
		{
			get { return m_reportDataSource.GetLocalizedString(26038); }
		}

		/// <summary> 
		/// Gets the tool tip text for the the null values inside the prompt area.
		/// </summary>
		/// <returns>Tool tip text for the null values in prompt area for value of type string.</returns>
		public string StringToolTip
		{
			get { return null; }
		}

		/// <summary> 
		/// Gets the tool tip text for the the null values inside the prompt area.
		/// </summary>
		/// <returns>Tool tip text for the null values in prompt area for value of type float.</returns>
		public string FloatToolTip
		{
			get { return null; }
		}

		/// <summary> 
		///  Gets the tool tip text for the the null values inside the prompt area.
		/// </summary>
		/// <returns>Tool tip text for the null values in prompt area for value of type int.</returns>
		public string IntToolTip
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the tool tip text for the the null values inside the prompt area.
		/// </summary>
		/// <returns>Tool tip text for the null values in prompt area for value of type bool.</returns>
		public string TrueBooleanToolTip
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the tool tip text for the the null values inside the prompt area.
		/// </summary>
		/// <returns>Tool tip text for the null values in prompt area for value of type bool.</returns>
		public string FalseBooleanToolTip
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the tool tip text for the the null values inside the prompt area.
		/// </summary>
		/// <returns>Tool tip text for the null values in prompt area for value of type datetime.</returns>
		public string DateToolTip
		{
			get { return null; }
		}

		public string MessageBoxTitle
		{
			get { return null; }
		}

		public string ProcessingStopped
		{
			get { return null; }
		}

		public string HyperlinkErrorTitle
		{
			get { return null; }
		}

		public string PromptAreaErrorTitle
		{
			get { return null; }
		}

		public string ExportErrorTitle
		{
			get
			{
				return null;
			}
		}

		public string ParameterMissingValueError(string parameterPrompt)
		{
			return null;
		}

		public string ParameterMissingSelectionError(string parameterPrompt)
		{
			return null;
		}

		public string CredentialMissingUserNameError(string dataSourcePrompt)
		{
			return null;
		}

		public string GetLocalizedNameForRenderingExtension(string format)
		{
			return null;
		}

		// 
		// ReportViewerProgressDialog
		//
		public string ExportDialogTitle
		{
			get { return m_reportDataSource.GetLocalizedString(10453); }
		}

		public string ExportDialogStatusText
		{
			get { return m_reportDataSource.GetLocalizedString(10452); }
		}

		public string CancelLinkText
		{
			get { return null; }
		}

		public string ExportDialogCancelButton
		{
			get { return m_reportDataSource.GetLocalizedString(26853); }
		}
	}
}
