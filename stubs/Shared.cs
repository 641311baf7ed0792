// Stand-in for the Crystal Reports runtime (CrystalDecisions.Shared): only the types and members that oblaTix calls.
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
	public enum ExportFormatType { NoFormat, CrystalReport, RichText, WordForWindows, Excel, PortableDocFormat, HTML32, HTML40, ExcelRecord, Text, CharacterSeparatedValues, TabSeperatedValues, EditableRTF, Xml, RPTR, ExcelWorkbook }

	// numbered as System.Drawing.Printing.PaperSourceKind
	public enum PaperSource { Upper = 1, Lower = 2, Middle = 3, Manual = 4, Envelope = 5, EnvManual = 6, Auto = 7, Tractor = 8, SmallFmt = 9, LargeFmt = 10, LargeCapacity = 11, Cassette = 14, FormSource = 15 }

	// numbered as System.Drawing.Printing.PaperKind
	public enum PaperSize
	{
		DefaultPaperSize, PaperLetter, PaperLetterSmall, PaperTabloid, PaperLedger, PaperLegal, PaperStatement, PaperExecutive, PaperA3, PaperA4, PaperA4Small,
		PaperA5, PaperB4, PaperB5, PaperFolio, PaperQuarto, Paper10x14, Paper11x17, PaperNote, PaperEnvelope9, PaperEnvelope10, PaperEnvelope11, PaperEnvelope12,
		PaperEnvelope14, PaperCsheet, PaperDsheet, PaperEsheet, PaperEnvelopeDL, PaperEnvelopeC5, PaperEnvelopeC3, PaperEnvelopeC4, PaperEnvelopeC6, PaperEnvelopeC65,
		PaperEnvelopeB4, PaperEnvelopeB5, PaperEnvelopeB6, PaperEnvelopeItaly, PaperEnvelopeMonarch, PaperEnvelopePersonal, PaperFanfoldUS, PaperFanfoldStdGerman, PaperFanfoldLegalGerman
	}

	// Simplex, Vertical and Horizontal as System.Drawing.Printing.Duplex
	public enum PrinterDuplex { Default = 0, Simplex = 1, Vertical = 2, Horizontal = 3 }

	public enum PaperOrientation { DefaultPaperOrientation, Portrait, Landscape }

	public enum ParameterType { ReportParameter }

	public enum ParameterValueKind { NumberParameter, CurrencyParameter, BooleanParameter, DateParameter, StringParameter, DateTimeParameter, TimeParameter }

	public enum PromptingKind { Discrete, Range, DiscreteAndRange }

	public enum DefaultValueDisplayType { Description, DescriptionAndValue }

	public enum DefaultValueSortMethod { ByValue, ByDescription }

	public enum DefaultValueSortOrder { NoSort, Ascending, Descending }

	public abstract class ParameterValue
	{
		public string Description { get; set; }
		public bool IsRange { get { return this is ParameterRangeValue; } }
	}

	public class ParameterDiscreteValue : ParameterValue
	{
		public object Value { get; set; }
	}

	/// <summary>
	/// In this stub a range value has no bounds, unlike Crystal Reports, whose ParameterRangeValue
	/// carries StartValue and EndValue.
	/// </summary>
	public class ParameterRangeValue : ParameterValue
	{
	}

	public class ParameterField
	{
		internal List<ParameterValue> fileValues = new List<ParameterValue>();
		public string Name { get; set; }
		public string ReportName { get; set; }
		public ParameterType ReportParameterType { get { return ParameterType.ReportParameter; } }
		public ParameterType ParameterType { get { return ParameterType.ReportParameter; } }
		public ParameterValueKind ParameterValueType { get; set; }
		public List<ParameterValue> CurrentValues { get; set; }
		public bool HasCurrentValue { get { return this.CurrentValues.Count > 0; } }
		public bool IsOptionalPrompt { get; set; }
		public bool AllowCustomValues { get; set; }
		public bool EnableNullValue { get; set; }
		public bool EnableAllowMultipleValue { get; set; }
		public string EditMask { get; set; }
		public string PromptText { get; set; }
		public PromptingKind PromptingType { get; set; }
		public DefaultValueDisplayType DefaultValueDisplayType { get; set; }
		public DefaultValueSortMethod DefaultValueSortMethod { get; set; }
		public DefaultValueSortOrder DefaultValueSortOrder { get; set; }
		public object MaximumValue { get; set; }
		public object MinimumValue { get; set; }
	}

	public class ConnectionInfo
	{
		public string ServerName { get; set; }
		public string DatabaseName { get; set; }
		public string UserID { get; set; }
		public string Password { get; set; }
	}

	public class InternalConnectionInfo : ConnectionInfo
	{
		public string Type { get; set; }
	}

	public class TableLogOnInfo
	{
		public ConnectionInfo ConnectionInfo { get; set; }
	}

	public struct PageMargins
	{
		public int leftMargin, topMargin, rightMargin, bottomMargin;

		public PageMargins(int left, int top, int right, int bottom)
		{
			this.leftMargin = left;
			this.topMargin = top;
			this.rightMargin = right;
			this.bottomMargin = bottom;
		}
	}
}

namespace CrystalDecisions.Shared.Json
{
	// the namespace is imported by oblaTix but none of its types are used
	internal static class Unused
	{
	}
}
