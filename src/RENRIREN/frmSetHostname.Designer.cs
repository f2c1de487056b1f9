using System.Runtime.CompilerServices;

namespace RENRIREN
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frmSetHostname : System.Windows.Forms.Form
	{
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.lblHostname = new System.Windows.Forms.Label();
			this.txtHostname = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblHostname
			// 
			this.lblHostname.AutoSize = true;
			this.lblHostname.Location = new System.Drawing.Point(12, 15);
			this.lblHostname.Name = "lblHostname";
			this.lblHostname.Text = "Hostname";
			// 
			// txtHostname
			// 
			this.txtHostname.Location = new System.Drawing.Point(100, 12);
			this.txtHostname.Name = "txtHostname";
			this.txtHostname.Size = new System.Drawing.Size(220, 20);
			this.txtHostname.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(164, 48);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(245, 48);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// frmSetHostname
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(332, 85);
			this.Controls.Add(this.lblHostname);
			this.Controls.Add(this.txtHostname);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSetHostname";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set hostname";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal System.Windows.Forms.Label lblHostname;
		internal System.Windows.Forms.TextBox txtHostname;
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
