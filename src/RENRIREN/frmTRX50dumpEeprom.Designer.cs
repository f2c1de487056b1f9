using System.Runtime.CompilerServices;

namespace RENRIREN
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frmTRX50dumpEeprom : System.Windows.Forms.Form
	{
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.lblPort = new System.Windows.Forms.Label();
			this.txtPort = new System.Windows.Forms.TextBox();
			this.lblAddress = new System.Windows.Forms.Label();
			this.txtAddress = new System.Windows.Forms.TextBox();
			this.lblLength = new System.Windows.Forms.Label();
			this.txtLength = new System.Windows.Forms.TextBox();
			this.btnRead = new System.Windows.Forms.Button();
			this.txtDump = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblPort
			// 
			this.lblPort.AutoSize = true;
			this.lblPort.Location = new System.Drawing.Point(12, 15);
			this.lblPort.Name = "lblPort";
			this.lblPort.Text = "TRX50 port";
			// 
			// txtPort
			// 
			this.txtPort.Location = new System.Drawing.Point(140, 12);
			this.txtPort.Name = "txtPort";
			this.txtPort.Size = new System.Drawing.Size(60, 20);
			this.txtPort.TabIndex = 0;
			// 
			// lblAddress
			// 
			this.lblAddress.AutoSize = true;
			this.lblAddress.Location = new System.Drawing.Point(12, 41);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Text = "Start address (hex)";
			// 
			// txtAddress
			// 
			this.txtAddress.Location = new System.Drawing.Point(140, 38);
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.Size = new System.Drawing.Size(60, 20);
			this.txtAddress.TabIndex = 1;
			// 
			// lblLength
			// 
			this.lblLength.AutoSize = true;
			this.lblLength.Location = new System.Drawing.Point(12, 67);
			this.lblLength.Name = "lblLength";
			this.lblLength.Text = "Length (bytes)";
			// 
			// txtLength
			// 
			this.txtLength.Location = new System.Drawing.Point(140, 64);
			this.txtLength.Name = "txtLength";
			this.txtLength.Size = new System.Drawing.Size(60, 20);
			this.txtLength.TabIndex = 2;
			// 
			// btnRead
			// 
			this.btnRead.Location = new System.Drawing.Point(217, 62);
			this.btnRead.Name = "btnRead";
			this.btnRead.Size = new System.Drawing.Size(75, 25);
			this.btnRead.TabIndex = 3;
			this.btnRead.Text = "Read";
			// 
			// txtDump
			// 
			this.txtDump.Font = new System.Drawing.Font("Courier New", 9F);
			this.txtDump.Location = new System.Drawing.Point(12, 96);
			this.txtDump.Multiline = true;
			this.txtDump.Name = "txtDump";
			this.txtDump.ReadOnly = true;
			this.txtDump.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtDump.Size = new System.Drawing.Size(460, 260);
			this.txtDump.TabIndex = 4;
			this.txtDump.WordWrap = false;
			// 
			// frmTRX50dumpEeprom
			// 
			this.AcceptButton = this.btnRead;
			this.ClientSize = new System.Drawing.Size(484, 368);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.txtPort);
			this.Controls.Add(this.lblAddress);
			this.Controls.Add(this.txtAddress);
			this.Controls.Add(this.lblLength);
			this.Controls.Add(this.txtLength);
			this.Controls.Add(this.btnRead);
			this.Controls.Add(this.txtDump);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTRX50dumpEeprom";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TRX50 dump EEPROM";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal System.Windows.Forms.Label lblPort;
		internal System.Windows.Forms.TextBox txtPort;
		internal System.Windows.Forms.Label lblAddress;
		internal System.Windows.Forms.TextBox txtAddress;
		internal System.Windows.Forms.Label lblLength;
		internal System.Windows.Forms.TextBox txtLength;
		internal System.Windows.Forms.TextBox txtDump;
		private System.Windows.Forms.Button _btnRead;

		internal virtual System.Windows.Forms.Button btnRead
		{
			get
			{
				return _btnRead;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler val = btnRead_Click;
				if (_btnRead != null)
				{
					_btnRead.Click -= val;
				}

				_btnRead = value;
				if (_btnRead != null)
				{
					_btnRead.Click += val;
				}
			}
		}
	}
}
