using System;
using System.Configuration;
using System.IO;

namespace vGateReportViewer
{
	/// <summary>
	/// Appends lines to the log file that App.config names, beside the exe.
	/// </summary>
	public class Log
	{
		public enum SEVERITY
		{
			ERR = 0,
		}

		public static readonly Log Instance = new Log();

		/// <summary>
		/// Writes one line: time, severity, message and details, the details' line breaks folded.
		/// With overwrite the file is started anew, else the line is appended.
		/// </summary>
		public void Write(SEVERITY severity, string message, string details, bool overwrite)
		{
			string line = String.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\t{3}", DateTime.Now, severity, message,
				details.Replace("\r\n", " ").Replace("\n", " "));
			using (StreamWriter writer = new StreamWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["LogFile"]), !overwrite))
				writer.WriteLine(line);
		}
	}
}
