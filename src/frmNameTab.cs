using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WebQuery
{
	/// <summary>
	/// Asks for the name of a new tab. The name may be neither empty nor one that another window
	/// already has; strWindowNames holds "Search Results", then each tab's name.
	/// </summary>
	public class frmNameTab : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox tbxName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string[] strWindowNames;
		public string strChosenName = "";

		public frmNameTab(string strDefaultName, string[] strWindowNames)
		{
			InitializeComponent();
			this.strWindowNames = strWindowNames;
			tbxName.Text = strDefaultName;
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
			this.lblName = new System.Windows.Forms.Label();
			this.tbxName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(8, 8);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(248, 16);
			this.lblName.TabIndex = 3;
			this.lblName.Text = "Name of the new window";
			// 
			// tbxName
			// 
			this.tbxName.Location = new System.Drawing.Point(8, 28);
			this.tbxName.Name = "tbxName";
			this.tbxName.Size = new System.Drawing.Size(248, 20);
			this.tbxName.TabIndex = 0;
			this.tbxName.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(104, 60);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(184, 60);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// frmNameTab
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(266, 92);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbxName);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmNameTab";
			this.Text = "Name Window";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// An empty name or one already in use only shows a message, and the dialog stays open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string strName = tbxName.Text.Trim();
			if (strName == "")
			{
				MessageBox.Show("Please enter a name for the window.", "Name Window", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else if (Array.IndexOf(strWindowNames, strName) > -1)
			{
				MessageBox.Show("A window named \"" + strName + "\" is already open. Please choose another name.", "Name Window", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				strChosenName = strName;
				this.DialogResult = DialogResult.OK;
				Close();
			}
		}
	}
}
