/*
 * Defines transceiver command objects. Each one reports a fixed command code and builds a request
 * frame to send. Every class overrides Command and AsTRXRequestFrame from TRXCommand. Each call to
 * the frame getter creates a new TRXRequestFrame, sets the command byte and broadcast flag, and
 * appends the payload bytes. Except for TRXNrFrame and TRXFiltFrame, each frame ends with
 * AddChecksum. The byte-array properties clone on both get and set, so a stored payload cannot be
 * changed through a caller's array.
 */
using System;

namespace InfraStructureCmdRsp
{
	//------------------------------------------------------------------------------
	// Send filtered frame
	//Type : 09h Length :0h
	internal class TRXFiltFrame : TRXCommand
	{
		public override TRX_COMMANDS Command
		{
			get
			{
				return TRX_COMMANDS.TRXCMD_FILTFRAME;
			}
		}
		public override CommPackets.TRXRequestFrame AsTRXRequestFrame
		{
			get
			{
				// No frame is built for this command, and the getter yields null.
				return null;
			}
		}
	}

	//------------------------------------------------------------------------------
	internal class TRXNrFrame : TRXCommand
	{
		public override TRX_COMMANDS Command
		{
			get
			{
				return TRX_COMMANDS.TRXCMD_NRFRAME;
			}
		}
		public override CommPackets.TRXRequestFrame AsTRXRequestFrame
		{
			get
			{
				CommPackets.TRXRequestFrame srf = new CommPackets.TRXRequestFrame();
				srf.Command = (byte)Command;
				// Broadcast is forced to true here, ignoring the inherited setting. No data bytes
				// and no checksum are appended.
				srf.Broadcast = true;
				return srf;
			}
		}
	}

	//------------------------------------------------------------------------------
	// Set Receiver Settings

	public class TRXSetParam : TRXCommand
	{
		TRX_PARAM_ID	mbParameterID;
		byte[]			mbParameterData;

		public override TRX_COMMANDS Command
		{
			get
			{
				return TRX_COMMANDS.TRXCMD_SETPARAM;
			}
		}
		public override CommPackets.TRXRequestFrame AsTRXRequestFrame
		{
			get
			{
				CommPackets.TRXRequestFrame srf = new CommPackets.TRXRequestFrame(); 
				srf.Command = (byte)Command;
				srf.Broadcast = Broadcast;
				// The parameter ID is the first data byte, and the parameter data follows it. For
				// example, an ID cast to 3 with data {0x10, 0x20} gives data bytes 03 10 20 and
				// then the checksum. Null data leaves just the ID and the checksum.
				srf.AddDataByte((byte)mbParameterID);
				if (mbParameterData != null)
				{
					// GetUpperBound(0) is Length - 1, so this visits every byte, and an empty
					// array adds nothing.
					for (int i = 0; i <= mbParameterData.GetUpperBound(0); i++)
						srf.AddDataByte(mbParameterData[i]);
				}
				srf.AddChecksum();
				return srf;
			}
		}

		//Properties:
		public TRX_PARAM_ID ParameterID
		{
			get 
			{
				return mbParameterID;
			}
			set 
			{
				mbParameterID = value;
			}
		}
		public byte[] ParameterData
		{
			get
			{
				// Returns a copy so that changes by the caller do not reach the stored parameter
				// data.
				if (mbParameterData != null)
					return (byte[])mbParameterData.Clone();
				return null;
			}
			set
			{
				if (value != null)
					mbParameterData = (byte[])value.Clone();
				else
					mbParameterData = null;
			}
		}
	}

	//------------------------------------------------------------------------------
	// Send Test Bytes
	// Type: 1h	 Length: LL
	internal class TRXTest : TRXCommand
	{
		byte[] mbParameterData;

		public override TRX_COMMANDS Command
		{
			get
			{
				return TRX_COMMANDS.TRXCMD_TEST;
			}
		}
		public override CommPackets.TRXRequestFrame AsTRXRequestFrame
		{
			get
			{
				CommPackets.TRXRequestFrame srf = new CommPackets.TRXRequestFrame();
				srf.Command = (byte)Command;
				srf.Broadcast = Broadcast;
				
				// With null data, the frame holds only the command, the broadcast flag and the
				// checksum.
				if (mbParameterData != null)
				{
					for (int i = 0; i <= mbParameterData.GetUpperBound(0); i++)
						srf.AddDataByte(mbParameterData[i]);
				}
				srf.AddChecksum();
				return srf;
			}
		}

		//Properties:
		public byte[] ParameterData
		{
			get
			{
				if (mbParameterData != null)
					return (byte[])mbParameterData.Clone();
				return null;
			}
			set
			{
				if (value != null)
					mbParameterData = (byte[])value.Clone();
				else
					mbParameterData = null;
			}
		}
	}

	//------------------------------------------------------------------------------
	//Type: 8h Length: 10h
	//even byte positions masks cycles 0..31, even indices starting with byte 0
	//uneven byte positions maks other 32 cycles
	//only the upper nibbles shows the mask!
	internal class TRXTxMask : TRXCommand
	{
		const byte cmbMaskSize = 16;
		System.Collections.BitArray mbitMask = new System.Collections.BitArray(128, true);	//unused
		/// <summary>
		/// This count byte is sent ahead of the mask and always equals 16, the mask size.
		/// </summary>
		int mbNofBytes = cmbMaskSize;
		/// <summary>
		/// All bits are set by default.
		/// </summary>
		byte[] mbMask = new byte[cmbMaskSize]{0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff};

		public override TRX_COMMANDS Command
		{
			get
			{
				return TRX_COMMANDS.TRXCMD_TXMASK;
			}
		}
		public override CommPackets.TRXRequestFrame AsTRXRequestFrame
		{
			get
			{
				CommPackets.TRXRequestFrame srf = new CommPackets.TRXRequestFrame();
				srf.Command = (byte)Command;
				srf.Broadcast = true; //transmission mask is always a broadcast
				srf.AddDataByte((byte)mbNofBytes);
				// The frame carries 17 data bytes: the count 16 followed by the 16 mask bytes.
				for (int i = 0; i < cmbMaskSize; i++)
					srf.AddDataByte(mbMask[i]);
				srf.AddChecksum();
				return srf;
			}
		}
	}

	//------------------------------------------------------------------------------
	//Type: 1Eh   Length: 05h ..3Fh data bytes
	internal class TRXWriteMem : TRXCommand
	{
		TRX_MEM_TYPE meMemType;
		int miStartAddress;
		byte[] mbByteData;

		public override TRX_COMMANDS Command
		{
			get
			{
				return TRX_COMMANDS.TRXCMD_WRITEMEM;
			}
		}
		public override CommPackets.TRXRequestFrame AsTRXRequestFrame
		{
			get
			{
				CommPackets.TRXRequestFrame srf = new CommPackets.TRXRequestFrame();
				srf.Command = (byte)Command;
				srf.Broadcast = Broadcast;
				srf.AddDataByte((byte)meMemType);
				// The address goes out high byte first, and only its low 16 bits are kept. For
				// example, 0x1234 gives 0x12, 0x34, and 0x12345 gives 0x23, 0x45.
				srf.AddDataByte((byte)((miStartAddress >> 8) & 0xff));
				srf.AddDataByte((byte)(miStartAddress & 0xff));

				// ByteData must be set before the frame is built, because this loop has no null
				// check.
				for (int i = 0; i <= mbByteData.GetUpperBound(0); i++)
					srf.AddDataByte(mbByteData[i]);
				srf.AddChecksum();
				return srf;
			}
		}

		//Properties:
		public TRX_MEM_TYPE MemType
		{
			get
			{
				return meMemType;
			}
			set
			{
				meMemType = value;
			}
		}
		public int StartAddress
		{
			get
			{
				return miStartAddress;
			}
			set
			{
				miStartAddress = value;
			}
		}
		public byte[] ByteData
		{
			get
			{
				return ((byte[])mbByteData.Clone());
			}
			set
			{
				// Assigning null throws, because Clone is called on the value directly.
				mbByteData = (byte[])value.Clone();
			}
		}
	}
}
