/*
 * Declares a late-bound COM interface of 73 members, each with a fixed dispatch ID numbered 1
 * through 73 without gaps. Clients reach every member by those IDs rather than by declaration
 * order, so the numbers are the contract. All members except checkKlass, getVersion,
 * getLastErrorTxt and getLastErrorFunc report failure text through a trailing out string errorMsg
 * parameter. Many getters take an int item index, and flags cross the interface as int.
 */
using System;
using System.Runtime.InteropServices;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Shared.Json;
using CrystalDecisions.Windows.Forms;
using System.Windows.Forms;

using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

using Microsoft.Win32;

namespace oblaTix
{
    /// <summary>
    /// The GUID is the interface identity COM sees, so changing it detaches clients registered or
    /// built against it.
    /// </summary>
    [Guid("EAA4976A-45C3-4BC5-BC0B-E474F4C3C83F")]
   [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
   public interface IPellaViaInterface
   {
	[DispId(1)]
	int checkKlass();
	/// <summary>
	/// As with every out string here, the callee allocates the returned string and the COM caller
	/// frees it.
	/// </summary>
	[DispId(2)]
	void openReport(string filename,out string errorMsg);
	[DispId(3)]
	int loadParameter(int mainreport ,out string errorMsg);
	[DispId(4)]
	string getParameterName(int item, out string errorMsg);
	[DispId(5)]
	void addParameter(string paraname, string paravalue, out string errorMsg);
	[DispId(6)]
	void ExportToDisk(string output, int formattyp,out string errorMsg);
	[DispId(7)]
	void changeODBCDatabase(string dns,int withSubReports, out string errorMsg);
	[DispId(8)]
	string getPrinterOption(int option, out string errorMsg);
	[DispId(9)]
	void printToPrinter(string printerName, int copies, bool collate, int startpage, int endpage, out string errorMsg);
	[DispId(10)]
	string getParameterValue(int item, out string errorMsg);
	[DispId(11)]
    string getVersion();
	[DispId(12)]
	string getParameterTyp(int item, out string errorMsg);
	[DispId(13)]
	string getParameterReportname(int item, out string errorMsg);
	[DispId(14)]
	int loadConn(out string errorMsg);
	[DispId(15)]
	string getConnServername(int item, out string errorMsg);
	[DispId(16)]
	string getConnDatenbank(int item, out string errorMsg);
	[DispId(17)]
	string getConnUserid(int item, out string errorMsg);
	[DispId(18)]
	string getConnPasswd(int item, out string errorMsg);
	[DispId(19)]
	string getConnTyp(int item, out string errorMsg);
	[DispId(20)]
	string getPrintOptPrinterName(out string errorMsg);
	[DispId(21)]
	void setPrintOptPrinterName(string printername, out string errorMsg);
	[DispId(22)]
	string getPrintOptPaperSource(out string errorMsg);
	[DispId(23)]
	void setPrintOptPaperSourceKind(int iRawKind, out string errorMsg);
	[DispId(24)]
	string getPrintOptPrinterDuplex(out string errorMsg);
	[DispId(25)]
	void setPrintOptPrinterDuplex(int iPrinterduplex,out string errorMsg);
	[DispId(26)]
	string getPrintOptPaperOrientation(out string errorMsg);
	[DispId(27)]
	void setPrintOptPaperOrientation(string paperorientation,out string errorMsg);
	/// <summary>
	/// Returns the paper size as a string and also as an int through iPapersize, while the setter
	/// at DispId 29 accepts only the string form.
	/// </summary>
	[DispId(28)]
	string getPrintOptPaperSize(out int iPapersize, out string errorMsg);
	[DispId(29)]
	void setPrintOptPaperSize(string papersize, out string errorMsg);
	[DispId(30)]
	int getPrintOptPageContentHeight(out string errorMsg);
	[DispId(31)]
	int getPrintOptPageContentWidth(out string errorMsg);
	[DispId(32)]
	string getPrintOptPageMargins(out string errorMsg);
	[DispId(33)]
	void setPrintOptPageMargins(int top,int left,int bottom,int right, out string errorMsg);
	[DispId(34)]
	string getFormatOpt(out string errorMsg);
	[DispId(35)]
	string getPaperSourceOpt(out string errorMsg);
	[DispId(36)]
	string getDuplexOpt(out string errorMsg);
	[DispId(37)]
	string getPaperSizeOpt(out string errorMsg);
	[DispId(38)]
	string getPaperOrientationOpt(out string errorMsg);
	/// <summary>
	/// Like DispIds 40 to 43, returns int where a yes or no might be expected; the meaning of each
	/// value comes from the implementation, not this declaration.
	/// </summary>
	[DispId(39)]
	int isParameterOptionalPrompt(int item, out string errorMsg);
	[DispId(40)]
	int allowParameterCustomValues(int item, out string errorMsg);
	[DispId(41)]
	int enableParameterNullValue(int item, out string errorMsg);
	[DispId(42)]
	int enableParameterAllowMultipleValue(int item, out string errorMsg);
	[DispId(43)]
	int hasParameterCurrentValue(int item, out string errorMsg);
	[DispId(44)]
	int getParameterDefaultCounts(int item, out string errorMsg);
	/// <summary>
	/// Takes a second index, mark, besides item; DispId 56 takes a similar pair with the second
	/// named mask.
	/// </summary>
	[DispId(45)]
	string getParameterDefaultValue(int item, int mark, out string errorMsg);
	[DispId(46)]
	string getParameterMinValue(int item, out string errorMsg);
	[DispId(47)]
	string getParameterMaxValue(int item, out string errorMsg);
	[DispId(48)]
	string getParameterReportTyp(int item, out string errorMsg);
	[DispId(49)]
	string getParameterEditmask(int item, out string errorMsg);
	[DispId(50)]
	string getParameterPrompttyp(int item, out string errorMsg);
	[DispId(51)]
	string getParameterPrompttext(int item, out string errorMsg);
	[DispId(52)]
	string getParameterDefValueDisplayType(int item, out string errorMsg);
	[DispId(53)]
	string getParameterDefValueSortMethod(int item, out string errorMsg);
	[DispId(54)]
	string getParameterDefValueSortOrder(int item, out string errorMsg);
	[DispId(55)]
	string getParameterValueDescription(int item, out string errorMsg);
	[DispId(56)]
	string getParameterDefValueDescription(int item, int mask, out string errorMsg);
	/// <summary>
	/// The matching getters at DispIds 58 and 59 return the font name as a string and its size as a
	/// float, whereas this setter takes size as an int.
	/// </summary>
	[DispId(57)]
	void changeObjectFont(string Feldname, string Fontname, int size, int changesize, out string errorMsg);
	[DispId(58)]
	string getObjectFont(string Feldname, out string errorMsg);
	[DispId(59)]
	float getObjectFontsize(string Feldname, out string errorMsg);
	[DispId(60)]
	void createViewerControl(out string errorMsg);
	[DispId(61)]
	void setReportDokumentToViewer(out string errorMsg);
	[DispId(62)]
	void refreshViewer(out string errorMsg);
	[DispId(63)]
	void setViewerDimension(int w, int h, out string errorMsg);
	[DispId(64)]
	int getViewerWidth(out string errorMsg);
	[DispId(65)]
	int getViewerHeight(out string errorMsg);
	
	/// <summary>
	/// Neither this getter nor the next has an errorMsg parameter; both return their string
	/// directly.
	/// </summary>
	[DispId(66)]
	string getLastErrorTxt();
	[DispId(67)]
	string getLastErrorFunc();
	/// <summary>
	/// Takes the flag as bool, marshalled as a COM VARIANT_BOOL, while the getter at DispId 69
	/// returns it as int.
	/// </summary>
	[DispId(68)]
	void setPrintOptNoPrinter(bool NoPrinter, out string errorMsg);
	[DispId(69)]
	int getPrintOptNoPrinter(out string errorMsg);
		
	[DispId(70)]
	void refreshDocument(out string errorMsg);

	[DispId(71)]
	string getPrintOptSavedPrinterName(out string errorMsg);

	/// <summary>
	/// Besides its int result, fills two out ints, which have the same types as the parameters of
	/// DispIds 23 and 25.
	/// </summary>
	[DispId(72)]
	int getPrinterInfo(string strPrinter, out int iPapersourceRawKind, out int iDuplex, out string errorMsg);

	/// <summary>
	/// Takes an int index where addParameter at DispId 5 takes the string paraname.
	/// </summary>
	[DispId(73)]
	void addParameterByIndex(int index, string paravalue, out string errorMsg);
  }
}
