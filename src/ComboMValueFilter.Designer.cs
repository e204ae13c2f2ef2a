namespace vGateReportViewer
{
    partial class ComboMValueFilter : System.Windows.Forms.UserControl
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
            this.xcboFilterValues = new PowerComboBox.xComboBox();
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
            // xcboFilterValues
            // 
            this.xcboFilterValues.CheckBoxes = true;
            this.xcboFilterValues.Checked = System.Windows.Forms.CheckState.Unchecked;
            this.xcboFilterValues.DividerFormat = "";
            this.xcboFilterValues.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.xcboFilterValues.FormattingEnabled = true;
            this.xcboFilterValues.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(255)))));
            this.xcboFilterValues.GroupColor = System.Drawing.SystemColors.WindowText;
            this.xcboFilterValues.ItemSeparator1 = ',';
            this.xcboFilterValues.ItemSeparator2 = ',';
            this.xcboFilterValues.Location = new System.Drawing.Point(177, 3);
            this.xcboFilterValues.Name = "xcboFilterValues";
            this.xcboFilterValues.Size = new System.Drawing.Size(150, 21);
            this.xcboFilterValues.TabIndex = 4;
            this.xcboFilterValues.ItemChecked += new PowerComboBox.xComboBox.ItemCheckedEventHandler(this.xcboFilterValues_ItemChecked);
            // 
            // ComboMValueFilter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.xcboFilterValues);
            this.Controls.Add(this.FilterPrompt);
            this.Name = "ComboMValueFilter";
            this.Size = new System.Drawing.Size(330, 30);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label FilterPrompt;
        private PowerComboBox.xComboBox xcboFilterValues;
    }
}
