/*
 * Wait window that shows while the main form loads and closes when other code invokes the delegate
 * it hands out. The constructor sets the locale, builds the controls and wraps OnMainFormLoaded in
 * a SplashCloseNotifier.Close delegate, which GetCloseNotifier returns. One Run overload centres
 * the form over a parent and shows lblWait; the other shows label1 with no owner. In silent mode
 * nothing is shown. The ERR_* labels only carry localized error texts, which the getters return.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace vGateReportViewer
{
	/// <summary>
	/// Форма SPLASH. 
	/// Отражение процесса загрузки приложения.
	/// Ожидание до загрузки главной формы приложения и закрытие formSplash
	/// </summary>
	public class frmSplash : System.Windows.Forms.Form
	{

		#region Crap
		#region Constructors
		public frmSplash()
		{
			bool success = false;
			try
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(Configuration.Instance.GetLocale());
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				
				// One delegate is created per form, and GetCloseNotifier returns this same
				// instance each time; invoking it closes this form.
				m_CloseSplashNotifier = new SplashCloseNotifier.Close (OnMainFormLoaded);
				success = true;
			}
			finally
			{
				if (!success)
					Dispose();
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSplash));
			this.panel1 = new System.Windows.Forms.Panel();
			this.ERR_ERROR = new System.Windows.Forms.Label();
			this.ERR_LICENSE_REPORTER_START_NOT_ALLOWED = new System.Windows.Forms.Label();
			this.ERR_LICENSE_KEY_MISSING = new System.Windows.Forms.Label();
			this.ERR_USER_NOT_ATHENTIFICATED_LBL = new System.Windows.Forms.Label();
			this.ERR_START_FROM_CLIENT_LBL = new System.Windows.Forms.Label();
			this.lblWait = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.ERR_ERROR);
			this.panel1.Controls.Add(this.ERR_LICENSE_REPORTER_START_NOT_ALLOWED);
			this.panel1.Controls.Add(this.ERR_LICENSE_KEY_MISSING);
			this.panel1.Controls.Add(this.ERR_USER_NOT_ATHENTIFICATED_LBL);
			this.panel1.Controls.Add(this.ERR_START_FROM_CLIENT_LBL);
			this.panel1.Controls.Add(this.lblWait);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Name = "panel1";
			this.panel1.UseWaitCursor = true;
			// 
			// ERR_ERROR
			// 
			resources.ApplyResources(this.ERR_ERROR, "ERR_ERROR");
			this.ERR_ERROR.Name = "ERR_ERROR";
			this.ERR_ERROR.UseWaitCursor = true;
			// 
			// ERR_LICENSE_REPORTER_START_NOT_ALLOWED
			// 
			resources.ApplyResources(this.ERR_LICENSE_REPORTER_START_NOT_ALLOWED, "ERR_LICENSE_REPORTER_START_NOT_ALLOWED");
			this.ERR_LICENSE_REPORTER_START_NOT_ALLOWED.Name = "ERR_LICENSE_REPORTER_START_NOT_ALLOWED";
			this.ERR_LICENSE_REPORTER_START_NOT_ALLOWED.UseWaitCursor = true;
			// 
			// ERR_LICENSE_KEY_MISSING
			// 
			resources.ApplyResources(this.ERR_LICENSE_KEY_MISSING, "ERR_LICENSE_KEY_MISSING");
			this.ERR_LICENSE_KEY_MISSING.Name = "ERR_LICENSE_KEY_MISSING";
			this.ERR_LICENSE_KEY_MISSING.UseWaitCursor = true;
			// 
			// ERR_USER_NOT_ATHENTIFICATED_LBL
			// 
			resources.ApplyResources(this.ERR_USER_NOT_ATHENTIFICATED_LBL, "ERR_USER_NOT_ATHENTIFICATED_LBL");
			this.ERR_USER_NOT_ATHENTIFICATED_LBL.Name = "ERR_USER_NOT_ATHENTIFICATED_LBL";
			this.ERR_USER_NOT_ATHENTIFICATED_LBL.UseWaitCursor = true;
			// 
			// ERR_START_FROM_CLIENT_LBL
			// 
			resources.ApplyResources(this.ERR_START_FROM_CLIENT_LBL, "ERR_START_FROM_CLIENT_LBL");
			this.ERR_START_FROM_CLIENT_LBL.Name = "ERR_START_FROM_CLIENT_LBL";
			this.ERR_START_FROM_CLIENT_LBL.UseWaitCursor = true;
			// 
			// lblWait
			// 
			resources.ApplyResources(this.lblWait, "lblWait");
			this.lblWait.Name = "lblWait";
			this.lblWait.UseWaitCursor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.UseWaitCursor = true;
			// 
			// frmSplash
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSplash";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.UseWaitCursor = true;
			this.Load += new System.EventHandler(this.frmSplash_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Events (handlers)
		private void OnMainFormLoaded()
		{
			Close();
		}
		#endregion
		#endregion

		#region Управление видимостью окна
		/// <summary>
		/// Управление видимостью окна
		/// </summary>
		private void frmSplash_Load(object sender, System.EventArgs e)
		{
			// Silent mode keeps the form hidden and out of the taskbar once it loads.
			if (Global.IsSilent)
			{
				Visible = false;
				ShowInTaskbar = false;
			}
		}
		#endregion

		#region Методы выполнения
		public SplashCloseNotifier.Close GetCloseNotifier()
		{
			return m_CloseSplashNotifier;
		}
		public void ShowForm(Form parent)
		{
			if (!Global.IsSilent)
			{
				// Show(parent) makes the parent the owner, and Update paints at once so the text
				// appears before the loading work continues.
				Show(parent);
				Update();
			}
		}
		public void Run(Form parent)
		{
			lblWait.Visible = true;
			// Manual start position is needed for the Location set below to take effect.
			StartPosition = FormStartPosition.Manual;
			// Half the parent's outer size is used as a client point and converted to screen.
			// Example: parent 800x600 gives (400,300); with the client origin at screen (100,130)
			// that is (500,430), and a 300x200 splash is placed at (350,330).
			Point parentCenter = new Point(parent.Bounds.Width / 2, parent.Bounds.Height / 2);
			Point childCenter = parent.PointToScreen(parentCenter);
			Point thisLoc = childCenter;
			PointToClient(childCenter);

			thisLoc.X -= Width / 2;
			thisLoc.Y -= Height / 2;

			Location = thisLoc;
			ShowForm(parent);
		}
		/*
		 * Метод Run реализует
		 * 		вывод информации о ходе загрузки главной формы приложения
		 * 		и блокировку пользователя приложения в течениии загрузки главной формы
		 * 
		 * */
		public void Run()
		{
			// Shows label1 with no owner and no positioning, unlike the parent overload.
			label1.Visible = true;
			ShowForm(null);
		}
		#endregion

		#region Contract
		/// <summary>
		/// These texts come from resources applied in the locale chosen in the constructor.
		/// </summary>
		public string GetErrMsgStartFromClient()
		{
			return ERR_START_FROM_CLIENT_LBL.Text;
		}

		public string GetErrMsgUserNotAuthentificated()
		{
			return ERR_USER_NOT_ATHENTIFICATED_LBL.Text;
		}

		public string GetErrMsgLicKeyMissing()
		{
			return ERR_LICENSE_KEY_MISSING.Text;
		}

		public string GetErrMsgReporterNotLicensed()
		{
			return ERR_LICENSE_REPORTER_START_NOT_ALLOWED.Text;
		}
		public string GetErrMsg()
		{
			return ERR_ERROR.Text;
		}
		#endregion
		
		#region Переменные
		private SplashCloseNotifier.Close m_CloseSplashNotifier;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblWait;
		private System.Windows.Forms.Label ERR_START_FROM_CLIENT_LBL;
		private System.Windows.Forms.Label ERR_USER_NOT_ATHENTIFICATED_LBL;
		private System.Windows.Forms.Label ERR_LICENSE_KEY_MISSING;
		private System.Windows.Forms.Label ERR_LICENSE_REPORTER_START_NOT_ALLOWED;
		private System.Windows.Forms.Label ERR_ERROR;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Dispose
		/// <summary>
		/// Разрушающая функция (вызывается перед выходом). Освобождает все используемые компонентом ресурсы
		/// </summary>
		private void DestroyComponents()
		{
			if (components != null)
				components.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				try
				{
					DestroyComponents();
				}
				finally
				{
					base.Dispose( disposing );
				}
			}
			else
				base.Dispose( disposing );
		}
		#endregion
	}
}
