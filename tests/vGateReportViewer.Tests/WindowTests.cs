/*
 * Opens MainForm as Main does, with a null instance id, so the default connection is used. The
 * close delegate only records that the splash was closed. Each test runs silent, so any error box
 * is created and logged but never shown. The tests drive the report list through ListKey,
 * ReportClicked2 and each bar's GoToReport. They drive the view through the filters and cmdView.
 * They read the shown rows back from the viewer's first data source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace vGateReportViewer.Tests
{
	/// <summary>
	/// The window as Main starts it, on the sample database (db/reports.sql).
	/// </summary>
	public class WindowTests : IDisposable
	{
		private MainForm m_form;
		private bool m_splash_closed = false;

		public WindowTests()
		{
			// Silent, so that an error box is only created (and logged), never shown.
			Global.IsSilent = true;
			m_form = new MainForm(null, delegate { m_splash_closed = true; });
			// Show makes the form load, after which the splash close delegate must have run, as
			// ListsEveryReportOfTheCatalogue checks.
			m_form.Show();
		}

		public void Dispose()
		{
			m_form.Dispose();
			Global.IsSilent = false;
		}

		public static List<int> Ids(DataTable table)
		{
			List<int> ids = new List<int>();
			foreach (DataRow row in table.Rows)
				ids.Add((int)row["id"]);
			return ids;
		}

		private List<int> ShownIds()
		{
			return Ids(m_form.rvReport.LocalReport.DataSources[0].Value);
		}

		[Fact]
		public void ListsEveryReportOfTheCatalogue()
		{
			Assert.True(m_splash_closed);
			Assert.Equal(new[] { "sales", "regions" }, m_form.m_bars.ConvertAll(bar => bar.GetKey()));
			Assert.Equal(new[] { "Sales", "Sales by region" }, m_form.m_bars.ConvertAll(bar => bar.GetName()));
			// The bars are stacked with no overlap, the first one above the second.
			Assert.True(m_form.m_bars[0].Bottom <= m_form.m_bars[1].Top);
		}

		[Fact]
		public void DownAndEnterOpenTheReportWithItsDefaults()
		{
			// The highlight starts at -1, so the first Down moves it to bar 0. Enter opens that
			// report and returns true.
			Assert.True(m_form.ListKey(Keys.Down));
			Assert.True(m_form.ListKey(Keys.Enter));

			Assert.Equal(new[] { "Checkbox", "Int", "Combobox", "MVCombobox", "DateTime", "Time" },
				m_form.m_runner.Filters.ConvertAll(filter => ((IFilterExport)filter).ControlType()));
			// The filters alternate between the x 5 and x 340 columns.
			Assert.Equal(new[] { 5, 340, 5, 340, 5, 340 }, m_form.m_runner.Filters.ConvertAll(filter => filter.Left));
			Assert.Equal("Sales", m_form.rvReport.LocalReport.DisplayName);
			Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8, 9, 10 }, ShownIds());
			// Right after a report opens, the view button is disabled until a filter changes.
			Assert.False(m_form.cmdView.Enabled);
		}

		[Fact]
		public void KeyboardHighlightStaysInTheListAndFollowsAClick()
		{
			// Enter with no bar highlighted does nothing and returns false.
			Assert.False(m_form.ListKey(Keys.Enter));
			m_form.ListKey(Keys.Up);
			Assert.Equal(-1, m_form.m_highlighted);
			m_form.ListKey(Keys.Down);
			m_form.ListKey(Keys.Down);
			m_form.ListKey(Keys.Down);
			// With two bars, the highlight stops at index 1 however many times Down is pressed.
			Assert.Equal(1, m_form.m_highlighted);

			m_form.ReportClicked2(m_form.m_bars[0]);
			Assert.Equal(0, m_form.m_highlighted);
		}

		[Fact]
		public void ViewReportShowsTheRowsOfTheChangedFilters()
		{
			m_form.m_bars[0].GoToReport();
			((BoolFilter)m_form.m_runner.Filters[0]).SetValue(Defs.S_TRUE);
			((ComboMValueFilter)m_form.m_runner.Filters[3]).CheckItemByValue("N", CheckState.Unchecked);
			// Changing a filter enables the view button.
			Assert.True(m_form.cmdView.Enabled);

			m_form.cmdView.PerformClick();
			// Paid rows only and no N region leave ids 4, 5, 6, 9 and 10.
			Assert.Equal(new[] { 4, 5, 6, 9, 10 }, ShownIds());
			Assert.False(m_form.cmdView.Enabled);
		}

		[Fact]
		public void AFailureEndsInTheLog()
		{
			m_form.m_bars[0].GoToReport();
			((IntFilter)m_form.m_runner.Filters[1]).SetValue("x");
			m_form.cmdView.PerformClick();

			string[] log = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vGateReportViewer.log"));
			Assert.Contains("invalid input syntax for type integer: \"x\"", log[log.Length - 1]);
			// After a failed query the view button stays enabled.
			Assert.True(m_form.cmdView.Enabled);
		}
	}
}
