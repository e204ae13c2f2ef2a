/*
 * A user control with a prompt label and a masked text box that takes an hour and minute as HH:mm
 * for a single-valued filter. SetValue writes the time in that layout, and GetValue parses the
 * text back. Each text change, including one made by SetValue, calls the notifier given to the
 * constructor.
 */
using System;
using System.Windows.Forms;
using vGateReportViewer;

namespace vGateReportViewer
{
    public partial class TimeFilter : UserControl, IFilterBase , IFilterExport
    {
        FiltersChangedNotifier.Changed m_change_notifier;

        public TimeFilter(FiltersChangedNotifier.Changed change_notifier)
        {
            m_change_notifier = change_notifier;

            InitializeComponent();
        }

        public void SetPrompt(string value)
        {
            FilterPrompt.Text = value;
        }

        public void SetValue(DateTime value)
        {
            // The HH:mm output is four digits around a colon, matching the box's 00:00 mask.
            mtxtFilterValue.Text = value.ToString("HH:mm");
        }
        
        #region IFilterBase Members

        public virtual string GetPrompt()
        {
            return FilterPrompt.Text;
        }

        public virtual string[] GetValue()
        {
             DateTime t = DateTime.Now;
             // When the text does not parse, TryParse sets t to DateTime.MinValue, so the reported
             // value becomes 00:00. Text of 07:30 comes back as 07:30.
             DateTime.TryParse(mtxtFilterValue.Text, out t);

           return new string[] { t.ToString("HH:mm") };
        }

        public virtual string GetValueAsQueryParameter()
        {
            return GetValue()[0];
        }

        public virtual Control GetControl()
        {
            return this;
        }

        #endregion


        /// <summary>
        /// This fires on every text change, so it can fire for each keystroke while a time is being
        /// typed.
        /// </summary>
        public void mtxtFilterValue_TextChanged(object sender, EventArgs e)
        {
            m_change_notifier();
        }


        #region IFilterExport Members

        public virtual string[] ExportDisplayNames()
        {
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
            return "Time";
        }

        #endregion
    }
}
