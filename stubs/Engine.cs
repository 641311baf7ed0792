// Stand-in for the Crystal Reports runtime (CrystalDecisions.CrystalReports.Engine): only the types and members that
// oblaTix calls. It reads a plain XML description of a report (see README.md) and renders it as plain text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ParameterFieldCurrentValueException : Exception
	{
		public ParameterFieldCurrentValueException(string message) : base(message)
		{
		}
	}

	public class ParameterFieldDefinition
	{
		public string ParameterFieldName { get; set; }
		public List<ParameterValue> DefaultValues { get; set; }
	}

	public class DataDefinition
	{
		public List<ParameterFieldDefinition> ParameterFields { get; } = new List<ParameterFieldDefinition>();
	}

	public class Table
	{
		internal string type;
		private TableLogOnInfo logOnInfo;

		// a copy: a change takes effect through ApplyLogOnInfo
		public TableLogOnInfo LogOnInfo
		{
			get
			{
				ConnectionInfo c = this.logOnInfo.ConnectionInfo;
				return new TableLogOnInfo { ConnectionInfo = new ConnectionInfo { ServerName = c.ServerName, DatabaseName = c.DatabaseName, UserID = c.UserID, Password = c.Password } };
			}
		}

		public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
		{
			this.logOnInfo = logOnInfo;
		}
	}

	public class Database
	{
		public List<Table> Tables { get; } = new List<Table>();
	}

	public class PrintOptions
	{
		internal int width, height;
		public string PrinterName { get; set; }
		public string SavedPrinterName { get; internal set; }
		public bool NoPrinter { get; set; }
		public CrystalDecisions.Shared.PaperSize PaperSize { get; set; }
		public PaperOrientation PaperOrientation { get; set; }
		public PrinterDuplex PrinterDuplex { get; set; }
		public System.Drawing.Printing.PaperSource CustomPaperSource { get; set; }
		public CrystalDecisions.Shared.PaperSource PaperSource { get { return (CrystalDecisions.Shared.PaperSource)this.CustomPaperSource.RawKind; } }
		public PageMargins PageMargins { get; private set; }

		public void ApplyPageMargins(PageMargins margins)
		{
			this.PageMargins = margins;
		}

		// in twips
		public int PageContentWidth { get { return (this.PaperOrientation == PaperOrientation.Landscape ? this.height : this.width) - this.PageMargins.leftMargin - this.PageMargins.rightMargin; } }
		public int PageContentHeight { get { return (this.PaperOrientation == PaperOrientation.Landscape ? this.width : this.height) - this.PageMargins.topMargin - this.PageMargins.bottomMargin; } }
	}

	public enum ReportObjectKind { FieldObject, TextObject }

	public abstract class ReportObject
	{
		public string Name { get; set; }
		public abstract ReportObjectKind Kind { get; }
		public Font Font { get; private set; }

		public void ApplyFont(Font font)
		{
			this.Font = font;
		}
	}

	public class FieldObject : ReportObject
	{
		public override ReportObjectKind Kind { get { return ReportObjectKind.FieldObject; } }
	}

	public class TextObject : ReportObject
	{
		public string Text { get; set; }
		public override ReportObjectKind Kind { get { return ReportObjectKind.TextObject; } }
	}

	public class ReportObjects : List<ReportObject>
	{
		public ReportObject this[string name] { get { return this.Find(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase)); } }
	}

	public class Section
	{
		public ReportObjects ReportObjects { get; } = new ReportObjects();
	}

	public class Sections : List<Section>
	{
	}

	public class ReportDefinition
	{
		public Sections Sections { get; } = new Sections();

		// the objects of all sections
		public ReportObjects ReportObjects
		{
			get
			{
				ReportObjects all = new ReportObjects();
				foreach (Section section in this.Sections)
					all.AddRange(section.ReportObjects);
				return all;
			}
		}
	}

	public class ReportDocument
	{
		private string name = "";
		public List<ParameterField> ParameterFields { get; } = new List<ParameterField>();
		public DataDefinition DataDefinition { get; } = new DataDefinition();
		public Database Database { get; } = new Database();
		public List<ReportDocument> Subreports { get; } = new List<ReportDocument>();
		public PrintOptions PrintOptions { get; } = new PrintOptions();
		public ReportDefinition ReportDefinition { get; } = new ReportDefinition();

		/// <summary>
		/// In this stub, Load reads an XML report description, unlike Crystal Reports, which loads
		/// a compiled .rpt report file. A root element other than report throws
		/// InvalidDataException.
		/// </summary>
		public void Load(string filename)
		{
			XElement report = XDocument.Load(filename).Root;
			if (report.Name != "report")
				throw new InvalidDataException(filename + " is not a report file");
			this.Read(report, "");
		}

		private static T Attr<T>(XElement element, string name, T fallback) where T : struct
		{
			XAttribute attribute = element.Attribute(name);
			return attribute == null ? fallback : (T)Enum.Parse(typeof(T), attribute.Value);
		}

		private void Read(XElement report, string reportName)
		{
			this.name = (string)report.Attribute("name") ?? "";
			this.PrintOptions.SavedPrinterName = (string)report.Attribute("printer") ?? "";
			this.PrintOptions.PrinterName = this.PrintOptions.SavedPrinterName;
			this.PrintOptions.PaperSize = Attr(report, "paperSize", CrystalDecisions.Shared.PaperSize.DefaultPaperSize);
			this.PrintOptions.PaperOrientation = Attr(report, "orientation", PaperOrientation.DefaultPaperOrientation);
			this.PrintOptions.PrinterDuplex = Attr(report, "duplex", PrinterDuplex.Default);
			this.PrintOptions.CustomPaperSource = new System.Drawing.Printing.PaperSource { RawKind = (int)Attr(report, "paperSource", CrystalDecisions.Shared.PaperSource.Auto) };
			this.PrintOptions.width = (int?)report.Attribute("width") ?? 11906;
			this.PrintOptions.height = (int?)report.Attribute("height") ?? 16838;
			foreach (XElement p in report.Elements("parameter"))
			{
				ParameterField field = new ParameterField {
					Name = (string)p.Attribute("name"),
					ReportName = reportName,
					ParameterValueType = Attr(p, "type", ParameterValueKind.StringParameter),
					PromptText = (string)p.Attribute("prompt") ?? "",
					EditMask = (string)p.Attribute("editMask") ?? "",
					IsOptionalPrompt = (bool?)p.Attribute("optional") ?? false,
					AllowCustomValues = (bool?)p.Attribute("customValues") ?? false,
					EnableNullValue = (bool?)p.Attribute("nullValue") ?? false,
					EnableAllowMultipleValue = (bool?)p.Attribute("multipleValues") ?? false,
					PromptingType = Attr(p, "promptingType", PromptingKind.Discrete),
					DefaultValueDisplayType = Attr(p, "displayType", DefaultValueDisplayType.Description),
					DefaultValueSortMethod = Attr(p, "sortMethod", DefaultValueSortMethod.ByValue),
					DefaultValueSortOrder = Attr(p, "sortOrder", DefaultValueSortOrder.NoSort),
					MaximumValue = (string)p.Attribute("max"),
					MinimumValue = (string)p.Attribute("min")
				};
				if (p.Attribute("value") != null)
					field.fileValues.Add(new ParameterDiscreteValue { Value = (string)p.Attribute("value"), Description = (string)p.Attribute("valueDescription") ?? "" });
				field.CurrentValues = new List<ParameterValue>(field.fileValues);
				this.ParameterFields.Add(field);
				List<ParameterValue> defaults = new List<ParameterValue>();
				foreach (XElement d in p.Elements())
				{
					ParameterValue value = d.Name == "range" ? new ParameterRangeValue() : (ParameterValue)new ParameterDiscreteValue { Value = (string)d.Attribute("value") };
					value.Description = (string)d.Attribute("description");
					defaults.Add(value);
				}
				this.DataDefinition.ParameterFields.Add(new ParameterFieldDefinition { ParameterFieldName = field.Name, DefaultValues = defaults });
			}
			foreach (XElement t in report.Elements("table"))
			{
				Table table = new Table { type = (string)t.Attribute("type") ?? "" };
				table.ApplyLogOnInfo(new TableLogOnInfo { ConnectionInfo = new ConnectionInfo { ServerName = (string)t.Attribute("server") ?? "", DatabaseName = (string)t.Attribute("database") ?? "", UserID = (string)t.Attribute("user") ?? "", Password = (string)t.Attribute("password") ?? "" } });
				this.Database.Tables.Add(table);
			}
			foreach (XElement s in report.Elements("section"))
			{
				Section section = new Section();
				foreach (XElement o in s.Elements())
				{
					ReportObject reportObject = o.Name == "text" ? new TextObject { Text = o.Value } : (ReportObject)new FieldObject();
					reportObject.Name = (string)o.Attribute("name");
					reportObject.ApplyFont(new Font((string)o.Attribute("font"), (float)o.Attribute("size")));
					section.ReportObjects.Add(reportObject);
				}
				this.ReportDefinition.Sections.Add(section);
			}
			foreach (XElement s in report.Elements("subreport"))
			{
				ReportDocument subreport = new ReportDocument();
				subreport.Read(s, (string)s.Attribute("name"));
				this.Subreports.Add(subreport);
				this.ParameterFields.AddRange(subreport.ParameterFields);
				this.DataDefinition.ParameterFields.AddRange(subreport.DataDefinition.ParameterFields);
			}
		}

		// one connection for each distinct connection of the tables, as now applied
		public List<InternalConnectionInfo> DataSourceConnections
		{
			get
			{
				List<InternalConnectionInfo> connections = new List<InternalConnectionInfo>();
				foreach (Table table in this.Database.Tables)
				{
					ConnectionInfo c = table.LogOnInfo.ConnectionInfo;
					if (!connections.Exists(i => i.Type == table.type && i.ServerName == c.ServerName && i.DatabaseName == c.DatabaseName && i.UserID == c.UserID && i.Password == c.Password))
						connections.Add(new InternalConnectionInfo { Type = table.type, ServerName = c.ServerName, DatabaseName = c.DatabaseName, UserID = c.UserID, Password = c.Password });
				}
				return connections;
			}
		}

		public void SetParameterValue(string name, object value)
		{
			ParameterField field = this.ParameterFields.Find(f => f.ReportName == "" && f.Name == name);
			if (field == null)
				throw new ArgumentException("Unknown parameter " + name);
			field.CurrentValues = new List<ParameterValue> { new ParameterDiscreteValue { Value = value, Description = "" } };
		}

		// drops the values set since Load
		public void Refresh()
		{
			foreach (ParameterField field in this.ParameterFields)
				field.CurrentValues = new List<ParameterValue>(field.fileValues);
		}

		// one page a section
		internal List<string> Render()
		{
			List<string> pages = new List<string>();
			foreach (Section section in this.ReportDefinition.Sections)
			{
				StringBuilder page = new StringBuilder(this.name + Environment.NewLine);
				foreach (ParameterField field in this.ParameterFields.Where(f => f.ReportName == ""))
					page.AppendLine(field.Name + ": " + string.Join(", ", field.CurrentValues.OfType<ParameterDiscreteValue>().Select(v => v.Value)));
				foreach (ReportObject o in section.ReportObjects)
					page.AppendLine(o.Name + " (" + o.Font.Name + " " + o.Font.Size + ")" + (o is TextObject ? ": " + ((TextObject)o).Text : ""));
				pages.Add(page.ToString());
			}
			return pages;
		}

		/// <summary>
		/// formatType is ignored in this stub: every format gives the same plain text, one page per
		/// section with the pages joined by form feeds. Crystal Reports writes the file in the
		/// requested format, such as PDF or Excel.
		/// </summary>
		public void ExportToDisk(ExportFormatType formatType, string fileName)
		{
			foreach (ParameterField field in this.ParameterFields)
				if (field.ReportName == "" && !field.IsOptionalPrompt && !field.HasCurrentValue)
					throw new ParameterFieldCurrentValueException("Missing parameter value: " + field.Name);
			File.WriteAllText(fileName, string.Join("\f", this.Render()));
		}

		// the printer is a device: the pages go to standard output
		public void PrintToPrinter(System.Drawing.Printing.PrinterSettings printerSettings, System.Drawing.Printing.PageSettings pageSettings, bool collated)
		{
			// This stub writes the pages to standard output instead of sending them to a printer
			// as Crystal Reports does. pageSettings is never read, so paper size, margins and
			// orientation have no effect on the output.
			List<string> pages = this.Render();
			int first = 1, last = pages.Count;
			if (printerSettings.PrintRange == System.Drawing.Printing.PrintRange.SomePages)
			{
				first = printerSettings.FromPage;
				last = Math.Min(printerSettings.ToPage, pages.Count);
			}
			collated = collated || printerSettings.Collate;
			int count = last - first + 1, copies = printerSettings.Copies;
			for (int i = 0; i < count * copies; i++)
			{
				int page = first + (collated ? i % count : i / copies);
				Console.WriteLine("--- " + printerSettings.PrinterName + ": page " + page + ", copy " + (collated ? i / count + 1 : i % copies + 1) + " ---");
				Console.Write(pages[page - 1]);
			}
		}
	}
}
