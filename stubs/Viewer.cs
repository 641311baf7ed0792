// Stand-in for the Crystal Reports runtime (CrystalDecisions.Windows.Forms): a viewer that is a read-only text box
// showing the plain text rendering of its report.
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
	public class CrystalReportViewer : TextBox
	{
		private object reportSource;

		public CrystalReportViewer()
		{
			this.Multiline = true;
			this.ReadOnly = true;
			this.ScrollBars = ScrollBars.Both;
		}

		public int ActiveViewIndex { get; set; }
		public int ToolPanelWidth { get; set; }

		public object ReportSource
		{
			get { return this.reportSource; }
			set { this.reportSource = value; this.RefreshReport(); }
		}

		public void RefreshReport()
		{
			ReportDocument report = this.reportSource as ReportDocument;
			this.Lines = report == null ? new string[0] : string.Join("\n", report.Render()).Split('\n');
		}
	}
}
