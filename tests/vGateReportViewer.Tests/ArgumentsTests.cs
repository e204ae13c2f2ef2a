/*
 * Checks the command-line parser by calling its readers on small argument arrays. The =, spaced
 * and slash forms of an option all give the same value, and quotes around a value are removed. A
 * flag given without a value reads as "true". When an option repeats, the first one wins. The
 * format is PDF by default and json with -g. The help text lists every option.
 */
using Xunit;

// The program keeps its state in statics (Global.IsSilent, the log file, the current directory).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace vGateReportViewer.Tests
{
	public class ArgumentsTests
	{
		[Fact]
		public void ReadsEachArgumentForm()
		{
			Assert.Equal("x", new Arguments(new[] { "-r=x" }).ReportName());
			Assert.Equal("x", new Arguments(new[] { "-r", "x" }).ReportName());
			Assert.Equal("x", new Arguments(new[] { "/r", "x" }).ReportName());
			// The single quotes around the value are removed, leaving the space inside it.
			Assert.Equal("my report", new Arguments(new[] { "-r", "'my report'" }).ReportName());

			Arguments flag_last = new Arguments(new[] { "-r", "x", "-h" });
			Assert.Equal("true", flag_last.Help());
			Assert.Null(flag_last.OutFile());

			// When -o is given twice, the first value wins.
			Assert.Equal("first", new Arguments(new[] { "-o", "first", "-o=second" }).OutFile());
		}

		[Fact]
		public void FormatDefaultsToPdfAndGetParamsForcesJson()
		{
			// An empty -f value falls back to PDF, the same as leaving -f out.
			Assert.Equal("PDF", new Arguments(new[] { "-f=" }).ReportFormat());
			Assert.Equal("PDF", new Arguments(new string[0]).ReportFormat());

			Arguments get_params = new Arguments(new[] { "-g", "-f", "CSV", "-r", "x" });
			Assert.True(get_params.GetParams());
			// -g makes the format json even though -f asks for CSV.
			Assert.Equal("json", get_params.ReportFormat());
		}

		[Fact]
		public void HelpNamesEveryOption()
		{
			string help = new Arguments(new string[0]).HelpStr();
			foreach (string option in new[] { "h", "r", "i", "f", "o", "g", "p" })
				Assert.Contains("  -" + option + "\t", help);
		}
	}
}
