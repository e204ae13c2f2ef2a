/*
 * Shows an error or warning message with a collapsible details box and writes the same text to the
 * application log while the form is being built. The constructor sets the UI culture from
 * configuration first, then builds the controls, fills the details from a resource format
 * template, and picks the icon. Load either hides the form in silent mode or collapses the
 * details. The two buttons swap between active and passive images as the mouse enters and leaves
 * them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using System.Globalization;

namespace vGateReportViewer
{
	/// <summary>
	/// Summary description for frmMessageBox.
	/// </summary>
	public class frmMessageBox : System.Windows.Forms.Form
	{
		public enum MsgIcon
		{
			ERR = 0,
			WARNING = 1,
		}

		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button cmdDetails;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.TextBox txtDetails;
		private System.Drawing.Image m_imgError;
		private System.Drawing.Image m_imgWarning;
		private System.Drawing.Image m_imgButtonActive;
		private System.Drawing.Image m_imgButtonPassive;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox picIcon;
		private System.Windows.Forms.PictureBox picErr;
		private System.Windows.Forms.PictureBox picWarn;
		private System.Windows.Forms.PictureBox picButtonPassive;
		private System.Windows.Forms.PictureBox picButtonActive;

		/// <summary>
		/// Метод отображает сообщение об ошибке для пользователья приложения 
		/// и выводит его в лог-файл приложения.
		/// </summary>
		/// <param name="caption">Заголовок окна</param>
		/// <param name="text">Текст сообшения для пользователя</param>
		/// <param name="ex_message">Сообщение исключения</param>
		/// <param name="ex_stack">Стек вызовов исключения</param>
		/// <param name="ico">Тип ошибки (иконка в окне сообщения)</param>
		public frmMessageBox(string caption, string text, string ex_message, string ex_stack, MsgIcon ico)
		{
			bool success = false;
			try
			{
				// Set before InitializeComponent so that ApplyResources loads every control text
				// and image for the configured locale.
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(Configuration.Instance.GetLocale());
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				this.Text = caption;
				lblMessage.Text = text;
				// The designer text of txtDetails is a format template: {0} receives the exception
				// message and {1} the call stack.
				txtDetails.Text = String.Format(txtDetails.Text, ex_message, ex_stack);

				// Keeps its own references to the four images, read from the resource entries of
				// the matching picture boxes, for the icon and the hover swaps.
				ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMessageBox));
				m_imgError = (Image)(resources.GetObject("picErr.Image"));
				m_imgWarning = (Image)(resources.GetObject("picWarn.Image"));
				m_imgButtonActive = (Image)(resources.GetObject("picButtonActive.Image"));
				m_imgButtonPassive = (Image)(resources.GetObject("picButtonPassive.Image"));
				// Any value other than WARNING, ERR included, shows the error image.
				if (ico == MsgIcon.WARNING)
					picIcon.Image = m_imgWarning;
				else
					picIcon.Image = m_imgError;
				
				// Logs at ERR severity whatever icon was chosen, using the fully formatted details
				// text.
				Log.Instance.Write(Log.SEVERITY.ERR, text, txtDetails.Text, false);
				
				success = true;
			}
			finally
			{
				// success becomes true only on the last step, so any exception disposes the
				// half-built form before it reaches the caller.
				if (!success)
					Dispose();
			}
		}

		/// <summary>
		/// Разрушающая функция (вызывается перед выходом). Освобождает все используемые компонентом ресурсы
		/// </summary>
		private void DestroyComponents()
		{
			if (components != null)
				components.Dispose();
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMessageBox));
			this.lblMessage = new System.Windows.Forms.Label();
			this.cmdDetails = new System.Windows.Forms.Button();
			this.cmdOk = new System.Windows.Forms.Button();
			this.txtDetails = new System.Windows.Forms.TextBox();
			this.picIcon = new System.Windows.Forms.PictureBox();
			this.picErr = new System.Windows.Forms.PictureBox();
			this.picWarn = new System.Windows.Forms.PictureBox();
			this.picButtonPassive = new System.Windows.Forms.PictureBox();
			this.picButtonActive = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picErr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picWarn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picButtonPassive)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picButtonActive)).BeginInit();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			resources.ApplyResources(this.lblMessage, "lblMessage");
			this.lblMessage.Name = "lblMessage";
			// 
			// cmdDetails
			// 
			resources.ApplyResources(this.cmdDetails, "cmdDetails");
			this.cmdDetails.BackColor = System.Drawing.Color.Transparent;
			this.cmdDetails.FlatAppearance.BorderSize = 0;
			this.cmdDetails.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.cmdDetails.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.cmdDetails.Name = "cmdDetails";
			this.cmdDetails.UseVisualStyleBackColor = false;
			this.cmdDetails.Click += new System.EventHandler(this.cmdDetails_Click);
			this.cmdDetails.MouseEnter += new System.EventHandler(this.cmdDetails_MouseEnter);
			this.cmdDetails.MouseLeave += new System.EventHandler(this.cmdDetails_MouseLeave);
			// 
			// cmdOk
			// 
			resources.ApplyResources(this.cmdOk, "cmdOk");
			this.cmdOk.BackColor = System.Drawing.Color.Transparent;
			this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdOk.FlatAppearance.BorderSize = 0;
			this.cmdOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.cmdOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.UseVisualStyleBackColor = false;
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			this.cmdOk.MouseEnter += new System.EventHandler(this.cmdOk_MouseEnter);
			this.cmdOk.MouseLeave += new System.EventHandler(this.cmdOk_MouseLeave);
			// 
			// txtDetails
			// 
			resources.ApplyResources(this.txtDetails, "txtDetails");
			this.txtDetails.Name = "txtDetails";
			// 
			// picIcon
			// 
			resources.ApplyResources(this.picIcon, "picIcon");
			this.picIcon.Name = "picIcon";
			this.picIcon.TabStop = false;
			// 
			// picErr
			// 
			resources.ApplyResources(this.picErr, "picErr");
			this.picErr.Name = "picErr";
			this.picErr.TabStop = false;
			// 
			// picWarn
			// 
			resources.ApplyResources(this.picWarn, "picWarn");
			this.picWarn.Name = "picWarn";
			this.picWarn.TabStop = false;
			// 
			// picButtonPassive
			// 
			resources.ApplyResources(this.picButtonPassive, "picButtonPassive");
			this.picButtonPassive.Name = "picButtonPassive";
			this.picButtonPassive.TabStop = false;
			// 
			// picButtonActive
			// 
			resources.ApplyResources(this.picButtonActive, "picButtonActive");
			this.picButtonActive.Name = "picButtonActive";
			this.picButtonActive.TabStop = false;
			// 
			// frmMessageBox
			// 
			this.AcceptButton = this.cmdOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.cmdOk;
			this.Controls.Add(this.picButtonActive);
			this.Controls.Add(this.picButtonPassive);
			this.Controls.Add(this.picWarn);
			this.Controls.Add(this.picErr);
			this.Controls.Add(this.picIcon);
			this.Controls.Add(this.txtDetails);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.cmdDetails);
			this.Controls.Add(this.lblMessage);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMessageBox";
			this.Load += new System.EventHandler(this.frmMessageBox_Load);
			this.Shown += new System.EventHandler(this.frmMessageBox_Shown);
			((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picErr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picWarn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picButtonPassive)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picButtonActive)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#region Управление высотой формы
		/// <summary>
		/// Starts false, but Load calls ToggleDetails once and flips it to true, so the box always opens
		/// with the details collapsed.
		/// </summary>
		private bool m_DetailsHidden = false;
		/// <summary>
		/// Fixed form heights used by ToggleDetails: 349 with the details box visible, 196 with it
		/// hidden.
		/// </summary>
		private static int DETAILS_SHOWN_HEIGHT = 349;
		private static int DETAILS_HIDDEN_HEIGHT = 196;

		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void cmdDetails_Click(object sender, System.EventArgs e)
		{
			ToggleDetails();
		}

		private void ToggleDetails()
		{
			// Trace: Load flips false to true, swaps "<<" for ">>", hides the details and sets the
			// height to 196; a click flips back to "<<", visible and 349. Replace changes nothing
			// if the text has neither marker.
			m_DetailsHidden = !m_DetailsHidden;
			if (m_DetailsHidden)
				cmdDetails.Text = cmdDetails.Text.Replace("<<", ">>");
			else
				cmdDetails.Text = cmdDetails.Text.Replace(">>", "<<");
			txtDetails.Visible = !m_DetailsHidden;
			this.Height = (!m_DetailsHidden ? DETAILS_SHOWN_HEIGHT : DETAILS_HIDDEN_HEIGHT);
		}
		#endregion

		#region Управление видимостью окна
		/// <summary>
		/// Управление видимостью окна
		/// </summary>
		private void frmMessageBox_Load(object sender, System.EventArgs e)
		{
			// In silent mode ToggleDetails is skipped, so m_DetailsHidden stays false and the
			// height stays at the designer's value.
			if (Global.IsSilent)
			{
				Visible = false;
				ShowInTaskbar = false;
			}
			else
			{
				ToggleDetails();
			}
		}

		private void cmdOk_MouseEnter(object sender, System.EventArgs e)
		{
			// Compares Image references, so the image is set again only when a different one is
			// showing.
			if (cmdOk.Image != m_imgButtonActive)
				cmdOk.Image = m_imgButtonActive;
		}

		private void cmdOk_MouseLeave(object sender, System.EventArgs e)
		{
			if (cmdOk.Image != m_imgButtonPassive)
				cmdOk.Image = m_imgButtonPassive;
		}

		private void cmdDetails_MouseEnter(object sender, System.EventArgs e)
		{
			if (cmdDetails.Image != m_imgButtonActive)
				cmdDetails.Image = m_imgButtonActive;
		}

		private void cmdDetails_MouseLeave(object sender, System.EventArgs e)
		{
			if (cmdDetails.Image != m_imgButtonPassive)
				cmdDetails.Image = m_imgButtonPassive;
		}

		private void frmMessageBox_Shown(object sender, EventArgs e)
		{
			// cmdOk is also AcceptButton and CancelButton, so Enter and Esc close the form as
			// well.
			cmdOk.Focus();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DestroyComponents();
				}
				finally
				{
					// Runs in finally so the base form is released even if disposing the container
					// throws.
					base.Dispose( disposing );
				}
			}
			else
				base.Dispose( disposing );
		}
	}
}
