/*
 * Runs Program.Main in the test process against the sample database and checks what it writes. The
 * constructor gives each test its own temporary folder and makes it the current directory, so
 * relative out files such as params.json land there. Dispose puts the old directory back, deletes
 * the folder and clears Global.IsSilent, which Main sets for every -r run. A failure is checked
 * through the last line of the log file beside the test binaries. The test for a missing viewer
 * library runs the exe in a separate process instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Xunit;

namespace vGateReportViewer.Tests
{
	/// <summary>
	/// Main with -h, -r, -g, -p, -o, -f and -i, on the sample database (db/reports.sql).
	/// </summary>
	public class CommandLineTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own random folder.
		/// </summary>
		private string m_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private string m_cwd = Directory.GetCurrentDirectory();

		public CommandLineTests()
		{
			Directory.CreateDirectory(m_dir);
			Directory.SetCurrentDirectory(m_dir);
		}

		public void Dispose()
		{
			Directory.SetCurrentDirectory(m_cwd);
			Directory.Delete(m_dir, true);
			// Global.IsSilent is static and Main leaves it true after a -r run; without this
			// reset, later tests would start silent.
			Global.IsSilent = false;
		}

		private static string LastLogLine()
		{
			// Main's error path appends one line per failure, so the last line belongs to the call
			// just made.
			return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vGateReportViewer.log")).Last();
		}

		[Fact]
		public void HelpPrintsTheUsage()
		{
			StringWriter output = new StringWriter();
			TextWriter stdout = Console.Out;
			// Main writes the help to Console.Out, so the test captures it. The finally block
			// restores the console even if the assert fails.
			Console.SetOut(output);
			try
			{
				Assert.Equal(0, Program.Main(new[] { "-h" }));
			}
			finally
			{
				Console.SetOut(stdout);
			}
			// Console.Write adds no newline, so the captured output must equal HelpStr exactly.
			Assert.Equal(new Arguments(new string[0]).HelpStr(), output.ToString());
		}

		[Fact]
		public void GetParamsWritesEveryParameterAsJson()
		{
			Assert.Equal(0, Program.Main(new[] { "-g", "-r", "Sales", "-o", "params.json" }));

			List<Dictionary<string, object>> parameters = new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(File.ReadAllText("params.json"));
			// ExportJson writes one entry per catalogue parameter, in catalogue order.
			Assert.Equal(new[] { "paid_only", "min_quantity", "product", "regions", "since", "from_time" }, parameters.Select(p => p["Name"]));
			Assert.Equal(new[] { "Checkbox", "Int", "Combobox", "MVCombobox", "DateTime", "Time" }, parameters.Select(p => p["ControlType"]));
			Assert.Equal("Product", parameters[2]["Prompt"]);
			// JavaScriptSerializer turns JSON arrays into ArrayList when it fills an object-valued
			// dictionary, hence the casts.
			Assert.Equal(new[] { "All products", "Keyboard", "Mouse", "Monitor" }, ((ArrayList)parameters[2]["DisplayNames"]).Cast<string>());
			Assert.Equal(new[] { "0", "1", "2", "3" }, ((ArrayList)parameters[2]["Values"]).Cast<string>());
			Assert.Equal(true, parameters[3]["Multivalue"]);
			// The multivalue default comes from the catalogue's comma-separated Default, split by
			// ReportRunner into the checked values.
			Assert.Equal(new[] { "E", "N", "S", "W" }, ((ArrayList)parameters[3]["Value"]).Cast<string>());
			Assert.Equal(new[] { "2026-01-01 00:00:00" }, ((ArrayList)parameters[4]["Value"]).Cast<string>());
		}

		[Fact]
		public void ParamsFileChangesTheGeneratedRows()
		{
			// "sales" matches the report's key, while "Sales" is its name, and Report.Find accepts
			// either.
			Assert.Equal(0, Program.Main(new[] { "-r", "sales", "-o", "default.txt", "-f", "CSV" }));
			Assert.Equal(0, Program.Main(new[] { "-g", "-r", "sales", "-o", "params.json" }));
			JavaScriptSerializer json = new JavaScriptSerializer();
			List<Dictionary<string, object>> parameters = json.Deserialize<List<Dictionary<string, object>>>(File.ReadAllText("params.json"));
			// Value stays a string array because ImportJson reads ParameterExport.Value. SetValue
			// takes only the first entry for a single-value filter.
			parameters[0]["Value"] = new[] { "True" };
			parameters[3]["Value"] = new[] { "S", "W" };
			// DateTime.Parse reads "12:00" as noon, which the Time filter takes.
			parameters[5]["Value"] = new[] { "12:00" };
			File.WriteAllText("edited.json", json.Serialize(parameters));

			Assert.Equal(0, Program.Main(new[] { "-r", "sales", "-o", "edited.txt", "-p", "edited.json" }));

			// Eleven lines are the title line, the column-name line and the nine rows that the
			// defaults select.
			Assert.Equal(11, File.ReadAllLines("default.txt").Length);
			string[] lines = File.ReadAllLines("edited.txt");
			// Render writes the display name, then the tab-joined column names, then one line per
			// row.
			Assert.Equal(new[] { "Sales", "id\tsold_at\tregion\tproduct\tquantity\tpaid" }, lines.Take(2));
			// The first column of each row is the id.
			Assert.Equal(new[] { "5", "9", "10" }, lines.Skip(2).Select(line => line.Split('\t')[0]));
		}

		[Fact]
		public void OutFileDefaultsToTheReportNameAndFormat()
		{
			// With -g and no -o, the out file is the report name plus ".json", because -g forces
			// the json format.
			Assert.Equal(0, Program.Main(new[] { "-g", "-r", "regions" }));
			Assert.True(File.Exists("regions.json"));
			Assert.Equal(0, Program.Main(new[] { "-r", "regions", "-f", "PDF" }));
			// Render begins with the report's display name whatever format is asked for, so the
			// .pdf file starts with the report name.
			Assert.StartsWith("Sales by region", File.ReadAllText("regions.pdf"));
		}

		[Fact]
		public void FailuresExitWithOneAndALogLineWithoutAWindow()
		{
			// Report.Find throws, Main catches the exception and ShowError creates the error box,
			// which writes the log line. Main then returns 1.
			Assert.Equal(1, Program.Main(new[] { "-r", "nosuch" }));
			Assert.Contains("Report 'nosuch' is not in the catalogue", LastLogLine());

			// Configuration.CreateConnection throws for a connection string name that is not in
			// App.config.
			Assert.Equal(1, Program.Main(new[] { "-r", "sales", "-i", "nosuch" }));
			Assert.Contains("Instance 'nosuch' is not in the configuration", LastLogLine());

			File.WriteAllText("bad.json", "[{\"Name\":\"min_quantity\",\"Value\":[\"x\"]}]");
			Assert.Equal(1, Program.Main(new[] { "-r", "sales", "-p", "bad.json" }));
			// The Int filter passes its text "x" unchanged into the query, so the database's own
			// error message ends up in the log.
			Assert.Contains("invalid input syntax for type integer", LastLogLine());
			// In silent mode the error box is created but never shown, so no form stays open.
			Assert.Empty(Application.OpenForms);
		}

		[Fact]
		public void MissingViewerLibraryExitsWithOneAndALogLine()
		{
			// Every file except the viewer library is copied, so the exe in m_dir runs without
			// that library.
			foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
				if (Path.GetFileName(file) != "Microsoft.ReportViewer.WinForms.dll")
					File.Copy(file, Path.Combine(m_dir, Path.GetFileName(file)));

			using (Process program = Process.Start(new ProcessStartInfo(Path.Combine(m_dir, "vGateReportViewer.exe"), "-r sales -o x.txt") { UseShellExecute = false }))
			{
				program.WaitForExit();
				Assert.Equal(1, program.ExitCode);
			}
			// The log sits beside the started exe, because Log writes under the base directory of
			// that process. The exception message names the assembly that could not be loaded.
			Assert.Contains("Microsoft.ReportViewer.WinForms", File.ReadAllText(Path.Combine(m_dir, "vGateReportViewer.log")));
		}
	}
}
