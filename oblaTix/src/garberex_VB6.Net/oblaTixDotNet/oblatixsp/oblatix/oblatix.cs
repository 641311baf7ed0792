/*
 * Wraps a Crystal Reports ReportDocument in a COM-registered Windows Forms control. Through it a
 * COM client can load a report file, inspect and set its parameters, read data-source connections,
 * change the ODBC server, adjust print options and fonts, export to disk, print, and show the
 * report in the base viewer. openReport must run first, because it creates the single shared
 * document that almost every other method reads. loadParameter and loadConn then cache parameter
 * and connection data in dictionaries keyed by 1-based numbers, and the per-item getters read from
 * those caches. Nearly every method reports failure the same way: it fills its out errorMsg,
 * records the message and its own signature in lasterrortxt and lasterrorfunktion, and raises
 * OnErrorCrystal. Options such as paper sizes and orientations are exchanged as enum-name strings,
 * and the get*Opt methods return fixed ';'-separated lists of names.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using Microsoft.Win32;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using PaperSize = CrystalDecisions.Shared.PaperSize;

namespace oblaTix
{
	/// <summary>
	/// COM-visible control class. ClassInterfaceType.AutoDual exposes its public methods directly
	/// to COM clients, and ComSourceInterfaces routes its two events through IOblaTixEvents.
	/// Results come back as return values, int flags and out errorMsg strings, and caught
	/// exceptions are turned into those strings.
	/// </summary>
	[ProgId("oblaTix.OblaTix"), Guid("0D53A3E8-E51A-49C7-944E-E72A2064F938"), ClassInterface(ClassInterfaceType.AutoDual), ComSourceInterfaces(typeof(IOblaTixEvents))]
	public class OblaTix : UserControlCrystalViewer, IPellaViaInterface
	{
		/// <summary>
		/// Parameterless, so the size-change event carries no data; the client reads getViewerWidth
		/// and getViewerHeight afterwards.
		/// </summary>
		public delegate void OnChangeSizeViewer_Delegate();

		/// <summary>
		/// Also parameterless; once it fires, the client calls getLastErrorTxt and getLastErrorFunc
		/// for the details.
		/// </summary>
		public delegate void OnError_Delegate();
		
		/// <summary>
		/// Viewer whose properties are set in InitializeComponent.
		/// </summary>
		private CrystalReportViewer crystalReportViewer1;

		/// <summary>
		/// Raised through ViewerSizeChange once createViewerControl has subscribed to SizeChanged.
		/// </summary>
		public event OnChangeSizeViewer_Delegate OnChangeSizeViewer;
		
		/// <summary>
		/// Starts with an empty handler, so every error path can invoke it directly without a null
		/// check even when no client listens.
		/// </summary>
		public event OnError_Delegate OnErrorCrystal = delegate { };

		/// <summary>
		/// The one report that all operations act on. It is null until openReport runs and is
		/// replaced on each openReport call.
		/// </summary>
		private ReportDocument myReportDocument = null;

		/// <summary>
		/// Parameter snapshots keyed by 1-based id; loadParameter rebuilds this on every call.
		/// </summary>
		private Dictionary<int, parameter> parameters = new Dictionary<int, parameter>();

		/// <summary>
		/// Default value texts keyed by the pair (parameter id, 1-based default index).
		/// </summary>
		private Dictionary<KeyValuePair<int, int>, string> defValues = new Dictionary<KeyValuePair<int, int>, string>();

		/// <summary>
		/// Default value descriptions, stored under the same keys as defValues so the two
		/// dictionaries stay parallel.
		/// </summary>
		private Dictionary<KeyValuePair<int, int>, string> defDiscrip = new Dictionary<KeyValuePair<int, int>, string>();

		/// <summary>
		/// Connection snapshots keyed by 1-based id; loadConn rebuilds this on every call.
		/// </summary>
		private Dictionary<int, connection> connections = new Dictionary<int, connection>();

		/// <summary>
		/// Message of the latest error. Only the next error overwrites it.
		/// </summary>
		private string lasterrortxt = "";

		/// <summary>
		/// Signature text of the method that recorded lasterrortxt.
		/// </summary>
		private string lasterrorfunktion = "";

/// <summary>
/// !!!  000  !!!
/// </summary>
		public OblaTix()
		{
		}

/// <summary>
/// !!!  001  !!!
/// </summary>
		[ComRegisterFunction]
		public static void RegisterClass(string key)
		{
			// Runs when the assembly is registered for COM. The key it receives includes the hive
			// name, so the "HKEY_CLASSES_ROOT\" prefix is stripped before the key is opened under
			// ClassesRoot with write access. It then adds an empty "Control" subkey, which marks
			// the class as an ActiveX control for COM hosts. It also writes the assembly's
			// CodeBase into InprocServer32 so the assembly file can be located from the registry.
			// Either OpenSubKey returns null if its key is absent, and the following call would
			// then throw.
			StringBuilder registryKeyName = new StringBuilder(key);
			registryKeyName.Replace ("HKEY_CLASSES_ROOT\\", "");
			RegistryKey registryKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(registryKeyName.ToString (), true);
			// CreateSubKey opens the key if it already exists, so registering twice does not fail
			// here; the handle is needed only long enough to close it.
			RegistryKey close = registryKey.CreateSubKey ("Control");
			close.Close ();
			RegistryKey registryKeyInprocServer32 = registryKey.OpenSubKey ("InprocServer32", true);
			registryKeyInprocServer32.SetValue ("CodeBase", Assembly.GetExecutingAssembly ().CodeBase);
			registryKeyInprocServer32.Close ();
			registryKey.Close ();
		}

/// <summary>
/// !!!  002  !!!
/// </summary>
		[ComUnregisterFunction]
		public static void UnregisterClass(string key)
		{
			// Reverses the registration when the class is unregistered. It strips the same prefix,
			// then removes the "Control" subkey, passing false so a missing subkey is ignored
			// instead of throwing.
			StringBuilder registryKeyName = new StringBuilder(key);
			registryKeyName.Replace ("HKEY_CLASSES_ROOT\\", "");
			RegistryKey registryKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(registryKeyName.ToString (), true);
			registryKey.DeleteSubKey("Control", false);
			RegistryKey registryKeyInprocServer32 = registryKey.OpenSubKey ("InprocServer32", true);
			registryKeyInprocServer32.DeleteSubKey ("CodeBase", false);
			registryKey.Close ();
		}

/// <summary>
/// !!!  003  !!!
/// </summary>
		public int checkKlass()
		{
			// Tells a COM client whether openReport has created a document: 1 if one exists, 0
			// otherwise. It says nothing about whether Load succeeded, because openReport keeps
			// the new document even when loading fails.
			if (this.myReportDocument != null) {
				return 1;
			}
			return 0;
		}

/// <summary>
/// !!!  004  !!!
/// </summary>
		public void openReport(string filename, out string errorMsg)
		{
			// Creation and loading are caught separately, so the caller gets the message of the
			// step that failed; both share one signature string. A failed Load leaves the fresh,
			// unloaded document in myReportDocument, replacing any previously opened report.
			try {
				this.myReportDocument = new ReportDocument();
			} catch (Exception ex) {
				errorMsg = ex.Message;
				this.lasterrorfunktion = "void openReport(String filename,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return;
			}
			try {
				this.myReportDocument.Load(filename);
			} catch (Exception ex) {
				errorMsg = ex.Message;
				this.lasterrorfunktion = "void openReport(String filename,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return;
			}
			errorMsg = "";
		}

/// <summary>
/// !!!  005  !!!
/// </summary>
		public int loadParameter(int mainreport, out string errorMsg)
		{
			// Each call discards the previous caches, so ids handed out by an earlier call no
			// longer hold. It returns the number of parameters stored, or 0 with an error when no
			// document is open.
			this.parameters = new Dictionary<int, parameter>();
			this.defValues = new Dictionary<KeyValuePair<int, int>, string>();
			this.defDiscrip = new Dictionary<KeyValuePair<int, int>, string>();
			int num = 0;
			string paravalue = "";
			if (this.myReportDocument != null)
			{
				foreach (ParameterField parameterField in this.myReportDocument.ParameterFields)
				{
                    paravalue = "";
                    string paravaluedescrip = "";
                    // Parameters with an empty name are skipped entirely and use up no id, and
                    // only ReportParameter types are kept. A non-empty ReportName marks a
                    // subreport parameter: with mainreport 1 all of them are skipped, otherwise
                    // only names starting with "Pm-" or "Pm_". Example: main parameters A and B
                    // plus subreport parameters Pm-X and C give A=1, B=2 when mainreport is 1, and
                    // A=1, B=2, C=3 for any other value, in ParameterFields enumeration order.
                    if (parameterField.Name != "")
                    {
                        if (parameterField.ReportParameterType != ParameterType.ReportParameter)
                        {
                            continue;
                        }
                        if (parameterField.ReportName != "")
                        {
                            if (mainreport == 1)
                            {
                                continue;
                            }
                            if (parameterField.Name.StartsWith ("Pm-") || parameterField.Name.StartsWith ("Pm_"))
                            {
                                continue;
                            }
                        }
						// num is both the 1-based id and the running count that is returned. It
						// only advances for kept parameters, so the ids stay contiguous.
						num++;
						paravalue = "";
						paravaluedescrip = "";
						// Takes the first current value whose text is not empty. A range value
						// yields "" and the loop goes on. A discrete value with a null Value
						// yields null, which is not "" and so ends the loop; getParameterValue
						// later reports that case as "-E- Value null". With no current values,
						// both locals stay "".
						foreach (ParameterValue parameterValue in parameterField.CurrentValues)
						{
                            paravalue = parameterValue.IsRange ? "" : ((ParameterDiscreteValue)parameterValue).Value?.ToString();
                            paravaluedescrip = parameterValue.Description;
                            if (paravalue != "")
                            {
                                break;
                            }
						}
						// parameter is a struct: value is filled in here and copied into the
						// dictionary at the end. The default-value loop below reuses paravalue and
						// paravaluedescrip, but those later changes never reach the fields already
						// set from them.
						parameter value = default(parameter);
						value.paraname = parameterField.Name;
						value.paravalue = paravalue;
						// Enum-typed settings are stored as their ToString names, which the
						// getters return unchanged.
						value.valuetyp = parameterField.ParameterValueType.ToString();
						value.paravaluedescrip = paravaluedescrip;
						value.id = num;
						value.reportname = parameterField.ReportName;
						value.isOptionalPrompt = parameterField.IsOptionalPrompt;
						value.hasCurrentValue = parameterField.HasCurrentValue;
						value.allowCustomValues = parameterField.AllowCustomValues;
						value.enableNullValue = parameterField.EnableNullValue;
						value.enableAllowMultipleValue = parameterField.EnableAllowMultipleValue;
						value.paratyp = parameterField.ParameterType.ToString();
						value.editmask = parameterField.EditMask;
						value.prompttext = parameterField.PromptText;
						value.prompttyp = parameterField.PromptingType.ToString();
						value.defValueDisplayType = parameterField.DefaultValueDisplayType.ToString();
						value.defValueSortMethod = parameterField.DefaultValueSortMethod.ToString();
						value.defValueSortOrder = parameterField.DefaultValueSortOrder.ToString();
						// Missing bounds become "" rather than null, so getParameterMaxValue and
						// getParameterMinValue return them without raising an error.
						if (parameterField.MaximumValue != null)
						{
                            value.maxvalue = parameterField.MaximumValue.ToString();
						}
						else
						{
							value.maxvalue = "";
						}
						if (parameterField.MinimumValue != null)
						{
                            value.minvalue = parameterField.MinimumValue.ToString();
						}
						else
						{
							value.minvalue = "";
						}
						// Default values come from the definition in
						// DataDefinition.ParameterFields whose name matches exactly. Only the
						// first match is used, and if none matches, countDefValue keeps its
						// default of 0.
						int countDefValue = 0;
						foreach (ParameterFieldDefinition parameterFieldDefinition in this.myReportDocument.DataDefinition.ParameterFields)
						{
							if (parameterFieldDefinition.ParameterFieldName == parameterField.Name)
							{
								// Each default value gets a 1-based index under the parameter's
								// id, and its text and description go into the two parallel
								// dictionaries under the same key. Example: a third parameter with
								// defaults X and Y stores keys (3,1) and (3,2) and gets
								// countDefValue 2. Range defaults store "" as text, and a range
								// default without a description stores whatever paravaluedescrip
								// already held from the previous entry.
								foreach (ParameterValue defaultValue in parameterFieldDefinition.DefaultValues)
								{
                                    if (!defaultValue.IsRange)
                                    {
                                        ParameterDiscreteValue parameterDiscreteValue = (ParameterDiscreteValue)defaultValue;
                                        if (parameterDiscreteValue.Value != null)
                                        {
                                            paravalue = parameterDiscreteValue.Value.ToString();
                                        }
                                        else
                                        {
                                            paravalue = "";
                                        }
                                        if (parameterDiscreteValue.Description != null)
                                        {
                                            paravaluedescrip = parameterDiscreteValue.Description;
                                        }
                                        else
                                        {
                                            paravaluedescrip = "";
                                        }
                                    }
                                    else
                                    {
                                        ParameterRangeValue parameterRangeValue = (ParameterRangeValue)defaultValue;
                                        paravalue = "";
                                        if (parameterRangeValue.Description != null)
                                        {
                                            paravaluedescrip = parameterRangeValue.Description;
                                        }
                                    }
                                    countDefValue++;
                                    this.defValues.Add(new KeyValuePair<int, int>(num, countDefValue), paravalue);
                                    this.defDiscrip.Add(new KeyValuePair<int, int>(num, countDefValue), paravaluedescrip);
								}
								value.countDefValue = countDefValue;
								break;
							}
						}
						// Add would throw on a duplicate key, but num is unique within one call.
						this.parameters.Add(num, value);
					}
				}
			}
			else
			{
				// Without a document the caches stay empty after the reset above, and 0 is
				// returned.
				errorMsg = "-E- Kein Reportdokument geladen";
				this.lasterrorfunktion = "int loadParameter(int mainreport, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return num;
			}
			errorMsg = "";
			return num;
		}

/// <summary>
/// !!!  006  !!!
/// </summary>
		public string getParameterName(int item, out string errorMsg)
		{
			// Looks up a name cached by loadParameter; item is a 1-based id from the latest call.
			// An unknown id returns "" and raises the error event.
			string result = "";
			errorMsg = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].paraname;
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterName(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
			return result;
		}

/// <summary>
/// !!!  007  !!!
/// </summary>
		public void addParameter(string paraname, string paravalue, out string errorMsg)
		{
			// Sets a parameter by its report name, directly on the document rather than through
			// the cache, so it does not depend on loadParameter. The value is always passed as a
			// string. Any exception from SetParameterValue becomes errorMsg plus the error event.
			if (this.myReportDocument != null) {
				try {
					this.myReportDocument.SetParameterValue (paraname, paravalue);
				} catch (Exception ex) {
					errorMsg = ex.Message;
					this.lasterrorfunktion = "void addParameter(String paraname, String paravalue, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return;
				}
			} else {
				errorMsg = "-E- Kein Reportdokument geladen";
				this.lasterrorfunktion = "void addParameter(String paraname, String paravalue, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return;
			}
			errorMsg = "";
		}

/// <summary>
/// !!!  008  !!!
/// </summary>
		public void ExportToDisk(string output, int formattyp, out string errorMsg)
		{
			// Any existing file at output is deleted first. If the delete fails, the export is not
			// attempted and the delete error is reported.
			if (this.myReportDocument != null)
			{
				try
				{
					if (File.Exists(output))
					{
						File.Delete(output);
					}
				}
				catch (Exception ex)
				{
					errorMsg = ex.Message;
					this.lasterrorfunktion = "void ExportToDisk(String output, int formattyp, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return;
				}
				try
				{
					// formattyp selects the format. Codes 1 to 15 map to the named
					// ExportFormatType members below, and 16 is cast directly to the enum. Any
					// other number, including 0 and negatives, exports PDF. The numbering follows
					// the list from getFormatOpt, but code 0 listed there still reaches the PDF
					// default here.
					switch (formattyp)
					{
					case 1:
						this.myReportDocument.ExportToDisk(ExportFormatType.CrystalReport, output);
						break;
					case 2:
						this.myReportDocument.ExportToDisk(ExportFormatType.RichText, output);
						break;
					case 3:
						this.myReportDocument.ExportToDisk(ExportFormatType.WordForWindows, output);
						break;
					case 4:
						this.myReportDocument.ExportToDisk(ExportFormatType.Excel, output);
						break;
					case 5:
						this.myReportDocument.ExportToDisk(ExportFormatType.PortableDocFormat, output);
						break;
					case 6:
						this.myReportDocument.ExportToDisk(ExportFormatType.HTML32, output);
						break;
					case 7:
						this.myReportDocument.ExportToDisk(ExportFormatType.HTML40, output);
						break;
					case 8:
						this.myReportDocument.ExportToDisk(ExportFormatType.ExcelRecord, output);
						break;
					case 9:
						this.myReportDocument.ExportToDisk(ExportFormatType.Text, output);
						break;
					case 10:
						this.myReportDocument.ExportToDisk(ExportFormatType.CharacterSeparatedValues, output);
						break;
					case 11:
						this.myReportDocument.ExportToDisk(ExportFormatType.TabSeperatedValues, output);
						break;
					case 12:
						this.myReportDocument.ExportToDisk(ExportFormatType.EditableRTF, output);
						break;
					case 13:
						this.myReportDocument.ExportToDisk(ExportFormatType.Xml, output);
						break;
					case 14:
						this.myReportDocument.ExportToDisk(ExportFormatType.RPTR, output);
						break;
					case 15:
						this.myReportDocument.ExportToDisk(ExportFormatType.ExcelWorkbook, output);
						break;
					case 16:
						this.myReportDocument.ExportToDisk((ExportFormatType)16, output);
						break;
					default:
						this.myReportDocument.ExportToDisk(ExportFormatType.PortableDocFormat, output);
						break;
					}
				}
				catch (ParameterFieldCurrentValueException ex)
				{
					errorMsg = ex.Message;
					this.lasterrorfunktion = "void ExportToDisk(String output, int formattyp, out String errorMsg)";
					this.lasterrortxt = errorMsg + " [Parameter-Exception]";
					this.OnErrorCrystal();
					return;
				}
				catch (Exception ex)
				{
					errorMsg = ex.Message;
					this.lasterrorfunktion = "void ExportToDisk(String output, int formattyp, out String errorMsg)";
					this.lasterrortxt = errorMsg + " [Unbekannte Exception]";
					this.OnErrorCrystal();
					return;
				}
			}
			else
			{
				errorMsg = "-E- Kein Reportdokument geladen";
				this.lasterrorfunktion = "void ExportToDisk(String output, int formattyp, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return;
			}
			errorMsg = "";
		}

/// <summary>
/// !!!  009  !!!
/// </summary>
		public void changeODBCDatabase(string dns, int withSubReports, out string errorMsg)
		{
			// Points tables at the server name dns by changing only ServerName, keeping the
			// database, user and password already in each table's ConnectionInfo. Tables already
			// on that server are left untouched. Subreport tables are included only when
			// withSubReports is exactly 1, and the document is refreshed afterwards. Any exception
			// stops the remaining tables and is reported once.
			if (this.myReportDocument != null)
			{
				try
				{
					ConnectionInfo connectionInfo;
					TableLogOnInfo tableLogOnInfo;
					foreach (Table table in this.myReportDocument.Database.Tables)
					{
						tableLogOnInfo = table.LogOnInfo;
						connectionInfo = tableLogOnInfo.ConnectionInfo;
						if (connectionInfo.ServerName != dns)
						{
							connectionInfo.ServerName = dns;
							// The edited ConnectionInfo is put back into the log-on info, and the
							// change reaches the table through ApplyLogOnInfo.
							tableLogOnInfo.ConnectionInfo = connectionInfo;
							table.ApplyLogOnInfo(tableLogOnInfo);
						}
					}
					if (withSubReports == 1)
					{
						foreach (ReportDocument subreport in this.myReportDocument.Subreports)
						{
							foreach (Table table in subreport.Database.Tables)
							{
								tableLogOnInfo = table.LogOnInfo;
								connectionInfo = tableLogOnInfo.ConnectionInfo;
								if (connectionInfo.ServerName != dns)
								{
									connectionInfo.ServerName = dns;
									tableLogOnInfo.ConnectionInfo = connectionInfo;
									table.ApplyLogOnInfo(tableLogOnInfo);
								}
							}
						}
					}
					this.myReportDocument.Refresh();
				}
				catch (Exception ex)
				{
					errorMsg = ex.Message;
					this.lasterrorfunktion = "void changeODBCDatabase(String dns, int withSubReports, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return;
				}
				errorMsg = "";
			}
			else
			{
				errorMsg = "-E- Kein Reportdokument geladen";
				this.lasterrorfunktion = "void changeODBCDatabase(String dns, int withSubReports, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
		}

/// <summary>
/// !!!  010  !!!
/// </summary>
		public string getPrinterOption(int option, out string errorMsg)
		{
			// Builds one summary string from eight print-option getters, in the order printer,
			// paper source, orientation, duplex, paper size, margins, content height and content
			// width. Each getter overwrites errorMsg and reports its own failures, and errorMsg is
			// reset to "" at the end, so partial failures appear only through getLastErrorTxt.
			// Fields are separated by " ;", while the margins part uses plain ';'. Example:
			// "...Margins:10;20;30;40 ;ContentH:..." means a parser must split on " ;".
			string result = "";
			try {
				errorMsg = "";
				int num;
				result = string.Format ("Drucker:{0} ;Papierfach:{1} ;Orientierung:{2} ;Duplex:{3} ;Groesse:{4} ;Margins:{5} ;ContentH:{6} ;ContentW:{7}", new object[] {
						getPrintOptPrinterName (out errorMsg),
						getPrintOptPaperSource (out errorMsg),
						getPrintOptPaperOrientation (out errorMsg),
						getPrintOptPrinterDuplex (out errorMsg),
						getPrintOptPaperSize (out num, out errorMsg),
						getPrintOptPageMargins (out errorMsg),
						getPrintOptPageContentHeight (out errorMsg),
						getPrintOptPageContentWidth (out errorMsg)
					});
			} catch (Exception ex) {
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getPrinterOption(int option, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  011  !!!
/// </summary>
		public string getParameterValue(int item, out string errorMsg)
		{
			// Returns the current value cached by loadParameter. A cached null returns "" but
			// still raises the error event, so it can be told apart from a truly empty value only
			// through errorMsg.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].paravalue;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterValue(int item,out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterValue(int item,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  012  !!!
/// </summary>
		public string getVersion()
		{
			// Returns a constant from Constants and needs no document.
			return Constants.cVersion;
		}

/// <summary>
/// !!!  013  !!!
/// </summary>
		public string getParameterTyp(int item, out string errorMsg)
		{
			// Returns the ParameterValueType name cached at load time, with the same id lookup and
			// null handling as getParameterValue.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].valuetyp;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterTyp(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterTyp(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  014  !!!
/// </summary>
		public string getParameterReportname(int item, out string errorMsg)
		{
			// Returns the owning report name cached at load time. It is "" for main-report
			// parameters, since loadParameter treats an empty ReportName as belonging to the main
			// report.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].reportname;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterReportname(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterReportname(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  015  !!!
/// </summary>
		public int loadConn(out string errorMsg)
		{
			// Rebuilds the connection cache from DataSourceConnections with 1-based ids in
			// enumeration order, and returns the count. If reading any connection throws, the
			// method returns 0, but the connections added before the failure stay in the cache and
			// remain readable by id.
			this.connections = new Dictionary<int, connection>();
			int num = 0;
			if (this.myReportDocument != null)
			{
				try
				{
					foreach (InternalConnectionInfo internalConnectionInfo in this.myReportDocument.DataSourceConnections)
					{
						num++;
						connection value;
						value.typ = internalConnectionInfo.Type.ToString();
						value.id = num;
						value.server = internalConnectionInfo.ServerName;
						value.database = internalConnectionInfo.DatabaseName;
						value.userid = internalConnectionInfo.UserID;
						value.passwd = internalConnectionInfo.Password;
						this.connections.Add(value.id, value);
					}
				}
				catch (Exception ex)
				{
					errorMsg = ex.Message;
					this.lasterrorfunktion = "int loadConn(out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return 0;
				}
			}
			else
			{
				errorMsg = "-E- Kein Reportdokument geladen";
				this.lasterrorfunktion = "int loadConn(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return num;
			}
			errorMsg = "";
			return num;
		}

/// <summary>
/// !!!  016  !!!
/// </summary>
		public string getConnServername(int item, out string errorMsg)
		{
			// Connection getters read the snapshot taken by loadConn, so they do not reflect later
			// changes made by changeODBCDatabase until loadConn runs again. A null field returns
			// "" with an error, and so does an unknown id.
			string result = "";
			if (this.connections.ContainsKey(item))
			{
				result = this.connections[item].server;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getConnServername(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getConnServername(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  017  !!!
/// </summary>
		public string getConnDatenbank(int item, out string errorMsg)
		{
			// Database name of the cached connection, with the same lookup and null handling as
			// getConnServername.
			string result = "";
			if (this.connections.ContainsKey(item))
			{
				result = this.connections[item].database;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getConnDatenbank(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getConnDatenbank(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  018  !!!
/// </summary>
		public string getConnUserid(int item, out string errorMsg)
		{
			// User id of the cached connection, with the same lookup rules.
			string result = "";
			if (this.connections.ContainsKey(item))
			{
				result = this.connections[item].userid;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getConnUserid(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getConnUserid(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  019  !!!
/// </summary>
		public string getConnPasswd(int item, out string errorMsg)
		{
			// Returns the password text exactly as loadConn copied it from the connection.
			string result = "";
			if (this.connections.ContainsKey(item))
			{
				result = this.connections[item].passwd;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getConnPasswd(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getConnPasswd(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  020  !!!
/// </summary>
		public string getConnTyp(int item, out string errorMsg)
		{
			// The connection type is held as the name of the InternalConnectionInfo.Type enum
			// value.
			string result = "";
			if (this.connections.ContainsKey(item))
			{
				result = this.connections[item].typ;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getConnTyp(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getConnTyp(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  021  !!!
/// </summary>
		public string getPrintOptPrinterName(out string errorMsg)
		{
			// Print-option getters read myReportDocument with no null check. With no document
			// open, the resulting exception is caught and reported like any other, and the initial
			// "" is returned.
			string result = "";
			try
			{
				result = this.myReportDocument.PrintOptions.PrinterName;
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getPrintOptPrinterName( out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  022  !!!
/// </summary>
		public void setPrintOptPrinterName(string printername, out string errorMsg)
		{
			// NoPrinter is cleared before the printer name is set. The errorMsg from that call is
			// overwritten here; if it fails, it has already raised its own error event, and this
			// method still goes on to set the name.
			try
			{
				setPrintOptNoPrinter(false, out errorMsg);
				this.myReportDocument.PrintOptions.PrinterName = printername;
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "void setPrintOptPrinterName(String printername, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return;
			}
			errorMsg = "";
		}

/// <summary>
/// !!!  023  !!!
/// </summary>
		public string getPrintOptPaperSource(out string errorMsg)
		{
			string result = "";
			try
			{
				// Returns the PaperSource enum name. The matching setter,
				// setPrintOptPaperSourceKind, takes a numeric raw kind rather than this name.
				result = this.myReportDocument.PrintOptions.PaperSource.ToString();
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getPrintOptPaperSource(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  024  !!!
/// </summary>
		public void setPrintOptPaperSourceKind(int iRawKind, out string errorMsg)
		{
			errorMsg = "";
			try
			{
				// Only positive raw kinds are applied: a new PaperSource is installed as
				// CustomPaperSource and then its RawKind is set. Zero or negative values return an
				// error message but do not raise the event or update the last-error fields.
				// getPrinterInfo returns a raw kind suitable for this method.
				if (iRawKind > 0)
				{
					this.myReportDocument.PrintOptions.CustomPaperSource = new System.Drawing.Printing.PaperSource();
					this.myReportDocument.PrintOptions.CustomPaperSource.RawKind = iRawKind;
				}
				else
				{
					errorMsg = "Ungültige Option in setPrintOptPaperSource()!";
				}
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "void setPrintOptPaperSource(String papersource,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
		}

/// <summary>
/// !!!  025  !!!
/// </summary>
		public string getPrintOptPrinterDuplex(out string errorMsg)
		{
			string result = "";
			try
			{
				// Returns the name of the PrinterDuplex enum value.
				result = this.myReportDocument.PrintOptions.PrinterDuplex.ToString();
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getPrintOptPrinterDuplex(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  026  !!!
/// </summary>
		public void setPrintOptPrinterDuplex(int iPrinterduplex, out string errorMsg)
		{
			errorMsg = "";
			try
			{
				// The integer is cast straight to PrinterDuplex, and C# allows a number with no
				// matching member. Only an exception from the document reports an error.
				this.myReportDocument.PrintOptions.PrinterDuplex = (PrinterDuplex)iPrinterduplex;
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "void setPrintOptPrinterDuplex(String printerduplex,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
		}

/// <summary>
/// !!!  027  !!!
/// </summary>
		public string getPrintOptPaperOrientation(out string errorMsg)
		{
			string result = "";
			try
			{
				// Returns the PaperOrientation name, which setPrintOptPaperOrientation accepts
				// back.
				result = this.myReportDocument.PrintOptions.PaperOrientation.ToString();
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getPrintOptPaperOrientation(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  028  !!!
/// </summary>
		public void setPrintOptPaperOrientation(string paperorientation, out string errorMsg)
		{
			errorMsg = "";
			try
			{
				// Matching is exact and case-sensitive. Only "Landscape" and "Portrait" are
				// recognised; any other text, such as "DefaultPaperOrientation" or "landscape",
				// selects the default orientation without an error.
				switch (paperorientation)
				{
				case "Landscape":
					this.myReportDocument.PrintOptions.PaperOrientation = PaperOrientation.Landscape;
					break;
				case "Portrait":
					this.myReportDocument.PrintOptions.PaperOrientation = PaperOrientation.Portrait;
					break;
				default:
					this.myReportDocument.PrintOptions.PaperOrientation = PaperOrientation.DefaultPaperOrientation;
					break;
				}
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "void setPrintOptPaperOrientation(String paperorientation,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
		}

/// <summary>
/// !!!  029  !!!
/// </summary>
		public string getPrintOptPaperSize(out int iPapersize, out string errorMsg)
		{
			string result = "";
			iPapersize = 0;
			try
			{
				// Returns the enum name and, through iPapersize, its numeric value. iPapersize
				// stays 0 if reading fails.
				result = this.myReportDocument.PrintOptions.PaperSize.ToString();
				iPapersize = (int)this.myReportDocument.PrintOptions.PaperSize;
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getPrintOptPaperSize(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  030  !!!
/// </summary>
		public void setPrintOptPaperSize(string papersize, out string errorMsg)
		{
			errorMsg = "";
			try
			{
				// The case labels repeat the PaperSize member names, so a name returned by
				// getPrintOptPaperSize that appears here round-trips. Matching is exact, and
				// unknown text selects DefaultPaperSize with no error. A caller that splits
				// getPaperSizeOpt on ';' must trim the line breaks, because a token like
				// "\r\nPaperEnvelope11" matches no label and falls to the default.
				switch (papersize)
				{
				case "Paper10x14":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.Paper10x14;
					break;
				case "Paper11x17":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.Paper11x17;
					break;
				case "PaperA3":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperA3;
					break;
				case "PaperA4":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperA4;
					break;
				case "PaperA4Small":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperA4Small;
					break;
				case "PaperA5":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperA5;
					break;
				case "PaperB4":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperB4;
					break;
				case "PaperB5":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperB5;
					break;
				case "PaperCsheet":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperCsheet;
					break;
				case "PaperDsheet":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperDsheet;
					break;
				case "PaperEnvelope10":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelope10;
					break;
				case "PaperEnvelope11":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelope11;
					break;
				case "PaperEnvelope12":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelope12;
					break;
				case "PaperEnvelope14":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelope14;
					break;
				case "PaperEnvelope9":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelope9;
					break;
				case "PaperEnvelopeB4":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopeB4;
					break;
				case "PaperEnvelopeB5":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopeB5;
					break;
				case "PaperEnvelopeB6":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopeB6;
					break;
				case "PaperEnvelopeC3":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopeC3;
					break;
				case "PaperEnvelopeC4":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopeC4;
					break;
				case "PaperEnvelopeC5":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopeC5;
					break;
				case "PaperEnvelopeC6":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopeC6;
					break;
				case "PaperEnvelopeC65":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopeC65;
					break;
				case "PaperEnvelopeDL":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopeDL;
					break;
				case "PaperEnvelopeItaly":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopeItaly;
					break;
				case "PaperEnvelopeMonarch":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopeMonarch;
					break;
				case "PaperEnvelopePersonal":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEnvelopePersonal;
					break;
				case "PaperEsheet":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperEsheet;
					break;
				case "PaperExecutive":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperExecutive;
					break;
				case "PaperFanfoldLegalGerman":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperFanfoldLegalGerman;
					break;
				case "PaperFanfoldStdGerman":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperFanfoldStdGerman;
					break;
				case "PaperFanfoldUS":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperFanfoldUS;
					break;
				case "PaperFolio":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperFolio;
					break;
				case "PaperLedger":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperLedger;
					break;
				case "PaperLegal":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperLegal;
					break;
				case "PaperLetter":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperLetter;
					break;
				case "PaperLetterSmall":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperLetterSmall;
					break;
				case "PaperNote":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperNote;
					break;
				case "PaperQuarto":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperQuarto;
					break;
				case "PaperStatement":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperStatement;
					break;
				case "PaperTabloid":
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.PaperTabloid;
					break;
				default:
					this.myReportDocument.PrintOptions.PaperSize = PaperSize.DefaultPaperSize;
					break;
				}
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "void setPrintOptPaperSize(String papersize,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
		}

/// <summary>
/// !!!  031  !!!
/// </summary>
		public int getPrintOptPageContentHeight(out string errorMsg)
		{
			int result = -1;
			try
			{
				// Returns -1 when the value cannot be read, for instance with no document open;
				// otherwise the value comes as PrintOptions reports it.
				result = this.myReportDocument.PrintOptions.PageContentHeight;
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "int getPrintOptPageContentHeight(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  032  !!!
/// </summary>
		public int getPrintOptPageContentWidth(out string errorMsg)
		{
			int result = -1;
			try
			{
				// Width counterpart of getPrintOptPageContentHeight, also returning -1 on failure.
				result = this.myReportDocument.PrintOptions.PageContentWidth;
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "int getPrintOptPageContentWidth(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  033  !!!
/// </summary>
		public string getPrintOptPageMargins(out string errorMsg)
		{
			string text = "";
			errorMsg = "";
			try
			{
				PageMargins pageMargins = this.myReportDocument.PrintOptions.PageMargins;
                // Margins are joined as top;left;bottom;right, the same order in which
                // setPrintOptPageMargins takes its arguments. Example: top 10, left 20, bottom 30
                // and right 40 give "10;20;30;40".
                text = pageMargins.topMargin.ToString() + ";" + pageMargins.leftMargin.ToString() + ";";
				text = text + pageMargins.bottomMargin.ToString() + ";" + pageMargins.rightMargin.ToString();
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getPrintOptPageMargins(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return text;
			}
			return text;
		}

/// <summary>
/// !!!  034  !!!
/// </summary>
		public void setPrintOptPageMargins(int top, int left, int bottom, int right, out string errorMsg)
		{
			try
			{
				// The PageMargins constructor takes left, top, right, bottom, so the arguments are
				// reordered from this method's top, left, bottom, right order. Example:
				// setPrintOptPageMargins(10, 20, 30, 40) builds PageMargins(20, 10, 40, 30), which
				// getPrintOptPageMargins reads back as "10;20;30;40".
				this.myReportDocument.PrintOptions.ApplyPageMargins(new PageMargins(left, top, right, bottom));
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "void setPrintOptPageMargins(int top,int left,int bottom,int right,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return;
			}
			errorMsg = "";
		}

/// <summary>
/// !!!  035  !!!
/// </summary>
		public string getFormatOpt(out string errorMsg)
		{
			string result = "";
			try
			{
				// Lists the formattyp codes of ExportToDisk as code:name pairs separated by ';'.
				// Code 16, which ExportToDisk also handles, does not appear here.
				result = "0:NoFormat;1:CrystalReport;2:RichText;3:WordForWindows;4:Excel;5:PortableDocFormat;6:HTML32;7:HTML40;8:ExcelRecord;9:Text;10:CharacterSeparatedValues;11:TabSeperaedValues;12:EditableRTF;13:XML;14:RPTR;15:ExcelWorkbook";
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getFormatOpt(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  036  !!!
/// </summary>
		public string getPaperSourceOpt(out string errorMsg)
		{
			string result = "";
			try
			{
				// Returns a fixed list of paper source names, independent of the loaded report and
				// the printer.
				result = "Cassette;Envelope;EnvManual;FormSource;LargeCapacity;LargeFmt;Lower;Manual;Middle;SmallFmt;Tractor;Upper;Auto";
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getPaperSourceOpt(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  037  !!!
/// </summary>
		public string getDuplexOpt(out string errorMsg)
		{
			string result = "";
			try
			{
				// Fixed list of duplex names. setPrintOptPrinterDuplex takes a number, not one of
				// these names.
				result = "Horizontal;Simplex;Vertical;Default";
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getDuplexOpt(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  038  !!!
/// </summary>
		public string getPaperSizeOpt(out string errorMsg)
		{
			string result = "";
			try
			{
				// Fixed list of the names setPrintOptPaperSize accepts, ending with
				// DefaultPaperSize. The string contains CR-LF pairs after some of the separators.
				result = "Paper10x14;Paper11x17;PaperA3;PaperA4;PaperA4Small;PaperA5;PaperB4;PaperB5;PaperCsheet;PaperDsheet;PaperEnvelope10;\r\nPaperEnvelope11;PaperEnvelope12;PaperEnvelope14;PaperEnvelope9;PaperEnvelopeB4;PaperEnvelopeB5;PaperEnvelopeB6;PaperEnvelopeC3;PaperEnvelopeC4;\r\nPaperEnvelopeC5;PaperEnvelopeC6;PaperEnvelopeC65;PaperEnvelopeDL;PaperEnvelopeItaly;PaperEnvelopeMonarch;PaperEnvelopePersonal;PaperEsheet;PaperExecutive;\r\nPaperFanfoldLegalGerman;PaperFanfoldStdGerman;PaperFanfoldUS;PaperFolio;PaperLedger;PaperLegal;PaperLetter;PaperLetterSmall;PaperNote;PaperQuarto;PaperStatement;PaperTabloid;DefaultPaperSize";
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getPaperSizeOpt(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  039  !!!
/// </summary>
		public string getPaperOrientationOpt(out string errorMsg)
		{
			string result = "";
			try
			{
				// The three names are the setter's two explicit cases plus the name of its
				// default.
				result = "Landscape;Portrait;DefaultPaperOrientation";
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getPaperOrientationOpt(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  040  !!!
/// </summary>
		public int isParameterOptionalPrompt(int item, out string errorMsg)
		{
			// Boolean flags cached by loadParameter come back as 1 or 0, or as -1 with an error
			// when the id is unknown.
			int result = -1;
			if (this.parameters.ContainsKey(item))
			{
				result = (this.parameters[item].isOptionalPrompt ? 1 : 0);
				if (result < 0 || result > 1)
				{
					errorMsg = "-E- Value != 0 || 1";
					this.lasterrorfunktion = "int isParameterOptionalPrompt(int item,out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return result;
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "int isParameterOptionalPrompt(int item,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  041  !!!
/// </summary>
		public int allowParameterCustomValues(int item, out string errorMsg)
		{
			// Returns 1 when the parameter allows custom values, with the same lookup and -1
			// result as isParameterOptionalPrompt.
			int result = -1;
			if (this.parameters.ContainsKey(item))
			{
				result = (this.parameters[item].allowCustomValues ? 1 : 0);
				if (result < 0 || result > 1)
				{
					errorMsg = "-E- Value != 0 || 1";
					this.lasterrorfunktion = "int allowParameterCustomValues(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return result;
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "int allowParameterCustomValues(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  042  !!!
/// </summary>
		public int enableParameterNullValue(int item, out string errorMsg)
		{
			// Returns 1 when null values are enabled for the parameter, 0 otherwise, -1 for an
			// unknown id.
			int result = -1;
			if (this.parameters.ContainsKey(item))
			{
				result = (this.parameters[item].enableNullValue ? 1 : 0);
				if (result < 0 || result > 1)
				{
					errorMsg = "-E- Value != 0 || 1";
					this.lasterrorfunktion = "int enableParameterNullValue(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return result;
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "int enableParameterNullValue(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  043  !!!
/// </summary>
		public int enableParameterAllowMultipleValue(int item, out string errorMsg)
		{
			// Returns 1 when multiple values are allowed for the parameter, 0 otherwise, -1 for an
			// unknown id.
			int result = -1;
			if (this.parameters.ContainsKey(item))
			{
				result = (this.parameters[item].enableAllowMultipleValue ? 1 : 0);
				if (result < 0 || result > 1)
				{
					errorMsg = "-E- Value != 0 || 1";
					this.lasterrorfunktion = "int enableParameterAllowMultipleValue(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return result;
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "int enableParameterAllowMultipleValue(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  044  !!!
/// </summary>
		public int hasParameterCurrentValue(int item, out string errorMsg)
		{
			// Reflects HasCurrentValue at the time of loadParameter; values set later through
			// addParameter are not seen until loadParameter runs again.
			int result = -1;
			if (this.parameters.ContainsKey(item))
			{
				result = (this.parameters[item].hasCurrentValue ? 1 : 0);
				if (result < 0 || result > 1)
				{
					errorMsg = "-E- Value != 0 || 1";
					this.lasterrorfunktion = "int hasParameterCurrentValue(int item,out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return result;
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "int hasParameterCurrentValue(int item,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  045  !!!
/// </summary>
		public int getParameterDefaultCounts(int item, out string errorMsg)
		{
			// Returns how many default values loadParameter stored for the id, which is the
			// highest valid mark for getParameterDefaultValue and getParameterDefValueDescription.
			// It is 0 both when there are none and when the id is unknown; only errorMsg tells the
			// two apart.
			int result = 0;
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].countDefValue;
				if (result < 0)
				{
					errorMsg = "-E- Value < 0 ";
					this.lasterrorfunktion = "int getParameterDefaultCounts(int item,out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return result;
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "int getParameterDefaultCounts(int item,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  046  !!!
/// </summary>
		public string getParameterDefaultValue(int item, int mark, out string errorMsg)
		{
			// Looks up the mark-th default value (1-based) of parameter item. Example: item 3 with
			// two defaults accepts mark 1 and 2, while mark 0 or 3 reports "-E- Item nicht
			// gefunden". Range defaults were stored as "".
			string result = "";
			errorMsg = "";
			KeyValuePair<int, int> key = new KeyValuePair<int, int>(item, mark);
			if (this.defValues.ContainsKey(key))
			{
				result = this.defValues[key];
				if (result == null)
				{
					errorMsg = "-E- Value  null ";
					this.lasterrorfunktion = "String getParameterDefaultValue(int item, int mark,out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterDefaultValue(int item, int mark,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return "";
			}
			return result;
		}

/// <summary>
/// !!!  047  !!!
/// </summary>
		public string getParameterMinValue(int item, out string errorMsg)
		{
			// Returns the minimum as text, or "" when the parameter has none.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].minvalue;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterMinValue(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterMinValue(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  048  !!!
/// </summary>
		public string getParameterMaxValue(int item, out string errorMsg)
		{
			// Returns the maximum as text, or "" when the parameter has none.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].maxvalue;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterMaxValue(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterMaxValue(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  049  !!!
/// </summary>
		public string getParameterReportTyp(int item, out string errorMsg)
		{
			// Returns the ParameterType name cached as paratyp, which is different from the value
			// type returned by getParameterTyp.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].paratyp;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterReportTyp(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterReportTyp(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  050  !!!
/// </summary>
		public string getParameterEditmask(int item, out string errorMsg)
		{
			// Returns the edit mask cached at load time; a null mask is reported as an error.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].editmask;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterEditmask(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterEditmask(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  051  !!!
/// </summary>
		public string getParameterPrompttyp(int item, out string errorMsg)
		{
			// Returns the name of the PromptingType cached at load time.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].prompttyp;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterPrompttyp(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterPrompttyp(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  052  !!!
/// </summary>
		public string getParameterPrompttext(int item, out string errorMsg)
		{
			// Unlike the other parameter getters, a null prompt text returns "" with no error,
			// because errorMsg was already cleared above.
			string result = "";
			errorMsg = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].prompttext;
				if (result == null)
				{
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterPrompttext(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  053  !!!
/// </summary>
		public string getParameterDefValueDisplayType(int item, out string errorMsg)
		{
			// Returns the DefaultValueDisplayType name cached at load time.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].defValueDisplayType;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterDefValueDisplayType(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterDefValueDisplayType(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  054  !!!
/// </summary>
		public string getParameterDefValueSortMethod(int item, out string errorMsg)
		{
			// Returns the DefaultValueSortMethod name cached at load time.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].defValueSortMethod;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterDefValueSortMethod(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterDefValueSortMethod(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  055  !!!
/// </summary>
		public string getParameterDefValueSortOrder(int item, out string errorMsg)
		{
			// Returns the DefaultValueSortOrder name cached at load time.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].defValueSortOrder;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterDefValueSortOrder(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterDefValueSortOrder(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  056  !!!
/// </summary>
		public string getParameterValueDescription(int item, out string errorMsg)
		{
			// Returns the description of the current value chosen in loadParameter, not the
			// description of a default value.
			string result = "";
			if (this.parameters.ContainsKey(item))
			{
				result = this.parameters[item].paravaluedescrip;
				if (result == null)
				{
					errorMsg = "-E- Value null";
					this.lasterrorfunktion = "String getParameterValueDescription(int item, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterValueDescription(int item, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return result;
			}
			errorMsg = "";
			return result;
		}

/// <summary>
/// !!!  057  !!!
/// </summary>
		public string getParameterDefValueDescription(int item, int mask, out string errorMsg)
		{
			// Uses the same keys as getParameterDefaultValue but reads the parallel description
			// dictionary; mask here plays the role that mark plays there.
			string result = "";
			errorMsg = "";
			KeyValuePair<int, int> key = new KeyValuePair<int, int>(item, mask);
			if (this.defDiscrip.ContainsKey(key))
			{
				result = this.defDiscrip[key];
				if (result == null)
				{
					errorMsg = "-E- Value  null ";
					this.lasterrorfunktion = "String getParameterDefValueDescription(int item, int mask,out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return "";
				}
			}
			else
			{
				errorMsg = "-E- Item nicht gefunden";
				this.lasterrorfunktion = "String getParameterDefValueDescription(int item, int mask,out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return "";
			}
			return result;
		}

/// <summary>
/// !!!  058  !!!
/// </summary>
		public void changeObjectFont(string Feldname, string Fontname, int size, int changeTyp, out string errorMsg)
		{
			// Finds the first field or text object whose name matches Feldname ignoring case,
			// section by section, and reads its current font. A FieldObject is recognised only by
			// its exact runtime type name, while any TextObject matches through 'is'. A loaded
			// document is required.
			Font font = null;
			bool flag = false;
			errorMsg = "";
            Sections sections = this.myReportDocument.ReportDefinition.Sections;
			foreach (Section item in sections)
			{
				IEnumerator enumerator = item.ReportObjects.GetEnumerator();
				while (enumerator.MoveNext())
				{
					if (enumerator.Current != null && (enumerator.Current.GetType().ToString().Equals("CrystalDecisions.CrystalReports.Engine.FieldObject") || enumerator.Current is TextObject))
					{
						ReportObject reportObject = (ReportObject)enumerator.Current;
						string upperName = reportObject.Name.ToUpper();
						if (upperName == Feldname.ToUpper())
						{
							flag = true;
							font = (reportObject is TextObject) ? ((TextObject)reportObject).Font : ((FieldObject)reportObject).Font;
							break;
						}
					}
				}
				// The inner break only leaves the while loop, so this flag check is what stops the
				// scan of further sections.
				if (flag)
				{
					break;
				}
			}
			if (!flag)
			{
				errorMsg = "-E- Kein Feld " + Feldname;
				this.lasterrorfunktion = "void changeObjectFont(String Feldname, String Fontname, int size,int changeTyp, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
			else
			{
				float num = font.Size;
				string name = font.Name;
				// changeTyp decides what changes: any positive value replaces the size, and any
				// value other than 1 replaces the name. Example with an Arial 10 object and
				// arguments "Courier", 12: changeTyp 0 gives Courier 10, 1 gives Arial 12, 2 gives
				// Courier 12, and -1 gives Courier 10.
				if (changeTyp > 0)
				{
					num = size;
				}
				if (changeTyp != 1)
				{
					name = Fontname;
				}
				Font newFont = null;
				try
				{
					// The Font constructor throws for a size of 0 or less, and that case is
					// reported as a font error.
					newFont = new Font(name, num);
				}
				catch (Exception ex)
				{
					errorMsg = "-E- Font Systemfehler -" + ex.Message;
					this.lasterrorfunktion = "void changeObjectFont(String Feldname, String Fontname, int size,int changeTyp, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return;
				}
				if (newFont != null)
				{
					try
					{
						// The font is applied by looking the object up again through
						// ReportDefinition.ReportObjects with Feldname exactly as given, not
						// through the object found above, and the cast follows its Kind. Objects
						// of any other kind are rejected with their own error.
						switch (this.myReportDocument.ReportDefinition.ReportObjects[Feldname].Kind)
						{
                            case ReportObjectKind.FieldObject:
                                ((FieldObject)this.myReportDocument.ReportDefinition.ReportObjects[Feldname]).ApplyFont(newFont);
                                break;
                            case ReportObjectKind.TextObject:
                                ((TextObject)this.myReportDocument.ReportDefinition.ReportObjects[Feldname]).ApplyFont(newFont);
                                break;
                            default:
								errorMsg = "-E- Objektart nicht Text oder Field wird nicht unterstützt";
								this.lasterrorfunktion = "void changeObjectFont(String Feldname, String Fontname, int size,int changeTyp, out String errorMsg)";
								this.lasterrortxt = errorMsg;
								this.OnErrorCrystal();
								return;
						}
					}
					catch (Exception ex)
					{
						errorMsg = "-E- Report Objektfehler -" + ex.Message;
						this.lasterrorfunktion = "void changeObjectFont(String Feldname, String Fontname, int size,int changeTyp, out String errorMsg)";
						this.lasterrortxt = errorMsg;
						this.OnErrorCrystal();
						return;
					}
				}
				errorMsg = "";
			}
		}

/// <summary>
/// !!!  059  !!!
/// </summary>
		public string getObjectFont(string Feldname, out string errorMsg)
		{
			// Runs the same search as changeObjectFont and returns the font name, or "" with an
			// error when no field or text object matches.
			Font font = null;
			bool flag = false;
			errorMsg = "";
            Sections sections = this.myReportDocument.ReportDefinition.Sections;
			foreach (Section item in sections)
			{
				IEnumerator enumerator = item.ReportObjects.GetEnumerator();
				while (enumerator.MoveNext())
				{
					if (enumerator.Current != null && (enumerator.Current.GetType().ToString().Equals("CrystalDecisions.CrystalReports.Engine.FieldObject") || enumerator.Current is TextObject))
					{
						ReportObject reportObject = (ReportObject)enumerator.Current;
						string upperName = reportObject.Name.ToUpper();
						if (upperName == Feldname.ToUpper())
						{
							flag = true;
							font = (reportObject is TextObject) ? ((TextObject)reportObject).Font : ((FieldObject)reportObject).Font;
							break;
						}
					}
				}
				if (flag)
				{
					break;
				}
			}
			if (!flag)
			{
				errorMsg = "-E- Kein Feld " + Feldname;
				this.lasterrorfunktion = "String getObjectFont(String Feldname, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return "";
			}
			return font.Name;
		}

/// <summary>
/// !!!  060  !!!
/// </summary>
		public float getObjectFontsize(string Feldname, out string errorMsg)
		{
			// Runs the same search and returns the font size in points, or 0 with an error when
			// nothing matches.
			Font font = null;
			bool flag = false;
			errorMsg = "";
            Sections sections = this.myReportDocument.ReportDefinition.Sections;
			foreach (Section item in sections)
			{
				IEnumerator enumerator = item.ReportObjects.GetEnumerator();
				while (enumerator.MoveNext())
				{
					if (enumerator.Current != null && (enumerator.Current.GetType().ToString().Equals("CrystalDecisions.CrystalReports.Engine.FieldObject") || enumerator.Current is TextObject))
					{
						ReportObject reportObject = (ReportObject)enumerator.Current;
						string upperName = reportObject.Name.ToUpper();
						if (upperName == Feldname.ToUpper())
						{
							flag = true;
							font = (reportObject is TextObject) ? ((TextObject)reportObject).Font : ((FieldObject)reportObject).Font;
							break;
						}
					}
				}
				if (flag)
				{
					break;
				}
			}
			if (!flag)
			{
				errorMsg = "-E- Kein Feld " + Feldname;
				this.lasterrorfunktion = "float getObjectFontsize(String Feldname, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return 0f;
			}
			return font.Size;
		}

/// <summary>
/// !!!  061  !!!
/// </summary>
		public void createViewerControl(out string errorMsg)
		{
			// Updates the base viewer, brings it to the front, then subscribes ViewerSizeChange to
			// SizeChanged. Each further call adds another subscription, so OnChangeSizeViewer then
			// fires once per call made. errorMsg ends up holding what BringToFrontViewer returned.
			errorMsg = "";
			this.updateViewer(out errorMsg);
			this.BringToFrontViewer(out errorMsg);
			this.SizeChanged += this.ViewerSizeChange;
		}

/// <summary>
/// !!!  062  !!!
/// </summary>
		public void setReportDokumentToViewer(out string errorMsg)
		{
			// Hands the current document to the base viewer, then updates it and brings it to the
			// front. errorMsg holds the result of the last of these three calls unless an
			// exception reaches the catch.
			try
			{
				this.setReportSourceDokument(this.myReportDocument, out errorMsg);
				this.updateViewer(out errorMsg);
				this.BringToFrontViewer(out errorMsg);
			}
			catch (Exception ex)
			{
				errorMsg = "-E- " + ex.Message;
				this.lasterrorfunktion = "void setReportDokumentToViewer(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
		}

/// <summary>
/// !!!  063  !!!
/// </summary>
		public void refreshViewer(out string errorMsg)
		{
			errorMsg = "";
			try
			{
				// Unlike refreshDocument, this works on the control and its viewer rather than
				// calling Refresh on the document.
				base.Refresh();
				this.updateViewer(out errorMsg);
				this.BringToFrontViewer(out errorMsg);
			}
			catch (Exception ex)
			{
				errorMsg = "-E- Fehler refreshViewer - " + ex.Message;
				this.lasterrorfunktion = "void refreshViewer(out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
		}

/// <summary>
/// !!!  064  !!!
/// </summary>
		public void setViewerDimension(int w, int h, out string errorMsg)
		{
			errorMsg = "";
			try
			{
				// Sets the requested size and then docks the control to fill its parent, so the
				// parent's client area decides the final size once layout runs. A real size change
				// raises SizeChanged and, after createViewerControl, OnChangeSizeViewer.
				base.Size = new Size(w, h);
				base.Dock = DockStyle.Fill;
				this.BringToFront();
			}
			catch (Exception ex)
			{
				errorMsg = "-E- Fehler Dimension - " + ex.Message;
				this.lasterrorfunktion = "void setViewerDimension(int x, int y, int w, int h, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
		}

/// <summary>
/// !!!  065  !!!
/// </summary>
		public int getViewerWidth(out string errorMsg)
		{
			errorMsg = "";
			int result = 0;
			try
			{
				// Reports the control's current size, which after setViewerDimension follows the
				// docking rather than the requested width.
				result = this.Size.Width;
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "int getViewerWidth(out string errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
			return result;
		}

/// <summary>
/// !!!  066  !!!
/// </summary>
		public int getViewerHeight(out string errorMsg)
		{
			errorMsg = "";
			int result = 0;
			try
			{
				// Height counterpart of getViewerWidth, 0 if reading fails.
				result = this.Size.Height;
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "int getViewerHeight(out string errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
			}
			return result;
		}

/// <summary>
/// !!!  067  !!!
/// </summary>
		public string getLastErrorTxt()
		{
			// Returns the message of the most recent error from any method. A later success never
			// clears it, so it only tells something right after OnErrorCrystal fires or a
			// non-empty errorMsg comes back.
			return this.lasterrortxt;
		}

/// <summary>
/// !!!  068  !!!
/// </summary>
		public string getLastErrorFunc()
		{
			// Returns the signature text recorded together with that same error.
			return this.lasterrorfunktion;
		}

/// <summary>
/// !!!  069  !!!
/// </summary>
		public void setPrintOptNoPrinter(bool NoPrinter, out string errorMsg)
		{
			try
			{
				// NoPrinter is written only when it differs from the current value.
				if (this.myReportDocument.PrintOptions.NoPrinter != NoPrinter)
				{
					this.myReportDocument.PrintOptions.NoPrinter = NoPrinter;
				}
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "void setPrintOptNoPrinter(bool NoPrinter, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return;
			}
			errorMsg = "";
		}

/// <summary>
/// !!!  070  !!!
/// </summary>
		public int getPrintOptNoPrinter(out string errorMsg)
		{
			bool flag = false;
			errorMsg = "";
			try
			{
				// Returns 1 or 0 for the NoPrinter flag, or -1 if the flag cannot be read.
				flag = this.myReportDocument.PrintOptions.NoPrinter;
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "void setPrintOptNoPrinter(bool NoPrinter, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return -1;
			}
			if (!flag)
			{
				return 0;
			}
			return 1;
		}

/// <summary>
/// !!!  071  !!!
/// </summary>
		public void refreshDocument(out string errorMsg)
		{
			errorMsg = "";
			// Refreshes the document's data. With no document open it does nothing and leaves
			// errorMsg empty, unlike most other methods.
			if (this.myReportDocument != null)
			{
				try
				{
					this.myReportDocument.Refresh();
				}
				catch (Exception ex)
				{
					errorMsg = ex.Message;
					this.lasterrorfunktion = "void Refresh( out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
				}
			}
		}

/// <summary>
/// !!!  072  !!!
/// </summary>
		public string getPrintOptSavedPrinterName(out string errorMsg)
		{
			string savedPrinterName = "";
			try
			{
                // Reads SavedPrinterName, which is distinct from the PrinterName that
                // setPrintOptPrinterName changes.
                savedPrinterName = this.myReportDocument.PrintOptions.SavedPrinterName;
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
				this.lasterrorfunktion = "String getPrintOptSavedPrinterName( out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return savedPrinterName;
			}
			errorMsg = "";
			return savedPrinterName;
		}

/// <summary>
/// !!!  073  !!!
/// </summary>
		public int getPrinterInfo(string strPrinter, out int iPapersourceRawKind, out int iDuplex, out string errorMsg)
		{
			// Queries Windows printer settings for strPrinter and needs no report. It returns 1 on
			// success, with the raw kind of the default paper source and, only if the printer can
			// duplex, the Duplex value as an integer; otherwise iDuplex stays 0. An invalid
			// printer returns 0 with raw kind -1 and only an errorMsg, without the error event.
			iPapersourceRawKind = -1;
			iDuplex = 0;
			errorMsg = "";
			PrinterSettings printerSettings = new PrinterSettings();
			printerSettings.PrinterName = strPrinter;
			if (!printerSettings.IsValid)
			{
				errorMsg = "Drucker ungültig";
				return 0;
			}
			iPapersourceRawKind = printerSettings.DefaultPageSettings.PaperSource.RawKind;
			if (printerSettings.CanDuplex)
			{
				iDuplex = (int)printerSettings.Duplex;
			}
			return 1;
		}

/// <summary>
/// !!!  074  !!!
/// </summary>
		public void addParameterByIndex(int index, string paravalue, out string errorMsg)
		{
			if (this.myReportDocument != null) {
				try {
                    // index is an id from the latest loadParameter call, and its cached name is
                    // used to set the value. An unknown index throws KeyNotFoundException, which
                    // the catch reports like any report error.
                    this.myReportDocument.SetParameterValue(this.parameters[index].paraname, paravalue);
                } catch (Exception ex) {
					errorMsg = ex.Message;
					this.lasterrorfunktion = "void addParameterByIndex(int index, String paravalue, out String errorMsg)";
					this.lasterrortxt = errorMsg;
					this.OnErrorCrystal();
					return;
				}
			} else {
				errorMsg = "-E- Kein Reportdokument geladen";
				this.lasterrorfunktion = "void addParameterByIndex(int index, String paravalue, out String errorMsg)";
				this.lasterrortxt = errorMsg;
				this.OnErrorCrystal();
				return;
			}
			errorMsg = "";
		}

/// <summary>
/// !!!  075  !!!
/// </summary>
		private void ViewerSizeChange(object sender, EventArgs e)
		{
			// Forwards SizeChanged to the parameterless OnChangeSizeViewer event. The
			// null-conditional call is needed because this event, unlike OnErrorCrystal, has no
			// default handler.
			this.OnChangeSizeViewer?.Invoke();
		}

		/// <summary>
		/// Sets up crystalReportViewer1 as a bordered viewer docked to fill the control, with
		/// ActiveViewIndex -1 and a 150-pixel tool panel, and names the control "OblaTix".
		/// SuspendLayout and ResumeLayout(false) group the property changes without forcing an
		/// immediate layout pass.
		/// </summary>
		private void InitializeComponent()
		{
			this.crystalReportViewer1 = new CrystalReportViewer();
			this.SuspendLayout();
			this.crystalReportViewer1.ActiveViewIndex = -1;
			this.crystalReportViewer1.BorderStyle = BorderStyle.FixedSingle;
			this.crystalReportViewer1.Cursor = Cursors.Default;
			this.crystalReportViewer1.Dock = DockStyle.Fill;
			this.crystalReportViewer1.Location = new Point(0, 0);
			this.crystalReportViewer1.Margin = new Padding(2);
			this.crystalReportViewer1.Name = "crystalReportViewer1";
			this.crystalReportViewer1.Size = new Size(200, 246);
			this.crystalReportViewer1.TabIndex = 0;
			this.crystalReportViewer1.ToolPanelWidth = 150;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.Name = "OblaTix";
			this.ResumeLayout(false);
		}

        /// <summary>
        /// Prints report document to specified printer with copy and page range options
        /// </summary>
        /// <param name="printerName">Target printer name (empty string uses default printer)</param>
        /// <param name="copies">Number of copies to print (must be >= 1)</param>
        /// <param name="collated">True for collated printing, false for uncollated</param>
        /// <param name="startpage">Start page for page range (0 = all pages)</param>
        /// <param name="endpage">End page for page range (0 = all pages)</param>
        /// <param name="errorMsg">Error message if operation fails</param>
        public void printToPrinter(string printerName, int copies, bool collated, int startpage, int endpage, out string errorMsg)
        {
            errorMsg = "";
            
            // Validate that report document is loaded
            if (myReportDocument == null)
            {
                errorMsg = "-E- Kein Reportdokument geladen";
                lasterrorfunktion = "void printToPrinter(String printerName, int copies, bool collated, int startpage, int endpage, out String errorMsg)";
                lasterrortxt = errorMsg;
                OnErrorCrystal();
                return;
            }

            // Validate copies parameter
            if (copies <= 0)
            {
                errorMsg = "-E- Ungültige Anzahl Kopien: " + copies.ToString();
                lasterrorfunktion = "void printToPrinter(String printerName, int copies, bool collated, int startpage, int endpage, out String errorMsg)";
                lasterrortxt = errorMsg;
                OnErrorCrystal();
                return;
            }

            // Validate page range parameters
            if (startpage > 0 && endpage > 0 && startpage > endpage)
            {
                errorMsg = "-E- Startseite (" + startpage.ToString() + ") ist größer als Endseite (" + endpage.ToString() + ")";
                lasterrorfunktion = "void printToPrinter(String printerName, int copies, bool collated, int startpage, int endpage, out String errorMsg)";
                lasterrortxt = errorMsg;
                OnErrorCrystal();
                return;
            }

            // This runs after the ordering check, so a pair such as (5, -1) gets past that check
            // and is rejected here.
            if (startpage < 0 || endpage < 0)
            {
                errorMsg = "-E- Seitenzahlen dürfen nicht negativ sein";
                lasterrorfunktion = "void printToPrinter(String printerName, int copies, bool collated, int startpage, int endpage, out String errorMsg)";
                lasterrortxt = errorMsg;
                OnErrorCrystal();
                return;
            }

            PrinterSettings printerSettings = null;
            PageSettings pageSettings = null;
            
            try
            {
                // Initialize printer settings
                printerSettings = new PrinterSettings();
                pageSettings = new PageSettings(printerSettings);
                
                // Set printer name if specified
                if (!string.IsNullOrEmpty(printerName))
                {
                    printerSettings.PrinterName = printerName;
                    
                    // Verify printer is valid and available
                    if (!printerSettings.IsValid)
                    {
                        errorMsg = "-E- Drucker '" + printerName + "' ist nicht verfügbar oder existiert nicht";
                        lasterrorfunktion = "void printToPrinter(String printerName, int copies, bool collated, int startpage, int endpage, out String errorMsg)";
                        lasterrortxt = errorMsg;
                        OnErrorCrystal();
                        return;
                    }
                }

                // Validate copies range
                if (copies > 9999)
                {
                    errorMsg = "-E- Zu viele Kopien angefordert (Maximum: 9999)";
                    lasterrorfunktion = "void printToPrinter(String printerName, int copies, bool collated, int startpage, int endpage, out String errorMsg)";
                    lasterrortxt = errorMsg;
                    OnErrorCrystal();
                    return;
                }

                // Apply print settings
                printerSettings.Copies = (short)copies;
                printerSettings.Collate = collated;
                
                // Set page range if specified
                if (startpage > 0 && endpage > 0)
                {
                    // Example: startpage 2 and endpage 5 print pages 2 to 5, and 0 and 0 print all
                    // pages. A pair such as 3 and 0 is rejected below as a partial range.
                    printerSettings.PrintRange = PrintRange.SomePages;
                    printerSettings.FromPage = startpage;
                    printerSettings.ToPage = endpage;
                }
                else if (startpage > 0 || endpage > 0)
                {
                    // Partial page range specification is invalid
                    errorMsg = "-E- Wenn Seitenbereich angegeben wird, müssen sowohl Start- als auch Endseite > 0 sein";
                    lasterrorfunktion = "void printToPrinter(String printerName, int copies, bool collated, int startpage, int endpage, out String errorMsg)";
                    lasterrortxt = errorMsg;
                    OnErrorCrystal();
                    return;
                }
                else
                {
                    printerSettings.PrintRange = PrintRange.AllPages;
                }

                // Execute printing using Crystal Reports
                myReportDocument.PrintToPrinter(printerSettings, pageSettings, false);
            }
            catch (ArgumentException aex)
            {
                // Specific exception types get their own message prefix, and the last catch covers
                // anything else. All of them report through the same event and last-error fields.
                errorMsg = "-E- Ungültige Druckparameter: " + aex.Message;
                lasterrorfunktion = "void printToPrinter(String printerName, int copies, bool collated, int startpage, int endpage, out String errorMsg)";
                lasterrortxt = errorMsg;
                OnErrorCrystal();
            }
            catch (InvalidOperationException iex)
            {
                errorMsg = "-E- Druckvorgang nicht möglich: " + iex.Message;
                lasterrorfunktion = "void printToPrinter(String printerName, int copies, bool collated, int startpage, int endpage, out String errorMsg)";
                lasterrortxt = errorMsg;
                OnErrorCrystal();
            }
            catch (System.ComponentModel.Win32Exception wex)
            {
                errorMsg = "-E- Windows-Druckfehler: " + wex.Message;
                lasterrorfunktion = "void printToPrinter(String printerName, int copies, bool collated, int startpage, int endpage, out String errorMsg)";
                lasterrortxt = errorMsg;
                OnErrorCrystal();
            }
            catch (Exception ex)
            {
                errorMsg = "-E- Unerwarteter Fehler beim Drucken: " + ex.Message;
                lasterrorfunktion = "void printToPrinter(String printerName, int copies, bool collated, int startpage, int endpage, out String errorMsg)";
                lasterrortxt = errorMsg;
                OnErrorCrystal();
            }
        }

		/// <summary>
		/// Snapshot of one data-source connection taken by loadConn; id repeats the dictionary key.
		/// </summary>
		private struct connection
		{
			public int id;
			public string typ;
			public string database;
			public string server;
			public string userid;
			public string passwd;
		}

		/// <summary>
		/// Snapshot of one report parameter taken by loadParameter. id repeats the dictionary key,
		/// and countDefValue is the number of (id, n) entries stored in defValues and defDiscrip.
		/// Enum-valued properties are held as their names.
		/// </summary>
		private struct parameter
		{
			public int id;
			public int countDefValue;
			public string paraname;
			public string paravalue;
			public string paravaluedescrip;
			public string valuetyp;
			public string reportname;
			public string maxvalue;
			public string minvalue;
			public string editmask;
			public string paratyp;
			public string prompttext;
			public string prompttyp;
			public string defValueDisplayType;
			public string defValueSortMethod;
			public string defValueSortOrder;
			public bool hasCurrentValue;
			public bool isOptionalPrompt;
			public bool allowCustomValues;
			public bool enableNullValue;
			public bool enableAllowMultipleValue;
		}
	}
}
