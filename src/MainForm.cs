/*
 * Builds the main window: a scrollable column of report bars loaded from the catalogue, a filter
 * panel with a View button, and a report viewer. Clicking a bar, or pressing Enter on the
 * highlighted one, creates a ReportRunner whose filter controls replace the old ones and whose
 * report is shown at once. The runner receives FiltersChanged as a callback that enables the View
 * button, and each successful run disables it again.
 */
using System;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace vGateReportViewer
{
    /// <summary>
    /// Values are index steps that ListKey adds to the highlighted position.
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
        [return: MarshalAs(UnmanagedType.U1)]
        Boolean Multivalue();
        string ControlType();
    }

    /// <summary>
    /// The report list on the left; on the right the opened report's filters, its "View report"
    /// button and the report viewer.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel pnlReports;
        private System.Windows.Forms.Panel pnlFilters;
        internal System.Windows.Forms.Button cmdView;
        internal Microsoft.Reporting.WinForms.ReportViewer rvReport;

        /// <summary>
        /// Bars in catalogue order; m_highlighted indexes this list, with -1 meaning no bar is
        /// highlighted yet.
        /// </summary>
        internal System.Collections.Generic.List<frmReportBar> m_bars = new System.Collections.Generic.List<frmReportBar>();
        internal int m_highlighted = -1;
        private string m_instance_id;
        private SplashCloseNotifier.Close m_close_splash;
        internal ReportRunner m_runner;

        public MainForm(string instance_id, SplashCloseNotifier.Close close_splash)
        {
            m_instance_id = instance_id;
            m_close_splash = close_splash;
            InitializeComponent();

            foreach (Report report in Report.LoadCatalogue())
            {
                frmReportBar bar = new frmReportBar(new ReportNotifier.ReportClicked(ReportClicked), new ReportNotifier.ReportClicked2(ReportClicked2),
                    report.Key, report.Name, report.Description);
                // Bars are stacked by position, so the third bar sits at 2 × DLG_HEIGHT.
                bar.Top = m_bars.Count * frmReportBar.DLG_HEIGHT;
                pnlReports.Controls.Add(bar);
                bar.FillParentContainer(SystemInformation.VerticalScrollBarWidth);
                m_bars.Add(bar);
            }
        }

        /// <summary>
        /// Controls are added in this order so that docking gives pnlReports the full left height,
        /// pnlFilters the top of the remaining width, and rvReport the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlReports = new System.Windows.Forms.Panel();
            this.pnlFilters = new System.Windows.Forms.Panel();
            this.cmdView = new System.Windows.Forms.Button();
            this.rvReport = new Microsoft.Reporting.WinForms.ReportViewer();
            this.pnlFilters.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlReports
            // 
            this.pnlReports.AutoScroll = true;
            this.pnlReports.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlReports.Name = "pnlReports";
            this.pnlReports.Width = frmReportBar.DLG_WIDTH + SystemInformation.VerticalScrollBarWidth;
            // 
            // pnlFilters
            // 
            this.pnlFilters.Controls.Add(this.cmdView);
            this.pnlFilters.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilters.Name = "pnlFilters";
            this.pnlFilters.Height = 40;
            // 
            // cmdView
            // 
            this.cmdView.Enabled = false;
            this.cmdView.Location = new System.Drawing.Point(680, 5);
            this.cmdView.Name = "cmdView";
            this.cmdView.Size = new System.Drawing.Size(100, 25);
            this.cmdView.Text = "View report";
            this.cmdView.Click += new System.EventHandler(this.cmdView_Click);
            // 
            // rvReport
            // 
            this.rvReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rvReport.Name = "rvReport";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1320, 700);
            this.Controls.Add(this.rvReport);
            this.Controls.Add(this.pnlFilters);
            this.Controls.Add(this.pnlReports);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "vGate Report Viewer";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.pnlFilters.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void MainForm_Load(object sender, System.EventArgs e)
        {
            m_close_splash();
        }

        /// <summary>
        /// Up and Down move the keyboard highlight, Enter opens the highlighted report, unless a
        /// filter has the focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Up and Down are consumed even when no move is possible, so they never reach the
            // focused control outside the filters.
            if (!pnlFilters.ContainsFocus && ListKey(keyData))
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        internal bool ListKey(Keys key)
        {
            if (key == Keys.Up || key == Keys.Down)
            {
                Direction direction = (key == Keys.Up ? Direction.UP : Direction.DOWN);
                // With nothing highlighted (-1), Down gives 0 and selects the first bar, while Up
                // gives -2 and is ignored.
                int next = m_highlighted + (int)direction;
                if (0 <= next && next < m_bars.Count)
                    Highlight(m_bars[next]);
                return true;
            }
            if (key == Keys.Enter && m_highlighted >= 0)
            {
                m_bars[m_highlighted].GoToReport();
                return true;
            }
            return false;
        }

        private void Highlight(frmReportBar bar)
        {
            if (m_highlighted >= 0)
                m_bars[m_highlighted].StopHighlight();
            m_highlighted = m_bars.IndexOf(bar);
            bar.StartHighlight();
            pnlReports.ScrollControlIntoView(bar);
        }

        public void ReportClicked2(frmReportBar bar)
        {
            Highlight(bar);
        }

        /// <summary>
        /// Builds the report's filters in place of the previous ones and shows the report with
        /// their defaults.
        /// </summary>
        public void ReportClicked(string key, string name)
        {
            try
            {
                // The runner is built before the old filters are touched, so if the lookup or
                // construction throws, the previous report's filters stay in place and the error
                // is shown.
                ReportRunner runner = new ReportRunner(Report.Find(key), m_instance_id, new FiltersChangedNotifier.Changed(FiltersChanged));
                if (m_runner != null)
                {
                    foreach (Control filter in m_runner.Filters)
                        filter.Dispose();
                }
                m_runner = runner;
                pnlFilters.Controls.AddRange(runner.Filters.ToArray());
                // Filters are laid out two per row: 3 filters give (3 + 1) / 2 = 2 rows and a
                // height of 10 + 2 × (30 + Y_GAP), never below the 40 that holds the View button
                // alone.
                int rows = (runner.Filters.Count + 1) / 2;
                pnlFilters.Height = Math.Max(40, 10 + rows * (30 + FilterFactory.Y_GAP));
                ShowReport();
            }
            catch (Exception ex)
            {
                Program.ShowError(ex);
            }
        }

        public void FiltersChanged()
        {
            cmdView.Enabled = true;
        }

        private void cmdView_Click(object sender, System.EventArgs e)
        {
            try
            {
                ShowReport();
            }
            catch (Exception ex)
            {
                Program.ShowError(ex);
            }
        }

        /// <summary>
        /// Runs the query into the viewer with the splash's wait text over the window.
        /// </summary>
        private void ShowReport()
        {
            frmSplash splash = new frmSplash();
            splash.Run(this);
            // Lets the splash paint before the query blocks the UI thread.
            Application.DoEvents();
            try
            {
                m_runner.Show(rvReport);
                // Runs only after a successful Show; if Show throws, the button keeps its state,
                // the finally block still closes the splash, and the exception passes to the
                // caller's error handler.
                cmdView.Enabled = false;
            }
            finally
            {
                splash.Close();
            }
        }
    }
}
