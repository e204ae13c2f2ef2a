namespace vGateReportViewer
{
    partial class DateFilter : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.FilterPrompt = new System.Windows.Forms.Label();
            this.dtTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // FilterPrompt
            // 
            this.FilterPrompt.AutoSize = true;
            this.FilterPrompt.Location = new System.Drawing.Point(0, 6);
            this.FilterPrompt.Name = "FilterPrompt";
            this.FilterPrompt.Size = new System.Drawing.Size(35, 13);
            this.FilterPrompt.TabIndex = 1;
            this.FilterPrompt.Text = "label1";
            // 
            // dtTimePicker
            // 
            this.dtTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtTimePicker.Location = new System.Drawing.Point(177, 3);
            this.dtTimePicker.MaxDate = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
            this.dtTimePicker.Name = "dtTimePicker";
            this.dtTimePicker.Size = new System.Drawing.Size(150, 20);
            this.dtTimePicker.TabIndex = 2;
            this.dtTimePicker.ValueChanged += new System.EventHandler(this.dtTimePicker_ValueChanged);
            // 
            // DateFilter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.dtTimePicker);
            this.Controls.Add(this.FilterPrompt);
            this.Name = "DateFilter";
            this.Size = new System.Drawing.Size(330, 30);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label FilterPrompt;
        private System.Windows.Forms.DateTimePicker dtTimePicker;
    }
}
