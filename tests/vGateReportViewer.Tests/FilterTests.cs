/*
 * Tests each filter control on its own, with no database. The Changed method is passed as the
 * change notifier, so m_changes counts the notifications each step raises. Pick mimics a user's
 * pick in a drop-down list, because setting SelectedIndex from code does not commit a selection.
 * The filters under test are the two-column placement, the bool, int, combo, multivalue combo,
 * date and time filters.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PowerComboBox;
using Xunit;

namespace vGateReportViewer.Tests
{
	public class FilterTests
	{
		private int m_changes = 0;

		private void Changed()
		{
			m_changes++;
		}

		/// <summary>
		/// A pick in the drop-down list, as the user makes it.
		/// </summary>
		private static void Pick(ComboBox combo, int index)
		{
			// Setting SelectedIndex from code does not raise SelectionChangeCommitted, so the
			// protected method is invoked next.
			combo.SelectedIndex = index;
			// The MethodInfo comes from ComboBox, but invoking it dispatches virtually, so
			// xComboBox's override runs and toggles the picked item.
			typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { EventArgs.Empty });
		}

		[Fact]
		public void PlacesFiltersInTwoColumns()
		{
			Size size = new Size(330, 30);
			// A left-column filter stays at x 5. The right column goes to x 340 on the same row.
			// The next left filter moves down to y 36.
			Assert.Equal(new Point(5, 5), FilterFactory.CalcControlPosition(new Point(5, 0), size, true));
			Assert.Equal(new Point(340, 5), FilterFactory.CalcControlPosition(new Point(5, 5), size, false));
			Assert.Equal(new Point(5, 36), FilterFactory.CalcControlPosition(new Point(340, 5), size, true));
		}

		[Fact]
		public void BoolFilterReadsOnlyTrueAsChecked()
		{
			BoolFilter filter = new BoolFilter(Changed);
			filter.SetValue(Defs.S_TRUE);
			Assert.Equal(new[] { "True" }, filter.GetValue());
			// One SetValue raises exactly one change notification.
			Assert.Equal(1, m_changes);

			// Any text other than "True", such as "yes", leaves the box unchecked.
			filter.SetValue("yes");
			Assert.Equal("False", filter.GetValueAsQueryParameter());
			Assert.Equal(new[] { "True", "False" }, filter.ExportValues());
			Assert.Equal("Checkbox", filter.ControlType());
		}

		[Fact]
		public void IntFilterKeepsTheTypedText()
		{
			IntFilter filter = new IntFilter(Changed);
			// The text is kept even when it is not a number. The database rejects such text only
			// when the query runs.
			filter.SetValue("4x");
			Assert.Equal("4x", filter.GetValueAsQueryParameter());
			Assert.Equal(new[] { "4x" }, filter.ExportDisplayNames());
			Assert.Equal(1, m_changes);
		}

		[Fact]
		public void ComboFilterSelectsByValue()
		{
			ComboFilter filter = new ComboFilter(Changed);
			// On an empty combo no item matches, and the result is -1.
			Assert.Equal(-1, filter.SelectItemByValue("1"));
			filter.AddValue("int4", "One", 1);
			filter.AddValue("int4", "Two", 2);

			// The string "2" matches the item whose value is the integer 2.
			Assert.Equal(1, filter.SelectItemByValue("2"));
			Assert.Equal(-1, filter.SelectItemByValue("3"));
			Assert.Equal(new[] { "2" }, filter.GetValue());
			Assert.Equal(new[] { "One", "Two" }, filter.ExportDisplayNames());
			Assert.Equal(new[] { "1", "2" }, filter.ExportValues());
			// The failed lookup for "3" neither changed the selection nor raised a notification,
			// so the count stays at 1.
			Assert.Equal(1, m_changes);
		}

		[Fact]
		public void ComboMValueFilterChecksByCodeAndByPick()
		{
			ComboMValueFilter filter = new ComboMValueFilter(Changed);
			foreach (string value in new[] { "A", "B", "C" })
				filter.AddValue("text", "Item " + value, value);
			Assert.Empty(filter.GetValue());
			Assert.Equal("", filter.GetValueAsQueryParameter());

			filter.CheckItemByValue("B", CheckState.Checked);
			// Checking an item that is already checked returns early in set_ItemsChecks, so no
			// second notification is raised.
			filter.CheckItemByValue("B", CheckState.Checked);
			Assert.Equal(1, m_changes);

			xComboBox combo = filter.Controls.OfType<xComboBox>().Single();
			// The pick toggles C from unchecked to checked and raises one notification.
			Pick(combo, 2);
			Assert.Equal(2, m_changes);
			Assert.Equal(new[] { "B", "C" }, filter.GetValue());
			// The values are joined with quote, comma, space, quote, with no outer quotes.
			Assert.Equal("B', 'C", filter.GetValueAsQueryParameter());

			// Picking B again toggles it back to unchecked.
			Pick(combo, 1);
			Assert.Equal(new[] { "C" }, filter.GetValue());
			Assert.Equal(new[] { "Item A", "Item B", "Item C" }, filter.ExportDisplayNames());
			Assert.True(filter.Multivalue());

			// new string builds a separate instance equal to "A", so the match must go by value
			// and not by reference.
			filter.SelectItemByValue(new string('A', 1));
			Assert.Equal(0, combo.SelectedIndex);
		}

		[Fact]
		public void DateFilterGivesAnInvariantTimestamp()
		{
			DateFilter filter = new DateFilter(Changed);
			filter.SetValue(new DateTime(2026, 3, 4, 5, 6, 7));
			// The date comes back in the invariant yyyy-MM-dd HH:mm:ss form.
			Assert.Equal(new[] { "2026-03-04 05:06:07" }, filter.GetValue());
			Assert.Equal("2026-03-04 05:06:07", filter.GetValueAsQueryParameter());
			Assert.Equal(1, m_changes);
		}

		[Fact]
		public void TimeFilterGivesMidnightForAPartialEntry()
		{
			TimeFilter filter = new TimeFilter(Changed);
			filter.SetValue(new DateTime(2026, 1, 1, 14, 5, 0));
			Assert.Equal("14:05", filter.GetValueAsQueryParameter());

			// A partial entry in the mask, here "1", reads as 00:00.
			filter.Controls.OfType<MaskedTextBox>().Single().Text = "1";
			Assert.Equal(new[] { "00:00" }, filter.GetValue());
		}
	}
}
