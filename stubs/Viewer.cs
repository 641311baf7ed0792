// Stand-in for the Crystal Reports runtime (CrystalDecisions.Windows.Forms): a viewer that shows the plain text
// rendering of its report in a read-only text box.
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
	public class CrystalReportViewer : Control
	{
		private readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
		private object reportSource;

		public CrystalReportViewer()
		{
			this.Controls.Add(this.page);
		}

		public int ActiveViewIndex { get; set; }
		public BorderStyle BorderStyle { get; set; }
		public int ToolPanelWidth { get; set; }

		public object ReportSource
		{
			get { return this.reportSource; }
			set { this.reportSource = value; this.RefreshReport(); }
		}

		public void RefreshReport()
		{
			ReportDocument report = this.reportSource as ReportDocument;
			this.page.Lines = report == null ? new string[0] : string.Join("\f", report.Render()).Split('\n');
		}
	}
}
