using System;
using System.Windows.Forms;
using oblaTix;

namespace example
{
	// plays the VB6 host's part: a form that holds the control and shows the report named by the argument in its viewer
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			string errorMsg;
			Form form = new Form { Text = "oblaTix", Width = 800, Height = 600 };
			OblaTix crystal = new OblaTix();
			crystal.OnErrorCrystal += () => Console.WriteLine(crystal.getLastErrorFunc() + ": " + crystal.getLastErrorTxt());
			form.Controls.Add(crystal);
			crystal.createViewerControl(out errorMsg);
			crystal.openReport(args[0], out errorMsg);
			crystal.setReportDokumentToViewer(out errorMsg);
			crystal.setViewerDimension(800, 600, out errorMsg);
			Application.Run(form);
		}
	}
}
