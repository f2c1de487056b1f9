using System;

namespace RENRIREN
{
	/// <summary>
	/// Sends a TRX test command with the data bytes typed in hex to one transceiver address
	/// (FF for all) through the base station, and shows the base station's reply.
	/// </summary>
	public partial class frmLocalTrxCmd : frmBsCmd
	{
		public frmLocalTrxCmd()
		{
			InitializeComponent();
		}

		protected override void btnSend_Click(object sender, EventArgs e)
		{
			try
			{
				InfraStructureCmdRsp.TRXTest trxTest = new InfraStructureCmdRsp.TRXTest();
				trxTest.Address = Convert.ToByte(txtCommand.Text, 16);
				trxTest.Broadcast = trxTest.Address == 0xFF;
				trxTest.ParameterData = HexBytes(txtData.Text);
				txtResponse.Text = ResponseAsText(Common.mInfra.mBasestation.SendTrxCommand(trxTest));
			}
			catch (Exception ex)
			{
				txtResponse.Text = ex.Message;
			}
		}
	}
}
