using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WebQuery
{
	/// <summary>
	/// Find, and with blReplace also replace, in one window: intWindow 0 is the search results and
	/// n the list on tab n-1. A line number (the text up to a tab) is neither searched nor replaced.
	/// </summary>
	public class frmFindAndReplace : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFind;
		private System.Windows.Forms.TextBox tbxFind;
		private System.Windows.Forms.Label lblReplace;
		private System.Windows.Forms.TextBox tbxReplace;
		private System.Windows.Forms.Button btnFindNext;
		private System.Windows.Forms.Button btnReplace;
		private System.Windows.Forms.Button btnReplaceAll;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private int intWindow;

		public frmFindAndReplace(bool blReplace, int intWindow)
		{
			InitializeComponent();
			this.intWindow = intWindow;
			if (!blReplace)
			{
				lblReplace.Visible = false;
				tbxReplace.Visible = false;
				btnReplace.Visible = false;
				btnReplaceAll.Visible = false;
				this.Text = "Find";
			}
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
			this.lblFind = new System.Windows.Forms.Label();
			this.tbxFind = new System.Windows.Forms.TextBox();
			this.lblReplace = new System.Windows.Forms.Label();
			this.tbxReplace = new System.Windows.Forms.TextBox();
			this.btnFindNext = new System.Windows.Forms.Button();
			this.btnReplace = new System.Windows.Forms.Button();
			this.btnReplaceAll = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblFind
			// 
			this.lblFind.Location = new System.Drawing.Point(8, 10);
			this.lblFind.Name = "lblFind";
			this.lblFind.Size = new System.Drawing.Size(80, 16);
			this.lblFind.TabIndex = 6;
			this.lblFind.Text = "Find what";
			// 
			// tbxFind
			// 
			this.tbxFind.Location = new System.Drawing.Point(88, 8);
			this.tbxFind.Name = "tbxFind";
			this.tbxFind.Size = new System.Drawing.Size(168, 20);
			this.tbxFind.TabIndex = 0;
			this.tbxFind.Text = "";
			// 
			// lblReplace
			// 
			this.lblReplace.Location = new System.Drawing.Point(8, 38);
			this.lblReplace.Name = "lblReplace";
			this.lblReplace.Size = new System.Drawing.Size(80, 16);
			this.lblReplace.TabIndex = 7;
			this.lblReplace.Text = "Replace with";
			// 
			// tbxReplace
			// 
			this.tbxReplace.Location = new System.Drawing.Point(88, 36);
			this.tbxReplace.Name = "tbxReplace";
			this.tbxReplace.Size = new System.Drawing.Size(168, 20);
			this.tbxReplace.TabIndex = 1;
			this.tbxReplace.Text = "";
			// 
			// btnFindNext
			// 
			this.btnFindNext.Location = new System.Drawing.Point(264, 8);
			this.btnFindNext.Name = "btnFindNext";
			this.btnFindNext.Size = new System.Drawing.Size(80, 23);
			this.btnFindNext.TabIndex = 2;
			this.btnFindNext.Text = "Find Next";
			this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
			// 
			// btnReplace
			// 
			this.btnReplace.Location = new System.Drawing.Point(264, 36);
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.Size = new System.Drawing.Size(80, 23);
			this.btnReplace.TabIndex = 3;
			this.btnReplace.Text = "Replace";
			this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
			// 
			// btnReplaceAll
			// 
			this.btnReplaceAll.Location = new System.Drawing.Point(264, 64);
			this.btnReplaceAll.Name = "btnReplaceAll";
			this.btnReplaceAll.Size = new System.Drawing.Size(80, 23);
			this.btnReplaceAll.TabIndex = 4;
			this.btnReplaceAll.Text = "Replace All";
			this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(264, 92);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 23);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "Close";
			// 
			// frmFindAndReplace
			// 
			this.AcceptButton = this.btnFindNext;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(352, 124);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnReplaceAll);
			this.Controls.Add(this.btnReplace);
			this.Controls.Add(this.btnFindNext);
			this.Controls.Add(this.tbxReplace);
			this.Controls.Add(this.lblReplace);
			this.Controls.Add(this.tbxFind);
			this.Controls.Add(this.lblFind);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmFindAndReplace";
			this.Text = "Find And Replace";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reaches the list back through Owner by the names of its search results and tab control.
		/// </summary>
		private ListBox getTargetList()
		{
			if (intWindow == 0)
			{
				return (ListBox)this.Owner.Controls["lbxMain"];
			}
			return (ListBox)this.Owner.Controls["tabControl1"].Controls[intWindow - 1].Controls[0];
		}

		/// <summary>
		/// Ignores case and the line number; an empty search text matches nothing.
		/// </summary>
		private bool isMatch(string strItem)
		{
			string strKeyword = strItem.Substring(strItem.IndexOf('\t') + 1);
			return tbxFind.Text != "" && strKeyword.ToLower().IndexOf(tbxFind.Text.ToLower()) > -1;
		}

		private string replaceIn(string strItem)
		{
			int intKeywordStart = strItem.IndexOf('\t') + 1;
			return strItem.Substring(0, intKeywordStart) + Regex.Replace(strItem.Substring(intKeywordStart), Regex.Escape(tbxFind.Text), tbxReplace.Text.Replace("$", "$$"), RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Searches from the item after the selection and wraps round once, so the selected item
		/// itself is the last one tried.
		/// </summary>
		private void btnFindNext_Click(object sender, System.EventArgs e)
		{
			ListBox lbxTarget = getTargetList();
			int intStart = lbxTarget.SelectedIndex;
			for (int i = 1; i <= lbxTarget.Items.Count; i++)
			{
				int intItem = (intStart + i) % lbxTarget.Items.Count;
				if (isMatch(lbxTarget.Items[intItem].ToString()))
				{
					lbxTarget.ClearSelected();
					lbxTarget.SelectedIndex = intItem;
					return;
				}
			}
			MessageBox.Show("\"" + tbxFind.Text + "\" was not found.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Replaces in the selected item when it matches, then moves on to the next match.
		/// </summary>
		private void btnReplace_Click(object sender, System.EventArgs e)
		{
			ListBox lbxTarget = getTargetList();
			int intSelected = lbxTarget.SelectedIndex;
			if (intSelected > -1 && isMatch(lbxTarget.Items[intSelected].ToString()))
			{
				lbxTarget.Items[intSelected] = replaceIn(lbxTarget.Items[intSelected].ToString());
				lbxTarget.ClearSelected();
				lbxTarget.SelectedIndex = intSelected;
			}
			btnFindNext_Click(sender, e);
		}

		private void btnReplaceAll_Click(object sender, System.EventArgs e)
		{
			ListBox lbxTarget = getTargetList();
			for (int i = 0; i < lbxTarget.Items.Count; i++)
			{
				if (isMatch(lbxTarget.Items[i].ToString()))
				{
					lbxTarget.Items[i] = replaceIn(lbxTarget.Items[i].ToString());
				}
			}
		}
	}
}
