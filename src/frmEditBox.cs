using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WebQuery
{
	public class frmEditBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox tbxNewValue;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private ListBox lbxToEdit;
		private string strChoppedNumber = "";

		/// <summary>
		/// Expects a selected item; with blHasNumbers the item must hold a tab, since the text
		/// before the first tab is kept aside and all the rest is edited.
		/// </summary>
		public frmEditBox(ListBox lbxSource, bool blHasNumbers)
		{
			InitializeComponent();
			lbxToEdit = lbxSource;
			string strItemToEdit = lbxToEdit.SelectedItem.ToString();
			if(blHasNumbers)
			{
				string[] chopped = strItemToEdit.Split(new char[] {'\t'}, 2);
				strChoppedNumber = chopped[0];
				strItemToEdit = chopped[1];
			}
			tbxNewValue.Text = strItemToEdit;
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
			this.tbxNewValue = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbxNewValue
			// 
			this.tbxNewValue.Location = new System.Drawing.Point(8, 8);
			this.tbxNewValue.Name = "tbxNewValue";
			this.tbxNewValue.Size = new System.Drawing.Size(248, 20);
			this.tbxNewValue.TabIndex = 0;
			this.tbxNewValue.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(104, 40);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(184, 40);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmEditBox
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(266, 70);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbxNewValue);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmEditBox";
			this.Text = "Edit";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// A stored number gets its tab back so the edited item keeps the "number&lt;tab&gt;text"
		/// form, e.g. "3" and "shoes" give "3\tshoes".
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			//if it had numbers, add them back in
			if(strChoppedNumber != "")
			{
				strChoppedNumber += "\t";
			}
			//set up a counter
			for(int i = 0; i < lbxToEdit.Items.Count ; i++)
			{
				//find the item we changed based on its index number
				if(this.lbxToEdit.SelectedIndex == i)
				{
					//set the item in the listbox equal to the string from the textbox
					lbxToEdit.Items[i] = (strChoppedNumber + tbxNewValue.Text);
					// Only the selected index is replaced, so the loop stops after the one match.
					break;
				}
			}
			//close the form
			Close();
		}
	}
}
