using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Reporting.WinForms;

namespace vGateReportViewer
{
	/// <summary>
	/// A parameter of a report in the catalogue.
	/// </summary>
	public class ReportParameter
	{
		public string Name;
		public string Prompt;
		/// <summary>
		/// The ControlType of its filter: Checkbox, Int, Combobox, MVCombobox, DateTime or Time.
		/// </summary>
		public string Type;
		/// <summary>
		/// The value applied when the filter is built; for MVCombobox the checked values, comma
		/// separated. Null leaves the filter as built, but a Combobox selects its first item.
		/// </summary>
		public string Default;
		/// <summary>
		/// For a combo box: SQL giving the display text and the value of each item.
		/// </summary>
		public string Values;
	}

	/// <summary>
	/// A report of the catalogue, Reports.xml beside the exe.
	/// </summary>
	public class Report
	{
		public string Key;
		public string Name;
		public string Description;
		public string Query;
		public List<ReportParameter> Parameters = new List<ReportParameter>();

		public static List<Report> LoadCatalogue()
		{
			List<Report> reports = new List<Report>();
			XDocument catalogue = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports.xml"));
			foreach (XElement element in catalogue.Root.Elements("Report"))
			{
				Report report = new Report();
				report.Key = (string)element.Attribute("Key");
				report.Name = (string)element.Attribute("Name");
				report.Description = (string)element.Attribute("Description");
				report.Query = (string)element.Element("Query");
				foreach (XElement parameter_element in element.Elements("Parameter"))
				{
					ReportParameter parameter = new ReportParameter();
					parameter.Name = (string)parameter_element.Attribute("Name");
					parameter.Prompt = (string)parameter_element.Attribute("Prompt");
					parameter.Type = (string)parameter_element.Attribute("Type");
					parameter.Default = (string)parameter_element.Attribute("Default");
					parameter.Values = (string)parameter_element.Attribute("Values");
					report.Parameters.Add(parameter);
				}
				reports.Add(report);
			}
			return reports;
		}

		/// <summary>
		/// The report whose key or name is key_or_name.
		/// </summary>
		public static Report Find(string key_or_name)
		{
			foreach (Report report in LoadCatalogue())
			{
				if (report.Key == key_or_name || report.Name == key_or_name)
					return report;
			}
			throw new ArgumentException(String.Format("Report '{0}' is not in the catalogue", key_or_name));
		}
	}

	/// <summary>
	/// A parameter as the -g file lists it; a -p file is read back into it.
	/// </summary>
	public class ParameterExport
	{
		public string Name;
		public string Prompt;
		public string ControlType;
		public bool Multivalue;
		public string[] DisplayNames;
		public string[] Values;
		public string[] Value;
	}

	/// <summary>
	/// The filters of one report, one per catalogue parameter with its default applied, and the
	/// query that their values feed. The window and the command line both run reports through it.
	/// </summary>
	class ReportRunner
	{
		private Report m_report;
		private string m_instance_id;
		/// <summary>
		/// In parameter order, placed in two columns; the caller adds them to a parent.
		/// </summary>
		public List<Control> Filters = new List<Control>();

		public ReportRunner(Report report, string instance_id, FiltersChangedNotifier.Changed change_notifier)
		{
			m_report = report;
			m_instance_id = instance_id;

			using (DbConnection connection = Configuration.Instance.CreateConnection(instance_id))
			{
				connection.Open();
				Point location = new Point(FilterFactory.X_GAP, 0);
				foreach (ReportParameter parameter in report.Parameters)
				{
					Control filter = CreateFilter(parameter, connection, change_notifier, location, Filters.Count % 2 == 0);
					location = filter.Location;
					Filters.Add(filter);

					if (parameter.Default != null)
						SetValue(filter, filter is ComboMValueFilter ? parameter.Default.Split(',') : new string[] { parameter.Default });
					else if (filter is ComboFilter)
						((ComboFilter)filter).SelectItem(0);
				}
			}
		}

		private static Control CreateFilter(ReportParameter parameter, DbConnection connection, FiltersChangedNotifier.Changed change_notifier, Point location, bool align_left)
		{
			switch (parameter.Type)
			{
				case "Checkbox":
					BoolFilter check = FilterFactory.CreateBoolFilter(change_notifier, location, align_left);
					check.SetPrompt(parameter.Prompt);
					return check;
				case "Int":
					IntFilter number = FilterFactory.CreateIntegerFilter(change_notifier, location, align_left);
					number.SetPrompt(parameter.Prompt);
					return number;
				case "Combobox":
					ComboFilter combo = FilterFactory.CreateComboFilter(change_notifier, location, align_left);
					combo.SetPrompt(parameter.Prompt);
					foreach (CComboItem item in ReadItems(connection, parameter.Values))
						combo.AddValue(item.Type, item.DisplayName, item.Value);
					return combo;
				case "MVCombobox":
					ComboMValueFilter multi = FilterFactory.CreateMultiComboFilter(change_notifier, location, align_left);
					multi.SetPrompt(parameter.Prompt);
					foreach (CComboItem item in ReadItems(connection, parameter.Values))
						multi.AddValue(item.Type, item.DisplayName, item.Value);
					return multi;
				case "DateTime":
					DateFilter date = FilterFactory.CreateDateFilter(change_notifier, location, align_left);
					date.SetPrompt(parameter.Prompt);
					return date;
				case "Time":
					TimeFilter time = FilterFactory.CreateTimeFilter(change_notifier, location, align_left);
					time.SetPrompt(parameter.Prompt);
					return time;
				default:
					throw new ArgumentException(String.Format("Parameter '{0}' has the unknown type '{1}'", parameter.Name, parameter.Type));
			}
		}

		/// <summary>
		/// The items of a combo box: each row of sql gives the display text and the value.
		/// </summary>
		private static List<CComboItem> ReadItems(DbConnection connection, string sql)
		{
			List<CComboItem> items = new List<CComboItem>();
			using (DbCommand command = connection.CreateCommand())
			{
				command.CommandText = sql;
				using (DbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						CComboItem item = new CComboItem();
						item.DisplayName = Convert.ToString(reader.GetValue(0), CultureInfo.InvariantCulture);
						item.Value = reader.GetValue(1);
						item.Type = reader.GetDataTypeName(1);
						items.Add(item);
					}
				}
			}
			return items;
		}

		/// <summary>
		/// Applies a default or a -p value: a MVCombobox checks exactly the listed values, the
		/// other filters take the first.
		/// </summary>
		private static void SetValue(Control filter, string[] values)
		{
			if (filter is BoolFilter)
				((BoolFilter)filter).SetValue(values[0]);
			else if (filter is IntFilter)
				((IntFilter)filter).SetValue(values[0]);
			else if (filter is ComboFilter)
				((ComboFilter)filter).SelectItemByValue(values[0]);
			else if (filter is ComboMValueFilter)
			{
				ComboMValueFilter multi = (ComboMValueFilter)filter;
				foreach (string value in multi.ExportValues())
					multi.CheckItemByValue(value, Array.IndexOf(values, value) >= 0 ? CheckState.Checked : CheckState.Unchecked);
			}
			else if (filter is DateFilter)
				((DateFilter)filter).SetValue(DateTime.Parse(values[0], CultureInfo.InvariantCulture));
			else
				((TimeFilter)filter).SetValue(DateTime.Parse(values[0], CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The parameters as a JSON array, in catalogue order.
		/// </summary>
		public string ExportJson()
		{
			List<ParameterExport> parameters = new List<ParameterExport>();
			for (int i = 0; i < Filters.Count; i++)
			{
				IFilterBase filter = (IFilterBase)Filters[i];
				IFilterExport export = (IFilterExport)Filters[i];
				ParameterExport parameter = new ParameterExport();
				parameter.Name = m_report.Parameters[i].Name;
				parameter.Prompt = filter.GetPrompt();
				parameter.ControlType = export.ControlType();
				parameter.Multivalue = export.Multivalue();
				parameter.DisplayNames = export.ExportDisplayNames();
				parameter.Values = export.ExportValues();
				parameter.Value = filter.GetValue();
				parameters.Add(parameter);
			}
			return new JavaScriptSerializer().Serialize(parameters);
		}

		/// <summary>
		/// Sets each parameter named in json, the shape ExportJson writes, to its Value.
		/// </summary>
		public void ImportJson(string json)
		{
			foreach (ParameterExport parameter in new JavaScriptSerializer().Deserialize<List<ParameterExport>>(json))
			{
				int index = m_report.Parameters.FindIndex(p => p.Name == parameter.Name);
				if (index < 0)
					throw new ArgumentException(String.Format("Report '{0}' has no parameter '{1}'", m_report.Key, parameter.Name));
				SetValue(Filters[index], parameter.Value);
			}
		}

		/// <summary>
		/// Runs the query with each filter's value as the parameter named after its catalogue
		/// parameter: the string array of a multivalue filter, else its query parameter text.
		/// </summary>
		public DataTable Query()
		{
			using (DbConnection connection = Configuration.Instance.CreateConnection(m_instance_id))
			using (DbCommand command = connection.CreateCommand())
			{
				command.CommandText = m_report.Query;
				for (int i = 0; i < Filters.Count; i++)
				{
					IFilterBase filter = (IFilterBase)Filters[i];
					DbParameter parameter = command.CreateParameter();
					parameter.ParameterName = m_report.Parameters[i].Name;
					parameter.Value = ((IFilterExport)filter).Multivalue() ? (object)filter.GetValue() : filter.GetValueAsQueryParameter();
					command.Parameters.Add(parameter);
				}
				connection.Open();
				DataTable table = new DataTable(m_report.Key);
				using (DbDataReader reader = command.ExecuteReader())
					table.Load(reader);
				return table;
			}
		}

		/// <summary>
		/// Puts the rows of the query into the viewer and refreshes it.
		/// </summary>
		public void Show(ReportViewer viewer)
		{
			viewer.LocalReport.DisplayName = m_report.Name;
			viewer.LocalReport.DataSources.Clear();
			viewer.LocalReport.DataSources.Add(new ReportDataSource(m_report.Key, Query()));
			viewer.RefreshReport();
		}
	}
}
