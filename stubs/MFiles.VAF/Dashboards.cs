// Stand-in for MFiles.VAF.Configuration.Domain.Dashboards: dashboard content of configuration domains, written as HTML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using MFiles.VAF.Configuration.Domain;

namespace MFiles.VAF.Configuration.Domain.Dashboards
{
	/// <summary>A piece of a dashboard; ToString gives its HTML.</summary>
	public abstract class DashboardContent
	{
		protected static string Status( DomainStatusSummary summary )
		{
			if( summary == null )
				return "";
			return "<span class=\"status status-" + summary.Status.ToString().ToLowerInvariant() + "\">" + WebUtility.HtmlEncode( summary.Label ?? summary.Status.ToString() ) + "</span>"
				+ ( summary.Description == null ? "" : "<div class=\"status-description\">" + WebUtility.HtmlEncode( summary.Description ) + "</div>" );
		}
	}

	public class DashboardContentCollection : DashboardContent, IEnumerable<DashboardContent>
	{
		private readonly List<DashboardContent> items = new List<DashboardContent>();

		public void Add( DashboardContent content ) { this.items.Add( content ); }

		public int Count => this.items.Count;

		public IEnumerator<DashboardContent> GetEnumerator() { return this.items.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

		public override string ToString() { return string.Concat( this.items.Select( i => i.ToString() ) ); }
	}

	public class DashboardFragment : DashboardContentCollection { }

	/// <summary>Plain text; line breaks are kept.</summary>
	public class DashboardText : DashboardContent
	{
		public string Text { get; set; } = "";

		public DashboardText() { }

		public DashboardText( string text ) { this.Text = text; }

		public override string ToString()
		{
			return "<p>" + WebUtility.HtmlEncode( this.Text ?? "" ).Replace( "\n", "<br/>" ) + "</p>";
		}
	}

	/// <summary>HTML as given.</summary>
	public class DashboardCustomContent : DashboardContent
	{
		public string Content { get; set; }

		public DashboardCustomContent( string content ) { this.Content = content; }

		/// <summary>Content built as XML nodes of a document.</summary>
		public DashboardCustomContent( Func<XmlDocument, XmlNode> build )
		{
			var document = new XmlDocument();
			this.Content = build( document ).OuterXml;
		}

		public override string ToString() { return this.Content ?? ""; }
	}

	public class DashboardPanel : DashboardContent
	{
		public string Title { get; set; }
		public DashboardContent InnerContent { get; set; }
		public DomainStatusSummary StatusSummary { get; set; }

		public override string ToString()
		{
			return "<div class=\"panel\">" + ( this.Title == null ? "" : "<h3>" + WebUtility.HtmlEncode( this.Title ) + "</h3>" )
				+ Status( this.StatusSummary ) + this.InnerContent + "</div>";
		}
	}

	public enum DashboardCommandStyle
	{
		Link,
		Button,
		Negative
	}

	/// <summary>A link or button that runs a command of the domain.</summary>
	public class DashboardDomainCommand : DashboardContent
	{
		public string DomainCommandID { get; set; }
		public string Title { get; set; }
		public DashboardCommandStyle Style { get; set; }

		public override string ToString()
		{
			var text = WebUtility.HtmlEncode( this.Title ?? this.DomainCommandID );
			var command = WebUtility.HtmlEncode( this.DomainCommandID ?? "" );
			return this.Style == DashboardCommandStyle.Link
				? "<a class=\"command\" data-command=\"" + command + "\">" + text + "</a>"
				: "<button class=\"command " + this.Style.ToString().ToLowerInvariant() + "\" data-command=\"" + command + "\">" + text + "</button>";
		}
	}

	public class DashboardListItem : DashboardContent
	{
		public string Title { get; set; }
		public DomainStatusSummary StatusSummary { get; set; }
		public DashboardContent InnerContent { get; set; }
		public List<DashboardDomainCommand> Commands { get; private set; } = new List<DashboardDomainCommand>();

		public override string ToString()
		{
			return "<li>" + ( this.Title == null ? "" : "<b>" + WebUtility.HtmlEncode( this.Title ) + "</b> " ) + Status( this.StatusSummary )
				+ string.Concat( this.Commands.Select( c => c.ToString() ) ) + this.InnerContent + "</li>";
		}
	}

	public class DashboardList : DashboardContent
	{
		public string Title { get; set; }
		/// <summary>The domain node the list belongs to (path in the admin tool's tree).</summary>
		public string TreePath { get; set; }
		public List<DashboardListItem> Items { get; private set; } = new List<DashboardListItem>();

		public override string ToString()
		{
			return ( this.Title == null ? "" : "<h3>" + WebUtility.HtmlEncode( this.Title ) + "</h3>" )
				+ "<ul" + ( this.TreePath == null ? "" : " data-tree-path=\"" + WebUtility.HtmlEncode( this.TreePath ) + "\"" ) + ">"
				+ string.Concat( this.Items.Select( i => i.ToString() ) ) + "</ul>";
		}
	}

	/// <summary>A dashboard that the admin tool refreshes every RefreshInterval seconds (0: never) with UpdateCommand.</summary>
	public class StatusDashboard
	{
		public int RefreshInterval { get; set; }
		public string UpdateCommand { get; set; }
		public DashboardContentCollection Contents { get; private set; } = new DashboardContentCollection();

		public void AddContent( DashboardContent content ) { this.Contents.Add( content ); }

		public override string ToString()
		{
			var html = new StringBuilder( "<div class=\"dashboard\"" );
			if( this.RefreshInterval > 0 )
				html.Append( " data-refresh-interval=\"" + this.RefreshInterval + "\"" );
			if( this.UpdateCommand != null )
				html.Append( " data-update-command=\"" + WebUtility.HtmlEncode( this.UpdateCommand ) + "\"" );
			return html.Append( ">" ).Append( this.Contents ).Append( "</div>" ).ToString();
		}
	}
}
