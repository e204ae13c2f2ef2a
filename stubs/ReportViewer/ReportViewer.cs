// Plain stand-in for the report viewer control, written from its callers in this project. It
// renders no layout: a report is its display name, then each data source's column names and rows
// as tab-separated UTF-8 text, whatever format is asked for.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
	public class ReportDataSource
	{
		public ReportDataSource(string name, DataTable value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; set; }
		public DataTable Value { get; set; }
	}

	public class LocalReport
	{
		private List<ReportDataSource> m_dataSources = new List<ReportDataSource>();

		public string DisplayName { get; set; }

		public IList<ReportDataSource> DataSources
		{
			get { return m_dataSources; }
		}

		public byte[] Render(string format)
		{
			StringBuilder text = new StringBuilder(DisplayName).Append(Environment.NewLine);
			foreach (ReportDataSource source in m_dataSources)
			{
				List<string> names = new List<string>();
				foreach (DataColumn column in source.Value.Columns)
					names.Add(column.ColumnName);
				text.Append(String.Join("\t", names)).Append(Environment.NewLine);
				foreach (DataRow row in source.Value.Rows)
					text.Append(String.Join("\t", Array.ConvertAll(row.ItemArray, v => Convert.ToString(v, CultureInfo.InvariantCulture)))).Append(Environment.NewLine);
			}
			return Encoding.UTF8.GetBytes(text.ToString());
		}
	}

	public class ReportViewer : UserControl
	{
		private LocalReport m_localReport = new LocalReport();
		private TextBox m_text = new TextBox();

		public ReportViewer()
		{
			m_text.Multiline = true;
			m_text.ReadOnly = true;
			m_text.ScrollBars = ScrollBars.Both;
			m_text.WordWrap = false;
			m_text.Dock = DockStyle.Fill;
			Controls.Add(m_text);
		}

		public LocalReport LocalReport
		{
			get { return m_localReport; }
		}

		/// <summary>
		/// Shows the rendered report.
		/// </summary>
		public void RefreshReport()
		{
			m_text.Text = Encoding.UTF8.GetString(m_localReport.Render("Text"));
		}
	}
}
