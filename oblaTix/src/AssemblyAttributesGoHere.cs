using System.Drawing.Printing;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Shared.Json;
using CrystalDecisions.Windows.Forms;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;


using Microsoft.Win32;

[assembly: System.Security.SecurityCritical]
