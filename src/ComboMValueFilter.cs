/*
 * A user control that shows a prompt label and a drop-down list of checkable items, each holding a
 * display name, type and value, so one filter can take several values. Callers add items with
 * AddValue, then set checks or the selection by index, value or text. GetValue collects the values
 * of the checked items, and GetValueAsQueryParameter joins them into one string. Each check change
 * calls the notifier delegate given to the constructor, while the export members list the names
 * and values of all items, checked or not.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using vGateReportViewer;
using PowerComboBox;

namespace vGateReportViewer
{
    public partial class ComboMValueFilter : UserControl, IFilterBase , IFilterExport
    {
        FiltersChangedNotifier.Changed m_change_notifier;

        public ComboMValueFilter(FiltersChangedNotifier.Changed change_notifier)
        {
            // The delegate is stored before InitializeComponent, so any check event raised while
            // the controls are being set up already has a delegate to call.
            m_change_notifier = change_notifier;

            InitializeComponent();
        }

        public void SetPrompt(string value)
        {
            FilterPrompt.Text = value;
        }

        /// <summary>
        /// Returns the new item's index, which is the index CheckItem expects.
        /// </summary>
        public int AddValue(string type, string text, object value)
        {
            CComboItem item = new CComboItem();
            item.DisplayName = text;
            item.Type = type;
            item.Value = value;

            return xcboFilterValues.Items.Add(item);
        }

        public void SelectItemByValue(object val)
        {

            for (int i = 0; i < xcboFilterValues.Items.Count; i++)
            {
                CComboItem item;

                item = ((CComboItem)xcboFilterValues.Items[i]);

                // Object.Equals is used, so the type matters: a stored int 1 does not match the
                // string "1". Only the first match is selected, and no match leaves the selection
                // unchanged.
                if (Equals(item.Value, val))
                {
                    xcboFilterValues.SelectedItem = xcboFilterValues.Items[i];
                    break;
                }
            }
        }

        public void SelectItemByText(string val)
        {

            for (int i = 0; i < xcboFilterValues.Items.Count; i++)
            {
                // This compares each item's ToString with val exactly and acts on the first match
                // only.
                if (xcboFilterValues.Items[i].ToString() == val)
                {
                    xcboFilterValues.SelectedItem = xcboFilterValues.Items[i];
                    break;
                }
            }
        }

        public void CheckItem(int index,CheckState state)
        {
            xcboFilterValues.set_ItemsChecks(index, state);
        }

        public void CheckItemByValue(object val, CheckState state)
        {

            for (int i = 0; i < xcboFilterValues.Items.Count; i++)
            {
                CComboItem item;

                item = ((CComboItem)xcboFilterValues.Items[i]);

                // Unlike SelectItemByValue, this compares ToString results, so a stored int 1
                // matches the string "1". A null stored value or a null val throws here.
                if (item.Value.ToString() == val.ToString())
                {
                    xcboFilterValues.set_ItemsChecks(i, state);
                    break;
                }
            }
             
        }

        public void CheckItemByText(string val, CheckState state)
        {

            for (int i = 0; i < xcboFilterValues.Items.Count; i++)
            {
                if (xcboFilterValues.Items[i].ToString() == val)
                {
                    xcboFilterValues.set_ItemsChecks(i, state);
                    break;
                }
            }
        }

        public virtual string GetPrompt()
        {
            return FilterPrompt.Text;
        }

        /// <summary>
        /// Returns the values of the checked items in list order. For example, checked values 3 and
        /// 7 give {"3","7"}, and nothing checked gives an empty array.
        /// </summary>
        public virtual string[] GetValue()
        {

            string selectedValue = "";

            for (int i = 0; i < xcboFilterValues.Items.Count; i++)
            {
                if (xcboFilterValues.get_ItemsChecks(i) == CheckState.Checked)
                {
                    CComboItem item;

                    item = ((CComboItem)xcboFilterValues.Items[i]);

                    selectedValue += item.Value.ToString();

                    // A newline follows every checked value except one in the last slot. If the
                    // last item is unchecked, a trailing newline is left, and RemoveEmptyEntries
                    // drops it in the split below; that split also drops any value whose string is
                    // empty.
                    if ((i + 1) != xcboFilterValues.Items.Count)
                        selectedValue += "\n";
                }
            }
           
            char[] delimiter = { '\n' };
            return selectedValue.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
        }

        public virtual Control GetControl()
        {
            return this;
        }

        /// <summary>
        /// Joins the checked values with "', '" and adds no outer quotes, so {"A","B"} gives A',
        /// 'B. With nothing checked, filterValue stays null and "" is returned.
        /// </summary>
        public virtual string GetValueAsQueryParameter()
        {
            string filterValue = null;

            string[] values = GetValue();
            for (int j = 0; j < values.Length; j++)
            {
                filterValue += values[j];
                if (j != values.Length - 1)
                {
                    filterValue += "', '";
                }
            }


            string retVal;
            if (String.IsNullOrEmpty(filterValue))
            {

                retVal = "";
            }
            else
            {
                retVal = filterValue;
            }

            return retVal;
        }

        /// <summary>
        /// Wired to ItemChecked in the designer code; the item index is not used.
        /// </summary>
        public void xcboFilterValues_ItemChecked(int eIndex)
        {
            m_change_notifier();
        }


        #region IFilterExport Members

        /// <summary>
        /// Lists every item in list order, whether checked or not. ExportValues returns the
        /// matching values at the same indexes.
        /// </summary>
        public virtual string[] ExportDisplayNames()
        {
            string[] items = new string[xcboFilterValues.Items.Count];

            for (int i = 0; i < xcboFilterValues.Items.Count; i++)
            {
                CComboItem item;

                item = ((CComboItem)xcboFilterValues.Items[i]);
                
                items[i] = item.DisplayName;
            }

            return items;
        }

        public virtual string[] ExportValues()
        {
            string[] items = new string[xcboFilterValues.Items.Count];

            for (int i = 0; i < xcboFilterValues.Items.Count; i++)
            {
                CComboItem item;

                item = ((CComboItem)xcboFilterValues.Items[i]);

                items[i] = item.Value.ToString();
            }

            return items;
        }

        public virtual bool Multivalue()
        {
            return true;
        }

        public virtual string ControlType()
        {
            return "MVCombobox";
        }

        #endregion
    }
}
