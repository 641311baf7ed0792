/*
 * Declares an IDispatch-only COM interface of two parameterless void methods, which clients
 * address by the fixed dispatch IDs 1 and 2.
 */
using System;
using System.Runtime.InteropServices;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;


using Microsoft.Win32;

namespace oblaTix
{
  [Guid("7BD20046-DF8C-44A6-8F6B-687FAA26FA71")]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IOblaTixEvents
  {
   [DispId(1)]
   void OnChangeSizeViewer();
   [DispId(2)]
   void OnErrorCrystal();
  }
}
