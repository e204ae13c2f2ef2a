namespace vGateReportViewer
{
    partial class TimeFilter : System.Windows.Forms.UserControl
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
            this.mtxtFilterValue = new System.Windows.Forms.MaskedTextBox();
            this.SuspendLayout();
            // 
            // FilterPrompt
            // 
            this.FilterPrompt.AutoSize = true;
            this.FilterPrompt.Location = new System.Drawing.Point(0, 6);
            this.FilterPrompt.Name = "FilterPrompt";
            this.FilterPrompt.Size = new System.Drawing.Size(35, 13);
            this.FilterPrompt.TabIndex = 3;
            this.FilterPrompt.Text = "label1";
            // 
            // mtxtFilterValue
            // 
            this.mtxtFilterValue.Location = new System.Drawing.Point(177, 3);
            this.mtxtFilterValue.Mask = "00:00";
            this.mtxtFilterValue.Name = "mtxtFilterValue";
            this.mtxtFilterValue.Size = new System.Drawing.Size(150, 20);
            this.mtxtFilterValue.TabIndex = 5;
            this.mtxtFilterValue.ValidatingType = typeof(System.DateTime);
            this.mtxtFilterValue.TextChanged += new System.EventHandler(this.mtxtFilterValue_TextChanged);
            // 
            // TimeFilter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mtxtFilterValue);
            this.Controls.Add(this.FilterPrompt);
            this.Name = "TimeFilter";
            this.Size = new System.Drawing.Size(330, 30);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label FilterPrompt;
        private System.Windows.Forms.MaskedTextBox mtxtFilterValue;
    }
}
