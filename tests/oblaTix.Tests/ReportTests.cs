/*
 * Drives the control the way a host does and checks its report, parameter, connection,
 * print-option, font, refresh and registration calls against the sample report. Each call answers
 * through an out string, and a failing call also raises the error event and records the failing
 * function and text. HostedControl counts those events, so AssertError can demand exactly one and
 * then reset the count. Calls made before openReport get the same missing-document message. Item
 * accessors answer an index outside what loadParameter or loadConn loaded with empty, 0 or -1.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace oblaTix.Tests
{
	// called as a VB6 host calls the control: the events handled, the report opened, then the job's calls
	public abstract class HostedControl
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so every test starts with its own control
		/// and no report loaded.
		/// </summary>
		protected readonly OblaTix crystal = new OblaTix();
		/// <summary>
		/// Counts error events since the last AssertError. Tests end by asserting 0 when no call
		/// should have failed.
		/// </summary>
		protected int errors;
		/// <summary>
		/// Holds the out message of the most recent call only, so tests assert it right after the
		/// call they mean.
		/// </summary>
		protected string err;

		protected HostedControl()
		{
			this.crystal.OnErrorCrystal += () => this.errors++;
		}

		protected OblaTix Open()
		{
			this.crystal.openReport(ExtractTests.Report, out this.err);
			// Every test that needs a document opens it here, and opening must succeed with an
			// empty message.
			Assert.Equal("", this.err);
			return this.crystal;
		}

		protected void AssertError(string func, string txt)
		{
			// Exactly one event since the last reset is required, so a second failure, or an
			// earlier failure the test did not expect, fails here.
			Assert.Equal(1, this.errors);
			// The recorded function starts with the return type and method name, so only that
			// prefix is compared.
			Assert.StartsWith(func, this.crystal.getLastErrorFunc());
			Assert.Equal(txt, this.crystal.getLastErrorTxt());
			// Resetting the count lets the test check further failures one at a time.
			this.errors = 0;
		}
	}

	public class ReportTests : HostedControl
	{

		[Fact]
		public void OpensAReportAndAnswersAMissingFile()
		{
			// checkKlass answers 0 before a report is opened and 1 after.
			Assert.Equal(0, this.crystal.checkKlass());
			Assert.Equal(1, this.Open().checkKlass());
			Assert.Equal(0, this.errors);
			this.crystal.openReport("fehlt.rpt", out this.err);
			Assert.Contains("fehlt.rpt", this.err);
			this.AssertError("void openReport", this.err);
			// A control with no error handler attached still answers a missing file with the
			// message rather than failing.
			new OblaTix().openReport("fehlt.rpt", out this.err);
			Assert.Contains("fehlt.rpt", this.err);
		}

		[Fact]
		public void ReadsTheParametersAndTheirProperties()
		{
			OblaTix c = this.Open();
			// With 1, loadParameter loads and counts the main report's parameters only, three
			// here. Item indexes start at 1.
			Assert.Equal(3, c.loadParameter(1, out this.err));
			Assert.Equal("Kundennr", c.getParameterName(1, out this.err));
			Assert.Equal("4711", c.getParameterValue(1, out this.err));
			Assert.Equal("Mustermann", c.getParameterValueDescription(1, out this.err));
			Assert.Equal("NumberParameter", c.getParameterTyp(1, out this.err));
			// Main-report parameters have an empty report name. A subreport parameter carries its
			// subreport's name, as item 4 shows below.
			Assert.Equal("", c.getParameterReportname(1, out this.err));
			Assert.Equal("ReportParameter", c.getParameterReportTyp(1, out this.err));
			Assert.Equal("Kundennummer", c.getParameterPrompttext(1, out this.err));
			Assert.Equal("Discrete", c.getParameterPrompttyp(1, out this.err));
			Assert.Equal("99999", c.getParameterEditmask(1, out this.err));
			Assert.Equal("1", c.getParameterMinValue(1, out this.err));
			Assert.Equal("99999", c.getParameterMaxValue(1, out this.err));
			// Flags come back as the ints 1 or 0. The order here is optional prompt, custom
			// values, null value, multiple values, current value.
			Assert.Equal(new[] { 0, 1, 0, 0, 1 }, new[] { c.isParameterOptionalPrompt(1, out this.err), c.allowParameterCustomValues(1, out this.err),
				c.enableParameterNullValue(1, out this.err), c.enableParameterAllowMultipleValue(1, out this.err), c.hasParameterCurrentValue(1, out this.err) });
			Assert.Equal(3, c.getParameterDefaultCounts(1, out this.err));
			// Default values are indexed from 1 within the parameter. The third one has an empty
			// value but still has a description.
			Assert.Equal(new[] { "1000", "4711", "" }, new[] { 1, 2, 3 }.Select(m => c.getParameterDefaultValue(1, m, out this.err)));
			Assert.Equal(new[] { "Testkunde", "Mustermann", "Alle" }, new[] { 1, 2, 3 }.Select(m => c.getParameterDefValueDescription(1, m, out this.err)));
			Assert.Equal("DescriptionAndValue", c.getParameterDefValueDisplayType(1, out this.err));
			Assert.Equal("ByDescription", c.getParameterDefValueSortMethod(1, out this.err));
			Assert.Equal("Ascending", c.getParameterDefValueSortOrder(1, out this.err));
			Assert.Equal("", this.err);
			Assert.Equal(0, this.errors);
		}

		[Fact]
		public void ParameterFlagsAndSubreports()
		{
			OblaTix c = this.Open();
			c.loadParameter(1, out this.err);
			Assert.Equal(new[] { 0, 0, 1, 0, 0 }, new[] { c.isParameterOptionalPrompt(2, out this.err), c.allowParameterCustomValues(2, out this.err),
				c.enableParameterNullValue(2, out this.err), c.enableParameterAllowMultipleValue(2, out this.err), c.hasParameterCurrentValue(2, out this.err) });
			Assert.Equal("DiscreteAndRange", c.getParameterPrompttyp(2, out this.err));
			Assert.Equal(new[] { 1, 1 }, new[] { c.isParameterOptionalPrompt(3, out this.err), c.enableParameterAllowMultipleValue(3, out this.err) });
			Assert.Equal(0, c.getParameterDefaultCounts(3, out this.err));
			// With 0, the subreport's parameter is loaded too, as item 4 after the three
			// main-report items.
			Assert.Equal(4, c.loadParameter(0, out this.err));
			Assert.Equal("Artikelgruppe", c.getParameterName(4, out this.err));
			Assert.Equal("Positionen", c.getParameterReportname(4, out this.err));
			Assert.Equal("Alle", c.getParameterValue(4, out this.err));
			Assert.Equal(0, this.errors);
		}

		[Fact]
		public void ParametersAnswerAnUnknownItemAndAMissingReport()
		{
			// Without a document, loadParameter answers 0 and raises the error event once.
			Assert.Equal(0, this.crystal.loadParameter(1, out this.err));
			this.AssertError("int loadParameter", "-E- Kein Reportdokument geladen");
			this.Open().loadParameter(1, out this.err);
			// Index 4 is past the three items that loadParameter(1) loaded.
			Assert.Equal("", this.crystal.getParameterName(4, out this.err));
			this.AssertError("String getParameterName", "-E- Item nicht gefunden");
			// A default index past getParameterDefaultCounts, which is 3 for this parameter, is
			// also an unknown item.
			Assert.Equal("", this.crystal.getParameterDefaultValue(1, 4, out this.err));
			this.AssertError("String getParameterDefaultValue", "-E- Item nicht gefunden");
			// Index 0 is below the range that starts at 1. The int accessors answer -1 here, since
			// 0 is a valid flag value.
			Assert.Equal(-1, this.crystal.hasParameterCurrentValue(0, out this.err));
			this.AssertError("int hasParameterCurrentValue", "-E- Item nicht gefunden");
		}

		[Fact]
		public void SetsValuesByNameAndByIndex()
		{
			OblaTix c = this.Open();
			c.addParameter("Stichtag", "2026-12-31", out this.err);
			// addParameter accepts a null value. Reading it back later returns empty and raises a
			// null-value error.
			c.addParameter("Bemerkung", null, out this.err);
			// addParameterByIndex uses the indexes of the last loadParameter, so parameters are
			// loaded before the next call.
			c.loadParameter(1, out this.err);
			c.addParameterByIndex(1, "1000", out this.err);
			Assert.Equal("", this.err);
			// Loading again before reading picks up the values set above, and the count stays at
			// 3.
			Assert.Equal(3, c.loadParameter(1, out this.err));
			Assert.Equal("1000", c.getParameterValue(1, out this.err));
			Assert.Equal("2026-12-31", c.getParameterValue(2, out this.err));
			Assert.Equal(1, c.hasParameterCurrentValue(2, out this.err));
			Assert.Equal(0, this.errors);
			// Parameter 3 was set to null, so reading it returns empty with exactly one error
			// event.
			Assert.Equal("", c.getParameterValue(3, out this.err));
			this.AssertError("String getParameterValue", "-E- Value null");
			string pdf = Path.GetTempFileName();
			// Export format 5 writes a text whose content includes the parameter value set above.
			c.ExportToDisk(pdf, 5, out this.err);
			Assert.Contains("Stichtag: 2026-12-31", File.ReadAllText(pdf));
			Assert.Equal(0, this.errors);
		}

		[Fact]
		public void AnswersAnUnknownParameterOrIndex()
		{
			this.crystal.addParameter("Stichtag", "1", out this.err);
			this.AssertError("void addParameter", "-E- Kein Reportdokument geladen");
			this.Open().addParameter("Gibtsnicht", "1", out this.err);
			Assert.Contains("Gibtsnicht", this.err);
			this.AssertError("void addParameter", this.err);
			// Index 9 is beyond the report's parameters. Only the presence of a message and one
			// event are fixed, not the wording.
			this.crystal.addParameterByIndex(9, "1", out this.err);
			Assert.NotEqual("", this.err);
			this.AssertError("void addParameterByIndex", this.err);
		}

		[Fact]
		public void ExportsEveryFormat()
		{
			OblaTix c = this.Open();
			c.addParameter("Stichtag", "2026-12-31", out this.err);
			// Formats 0 to 17 are each accepted, and every one writes a file that starts with the
			// report's name.
			foreach (int formattyp in Enumerable.Range(0, 18))
			{
				string file = Path.GetTempFileName();
				c.ExportToDisk(file, formattyp, out this.err);
				Assert.Equal("", this.err);
				Assert.StartsWith("Rechnung", File.ReadAllText(file));
			}
			// getFormatOpt lists the formats as index:name pairs separated by semicolons, starting
			// at 0.
			Assert.StartsWith("0:NoFormat;1:CrystalReport;", c.getFormatOpt(out this.err));
			Assert.Equal(0, this.errors);
		}

		[Fact]
		public void ARequiredParameterWithoutValueEndsInTheParameterException()
		{
			string file = Path.GetTempFileName();
			// Without a document, the export fails before any parameter check.
			this.crystal.ExportToDisk(file, 5, out this.err);
			this.AssertError("void ExportToDisk", "-E- Kein Reportdokument geladen");
			// Stichtag has no value right after opening, so exporting fails with a message that
			// names it.
			this.Open().ExportToDisk(file, 5, out this.err);
			Assert.Contains("Stichtag", this.err);
			// The recorded error text is the out message with a marker appended, so the event text
			// and the out text differ in this case.
			this.AssertError("void ExportToDisk", this.err + " [Parameter-Exception]");
			// GetTempFileName creates the file, so this asserts that the failed export deletes it
			// rather than leaving it behind.
			Assert.False(File.Exists(file));
		}

		[Fact]
		public void ReadsAndChangesTheConnections()
		{
			OblaTix c = this.Open();
			// loadConn answers the number of connections, two here, and the accessors take a
			// 1-based index into them.
			Assert.Equal(2, c.loadConn(out this.err));
			Assert.Equal(new[] { "ODBC", "Warenwirtschaft", "ww", "report", "geheim" }, new[] { c.getConnTyp(1, out this.err),
				c.getConnServername(1, out this.err), c.getConnDatenbank(1, out this.err), c.getConnUserid(1, out this.err), c.getConnPasswd(1, out this.err) });
			Assert.Equal("Buchhaltung", c.getConnServername(2, out this.err));
			// The second argument 0 changes the server name of each main-report connection, while
			// the database names stay as they were.
			c.changeODBCDatabase("Neu", 0, out this.err);
			Assert.Equal("", this.err);
			Assert.Equal(2, c.loadConn(out this.err));
			Assert.Equal(new[] { "Neu", "Neu" }, new[] { c.getConnServername(1, out this.err), c.getConnServername(2, out this.err) });
			Assert.Equal("fibu", c.getConnDatenbank(2, out this.err));
			Assert.Equal(0, this.errors);
		}

		[Fact]
		public void ChangesTheSubreportsTablesOnRequest()
		{
			// Reads the server of the subreport's first table through the private field
			// myReportDocument by reflection.
			Func<string> subreportServer = () => this.Subreport().Database.Tables[0].LogOnInfo.ConnectionInfo.ServerName;
			this.Open().changeODBCDatabase("Neu", 0, out this.err);
			// With 0 the subreport's tables keep their server. With 1 they are changed as well.
			Assert.Equal("Warenwirtschaft", subreportServer());
			this.crystal.changeODBCDatabase("Neu", 1, out this.err);
			Assert.Equal("Neu", subreportServer());
			Assert.Equal(0, this.errors);
		}

		private CrystalDecisions.CrystalReports.Engine.ReportDocument Subreport()
		{
			// The helper depends on the field's name, so renaming myReportDocument breaks this
			// test.
			object report = typeof(OblaTix).GetField("myReportDocument", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(this.crystal);
			return ((CrystalDecisions.CrystalReports.Engine.ReportDocument)report).Subreports[0];
		}

		[Fact]
		public void ConnectionsAnswerAMissingReportAndAnUnknownItem()
		{
			Assert.Equal(0, this.crystal.loadConn(out this.err));
			this.AssertError("int loadConn", "-E- Kein Reportdokument geladen");
			this.crystal.changeODBCDatabase("Neu", 1, out this.err);
			this.AssertError("void changeODBCDatabase", "-E- Kein Reportdokument geladen");
			this.Open().loadConn(out this.err);
			// Index 3 is past the two connections that loadConn loaded.
			Assert.Equal("", this.crystal.getConnServername(3, out this.err));
			this.AssertError("String getConnServername", "-E- Item nicht gefunden");
		}

		[Fact]
		public void ReadsAndChangesThePrintOptions()
		{
			OblaTix c = this.Open();
			// getPrinterOption packs the settings into one string of name:value pairs separated by
			// " ;". The four margins are joined by ";".
			Assert.Equal("Drucker:Buero ;Papierfach:Upper ;Orientierung:Portrait ;Duplex:Simplex ;Groesse:PaperA4 ;Margins:0;0;0;0 ;ContentH:16838 ;ContentW:11906",
				c.getPrinterOption(0, out this.err));
			c.setPrintOptNoPrinter(true, out this.err);
			Assert.Equal(1, c.getPrintOptNoPrinter(out this.err));
			c.setPrintOptPrinterName("Lager", out this.err);
			// Setting a printer name clears the no-printer flag.
			Assert.Equal(0, c.getPrintOptNoPrinter(out this.err));
			c.setPrintOptPaperSourceKind(4, out this.err);
			c.setPrintOptPrinterDuplex(3, out this.err);
			c.setPrintOptPaperOrientation("Landscape", out this.err);
			c.setPrintOptPaperSize("PaperA5", out this.err);
			c.setPrintOptPageMargins(100, 200, 300, 400, out this.err);
			// In landscape the content sides swap: height 11906 - (100+300) = 11506 and width
			// 16838 - (200+400) = 16238. Here the first and third margins are taken from the
			// height, and the second and fourth from the width.
			Assert.Equal("Drucker:Lager ;Papierfach:Manual ;Orientierung:Landscape ;Duplex:Horizontal ;Groesse:PaperA5 ;Margins:100;200;300;400 ;ContentH:11506 ;ContentW:16238",
				c.getPrinterOption(0, out this.err));
			// The saved printer name stays the one from opening after the name is changed.
			Assert.Equal("Buero", c.getPrintOptSavedPrinterName(out this.err));
			int size;
			c.getPrintOptPaperSize(out size, out this.err);
			// getPrintOptPaperSize returns the size name and gives its numeric value through the
			// out parameter, 11 for PaperA5 here.
			Assert.Equal(11, size);
			c.setPrintOptPaperOrientation("Portrait", out this.err);
			// Back in portrait, the height is 16838 - (100+300) = 16438 and the width is 11906 -
			// (200+400) = 11306.
			Assert.Equal(16838 - 400, c.getPrintOptPageContentHeight(out this.err));
			Assert.Equal(11906 - 600, c.getPrintOptPageContentWidth(out this.err));
			Assert.Equal("", this.err);
			Assert.Equal(0, this.errors);
		}

		[Fact]
		public void EveryListedPrintOptionCanBeSet()
		{
			OblaTix c = this.Open();
			int size;
			// Every name offered by an option list must survive a round trip through its setter
			// and getter. The paper size names are trimmed because that list may carry spaces
			// around them.
			foreach (string name in c.getPaperSizeOpt(out this.err).Split(';').Select(n => n.Trim()))
			{
				c.setPrintOptPaperSize(name, out this.err);
				Assert.Equal(name, c.getPrintOptPaperSize(out size, out this.err));
			}
			foreach (string name in c.getPaperOrientationOpt(out this.err).Split(';'))
			{
				c.setPrintOptPaperOrientation(name, out this.err);
				Assert.Equal(name, c.getPrintOptPaperOrientation(out this.err));
			}
			foreach (string name in c.getDuplexOpt(out this.err).Split(';'))
			{
				// The duplex and paper source setters take the enum's int, so each listed name is
				// parsed to its value first.
				c.setPrintOptPrinterDuplex((int)Enum.Parse(typeof(CrystalDecisions.Shared.PrinterDuplex), name), out this.err);
				Assert.Equal(name, c.getPrintOptPrinterDuplex(out this.err));
			}
			foreach (string name in c.getPaperSourceOpt(out this.err).Split(';'))
			{
				c.setPrintOptPaperSourceKind((int)Enum.Parse(typeof(CrystalDecisions.Shared.PaperSource), name), out this.err);
				Assert.Equal(name, c.getPrintOptPaperSource(out this.err));
			}
			// An unknown size name falls back to DefaultPaperSize without raising an error event.
			c.setPrintOptPaperSize("A4", out this.err);
			Assert.Equal("DefaultPaperSize", c.getPrintOptPaperSize(out size, out this.err));
			c.setPrintOptPaperSourceKind(0, out this.err);
			// Paper source 0 is refused with a message in the out string only. The final check
			// shows that no error event fires.
			Assert.Equal("Ungültige Option in setPrintOptPaperSource()!", this.err);
			Assert.Equal(0, this.errors);
		}

		[Fact]
		public void PrintOptionsAnswerAMissingReport()
		{
			// Without a document, getters answer empty or -1, and both getters and setters raise
			// the error event.
			Assert.Equal("", this.crystal.getPrintOptPrinterName(out this.err));
			Assert.NotEqual("", this.err);
			this.AssertError("String getPrintOptPrinterName", this.err);
			this.crystal.setPrintOptPaperSize("PaperA4", out this.err);
			this.AssertError("void setPrintOptPaperSize", this.err);
			Assert.Equal(-1, this.crystal.getPrintOptPageContentWidth(out this.err));
			this.AssertError("int getPrintOptPageContentWidth", this.err);
		}

		[Fact]
		public void ReadsAndChangesTheFontOfFieldsAndTexts()
		{
			OblaTix c = this.Open();
			Assert.Equal("DejaVu Sans", c.getObjectFont("Kundenname", out this.err));
			// Object names match regardless of case, as the lowercase lookups show.
			Assert.Equal(10f, c.getObjectFontsize("kundenname", out this.err));
			// The last argument picks what changes. With 0 only the font name changes and the size
			// stays at 10. With 1 only the size changes, and with 2 both change.
			c.changeObjectFont("Kundenname", "DejaVu Serif", 12, 0, out this.err);
			Assert.Equal("DejaVu Serif", c.getObjectFont("Kundenname", out this.err));
			Assert.Equal(10f, c.getObjectFontsize("Kundenname", out this.err));
			c.changeObjectFont("Kundenname", "DejaVu Sans Mono", 12, 1, out this.err);
			Assert.Equal("DejaVu Serif", c.getObjectFont("Kundenname", out this.err));
			Assert.Equal(12f, c.getObjectFontsize("Kundenname", out this.err));
			c.changeObjectFont("betrag", "DejaVu Sans", 11, 2, out this.err);
			Assert.Equal("DejaVu Sans", c.getObjectFont("Betrag", out this.err));
			Assert.Equal(11f, c.getObjectFontsize("Betrag", out this.err));
			// Text objects are changed the same way as fields.
			c.changeObjectFont("titel", "DejaVu Sans", 16, 2, out this.err);
			Assert.Equal("DejaVu Sans", c.getObjectFont("Titel", out this.err));
			Assert.Equal(16f, c.getObjectFontsize("Titel", out this.err));
			Assert.Equal("", this.err);
			Assert.Equal(0, this.errors);
		}

		[Fact]
		public void AnswersAnUnknownField()
		{
			OblaTix c = this.Open();
			c.changeObjectFont("Gibtsnicht", "DejaVu Sans", 11, 2, out this.err);
			this.AssertError("void changeObjectFont", "-E- Kein Feld Gibtsnicht");
			Assert.Equal("", c.getObjectFont("Gibtsnicht", out this.err));
			this.AssertError("String getObjectFont", "-E- Kein Feld Gibtsnicht");
			// The float getter answers 0 for an unknown field.
			Assert.Equal(0f, c.getObjectFontsize("Gibtsnicht", out this.err));
			this.AssertError("float getObjectFontsize", "-E- Kein Feld Gibtsnicht");
		}

		[Fact]
		public void RefreshDropsTheValuesSetSinceOpening()
		{
			OblaTix c = this.Open();
			c.addParameter("Kundennr", "1000", out this.err);
			c.changeODBCDatabase("Neu", 0, out this.err);
			c.loadParameter(1, out this.err);
			// Changing the database already dropped the value set just before it, so the value
			// from opening is back.
			Assert.Equal("4711", c.getParameterValue(1, out this.err));
			c.addParameter("Kundennr", "1000", out this.err);
			c.refreshDocument(out this.err);
			Assert.Equal("", this.err);
			c.loadParameter(1, out this.err);
			// refreshDocument drops the set value again. The connection change made earlier
			// survives, as the next check shows.
			Assert.Equal("4711", c.getParameterValue(1, out this.err));
			c.loadConn(out this.err);
			Assert.Equal("Neu", c.getConnServername(1, out this.err));
			Assert.Equal(0, this.errors);
		}

		[Fact]
		public void RegistersAndUnregistersTheControl()
		{
			// A random CLSID keeps the test away from existing registrations. The finally block
			// removes the whole key again.
			string clsid = "CLSID\\{" + Guid.NewGuid().ToString().ToUpper() + "}";
			Registry.ClassesRoot.CreateSubKey(clsid + "\\InprocServer32").Close();
			try
			{
				// RegisterClass takes the full key path including the hive name. It adds a Control
				// subkey and writes the assembly's CodeBase under InprocServer32.
				OblaTix.RegisterClass("HKEY_CLASSES_ROOT\\" + clsid);
				using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(clsid))
				{
					Assert.NotNull(key.OpenSubKey("Control"));
					Assert.Equal(typeof(OblaTix).Assembly.CodeBase, key.OpenSubKey("InprocServer32").GetValue("CodeBase"));
				}
				// Unregistering removes the Control subkey but leaves the CLSID key in place.
				OblaTix.UnregisterClass("HKEY_CLASSES_ROOT\\" + clsid);
				using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(clsid))
					Assert.Null(key.OpenSubKey("Control"));
			}
			finally
			{
				Registry.ClassesRoot.DeleteSubKeyTree(clsid);
			}
		}
	}
}
