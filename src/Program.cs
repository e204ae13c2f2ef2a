using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace vGateReportViewer
{
	public class Program
	{
		/// <summary>
		/// -h prints the help. Without -r the splash and then the window; with -r (silent) no
		/// window: -g writes the report's parameters as JSON, else the report is rendered into
		/// the out file. Returns 1 after any failure, which ends in frmMessageBox and the log.
		/// </summary>
		[STAThread]
		public static int Main(string[] args)
		{
			Arguments arguments = new Arguments(args);
			if (arguments.Help() != null)
			{
				Console.Write(arguments.HelpStr());
				return 0;
			}

			Global.IsSilent = arguments.ReportName() != null;
			try
			{
				if (!InstalledRedistributables.CheckReportViewerRedistributable())
					return 1;

				frmSplash splash = new frmSplash();
				splash.Run();
				Application.DoEvents();
				if (Global.IsSilent)
				{
					splash.GetCloseNotifier()();
					Generate(arguments);
				}
				else
					ShowWindow(arguments, splash);
				return 0;
			}
			catch (Exception ex)
			{
				ShowError(ex);
				return 1;
			}
		}

		/// <summary>
		/// The window's start. It stands apart from Main, as Generate does, so that a missing
		/// viewer library fails at this call, inside Main's try, and not when Main is compiled.
		/// </summary>
		private static void ShowWindow(Arguments arguments, frmSplash splash)
		{
			Application.Run(new MainForm(arguments.InstanceID(), splash.GetCloseNotifier()));
		}

		/// <summary>
		/// The command line's work: the report's filters with their defaults, then -g's JSON, or
		/// the -p file's values and the rendered report. The out file defaults to the -r value
		/// plus the format in lower case.
		/// </summary>
		private static void Generate(Arguments arguments)
		{
			ReportRunner runner = new ReportRunner(Report.Find(arguments.ReportName()), arguments.InstanceID(), delegate { });
			string out_file = arguments.OutFile() ?? arguments.ReportName() + "." + arguments.ReportFormat().ToLower();
			if (arguments.GetParams())
			{
				File.WriteAllText(out_file, runner.ExportJson());
				return;
			}

			if (arguments.ParamsFile() != null)
				runner.ImportJson(File.ReadAllText(arguments.ParamsFile()));
			ReportViewer viewer = new ReportViewer();
			runner.Show(viewer);
			File.WriteAllBytes(out_file, viewer.LocalReport.Render(arguments.ReportFormat()));
		}

		/// <summary>
		/// The error box with the splash's error text; in silent mode it is only created, which
		/// writes the log line.
		/// </summary>
		internal static void ShowError(Exception ex)
		{
			string text;
			using (frmSplash splash = new frmSplash())
				text = splash.GetErrMsg();
			using (frmMessageBox box = new frmMessageBox(Application.ProductName, text, ex.Message, ex.StackTrace, frmMessageBox.MsgIcon.ERR))
			{
				if (!Global.IsSilent)
					box.ShowDialog();
			}
		}
	}
}
