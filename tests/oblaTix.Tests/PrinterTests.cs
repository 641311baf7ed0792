/*
 * Checks the control's printer calls against a print queue set up on the machine. The tests cover
 * reading the paper source and duplex setting, printing copies over page ranges collated or not,
 * and rejecting bad arguments. Printing runs through the shared output capture, and Print turns
 * each page marker line into a short "printer page copy" string for comparison.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace oblaTix.Tests
{
	// needs the CUPS queue Buero, the default printer (see README.md)
	public class PrinterTests : HostedControl
	{
		// the pages that the stand-in printed, as "printer page copy"
		private string[] Print(string printerName, int copies, bool collate, int startpage, int endpage)
		{
			string printed = ExtractTests.Printed(() => this.crystal.printToPrinter(printerName, copies, collate, startpage, endpage, out this.err));
			// For example, the marker for page 2 of copy 1 on Buero becomes "Buero 2 1".
			return Regex.Matches(printed, "--- (.*): page (\\d+), copy (\\d+) ---").Cast<Match>()
				.Select(m => m.Groups[1].Value + " " + m.Groups[2].Value + " " + m.Groups[3].Value).ToArray();
		}

		[Fact]
		public void ReadsTheQueuesPaperSourceAndDuplex()
		{
			PrinterSettings settings = new PrinterSettings { PrinterName = "Buero" };
			int rawKind, duplex;
			Assert.Equal(1, this.crystal.getPrinterInfo("Buero", out rawKind, out duplex, out this.err));
			Assert.Equal(settings.DefaultPageSettings.PaperSource.RawKind, rawKind);
			// Duplex is expected to match the queue's setting only when the queue can duplex;
			// otherwise it is expected to be 0.
			Assert.Equal(settings.CanDuplex ? (int)settings.Duplex : 0, duplex);
			Assert.Equal("", this.err);
		}

		[Fact]
		public void PrintsCopiesAndPageRangesCollatedOrNot()
		{
			this.Open();
			// With 0,0 as the range every page prints, two pages here. Collated output gives each
			// copy the whole range in turn.
			Assert.Equal(new[] { "Buero 1 1", "Buero 2 1", "Buero 1 2", "Buero 2 2" }, this.Print("Buero", 2, true, 0, 0));
			Assert.Equal(new[] { "Buero 2 1", "Buero 2 2" }, this.Print("Buero", 2, false, 2, 2));
			// An empty printer name still prints on Buero, the default queue. Uncollated output
			// prints all copies of one page before moving to the next page.
			Assert.Equal(new[] { "Buero 1 1", "Buero 1 2", "Buero 2 1", "Buero 2 2" }, this.Print("", 2, false, 1, 2));
			Assert.Equal("", this.err);
			Assert.Equal(0, this.errors);
		}

		[Fact]
		public void PrintingChecksItsArguments()
		{
			Action<int, int, int, string> check = (copies, startpage, endpage, message) => {
				Assert.Empty(this.Print("Buero", copies, true, startpage, endpage));
				Assert.Equal(message, this.err);
				this.AssertError("void printToPrinter", message);
			};
			check(1, 0, 0, "-E- Kein Reportdokument geladen");
			this.Open();
			check(0, 0, 0, "-E- Ungültige Anzahl Kopien: 0");
			check(10000, 0, 0, "-E- Zu viele Kopien angefordert (Maximum: 9999)");
			check(1, 2, 1, "-E- Startseite (2) ist größer als Endseite (1)");
			check(1, -1, 0, "-E- Seitenzahlen dürfen nicht negativ sein");
			check(1, 1, 0, "-E- Wenn Seitenbereich angegeben wird, müssen sowohl Start- als auch Endseite > 0 sein");
		}
	}
}
