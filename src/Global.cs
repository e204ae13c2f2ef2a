namespace vGateReportViewer
{
	/// <summary>
	/// Application-wide state.
	/// </summary>
	public class Global
	{
		/// <summary>
		/// True when the program runs from the command line with -r: no window, no dialog.
		/// </summary>
		public static bool IsSilent = false;
	}

	/// <summary>
	/// Boolean values as the database prints them.
	/// </summary>
	public class Defs
	{
		public const string S_TRUE = "True";
		public const string S_FALSE = "False";
	}

	public class SplashCloseNotifier
	{
		/// <summary>
		/// Closes the splash once the main form is loaded.
		/// </summary>
		public delegate void Close();
	}

	public class ReportNotifier
	{
		/// <summary>
		/// Opens the report with the given key and name.
		/// </summary>
		public delegate void ReportClicked(string key, string name);
		/// <summary>
		/// Lets the report list move its keyboard highlight to the clicked bar.
		/// </summary>
		public delegate void ReportClicked2(frmReportBar bar);
	}
}
