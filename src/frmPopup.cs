using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WebQuery
{
	/// <summary>
	/// Shows the news downloaded at start-up, read-only.
	/// </summary>
	public class frmPopup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tbxNews;
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmPopup(string strNews)
		{
			InitializeComponent();
			tbxNews.Text = strNews;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbxNews = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbxNews
			// 
			this.tbxNews.Location = new System.Drawing.Point(8, 8);
			this.tbxNews.Multiline = true;
			this.tbxNews.Name = "tbxNews";
			this.tbxNews.ReadOnly = true;
			this.tbxNews.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbxNews.Size = new System.Drawing.Size(304, 120);
			this.tbxNews.TabIndex = 1;
			this.tbxNews.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(120, 136);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			// 
			// frmPopup
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(320, 168);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbxNews);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmPopup";
			this.Text = "News";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
