/*
 * Runs the extract program's entry point in-process with standard output captured, then checks the
 * parameter XML it writes from a report. The tests cover the main report's parameters with their
 * properties, escaping of markup characters, a missing report, the usage text when no arguments
 * are given, and a report path taken from an environment variable with output to the temp
 * directory. Parallel runs are turned off for the assembly because these tests change process-wide
 * state: the console writer, the exit code and environment variables.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace oblaTix.Tests
{
	public class ExtractTests
	{
		public static string Report = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rechnung.rpt");

		// what the action wrote to standard output
		public static string Printed(Action action)
		{
			// The previous writer is restored in finally, so an action that throws does not leave
			// later tests writing into this buffer.
			TextWriter stdout = Console.Out;
			StringWriter printed = new StringWriter();
			Console.SetOut(printed);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(stdout);
			}
			return printed.ToString();
		}

		// runs extract's own Main
		private static string RunExtract(params string[] args)
		{
			// Invoke passes the array as Main's single string[] argument. Wrapping it in an
			// object[] keeps the strings from being spread out as separate arguments.
			return Printed(() => Assembly.Load("extract").EntryPoint.Invoke(null, new object[] { args }));
		}

		[Fact]
		public void WritesTheMainReportParametersAsXml()
		{
			string xml = Path.GetTempFileName();
			string printed = RunExtract(Report, xml);
			Assert.Contains("CRLib-Version: 10311", printed);
			Assert.Contains("Exe-Version: 101", printed);
			string[] lines = File.ReadAllLines(xml);
			Assert.Equal("<reportparas>", lines[0]);
			Assert.Equal(new[] { "<reportpara>", "<prompttext>Kundennummer</prompttext>", "<paraname>Kundennr</paraname>", "<valuetyp>NumberParameter</valuetyp>",
				"<paravalue>4711</paravalue>", "<maxvalue>99999</maxvalue>", "<minvalue>1</minvalue>", "</reportpara>" }, lines.Skip(1).Take(8));
			// Exactly three parameters are written. The subreport's parameter, which ReportTests
			// reads as item 4 after loadParameter(0), is left out.
			Assert.Equal(3, Array.FindAll(lines, l => l == "<reportpara>").Length);
			Assert.Contains("<paraname>Bemerkung</paraname>", lines);
			Assert.DoesNotContain("<paraname>Artikelgruppe</paraname>", lines);
			Assert.Equal("</reportparas>", lines[lines.Length - 1]);
		}

		[Fact]
		public void EscapesWhatItWrites()
		{
			string report = Path.GetTempFileName(), xml = Path.GetTempFileName();
			File.WriteAllText(report, "<report><parameter name=\"Preis\" prompt=\"Preis &lt; 100 &amp; Rabatt\" value=\"5 &gt; 3\"/></report>");
			RunExtract(report, xml);
			XElement para = XDocument.Load(xml).Root.Element("reportpara");
			Assert.Equal("Preis < 100 & Rabatt", (string)para.Element("prompttext"));
			Assert.Equal("5 > 3", (string)para.Element("paravalue"));
		}

		[Fact]
		public void AnswersAMissingReportWithoutWritingTheXml()
		{
			string xml = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			try
			{
				Assert.Contains("fehlt.rpt", RunExtract("fehlt.rpt", xml));
				Assert.Equal(1, Environment.ExitCode);
			}
			finally
			{
				// The exit code belongs to the whole process, so it is reset even when an
				// assertion fails, before later tests run.
				Environment.ExitCode = 0;
			}
			Assert.False(File.Exists(xml));
		}

		[Fact]
		public void PrintsTheUsageWithoutArguments()
		{
			Assert.EndsWith("Usage: reportpath [xmloutputpath]" + Environment.NewLine, RunExtract());
		}

		[Fact]
		public void TakesTheReportFromTheEnvironmentAndWritesToTemp()
		{
			string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			// TEMP points at a fresh directory, so the output can be found by the report's name
			// with an xml extension. The report comes from the variable, not from the argument.
			Environment.SetEnvironmentVariable("TEMP", temp);
			Environment.SetEnvironmentVariable("cd0056_reportpath", Report);
			try
			{
				RunExtract("ignored.rpt");
			}
			finally
			{
				// The variable is cleared so that later runs take their report from the arguments
				// again.
				Environment.SetEnvironmentVariable("cd0056_reportpath", null);
			}
			Assert.Contains("<paraname>Kundennr</paraname>", File.ReadAllLines(Path.Combine(temp, "Rechnung.xml")));
		}
	}
}
