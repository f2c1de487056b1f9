using System;

namespace RENRIREN
{
	/// <summary>
	/// Reads part of the EEPROM of the TRX50 on a port (one-based, as in the table) and shows it
	/// in hex, 16 bytes a line after their address.
	/// </summary>
	public partial class frmTRX50dumpEeprom : System.Windows.Forms.Form
	{
		public frmTRX50dumpEeprom()
		{
			InitializeComponent();
		}

		private void btnRead_Click(object sender, EventArgs e)
		{
			try
			{
				int port = Convert.ToInt32(txtPort.Text) - 1;
				int address = Convert.ToInt32(txtAddress.Text, 16);
				string text = "No transceiver on port " + txtPort.Text;
				for (int i = 0; i <= Common.mInfra.mBasestation.Transceivers.Count - 1; i++)
				{
					if (Common.mInfra.mBasestation.Transceivers[i].Port == port)
					{
						InfraStructureComponent.Transceiver50 trx50 = (InfraStructureComponent.Transceiver50)Common.mInfra.mBasestation.Transceivers[i];
						byte[] data = trx50.ReadMemory(InfraStructureComponent.Transceiver50.eTRX50MemType.EEPROM, address, Convert.ToInt32(txtLength.Text));
						text = "";
						for (int j = 0; j <= data.Length - 1; j++)
						{
							if (j % 16 == 0)
							{
								text += (j == 0 ? "" : "\r\n") + (address + j).ToString("X4") + ":";
							}
							text += " " + data[j].ToString("X2");
						}
					}
				}
				txtDump.Text = text;
			}
			catch (Exception ex)
			{
				txtDump.Text = ex.Message;
			}
		}
	}
}
