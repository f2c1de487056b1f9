using System.Runtime.CompilerServices;

namespace RENRIREN
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frmBsCmd : System.Windows.Forms.Form
	{
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.lblCommand = new System.Windows.Forms.Label();
			this.txtCommand = new System.Windows.Forms.TextBox();
			this.lblData = new System.Windows.Forms.Label();
			this.txtData = new System.Windows.Forms.TextBox();
			this.btnSend = new System.Windows.Forms.Button();
			this.txtResponse = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblCommand
			// 
			this.lblCommand.AutoSize = true;
			this.lblCommand.Location = new System.Drawing.Point(12, 15);
			this.lblCommand.Name = "lblCommand";
			this.lblCommand.Text = "Command (hex)";
			// 
			// txtCommand
			// 
			this.txtCommand.Location = new System.Drawing.Point(150, 12);
			this.txtCommand.Name = "txtCommand";
			this.txtCommand.Size = new System.Drawing.Size(40, 20);
			this.txtCommand.TabIndex = 0;
			// 
			// lblData
			// 
			this.lblData.AutoSize = true;
			this.lblData.Location = new System.Drawing.Point(12, 45);
			this.lblData.Name = "lblData";
			this.lblData.Text = "Data (hex bytes)";
			// 
			// txtData
			// 
			this.txtData.Location = new System.Drawing.Point(150, 42);
			this.txtData.Name = "txtData";
			this.txtData.Size = new System.Drawing.Size(222, 20);
			this.txtData.TabIndex = 1;
			// 
			// btnSend
			// 
			this.btnSend.Location = new System.Drawing.Point(297, 10);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(75, 25);
			this.btnSend.TabIndex = 2;
			this.btnSend.Text = "Send";
			// 
			// txtResponse
			// 
			this.txtResponse.Location = new System.Drawing.Point(12, 75);
			this.txtResponse.Multiline = true;
			this.txtResponse.Name = "txtResponse";
			this.txtResponse.ReadOnly = true;
			this.txtResponse.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtResponse.Size = new System.Drawing.Size(360, 100);
			this.txtResponse.TabIndex = 3;
			// 
			// frmBsCmd
			// 
			this.AcceptButton = this.btnSend;
			this.ClientSize = new System.Drawing.Size(384, 187);
			this.Controls.Add(this.lblCommand);
			this.Controls.Add(this.txtCommand);
			this.Controls.Add(this.lblData);
			this.Controls.Add(this.txtData);
			this.Controls.Add(this.btnSend);
			this.Controls.Add(this.txtResponse);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBsCmd";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BS command";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal System.Windows.Forms.Label lblCommand;
		internal System.Windows.Forms.TextBox txtCommand;
		internal System.Windows.Forms.Label lblData;
		internal System.Windows.Forms.TextBox txtData;
		internal System.Windows.Forms.TextBox txtResponse;
		private System.Windows.Forms.Button _btnSend;

		internal virtual System.Windows.Forms.Button btnSend
		{
			get
			{
				return _btnSend;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler val = btnSend_Click;
				if (_btnSend != null)
				{
					_btnSend.Click -= val;
				}

				_btnSend = value;
				if (_btnSend != null)
				{
					_btnSend.Click += val;
				}
			}
		}
	}
}
