using System;
using System.Windows.Forms;

namespace RENRIREN
{
	/// <summary>
	/// Read-only list of every value read from the transceiver on port Common.mSelectedTrx
	/// (zero-based), as held in Common.mInfra.mTrxParams.
	/// </summary>
	public partial class frmTrxDetails : System.Windows.Forms.Form
	{
		public frmTrxDetails()
		{
			Load += frmTrxDetails_Load;
			InitializeComponent();
		}

		private void frmTrxDetails_Load(object sender, EventArgs e)
		{
			// mTrxParams follows the order of the transceiver collection, not the port, so the
			// entry is looked up by its port.
			foreach (TrxParams trx in Common.mInfra.mTrxParams)
			{
				if (trx != null && trx.Port == Common.mSelectedTrx)
				{
					Text = "TRX details, port " + (trx.Port + 1);
					string[,] rows = {
						{ "Port", (trx.Port + 1).ToString() },
						{ "Type", trx.Type },
						{ "HWID", trx.Hwid },
						{ "SWID", trx.Swid },
						{ "HW status", trx.HwStatusAsString },
						{ "SW status", trx.SwStatusAsString },
						{ "IR LED status", trx.IrLedStatusAsString },
						{ "Cable delay", trx.CableDelay.ToString() },
						{ "Threshold", trx.ThresholdAsString },
						{ "Multiplier", trx.MultiplierAsString },
						{ "IQ offset", trx.IqOffsetAsString },
						{ "Noise", trx.NoiseAsString },
						{ "SNR multiplier", trx.SNRMultAsString },
						{ "C3 mode", trx.C3ModeAsString },
						{ "Old DM mode", trx.OldDmModeAsString }
					};
					for (int i = 0; i <= rows.GetUpperBound(0); i++)
					{
						lvDetails.Items.Add(new ListViewItem(new string[] { rows[i, 0], rows[i, 1] }));
					}
				}
			}
		}
	}
}
