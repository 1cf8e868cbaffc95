/*
 * Runs a two-step activation dialog. In the Register group, the name and email fields are checked,
 * the value from KeyCode.getHashedProductKey is shown, and the fields are sent as an HTTP GET
 * query. In the Validate group, a typed key code is checked against that same value. On success,
 * the code is stored with the application type given to the constructor, and DialogResult is set
 * to Yes. Field errors are written into the box itself in red, and typing in that box turns the
 * text black again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Net;
using System.IO;

namespace WebQuery
{
	public class frmActivate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblRequest;
		private System.Windows.Forms.Button btnValidate;
		private System.Windows.Forms.TextBox tbxKeyCode;
		private System.Windows.Forms.Label lblProblem;
		private System.Windows.Forms.Label lblEmailAddress;
		private System.Windows.Forms.TextBox tbxEmailAddress;
		private System.Windows.Forms.Button btnRequestKeyCode;
		private System.Windows.Forms.GroupBox gbxRegister;
		private System.Windows.Forms.GroupBox gbxValidate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblRegistrationKey;
		private System.Windows.Forms.TextBox tbxRegistrationKey;
		private System.Windows.Forms.Label lblFirstName;
		private System.Windows.Forms.Label lblSurname;
		private System.Windows.Forms.TextBox tbxFirstName;
		private System.Windows.Forms.TextBox tbxSurname;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// This is the application type passed by the caller; it is used only when a valid key code
		/// is stored.
		/// </summary>
		Type typOfThis;

		public frmActivate(Type typThisApplication)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			typOfThis = typThisApplication;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActivate));
            this.lblRequest = new System.Windows.Forms.Label();
            this.btnValidate = new System.Windows.Forms.Button();
            this.tbxKeyCode = new System.Windows.Forms.TextBox();
            this.lblProblem = new System.Windows.Forms.Label();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.lblEmailAddress = new System.Windows.Forms.Label();
            this.tbxEmailAddress = new System.Windows.Forms.TextBox();
            this.tbxFirstName = new System.Windows.Forms.TextBox();
            this.btnRequestKeyCode = new System.Windows.Forms.Button();
            this.gbxRegister = new System.Windows.Forms.GroupBox();
            this.lblSurname = new System.Windows.Forms.Label();
            this.tbxSurname = new System.Windows.Forms.TextBox();
            this.lblRegistrationKey = new System.Windows.Forms.Label();
            this.tbxRegistrationKey = new System.Windows.Forms.TextBox();
            this.gbxValidate = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbxRegister.SuspendLayout();
            this.gbxValidate.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRequest
            // 
            this.lblRequest.Location = new System.Drawing.Point(8, 8);
            this.lblRequest.Name = "lblRequest";
            this.lblRequest.Size = new System.Drawing.Size(344, 16);
            this.lblRequest.TabIndex = 0;
            this.lblRequest.Text = "You must enter a valid key code before you can use this application";
            // 
            // btnValidate
            // 
            this.btnValidate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnValidate.Location = new System.Drawing.Point(192, 48);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(112, 23);
            this.btnValidate.TabIndex = 1;
            this.btnValidate.Text = "Validate Key Code";
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // tbxKeyCode
            // 
            this.tbxKeyCode.Location = new System.Drawing.Point(104, 24);
            this.tbxKeyCode.Name = "tbxKeyCode";
            this.tbxKeyCode.Size = new System.Drawing.Size(200, 20);
            this.tbxKeyCode.TabIndex = 0;
            this.tbxKeyCode.Text = "";
            // 
            // lblProblem
            // 
            this.lblProblem.ForeColor = System.Drawing.Color.Red;
            this.lblProblem.Location = new System.Drawing.Point(112, 48);
            this.lblProblem.Name = "lblProblem";
            this.lblProblem.Size = new System.Drawing.Size(72, 23);
            this.lblProblem.TabIndex = 3;
            // 
            // lblFirstName
            // 
            this.lblFirstName.Location = new System.Drawing.Point(8, 24);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(88, 23);
            this.lblFirstName.TabIndex = 4;
            this.lblFirstName.Text = "First Name";
            // 
            // lblEmailAddress
            // 
            this.lblEmailAddress.Location = new System.Drawing.Point(8, 72);
            this.lblEmailAddress.Name = "lblEmailAddress";
            this.lblEmailAddress.Size = new System.Drawing.Size(88, 23);
            this.lblEmailAddress.TabIndex = 5;
            this.lblEmailAddress.Text = "Email Address";
            // 
            // tbxEmailAddress
            // 
            this.tbxEmailAddress.Location = new System.Drawing.Point(104, 72);
            this.tbxEmailAddress.Name = "tbxEmailAddress";
            this.tbxEmailAddress.Size = new System.Drawing.Size(200, 20);
            this.tbxEmailAddress.TabIndex = 3;
            this.tbxEmailAddress.Text = "";
            this.tbxEmailAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxEmailAddress_KeyPress);
            // 
            // tbxFirstName
            // 
            this.tbxFirstName.Location = new System.Drawing.Point(104, 24);
            this.tbxFirstName.Name = "tbxFirstName";
            this.tbxFirstName.Size = new System.Drawing.Size(200, 20);
            this.tbxFirstName.TabIndex = 1;
            this.tbxFirstName.Text = "";
            this.tbxFirstName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxFirstName_KeyPress);
            // 
            // btnRequestKeyCode
            // 
            this.btnRequestKeyCode.Location = new System.Drawing.Point(192, 120);
            this.btnRequestKeyCode.Name = "btnRequestKeyCode";
            this.btnRequestKeyCode.Size = new System.Drawing.Size(112, 23);
            this.btnRequestKeyCode.TabIndex = 4;
            this.btnRequestKeyCode.Text = "Request Key Code";
            this.btnRequestKeyCode.Click += new System.EventHandler(this.btnRequestKeyCode_Click);
            // 
            // gbxRegister
            // 
            this.gbxRegister.Controls.Add(this.lblSurname);
            this.gbxRegister.Controls.Add(this.tbxSurname);
            this.gbxRegister.Controls.Add(this.lblRegistrationKey);
            this.gbxRegister.Controls.Add(this.tbxRegistrationKey);
            this.gbxRegister.Controls.Add(this.lblFirstName);
            this.gbxRegister.Controls.Add(this.lblEmailAddress);
            this.gbxRegister.Controls.Add(this.tbxFirstName);
            this.gbxRegister.Controls.Add(this.tbxEmailAddress);
            this.gbxRegister.Controls.Add(this.btnRequestKeyCode);
            this.gbxRegister.Location = new System.Drawing.Point(24, 40);
            this.gbxRegister.Name = "gbxRegister";
            this.gbxRegister.Size = new System.Drawing.Size(312, 152);
            this.gbxRegister.TabIndex = 0;
            this.gbxRegister.TabStop = false;
            this.gbxRegister.Text = "Register";
            // 
            // lblSurname
            // 
            this.lblSurname.Location = new System.Drawing.Point(8, 48);
            this.lblSurname.Name = "lblSurname";
            this.lblSurname.Size = new System.Drawing.Size(88, 23);
            this.lblSurname.TabIndex = 9;
            this.lblSurname.Text = "Surname";
            // 
            // tbxSurname
            // 
            this.tbxSurname.Location = new System.Drawing.Point(104, 48);
            this.tbxSurname.Name = "tbxSurname";
            this.tbxSurname.Size = new System.Drawing.Size(200, 20);
            this.tbxSurname.TabIndex = 2;
            this.tbxSurname.Text = "";
            this.tbxSurname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxSurname_KeyPress);
            // 
            // lblRegistrationKey
            // 
            this.lblRegistrationKey.Location = new System.Drawing.Point(8, 96);
            this.lblRegistrationKey.Name = "lblRegistrationKey";
            this.lblRegistrationKey.Size = new System.Drawing.Size(88, 23);
            this.lblRegistrationKey.TabIndex = 7;
            this.lblRegistrationKey.Text = "Registration Key";
            // 
            // tbxRegistrationKey
            // 
            this.tbxRegistrationKey.Location = new System.Drawing.Point(104, 96);
            this.tbxRegistrationKey.Name = "tbxRegistrationKey";
            this.tbxRegistrationKey.ReadOnly = true;
            this.tbxRegistrationKey.Size = new System.Drawing.Size(200, 20);
            this.tbxRegistrationKey.TabIndex = 5;
            this.tbxRegistrationKey.Text = "";
            // 
            // gbxValidate
            // 
            this.gbxValidate.Controls.Add(this.label1);
            this.gbxValidate.Controls.Add(this.btnValidate);
            this.gbxValidate.Controls.Add(this.lblProblem);
            this.gbxValidate.Controls.Add(this.tbxKeyCode);
            this.gbxValidate.Location = new System.Drawing.Point(24, 208);
            this.gbxValidate.Name = "gbxValidate";
            this.gbxValidate.Size = new System.Drawing.Size(312, 80);
            this.gbxValidate.TabIndex = 1;
            this.gbxValidate.TabStop = false;
            this.gbxValidate.Text = "Validate";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 23);
            this.label1.TabIndex = 5;
            this.label1.Text = "Key Code";
            // 
            // frmActivate
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(354, 296);
            this.Controls.Add(this.lblRequest);
            this.Controls.Add(this.gbxValidate);
            this.Controls.Add(this.gbxRegister);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmActivate";
            this.Text = "Product Activation";
            this.gbxRegister.ResumeLayout(false);
            this.gbxValidate.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void btnValidate_Click(object sender, System.EventArgs e)
		{
			// On failure, the form stays open with Key Invalid in the red label, and the typed
			// code is left in place for correction.
			if (KeyCode.checkKeyCode(tbxKeyCode.Text,KeyCode.getHashedProductKey()) == false)
			{
				lblProblem.Text = "Key Invalid";
			}
			else
			{
				KeyCode.storeKeyCode(tbxKeyCode.Text,typOfThis);
				this.DialogResult = DialogResult.Yes;
			}
		}

		private void btnRequestKeyCode_Click(object sender, System.EventArgs e)
		{
			// The checks run in order and stop at the first failure, so each click shows at most
			// one message.
			if (tbxFirstName.Text == "")
			{
				tbxFirstName.ForeColor = Color.Red;
				tbxFirstName.Text = "Please enter your first name";
			}
			else if (tbxSurname.Text == "")
			{
				tbxSurname.ForeColor = Color.Red;
				tbxSurname.Text = "Please enter your surname";
			}
			else if (tbxEmailAddress.Text == "")
			{
				tbxEmailAddress.ForeColor = Color.Red;
				tbxEmailAddress.Text = "Please enter your email address";
			}
			else if (tbxEmailAddress.Text.IndexOf("@") == -1)
			{
				tbxEmailAddress.ForeColor = Color.Red;
				tbxEmailAddress.Text = "Please enter a valid email address";
			}
			else
			{
				// The key is written to the read-only box and then read back from it to build the
				// query.
				tbxRegistrationKey.Text = KeyCode.getHashedProductKey();

				// Each value goes through Uri.EscapeDataString, so a space or & in a name cannot
				// break the query apart.
				string strUrl = "http://www.registration.example/register.php?FirstName='" + Uri.EscapeDataString(tbxFirstName.Text) + "'&Surname='" + Uri.EscapeDataString(tbxSurname.Text) + "'&Email='" + Uri.EscapeDataString(tbxEmailAddress.Text) + "'&Winkey='" + Uri.EscapeDataString(tbxRegistrationKey.Text) + "'";
				WebClient client = new WebClient();

				bool blOk = true;
				StreamReader stream;
				
				try
				{
					// Opening the response and closing it unread is enough to send the request.
					// Any exception, such as a missing connection, lands in the catch, which
					// suppresses the thank-you message.
					stream = new StreamReader(client.OpenRead(strUrl));
					stream.Close();
				}
				catch
				{
					MessageBox.Show("There was a problem sending your data. Please ensure" + System.Environment.NewLine + "your Internet connection is working correctly then try again.","Connection Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
					blOk = false;
				}

				if (blOk == true)
				{
					MessageBox.Show("Your details have now been submitted along with your registration key." + System.Environment.NewLine + "We will email you your activation key shortly.", "Thank You",MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				

			}

		}

		/// <summary>
		/// This resets the red error colour once the user types; the three KeyPress handlers differ
		/// only in which box they reset.
		/// </summary>
		private void tbxEmailAddress_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			tbxEmailAddress.ForeColor = Color.Black;
		}

		private void tbxSurname_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			tbxSurname.ForeColor = Color.Black;
		}

		private void tbxFirstName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			tbxFirstName.ForeColor = Color.Black;		
		}

	}
}
