using System;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace vGateReportViewer
{
    /// <summary>
    /// Values are signed steps of one, usable directly as an index offset.
    /// </summary>
    public enum Direction : int { UP = -1, DOWN = 1 }

    interface IFilterBase
    {
        string GetPrompt();
        string[] GetValue();
        string GetValueAsQueryParameter();
        Control GetControl();
    }
    interface IFilterExport
    {
        string[] ExportDisplayNames();
        string[] ExportValues();
        /// <summary>
        /// Marshalled as a one-byte bool for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        Boolean Multivalue();
        string ControlType();
    }
}
