/*
 * Opens a report through the OblaTix library, reads its parameters and writes them as a flat XML
 * list to a file. The report path comes from the cd0056_reportpath environment variable, or else
 * the first argument. The optional second argument names the output file. Opening must succeed
 * before parameters are loaded and written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Windows.Forms;
using oblaTix;

namespace cd0056_extract
{
	static class Program
	{

		/// <summary>
		/// Shared library instance; Main creates it before any other call on it.
		/// </summary>
		private static OblaTix cdCRLib;

		private static string getVersion()
		{
			return "101";
		}

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			cdCRLib = new OblaTix();
			String cdCRLib_version = cdCRLib.getVersion();
			Console.WriteLine("CRLib-Version: " + cdCRLib_version);
			String extract_version = getVersion();
			Console.WriteLine("Exe-Version: " + extract_version);

			string cdCRLib_error;
			string reportpath = "";
			string xmloutputpath = "";

			// The environment variable takes precedence over args[0], yet args[1] is still read as
			// the output path, so with the variable set and arguments "a b" the output goes to
			// "b".
			string reportpath_env = Environment.GetEnvironmentVariable("cd0056_reportpath");
			if (!String.IsNullOrEmpty(reportpath_env))
			{
				reportpath = reportpath_env;
			}
			else if (args.Length > 0)
			{
				reportpath = args[0];
			}
			else
			{
				Console.WriteLine("Usage: reportpath [xmloutputpath]");
				return;
			}

			if (args.Length > 1)
			{
				xmloutputpath = args[1];
			}

			// A non-empty error string means failure: exit code 1 and no file is written.
			cdCRLib.openReport(reportpath, out cdCRLib_error);
			if (cdCRLib_error != "")
			{
				Console.WriteLine(cdCRLib_error);
				Environment.ExitCode = 1;
				return;
			}

			// The returned count drives the 1-based loop; zero or a negative count yields only the
			// empty reportparas root.
			int params_count = cdCRLib.loadParameter(1, out cdCRLib_error);

			List<string> xml = new List<string>();
			xml.Add("<reportparas>");

			for (int i = 1; i <= params_count; i++)
			{
				xml.Add("<reportpara>");
				string prompttext = cdCRLib.getParameterPrompttext(i, out cdCRLib_error);
				// SecurityElement.Escape replaces XML special characters such as < and &; valuetyp
				// below is written unescaped.
				xml.Add("<prompttext>" + SecurityElement.Escape(prompttext) + "</prompttext>");
				string paraname = cdCRLib.getParameterName(i, out cdCRLib_error);
				xml.Add("<paraname>" + SecurityElement.Escape(paraname) + "</paraname>");
				string valuetyp = cdCRLib.getParameterTyp(i, out cdCRLib_error);
				xml.Add("<valuetyp>" + valuetyp + "</valuetyp>");
				string paravalue = cdCRLib.getParameterValue(i, out cdCRLib_error);
				xml.Add("<paravalue>" + SecurityElement.Escape(paravalue) + "</paravalue>");
				string maxvalue = cdCRLib.getParameterMaxValue(i, out cdCRLib_error);
				xml.Add("<maxvalue>" + SecurityElement.Escape(maxvalue) + "</maxvalue>");
				string minvalue = cdCRLib.getParameterMinValue(i, out cdCRLib_error);
				xml.Add("<minvalue>" + SecurityElement.Escape(minvalue) + "</minvalue>");
				xml.Add("</reportpara>");
			}

			xml.Add("</reportparas>");

			string[] lines = xml.ToArray();

			// write to file
			if (xmloutputpath.Length == 0)
			{
				// With no output argument, C:\r\sales.rpt becomes sales.xml in the TEMP folder.
				xmloutputpath = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), Path.GetFileNameWithoutExtension(reportpath) + ".xml");
			}
			// StreamWriter overwrites any existing file, and the using block closes it.
			using (StreamWriter outputFile = new StreamWriter(xmloutputpath))
			{
				foreach (string line in lines)
					outputFile.WriteLine(line);
			}
		}

	}
}
