using System.Runtime.CompilerServices;

namespace RENRIREN
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class DefineBatch : System.Windows.Forms.Form
	{
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.lblInfo = new System.Windows.Forms.Label();
			this.txtBarcode = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lstBatch = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(12, 9);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(360, 32);
			// 
			// txtBarcode
			// 
			this.txtBarcode.Location = new System.Drawing.Point(12, 46);
			this.txtBarcode.Name = "txtBarcode";
			this.txtBarcode.Size = new System.Drawing.Size(270, 20);
			this.txtBarcode.TabIndex = 0;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(292, 44);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 25);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Add";
			// 
			// lstBatch
			// 
			this.lstBatch.IntegralHeight = false;
			this.lstBatch.Location = new System.Drawing.Point(12, 76);
			this.lstBatch.Name = "lstBatch";
			this.lstBatch.Size = new System.Drawing.Size(270, 170);
			this.lstBatch.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(211, 258);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(297, 258);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// DefineBatch
			// 
			this.AcceptButton = this.btnAdd;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 295);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.txtBarcode);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.lstBatch);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DefineBatch";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Test labels";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal System.Windows.Forms.Label lblInfo;
		internal System.Windows.Forms.TextBox txtBarcode;
		internal System.Windows.Forms.ListBox lstBatch;
		internal System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button _btnAdd;
		private System.Windows.Forms.Button _btnOK;

		internal virtual System.Windows.Forms.Button btnAdd
		{
			get
			{
				return _btnAdd;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler val = btnAdd_Click;
				if (_btnAdd != null)
				{
					_btnAdd.Click -= val;
				}

				_btnAdd = value;
				if (_btnAdd != null)
				{
					_btnAdd.Click += val;
				}
			}
		}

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
