/*
 * Implements the CommInterface contract over a local serial port held in a DisposableSerialPort.
 * Assigning the port property moves the DataReceived and ErrorReceived handlers to the new port.
 * Incoming bytes are pushed to subscribers through SendBytesReceivedEvent, while Receive can also
 * pull bytes directly. Open applies fixed line settings, resets the byte totals and empties both
 * buffers, and Close discards pending data before closing.
 */
using System;
using System.Text;
using InfraStructureUtility;

using CommPackets;
using System.Windows.Forms;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;

namespace LowLevelComm
{
	class SerialCommInterface : CommInterface
	{
		int miBytesSent = 0;
		int miBytesReceived = 0;
		static System.Diagnostics.TraceSource moSerialTrace = new System.Diagnostics.TraceSource("serialCommTraceSrc");

		private DisposableSerialPort _moPort;

		private DisposableSerialPort moPort
		{
			get { return _moPort; }
			// Synchronized locks on this instance, so concurrent assignments cannot interleave the
			// detach and attach steps. Detaching with freshly built delegates still works, because
			// delegates compare equal when their target and method match.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				SerialErrorReceivedEventHandler ErrorReceivedHandler = new SerialErrorReceivedEventHandler(this.mobjPort_ErrorReceived);
				SerialDataReceivedEventHandler DataReceivedHandler = new SerialDataReceivedEventHandler(this.mobjPort_DataReceived);
				if ((_moPort != null))
				{
					_moPort.ErrorReceived -= ErrorReceivedHandler;
					_moPort.DataReceived -= DataReceivedHandler;
				}
				_moPort = value;
				if ((_moPort != null))
				{
					_moPort.ErrorReceived += ErrorReceivedHandler;
					_moPort.DataReceived += DataReceivedHandler;
				}
			}
		}
        
        public SerialCommInterface()
		{
			moPort = new DisposableSerialPort("serial");
		}


		#region "Public properties"

		public int TotalBytesSent
		{
			get
			{
				return this.miBytesSent;
			}
		}

		public int TotalBytesReceived
		{
			get
			{
				return this.miBytesReceived;
			}
		}

		public string PortName
		{
			get
			{
				return this.moPort.PortName;
			}
			set
			{
				this.moPort.PortName = value;
			}
		}

		public int BaudRate
		{
			get
			{
				return this.moPort.BaudRate;
			}
			set
			{
				this.moPort.BaudRate = value;
			}
		}
		public int DataBits
		{
			get
			{
				return this.moPort.DataBits;
			}
			set
			{
				this.moPort.DataBits = value;
			}
		}

		public System.IO.Ports.StopBits StopBits
		{
			get
			{
				return this.moPort.StopBits;
			}
			set
			{
				this.moPort.StopBits = value;
			}
		}

		public System.IO.Ports.Parity Parity
		{
			get
			{
				return this.moPort.Parity;
			}
			set
			{
				this.moPort.Parity = value;
			}
		}

		#endregion
		
		/// <summary>
		/// Flush the serial line of comm
		/// </summary>
		/// <remarks>
		/// </remarks>
		public override void Flush()
		{
			if ((this.moPort.IsOpen))
			{
				this.moPort.DiscardInBuffer();
				this.moPort.DiscardOutBuffer();
			}
		}

		/// <summary>
		/// Open the serial port and configure it with the value that have been already
		/// set by the property page
		/// </summary>
		/// <remarks>
		/// </remarks>
		public override void Open()
		{
			miBytesReceived = 0;
			miBytesSent = 0;
			this.moPort.Encoding = System.Text.Encoding.ASCII;
			this.moPort.Handshake = Handshake.None;
			// A value of -1 means no timeout, so Receive waits until at least one byte arrives and
			// Transmit waits until all its bytes are accepted.
			this.moPort.WriteTimeout = -1;
			this.moPort.ReadTimeout = -1;
			// DataReceived fires as soon as one byte is buffered.
			this.moPort.ReceivedBytesThreshold = 1;

			moSerialTrace.TraceEvent(System.Diagnostics.TraceEventType.Information, 1, "Open Serial Port Name = {0}", this.moPort.PortName);
			try
			{
				this.moPort.Open();
			}
			catch (Exception ex)
			{
				moSerialTrace.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, ex.ToString());
				throw ex;
			}

			// Drops anything left in the driver buffers from before this open.
			this.moPort.DiscardInBuffer();
			this.moPort.DiscardOutBuffer();

		}

		
		/// <summary>
		/// Close the serial port
		/// </summary>
		/// <remarks>
		/// </remarks>
		public override void Close()
		{
			if ((this.moPort.IsOpen))
			{
				// Flush discards pending data rather than sending it, so unwritten output is lost
				// on close.
				Flush();
				this.moPort.Close();
			}
		}

		public override void Transmit(ref Byte[] byteData, int length)
		{
			if ((this.moPort.IsOpen))
			{
				this.moPort.Write(byteData, 0, length);
				miBytesSent += length;
			}
			else
			{
				// No exception is thrown: the caller continues after the modal message box is
				// dismissed, and the sent total is unchanged.
				Interaction.MsgBox("Transmit failed, the port is not open", MsgBoxStyle.Critical, null);
			}
			return;
		}

		public override int BytesToWrite
		{
			get
			{
				return this.moPort.BytesToWrite;
			}
		}

		public override int Receive(ref Byte[] byteData, int length)
		{
			if ((this.moPort.IsOpen))
			{
				int iRetVal;

				iRetVal = moPort.Read(byteData, 0, length);
				this.miBytesReceived += iRetVal;
				return iRetVal;
			}
			else
			{
				return 0;
			}
		}

		public override bool IsOpen
		{
			get
			{
				return this.moPort.IsOpen;
			}
		}





		#region Serial port events

		/// <summary>
		/// SerialPort raises this on a secondary thread. The buffer is sized to what BytesToRead
		/// reports at that moment and is passed to subscribers.
		/// </summary>
		void mobjPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
		{
			int iCnt = moPort.BytesToRead;
			byte[] RxBytes = new byte[iCnt];
			int iRetVal = moPort.Read(RxBytes, 0, iCnt);

			miBytesReceived += iRetVal;

			SendBytesReceivedEvent(ref RxBytes);
		}

		void mobjPort_ErrorReceived(object sender, System.IO.Ports.SerialErrorReceivedEventArgs e)
		{
			moSerialTrace.TraceEvent(System.Diagnostics.TraceEventType.Error, 2, "Serial port error:" + e.EventType.ToString());
		}

		#endregion

		public override BSResponseFrame UnwrapFrame(CommFrame frame)
		{
			// The frame must be castable to SerCommFrame; any other type throws
			// InvalidCastException.
			SerCommFrame sercommFrame = (SerCommFrame)frame;
			return sercommFrame.CreateBSResponse();
		}

		public override CommFrame WrapFrame(BSRequestFrame frame)
		{
			if (frame.Length < 250)
			{
				SerCommFrame serFrame = new SerCommFrame();
				serFrame.BSFrame = frame;
				return serFrame;
			}
			else
			{
				SerCommFrameV2 serFrame = new SerCommFrameV2();
				serFrame.BSFrame = frame;
				return serFrame;
			}
		}
	}

}
