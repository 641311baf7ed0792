/*
 * Wraps a Crystal Reports viewer in a user control and gives derived classes three steps: hand the
 * viewer a report document, refresh it, and raise it above sibling controls. No step throws. Each
 * one sets its out message to empty on success, or to a prefixed message with the exception's text
 * on failure, and returns at once.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using System;
using System.Windows.Forms;

namespace oblaTix
{
	public class UserControlCrystalViewer : UserControl
	{
		private CrystalReportViewer crystalReportViewer;

		public UserControlCrystalViewer()
		{
			this.crystalReportViewer = new CrystalReportViewer();
			// Docking fills the whole control, so resizing the control also resizes the viewer
			// inside it.
			this.crystalReportViewer.Dock = DockStyle.Fill;
			this.Controls.Add(this.crystalReportViewer);
		}

/// <summary>
/// !!!  V01  !!!
/// </summary>
		protected void setReportSourceDokument(ReportDocument reportDocument, out string errorMsg)
		{
			try
			{
				this.crystalReportViewer.ReportSource = reportDocument;
			}
			catch (Exception ex)
			{
				errorMsg = "-E- Fehler setReportSourceDokument - " + ex.Message;
				return;
			}
			errorMsg = "";
		}

/// <summary>
/// !!!  V02  !!!
/// </summary>
		protected void updateViewer(out string errorMsg)
		{
			try
			{
				this.crystalReportViewer.RefreshReport();
			}
			catch (Exception ex)
			{
				errorMsg = "-E- Fehler updateViewer - " + ex.Message;
				return;
			}
			errorMsg = "";
		}

/// <summary>
/// !!!  V03  !!!
/// </summary>
		protected void BringToFrontViewer(out string errorMsg)
		{
			try
			{
				this.crystalReportViewer.BringToFront();
			}
			catch (Exception ex)
			{
				errorMsg = "-E- Fehler BringToFrontViewer - " + ex.Message;
				return;
			}
			errorMsg = "";
		}
	}
}
