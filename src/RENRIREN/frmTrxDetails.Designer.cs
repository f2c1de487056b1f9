namespace RENRIREN
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frmTrxDetails : System.Windows.Forms.Form
	{
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.lvDetails = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colValue = new System.Windows.Forms.ColumnHeader();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvDetails
			// 
			this.lvDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colName,
			this.colValue});
			this.lvDetails.FullRowSelect = true;
			this.lvDetails.Location = new System.Drawing.Point(12, 12);
			this.lvDetails.Name = "lvDetails";
			this.lvDetails.Size = new System.Drawing.Size(360, 300);
			this.lvDetails.TabIndex = 0;
			this.lvDetails.View = System.Windows.Forms.View.Details;
			// 
			// colName
			// 
			this.colName.Text = "Parameter";
			this.colName.Width = 120;
			// 
			// colValue
			// 
			this.colValue.Text = "Value";
			this.colValue.Width = 215;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(297, 322);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 25);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			// 
			// frmTrxDetails
			// 
			this.AcceptButton = this.btnClose;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(384, 359);
			this.Controls.Add(this.lvDetails);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTrxDetails";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TRX details";
			this.ResumeLayout(false);
		}

		internal System.Windows.Forms.ListView lvDetails;
		internal System.Windows.Forms.ColumnHeader colName;
		internal System.Windows.Forms.ColumnHeader colValue;
		internal System.Windows.Forms.Button btnClose;
	}
}
