/*
 * A user control that pairs a prompt label with a date-and-time picker for a single-valued filter.
 * The constructor replaces the picker's time-only format with the current UI culture's short date
 * followed by a 24-hour time. GetValue, by contrast, always reports the value in one fixed
 * invariant layout. Each value change calls the notifier given to the constructor.
 */
using System;
using System.Windows.Forms;
using vGateReportViewer;

namespace vGateReportViewer
{
    public partial class DateFilter : UserControl, IFilterBase, IFilterExport 
    {
        
        FiltersChangedNotifier.Changed m_change_notifier;

        public DateFilter(FiltersChangedNotifier.Changed change_notifier)
        {
            // The delegate is stored before InitializeComponent, so a ValueChanged raised while
            // the controls are set up has a delegate to call.
            m_change_notifier = change_notifier;

            InitializeComponent();

            dtTimePicker.Format = DateTimePickerFormat.Custom;
            System.Globalization.DateTimeFormatInfo datefmt = System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat;
            // For example, a short date pattern of M/d/yyyy and a ":" separator give M/d/yyyy
            // HH:mm:ss. HH keeps the display in 24-hour time whatever the culture.
            dtTimePicker.CustomFormat = datefmt.ShortDatePattern + " HH" + datefmt.TimeSeparator + "mm" + datefmt.TimeSeparator + "ss";
        }

        public void SetPrompt(string value)
        {
            FilterPrompt.Text = value;
        }

        public void SetValue(DateTime value)
        {
            dtTimePicker.Value = value;
        }

        #region IFilterBase Members

        public virtual string GetPrompt()
        {
            return FilterPrompt.Text;
        }

        /// <summary>
        /// One element: the picker's value as "yyyy-MM-dd HH:mm:ss" in the invariant culture.
        /// </summary>
        public virtual string[] GetValue()
        {
            return new string[] { dtTimePicker.Value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// Returns the same single string as GetValue. The picker always holds a value, so the
        /// array is never empty.
        /// </summary>
        public virtual string GetValueAsQueryParameter()
        {
            return GetValue()[0];
        }

        public virtual Control GetControl()
        {
            return this;
        }

        #endregion

        public void dtTimePicker_ValueChanged(object sender, EventArgs e)
        {
            m_change_notifier();
        }
         
        #region IFilterExport Members

        /// <summary>
        /// Both export members return GetValue's one invariant-format string, so the display name
        /// and the value are identical.
        /// </summary>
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
            return "DateTime";
        }

        #endregion
    }
}
