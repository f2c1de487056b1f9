using System;

namespace RENRIREN
{
	/// <summary>
	/// Sends one base-station command, typed as a command byte and data bytes in hex, and shows
	/// the reply. frmLocalTrxCmd is the same dialog for a transceiver command.
	/// </summary>
	public partial class frmBsCmd : System.Windows.Forms.Form
	{
		public frmBsCmd()
		{
			InitializeComponent();
		}

		protected virtual void btnSend_Click(object sender, EventArgs e)
		{
			try
			{
				CommPackets.BSRequestFrame request = new CommPackets.BSRequestFrame();
				request.Command = Convert.ToByte(txtCommand.Text, 16);
				foreach (byte b in HexBytes(txtData.Text))
				{
					request.AddDataByte(b);
				}
				byte reqID = 0;
				txtResponse.Text = ResponseAsText(Common.mInfra.mBasestation.Commands.SendCommand(request, ref reqID));
			}
			catch (Exception ex)
			{
				txtResponse.Text = ex.Message;
			}
		}

		/// <summary>
		/// Bytes typed in hex and separated by spaces, e.g. "01 a0 FF".
		/// </summary>
		internal static byte[] HexBytes(string text)
		{
			return Array.ConvertAll(text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), s => Convert.ToByte(s, 16));
		}

		/// <summary>
		/// Exception code and data bytes of a reply in hex. No reply comes back while the
		/// command queue does not wait for one.
		/// </summary>
		internal static string ResponseAsText(CommPackets.BSResponseFrame response)
		{
			if (response == null)
			{
				return "No response";
			}
			string text = "Exception: " + response.Exception.ToString("X2") + "\r\nData:";
			for (int i = 0; i <= response.Length - 1; i++)
			{
				text += " " + response[i].ToString("X2");
			}
			return text;
		}
	}
}
