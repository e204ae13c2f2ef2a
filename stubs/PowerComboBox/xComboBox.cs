// Working replacement for PowerComboBox.xComboBox, written from its callers in this project:
// a ComboBox that draws a check box before each item and keeps one check state per item.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PowerComboBox
{
	public class xComboBox : ComboBox
	{
		public delegate void ItemCheckedEventHandler(int index);

		/// <summary>
		/// Raised with the item's index on every change of its check state.
		/// </summary>
		public event ItemCheckedEventHandler ItemChecked;

		private Dictionary<object, CheckState> m_checks = new Dictionary<object, CheckState>();

		public bool CheckBoxes { get; set; }
		/// <summary>
		/// The check state of an item that was never checked or unchecked.
		/// </summary>
		public CheckState Checked { get; set; }
		public string DividerFormat { get; set; }
		public Color GridColor { get; set; }
		public Color GroupColor { get; set; }
		public char ItemSeparator1 { get; set; }
		public char ItemSeparator2 { get; set; }

		public CheckState get_ItemsChecks(int index)
		{
			CheckState state;
			return m_checks.TryGetValue(Items[index], out state) ? state : Checked;
		}

		public void set_ItemsChecks(int index, CheckState state)
		{
			if (get_ItemsChecks(index) == state)
				return;
			m_checks[Items[index]] = state;
			Invalidate();
			if (ItemChecked != null)
				ItemChecked(index);
		}

		/// <summary>
		/// A pick in the list toggles the picked item.
		/// </summary>
		protected override void OnSelectionChangeCommitted(System.EventArgs e)
		{
			base.OnSelectionChangeCommitted(e);
			if (SelectedIndex >= 0)
				set_ItemsChecks(SelectedIndex, get_ItemsChecks(SelectedIndex) == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index < 0)
				return;
			Rectangle text = e.Bounds;
			if (CheckBoxes)
			{
				Rectangle box = new Rectangle(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Height - 2, e.Bounds.Height - 2);
				ControlPaint.DrawCheckBox(e.Graphics, box, get_ItemsChecks(e.Index) == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal);
				text.X += e.Bounds.Height + 2;
			}
			TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, text, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
			e.DrawFocusRectangle();
		}
	}
}
