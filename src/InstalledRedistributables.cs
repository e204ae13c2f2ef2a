/*
 * Checks whether the Report Viewer control can be created, and reports a failure in a message box
 * unless the program runs silently.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.Runtime.InteropServices;
using Microsoft.Reporting.WinForms;

namespace vGateReportViewer
{
    public class InstalledRedistributables
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool CheckReportViewerRedistributable()
        {
            string MessageText;
            ReportViewer RV = null;

            try
            {
                // Creating an instance is the test itself; any exception from construction counts
                // as the package being unavailable.
                RV = new ReportViewer();
                return true;
            }
            catch (Exception ex)
            {
                MessageText = String.Format("Microsoft Report Viewer Redistributable package is neither installed nor missing. Error message: '{0}'", ex.Message);

                if (Global.IsSilent == false)
                {
                    MessageBox.Show(MessageText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
        }
    }
}
