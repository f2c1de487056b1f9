using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RENRIREN
{
	/// <summary>
	/// The syslog thread: receives the base station's syslog datagrams (UDP 514 on the local NIC,
	/// only from that station) and writes each line to the status log, until Cancel.
	/// </summary>
	public class BsSyslog
	{
		private const int SYSLOG_PORT = 514;

		private UdpClient mClient;
		private IPAddress mBaseStation;
		private Thread mThread;

		public BsSyslog(IPAddress localNic, IPAddress baseStation)
		{
			mBaseStation = baseStation;
			try {
				mClient = new UdpClient();
				// ReuseAddress lets a new instance bind right after the previous one was cancelled.
				mClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				mClient.Client.Bind(new IPEndPoint(localNic, SYSLOG_PORT));
				mThread = new Thread(Receive);
				mThread.IsBackground = true;
				mThread.Start();
			} catch (Exception ex) {
				// A syslog failure must not fail the connection
				Common.AppendStatus("Syslog thread not started: " + ex.Message, false);
			}
		}

		private void Receive()
		{
			IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
			try {
				while (true) {
					byte[] data = mClient.Receive(ref sender);
					if (sender.Address.Equals(mBaseStation)) {
						foreach (string line in Encoding.ASCII.GetString(data).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)) {
							My.MyProject.Forms.frmMain.BeginInvoke(new Action(() => Common.AppendStatus("Syslog: " + line, false)));
						}
					}
				}
			} catch (Exception) {
				// Cancel closes the socket, which ends Receive
			}
		}

		public void Cancel()
		{
			if (mClient != null) {
				mClient.Close();
			}
		}
	}
}
