/*
 * A clickable row in a report list that paints its own report name, description, icon and rounded
 * border, while the designer labels and picture boxes stay hidden. Two flags, mouse hover and
 * keyboard highlight, decide both the background strip chosen in OnSelection and the colors
 * DrawContent uses. A left click or GoToReport calls the second notifier with the bar itself, then
 * the first with key and name. FillParentContainer needs the bar to have a parent already.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace vGateReportViewer
{
	/// <summary>
	/// Form containing report description in the list
	/// 	Form look and feel is cusomized
	// Shows report title and description
	//  and hadles the user action over it	
	/// </summary>
	public class frmReportBar : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblReportDescription;
		private System.Windows.Forms.Label lblReportName;
		private System.Windows.Forms.PictureBox picReport;
		private Image m_imgReport;
		private Image m_imgLine;
		private Image m_imgLineKbd;
		private System.Windows.Forms.PictureBox picReportPointOver;

		private bool m_cursor_inside;
		private bool m_kbd_inside;
		private string m_key;
		private string m_name;
		private string m_description;
	
		private ReportNotifier.ReportClicked m_ClickNotifier;
		private ReportNotifier.ReportClicked2 m_ClickNotifier2;
		private Font m_fntName;
		private Font m_fntDescription;
		private Color m_NameColor;
		private Color m_NameColorActive;
		private Color m_DescrColor;
		private Color m_DescrColorActive;
		private System.Windows.Forms.PictureBox picLineHolder;
		private System.Windows.Forms.PictureBox picLineHolderKbd;
	
		/// <summary>
		/// Applied in the constructor after InitializeComponent, overriding the designer size;
		/// being static and writable, changes affect only bars created afterwards.
		/// </summary>
		public static int DLG_WIDTH = 505;
		public static int DLG_HEIGHT = 42;


		/// <summary>
		/// Constructor called from the class which creates  frmReportBar instance.
		/// Retrieves, in parameter list, report name and report description. 
		/// </summary>
		public frmReportBar(ReportNotifier.ReportClicked report_click_notifier,
			ReportNotifier.ReportClicked2 report_click_notifier2,
			string key,
			string name,
			string description)
		{
			m_cursor_inside		= false;
			m_kbd_inside		= false;
			m_key = key;
			m_name = name;
			m_description = description;
			m_ClickNotifier = report_click_notifier;
			m_ClickNotifier2 = report_click_notifier2;
			
			try
			{
				InitializeComponent();

				this.Size = new Size(DLG_WIDTH, DLG_HEIGHT);
				
				System.ComponentModel.ComponentResourceManager resources = new
					System.ComponentModel.ComponentResourceManager(
					typeof(frmReportBar));
				// Taken from the same resources as the hidden designer picture boxes; m_imgReport
				// is the icon DrawContent draws at (15, 6).
				m_imgReport = (System.Drawing.Image)(resources.GetObject("picReportPointOver.Image"));
				m_imgLine = (System.Drawing.Image)(resources.GetObject("picLineHolder.Image"));
				m_imgLineKbd = (System.Drawing.Image)(resources.GetObject("picLineHolderKbd.Image"));

				// Both fonts are owned by this bar and released in Dispose.
				m_fntName = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
				m_NameColor = Color.Black;
				m_NameColorActive = Color.Black;

				m_fntDescription = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
				m_DescrColor = Color.Gray;
				m_DescrColorActive = Color.Gray;
			}
			catch
			{
				this.Dispose(true);
				throw;
			}
		}

		public void FillParentContainer(int scroll_gap)
		{
			// E.g. a parent client width of 600 with scroll_gap 17 gives a width of 583.
			this.Width = this.Parent.ClientSize.Width - scroll_gap;
		}

		public string GetKey()
		{
			return m_key;
		}

		public string GetName()
		{
			return m_name;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
				if(m_fntName != null)
					m_fntName.Dispose();
				if(m_fntDescription != null)
					m_fntDescription.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReportBar));
			this.lblReportDescription = new System.Windows.Forms.Label();
			this.lblReportName = new System.Windows.Forms.Label();
			this.picReport = new System.Windows.Forms.PictureBox();
			this.picReportPointOver = new System.Windows.Forms.PictureBox();
			this.picLineHolder = new System.Windows.Forms.PictureBox();
			this.picLineHolderKbd = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picReport)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picReportPointOver)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLineHolder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLineHolderKbd)).BeginInit();
			this.SuspendLayout();
			// 
			// lblReportDescription
			// 
			this.lblReportDescription.AutoSize = true;
			this.lblReportDescription.BackColor = System.Drawing.Color.Transparent;
			this.lblReportDescription.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblReportDescription.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblReportDescription.ForeColor = System.Drawing.Color.Gray;
			this.lblReportDescription.Location = new System.Drawing.Point(33, 22);
			this.lblReportDescription.Name = "lblReportDescription";
			this.lblReportDescription.Size = new System.Drawing.Size(0, 13);
			this.lblReportDescription.TabIndex = 11;
			this.lblReportDescription.Visible = false;
			// 
			// lblReportName
			// 
			this.lblReportName.AutoSize = true;
			this.lblReportName.BackColor = System.Drawing.Color.Transparent;
			this.lblReportName.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblReportName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblReportName.ForeColor = System.Drawing.Color.Black;
			this.lblReportName.Location = new System.Drawing.Point(33, 6);
			this.lblReportName.Name = "lblReportName";
			this.lblReportName.Size = new System.Drawing.Size(0, 13);
			this.lblReportName.TabIndex = 10;
			this.lblReportName.Visible = false;
			// 
			// picReport
			// 
			this.picReport.BackColor = System.Drawing.Color.Transparent;
			this.picReport.Image = ((System.Drawing.Image)(resources.GetObject("picReport.Image")));
			this.picReport.Location = new System.Drawing.Point(15, 6);
			this.picReport.Name = "picReport";
			this.picReport.Size = new System.Drawing.Size(11, 16);
			this.picReport.TabIndex = 9;
			this.picReport.TabStop = false;
			this.picReport.Visible = false;
			// 
			// picReportPointOver
			// 
			this.picReportPointOver.BackColor = System.Drawing.Color.Transparent;
			this.picReportPointOver.Image = ((System.Drawing.Image)(resources.GetObject("picReportPointOver.Image")));
			this.picReportPointOver.Location = new System.Drawing.Point(15, 22);
			this.picReportPointOver.Name = "picReportPointOver";
			this.picReportPointOver.Size = new System.Drawing.Size(11, 16);
			this.picReportPointOver.TabIndex = 12;
			this.picReportPointOver.TabStop = false;
			this.picReportPointOver.Visible = false;
			// 
			// picLineHolder
			// 
			this.picLineHolder.Image = ((System.Drawing.Image)(resources.GetObject("picLineHolder.Image")));
			this.picLineHolder.Location = new System.Drawing.Point(0, 14);
			this.picLineHolder.Name = "picLineHolder";
			this.picLineHolder.Size = new System.Drawing.Size(10, 14);
			this.picLineHolder.TabIndex = 12;
			this.picLineHolder.TabStop = false;
			this.picLineHolder.Visible = false;
			// 
			// picLineHolderKbd
			// 
			this.picLineHolderKbd.Image = ((System.Drawing.Image)(resources.GetObject("picLineHolderKbd.Image")));
			this.picLineHolderKbd.Location = new System.Drawing.Point(0, 21);
			this.picLineHolderKbd.Name = "picLineHolderKbd";
			this.picLineHolderKbd.Size = new System.Drawing.Size(10, 14);
			this.picLineHolderKbd.TabIndex = 13;
			this.picLineHolderKbd.TabStop = false;
			this.picLineHolderKbd.Visible = false;
			// 
			// frmReportBar
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Controls.Add(this.picLineHolderKbd);
			this.Controls.Add(this.picLineHolder);
			this.Controls.Add(this.lblReportName);
			this.Controls.Add(this.lblReportDescription);
			this.Controls.Add(this.picReport);
			this.Cursor = System.Windows.Forms.Cursors.Hand;
			this.DoubleBuffered = true;
			this.Name = "frmReportBar";
			this.Size = new System.Drawing.Size(505, 42);
			this.MouseLeave += new System.EventHandler(this.frmReportBar_MouseLeave);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmReportBar_Paint);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmReportBar_MouseClick);
			this.MouseEnter += new System.EventHandler(this.frmReportBar_MouseEnter);
			((System.ComponentModel.ISupportInitialize)(this.picReport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picReportPointOver)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLineHolder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLineHolderKbd)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		public void StartHighlight()
		{
			// Keyboard highlight only changes the background when the mouse is not over the bar.
			m_kbd_inside = true;
			OnSelection();
		}

		public void StopHighlight()
		{
			m_kbd_inside = false;
			OnSelection();
		}

		/// <summary>
		///  Just to repolace this.DoubleClick
		/// </summary>
		public void GoToReport()
		{
			this.Cursor = Cursors.WaitCursor;
			// Pumps pending messages so the wait cursor appears before the notifiers run.
			Application.DoEvents();

			m_ClickNotifier2(this); // let the user list to reset highlight
			// Runs after the second notifier, so the list has already reset highlights before the
			// report is opened.
			m_ClickNotifier(m_key, m_name);

			this.Cursor = Cursors.Default;
		}

		#region Event Handlers

		/// <summary>
		/// Changes UI appearance in response to the events
		/// </summary>
		void OnSelection()
		{
			// Hover strip takes precedence over the keyboard strip; with neither flag set, no
			// background image is shown.
			this.BackgroundImage = null;
			if(m_cursor_inside)
				this.BackgroundImage = m_imgLine;
			else if(m_kbd_inside)
				this.BackgroundImage = m_imgLineKbd;
		}


		private void frmReportBar_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Other mouse buttons are ignored.
			if(e.Button == MouseButtons.Left)
			{
				GoToReport();
			}
		}

		private void frmReportBar_MouseEnter(object sender, System.EventArgs e)
		{
			m_cursor_inside = true;
			OnSelection();
		}

		private void frmReportBar_MouseLeave(object sender, System.EventArgs e)
		{
			m_cursor_inside = false;
			OnSelection();
		}
		#endregion


		private void frmReportBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawContent(e.Graphics);
		}


		private void DrawContent(Graphics g)
		{
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

			bool cursor_or_kbd = m_cursor_inside || m_kbd_inside;
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			Color border_color = cursor_or_kbd ? SystemColors.Highlight : SystemColors.GradientInactiveCaption;
			System.Drawing.Pen border = new System.Drawing.Pen(border_color, 1);
			// Inset by two pixels; a 505x42 bar gives Rectangle(2, 2, 502, 39).
			System.Drawing.Rectangle r = new Rectangle(2, 2, this.Bounds.Width - 3, this.Bounds.Height - 3);

			// Four 6-pixel corner arcs, clockwise from top-left; the final line closes the left
			// edge from the bottom-left arc back up to the top.
			path.AddArc(r.X, r.Y, 6, 6, 180, 90);
			path.AddArc(r.Width + (r.X - 6), r.Y, 6, 6, 270, 90);
			path.AddArc(r.Width + (r.X - 6), r.Height + (r.Y - 6), 6, 6, 0, 90);
			path.AddArc(r.X, r.Height + (r.Y - 6), 6, 6, 90, 90);
			path.AddLine(r.X, r.Height + (r.Y - 6), r.X, r.Y + 3);
			g.DrawPath(border, path);

			Color name_color = cursor_or_kbd ? Color.FromArgb(0, 67, 133) : Color.Black;
			System.Drawing.SolidBrush brush_report_name = new SolidBrush(name_color);
			// Drawn at the same positions as the hidden name and description labels, (33, 6) and
			// (33, 22).
			g.DrawString(m_name, m_fntName, brush_report_name, 33, 6);

			Color descr_color = cursor_or_kbd ? Color.Black : Color.Gray;
			System.Drawing.SolidBrush brush_report_descr = new SolidBrush(descr_color);
			g.DrawString(m_description, m_fntDescription, brush_report_descr, 33, 22);

			g.DrawImage(m_imgReport, 15, 6);
			g.Flush();
			// The path, pen and brushes are created on every paint and disposed here.
			path.Dispose();
			border.Dispose();
			brush_report_name.Dispose();
			brush_report_descr.Dispose();
		}
	}
}
