namespace RENRIREN
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frmLocalTrxCmd : frmBsCmd
	{
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// lblCommand
			// 
			this.lblCommand.Text = "Address (hex, FF all)";
			// 
			// lblData
			// 
			this.lblData.Text = "Test data (hex bytes)";
			// 
			// frmLocalTrxCmd
			// 
			this.Name = "frmLocalTrxCmd";
			this.Text = "TRX local command";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
