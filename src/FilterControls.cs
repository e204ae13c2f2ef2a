/*
 * Three WinForms user controls each present one report filter: a checkbox, a masked text box, or a
 * combo box of CComboItem entries. Each stores the parameterless callback passed to its
 * constructor and calls it whenever its input control changes, so the owner can react to any edit.
 * Current values come back as string arrays from GetValue, and GetValueAsQueryParameter returns
 * the first element. ExportDisplayNames and ExportValues return parallel arrays, and ControlType
 * and Multivalue report the control kind. If designer setup throws, the constructor disposes the
 * control and rethrows.
 */
using System;
using System.Windows.Forms;

namespace vGateReportViewer
{
	/// <summary>
	/// One combo entry; ToString returns DisplayName, so the combo box shows that text for the
	/// item.
	/// </summary>
	public class CComboItem
	{
		public string Type;
		public string DisplayName;
		/// <summary>
		/// Must be non-null for GetValue, ExportValues and SelectItemByValue, which all call
		/// ToString on it.
		/// </summary>
		public object Value;

		public override string ToString()
		{
			return DisplayName;
		}
	}

	public class FiltersChangedNotifier
	{
		/// <summary>
		/// Callback signature every filter constructor takes; it is called with no arguments on
		/// each change of the filter input.
		/// </summary>
		public delegate void Changed();
	}


	public class BoolFilter : System.Windows.Forms.UserControl, IFilterBase, IFilterExport
	{
		private System.Windows.Forms.CheckBox chkFilterValue;
		FiltersChangedNotifier.Changed m_change_notifier;
		private System.ComponentModel.Container components = null;

		public BoolFilter(FiltersChangedNotifier.Changed change_notifier)
		{
			m_change_notifier = change_notifier;
			// If InitializeComponent throws, any child controls already created are disposed
			// before the exception propagates.
			try
			{
				InitializeComponent();
			}
			catch
			{
				this.Dispose(true);
				throw;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkFilterValue = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// chkFilterValue
			// 
			this.chkFilterValue.AutoSize = true;
			this.chkFilterValue.Location = new System.Drawing.Point(3, 6);
			this.chkFilterValue.Name = "chkFilterValue";
			this.chkFilterValue.Size = new System.Drawing.Size(80, 17);
			this.chkFilterValue.TabIndex = 0;
			this.chkFilterValue.Text = "checkBox1";
			this.chkFilterValue.UseVisualStyleBackColor = true;
			this.chkFilterValue.CheckStateChanged += new System.EventHandler(this.chkFilterValue_CheckStateChanged);
			// 
			// BoolFilter
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.chkFilterValue);
			this.Name = "BoolFilter";
			this.Size = new System.Drawing.Size(330, 30);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void SetPrompt(string value)
		{
			chkFilterValue.Text = value;
		}

		public void SetValue(string value)
		{
			// Only a string equal to S_TRUE checks the box; any other value, including null,
			// unchecks it.
			chkFilterValue.CheckState = (value == Defs.S_TRUE ? CheckState.Checked : CheckState.Unchecked);
		}

		public virtual string GetPrompt()
		{
			return chkFilterValue.Text;
		}

		public virtual string[] GetValue()
		{
			string[] array = new string[1];
			// Only Checked yields S_TRUE, so both Unchecked and Indeterminate export as S_FALSE.
			array[0] = (chkFilterValue.CheckState == CheckState.Checked ? Defs.S_TRUE : Defs.S_FALSE);
			return array;
		}

		public virtual string GetValueAsQueryParameter()
		{
			return GetValue()[0];
		}

		public virtual Control GetControl()
		{
			return this;
		}

		public void chkFilterValue_CheckStateChanged(object sender, System.EventArgs e)
		{
			// CheckStateChanged also fires when SetValue changes the state, so programmatic
			// changes notify the owner too.
			m_change_notifier();
		}

		public virtual string[] ExportDisplayNames()
		{
			// returns exactly as exists in DB
			string[] values = new string[2];
			// Both possible values in fixed order, true then false, identical to ExportValues, so
			// display names equal the raw values.
			values[0] = Defs.S_TRUE;
			values[1] = Defs.S_FALSE;
			return values;
		}

		public virtual string[] ExportValues()
		{
			// returns exactly as exists in DB
			string[] values = new string[2];
			values[0] = Defs.S_TRUE;
			values[1] = Defs.S_FALSE;
			return values;
		}

		public virtual bool Multivalue()
		{
			return false;
		}

		public virtual string ControlType()
		{
			return "Checkbox";
		}
	}






	public class IntFilter : System.Windows.Forms.UserControl, IFilterBase, IFilterExport
	{
		private System.Windows.Forms.Label FilterPrompt;
		/// <summary>
		/// Text is read with prompt and literal characters excluded, so GetValue returns only the
		/// characters the user typed.
		/// </summary>
		private System.Windows.Forms.MaskedTextBox mtxtFilterValue;
		FiltersChangedNotifier.Changed m_change_notifier;
		private System.ComponentModel.Container components = null;

		public IntFilter(FiltersChangedNotifier.Changed change_notifier)
		{
			m_change_notifier = change_notifier;
			try
			{
				InitializeComponent();
			}
			catch
			{
				this.Dispose(true);
				throw;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.FilterPrompt = new System.Windows.Forms.Label();
			this.mtxtFilterValue = new System.Windows.Forms.MaskedTextBox();
			this.SuspendLayout();
			// 
			// FilterPrompt
			// 
			this.FilterPrompt.AutoSize = true;
			this.FilterPrompt.Location = new System.Drawing.Point(0, 6);
			this.FilterPrompt.Name = "FilterPrompt";
			this.FilterPrompt.Size = new System.Drawing.Size(35, 13);
			this.FilterPrompt.TabIndex = 2;
			this.FilterPrompt.Text = "label1";
			// 
			// mtxtFilterValue
			// 
			this.mtxtFilterValue.Location = new System.Drawing.Point(177, 3);
			this.mtxtFilterValue.Name = "mtxtFilterValue";
			this.mtxtFilterValue.Size = new System.Drawing.Size(150, 20);
			this.mtxtFilterValue.TabIndex = 3;
			this.mtxtFilterValue.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
			this.mtxtFilterValue.TextChanged += new System.EventHandler(this.mtxtFilterValue_TextChanged);
			// 
			// IntFilter
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.mtxtFilterValue);
			this.Controls.Add(this.FilterPrompt);
			this.Name = "IntFilter";
			this.Size = new System.Drawing.Size(330, 30);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void SetPrompt(string value)
		{
			FilterPrompt.Text = value;
		}

		public void SetValue(string value)
		{
			// Assigning Text raises TextChanged, so the change notifier fires here as well.
			mtxtFilterValue.Text = value;
		}

		public virtual string GetPrompt()
		{
			return FilterPrompt.Text;
		}

		public virtual string[] GetValue()
		{
			string[] array = new string[1];
			// Returned as typed, with no numeric parsing; empty when nothing has been entered.
			array[0] = mtxtFilterValue.Text;
			return array;
		}

		public virtual Control GetControl()
		{
			return this;
		}

		public virtual string GetValueAsQueryParameter()
		{
			return GetValue()[0];
		}

		public void mtxtFilterValue_TextChanged(object sender, System.EventArgs e)
		{
			m_change_notifier();
		}

		public virtual string[] ExportDisplayNames()
		{
			// Returns the current single value rather than a list of choices, for both display
			// names and values.
			return GetValue();
		}

		public virtual string[] ExportValues()
		{
			return GetValue();
		}

		public virtual bool Multivalue()
		{
			return false;
		}

		public virtual string ControlType()
		{
			return "Int";
		}
	}






	public class ComboFilter : System.Windows.Forms.UserControl, IFilterBase, IFilterExport
	{
		private System.Windows.Forms.Label FilterPrompt;
		FiltersChangedNotifier.Changed m_change_notifier;
		private System.Windows.Forms.ComboBox cboFilterValues;
		private System.ComponentModel.Container components = null;

		public ComboFilter(FiltersChangedNotifier.Changed change_notifier)
		{
			m_change_notifier = change_notifier;
			try
			{
				InitializeComponent();
			}
			catch
			{
				this.Dispose(true);
				throw;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.FilterPrompt = new System.Windows.Forms.Label();
			this.cboFilterValues = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// FilterPrompt
			// 
			this.FilterPrompt.AutoSize = true;
			this.FilterPrompt.Location = new System.Drawing.Point(0, 6);
			this.FilterPrompt.Name = "FilterPrompt";
			this.FilterPrompt.Size = new System.Drawing.Size(35, 13);
			this.FilterPrompt.TabIndex = 0;
			this.FilterPrompt.Text = "label1";
			// 
			// cboFilterValues
			// 
			this.cboFilterValues.FormattingEnabled = true;
			this.cboFilterValues.Location = new System.Drawing.Point(177, 3);
			this.cboFilterValues.Name = "cboFilterValues";
			this.cboFilterValues.Size = new System.Drawing.Size(150, 21);
			this.cboFilterValues.TabIndex = 1;
			this.cboFilterValues.SelectedIndexChanged += new System.EventHandler(this.cboFilterValues_SelectedIndexChanged);
			// 
			// ComboFilter
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.cboFilterValues);
			this.Controls.Add(this.FilterPrompt);
			this.Name = "ComboFilter";
			this.Size = new System.Drawing.Size(330, 30);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void SetPrompt(string value)
		{
			FilterPrompt.Text = value;
		}

		/// <summary>
		/// Appends without checking for duplicates; insertion order defines the indices used by
		/// SelectItem, GetItem and the export arrays.
		/// </summary>
		public void AddValue(string type, string text, object value)
		{
			CComboItem item = new CComboItem();
			item.DisplayName = text;
			item.Type = type;
			item.Value = value;
			cboFilterValues.Items.Add(item);
		}

		/// <summary>
		/// Scans items in order, comparing Value.ToString() with value, and selects the first
		/// match. With values 10, 20, 30 and value "20" it selects and returns index 1. It returns
		/// -1, leaving the selection unchanged, when the list is empty or nothing matches.
		/// </summary>
		public int SelectItemByValue(string value)
		{
			int index = 0;

			// The do-while body needs at least one item, so an empty list returns -1 up front.
			if(0 < cboFilterValues.Items.Count)
				do
				{
					System.Diagnostics.Debug.Assert(cboFilterValues.Items[index] is CComboItem);

					// == string representation of peer value
					if (((CComboItem)cboFilterValues.Items[index]).Value.ToString() == value) 
						break;

					index++;
				}
				while(index < cboFilterValues.Items.Count);
			else
				return -1;

			// Index reaches Count only when the loop ran out without a break.
			if(index >= cboFilterValues.Items.Count)
				return -1;

			cboFilterValues.SelectedItem = cboFilterValues.Items[index];
			return index;
		}

		public void SelectItem(int index)
		{
			// An index outside the item range makes the Items indexer throw.
			cboFilterValues.SelectedItem = cboFilterValues.Items[index];
		}

		public CComboItem GetItem(int index)
		{
			return (CComboItem)cboFilterValues.Items[index];
		}

		public virtual string GetPrompt()
		{
			return FilterPrompt.Text;
		}

		public virtual string[] GetValue()
		{
			// Requires a selected item; SelectedItem is null when nothing is selected.
			CComboItem item = (CComboItem)cboFilterValues.SelectedItem;

			string[] array = new string[1];
			array[0] = item.Value.ToString();

			return array;
		}

		public virtual string GetValueAsQueryParameter()
		{
			return GetValue()[0];
		}

		public virtual Control GetControl()
		{
			return this;
		}

		public void cboFilterValues_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Also fires for selections made through SelectItem and SelectItemByValue.
			m_change_notifier();
		}

		public virtual string[] ExportDisplayNames()
		{
			// Sized to the item count, so an empty combo yields an empty array; slot i always
			// holds item i, keeping both export arrays parallel.
			string [] values = new string[cboFilterValues.Items.Count];
			int index = 0;

			if(0 < cboFilterValues.Items.Count)
				do
				{
					System.Diagnostics.Debug.Assert(cboFilterValues.Items[index] is CComboItem);
					CComboItem item = (CComboItem)cboFilterValues.Items[index];
					values[index] = item.DisplayName;
					index++;
				}
				while(index < cboFilterValues.Items.Count);
			
			return values;
		}

		public virtual string[] ExportValues()
		{
			string [] values = new string[cboFilterValues.Items.Count];
			int index = 0;

			if(0 < cboFilterValues.Items.Count)
				do
				{
					System.Diagnostics.Debug.Assert(cboFilterValues.Items[index] is CComboItem);
					CComboItem item = (CComboItem)cboFilterValues.Items[index];
					values[index] = item.Value.ToString();
					index++;
				}
				while(index < cboFilterValues.Items.Count);

			return values;
		}

		public virtual bool Multivalue()
		{
			return false;
		}

		public virtual string ControlType()
		{
			return "Combobox";
		}
	}
}
