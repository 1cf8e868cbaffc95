/*
 * Modal dialog that asks whether to print every window or one picked from a drop-down list, and
 * whether each window starts on a new page. The caller passes the window names, shows the dialog
 * and, on a Yes result, reads the three public fields that btnPrint_Click copies from the
 * controls. Cancel leaves those fields at their defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WebQuery
{
	/// <summary>
	/// Chooses what File &gt; Print sends to the printer: every window, or the one window picked
	/// from strWindowNames (intPrintChoice is its index there: 0 the search results, n tab n-1).
	/// </summary>
	public class frmPrintOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton rbnAllWindows;
		private System.Windows.Forms.RadioButton rbnOneWindow;
		private System.Windows.Forms.ComboBox cbxWindow;
		private System.Windows.Forms.CheckBox chkSeparatePages;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Callers should read these only after a Yes result; Cancel keeps all windows, no page
		/// breaks and index 0.
		/// </summary>
		public bool blPrintAllPages = true;
		public bool blSeparatePages = false;
		public int intPrintChoice = 0;

		public frmPrintOptions(string[] strWindowNames)
		{
			InitializeComponent();
			cbxWindow.Items.AddRange(strWindowNames);
			// strWindowNames needs at least one entry, because selecting index 0 of an empty list
			// throws. Combo indexes line up with the array.
			cbxWindow.SelectedIndex = 0;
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
			this.rbnAllWindows = new System.Windows.Forms.RadioButton();
			this.rbnOneWindow = new System.Windows.Forms.RadioButton();
			this.cbxWindow = new System.Windows.Forms.ComboBox();
			this.chkSeparatePages = new System.Windows.Forms.CheckBox();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// rbnAllWindows
			// 
			this.rbnAllWindows.Checked = true;
			this.rbnAllWindows.Location = new System.Drawing.Point(8, 8);
			this.rbnAllWindows.Name = "rbnAllWindows";
			this.rbnAllWindows.Size = new System.Drawing.Size(248, 20);
			this.rbnAllWindows.TabIndex = 0;
			this.rbnAllWindows.TabStop = true;
			this.rbnAllWindows.Text = "All windows";
			// 
			// rbnOneWindow
			// 
			this.rbnOneWindow.Location = new System.Drawing.Point(8, 32);
			this.rbnOneWindow.Name = "rbnOneWindow";
			this.rbnOneWindow.Size = new System.Drawing.Size(96, 20);
			this.rbnOneWindow.TabIndex = 1;
			this.rbnOneWindow.Text = "This window";
			// 
			// cbxWindow
			// 
			this.cbxWindow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxWindow.Location = new System.Drawing.Point(104, 32);
			this.cbxWindow.Name = "cbxWindow";
			this.cbxWindow.Size = new System.Drawing.Size(152, 21);
			this.cbxWindow.TabIndex = 2;
			// 
			// chkSeparatePages
			// 
			this.chkSeparatePages.Location = new System.Drawing.Point(8, 60);
			this.chkSeparatePages.Name = "chkSeparatePages";
			this.chkSeparatePages.Size = new System.Drawing.Size(248, 20);
			this.chkSeparatePages.TabIndex = 3;
			this.chkSeparatePages.Text = "Start each window on a new page";
			// 
			// btnPrint
			// 
			this.btnPrint.Location = new System.Drawing.Point(104, 92);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.TabIndex = 4;
			this.btnPrint.Text = "Print";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(184, 92);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// frmPrintOptions
			// 
			this.AcceptButton = this.btnPrint;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(266, 124);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.chkSeparatePages);
			this.Controls.Add(this.cbxWindow);
			this.Controls.Add(this.rbnOneWindow);
			this.Controls.Add(this.rbnAllWindows);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmPrintOptions";
			this.Text = "Print";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			blPrintAllPages = rbnAllWindows.Checked;
			blSeparatePages = chkSeparatePages.Checked;
			// This is copied even when all windows are chosen, so blPrintAllPages decides whether
			// it counts.
			intPrintChoice = cbxWindow.SelectedIndex;
			// A print request is marked with Yes, not OK, so callers must compare against
			// DialogResult.Yes.
			this.DialogResult = DialogResult.Yes;
			Close();
		}
	}
}
