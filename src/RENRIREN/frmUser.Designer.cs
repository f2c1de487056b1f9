using System.Runtime.CompilerServices;

namespace RENRIREN
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frmUser : System.Windows.Forms.Form
	{
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.lblUser = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.lblStore = new System.Windows.Forms.Label();
			this.txtStore = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.Location = new System.Drawing.Point(12, 15);
			this.lblUser.Name = "lblUser";
			this.lblUser.Text = "User name";
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(100, 12);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(220, 20);
			this.txtUser.TabIndex = 0;
			// 
			// lblStore
			// 
			this.lblStore.AutoSize = true;
			this.lblStore.Location = new System.Drawing.Point(12, 45);
			this.lblStore.Name = "lblStore";
			this.lblStore.Text = "Store";
			// 
			// txtStore
			// 
			this.txtStore.Location = new System.Drawing.Point(100, 42);
			this.txtStore.Name = "txtStore";
			this.txtStore.Size = new System.Drawing.Size(220, 20);
			this.txtStore.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(164, 78);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(245, 78);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// frmUser
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(332, 115);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.lblStore);
			this.Controls.Add(this.txtStore);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUser";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "User";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal System.Windows.Forms.Label lblUser;
		internal System.Windows.Forms.TextBox txtUser;
		internal System.Windows.Forms.Label lblStore;
		internal System.Windows.Forms.TextBox txtStore;
		internal System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button _btnOK;

		internal virtual System.Windows.Forms.Button btnOK
		{
			get
			{
				return _btnOK;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler val = btnOK_Click;
				if (_btnOK != null)
				{
					_btnOK.Click -= val;
				}

				_btnOK = value;
				if (_btnOK != null)
				{
					_btnOK.Click += val;
				}
			}
		}
	}
}
