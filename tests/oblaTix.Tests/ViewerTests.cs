/*
 * Checks that the control shows an opened report in its viewer and shows a changed parameter value
 * after refreshViewer. It also checks that setViewerDimension is reflected in the width and height
 * getters and raises the size-change event exactly once. The calls follow a host's order: create
 * the viewer, open the report, then hand the report to the viewer.
 */
using System.Linq;
using CrystalDecisions.Windows.Forms;
using Xunit;

namespace oblaTix.Tests
{
	public class ViewerTests
	{
		[Fact]
		public void ShowsTheReportInTheViewer()
		{
			string err;
			int sizeChanges = 0;
			OblaTix crystal = new OblaTix();
			crystal.OnChangeSizeViewer += () => sizeChanges++;
			crystal.createViewerControl(out err);
			crystal.openReport(ExtractTests.Report, out err);
			crystal.setReportDokumentToViewer(out err);
			// The shown text is read from the single viewer among the control's children.
			string shown = crystal.Controls.OfType<CrystalReportViewer>().Single().Text;
			Assert.StartsWith("Rechnung", shown);
			Assert.Contains("Kundennr: 4711", shown);
			Assert.Contains("Titel (DejaVu Serif 14): Rechnung", shown);
			crystal.addParameter("Kundennr", "1000", out err);
			crystal.refreshViewer(out err);
			Assert.Contains("Kundennr: 1000", crystal.Controls.OfType<CrystalReportViewer>().Single().Text);
			crystal.setViewerDimension(640, 480, out err);
			Assert.Equal(640, crystal.getViewerWidth(out err));
			Assert.Equal(480, crystal.getViewerHeight(out err));
			Assert.Equal("", err);
			Assert.Equal(1, sizeChanges);
		}
	}
}
