namespace InfraStructureCmdRsp
{
	/// <summary>
	/// Base for transceiver commands. The address is not written into the TRX frame; it travels in
	/// the base station command that carries the frame (0xFF when broadcast).
	/// </summary>
	public abstract class TRXCommand
	{
		public abstract TRX_COMMANDS Command { get; }
		public abstract CommPackets.TRXRequestFrame AsTRXRequestFrame { get; }
		public bool Broadcast { get; set; }
		public byte Address { get; set; }

		/// <summary>
		/// A frame with the command, the broadcast flag, the given data bytes and the checksum.
		/// </summary>
		protected CommPackets.TRXRequestFrame NewFrame(params byte[] data)
		{
			CommPackets.TRXRequestFrame srf = new CommPackets.TRXRequestFrame();
			srf.Command = (byte)Command;
			srf.Broadcast = Broadcast;
			foreach (byte b in data)
				srf.AddDataByte(b);
			srf.AddChecksum();
			return srf;
		}
	}

	//------------------------------------------------------------------------------
	// Get parameter: data is the parameter ID
	public class TRXGetParam : TRXCommand
	{
		public TRX_PARAM_ID ParamID { get; set; }

		public override TRX_COMMANDS Command
		{
			get { return TRX_COMMANDS.TRXCMD_GETPARAM; }
		}
		public override CommPackets.TRXRequestFrame AsTRXRequestFrame
		{
			get { return NewFrame((byte)ParamID); }
		}
	}

	//------------------------------------------------------------------------------
	// Read memory: memory type, start high, start low, number of bytes
	public class TRXReadMem : TRXCommand
	{
		public TRX_MEM_TYPE MemType { get; set; }
		public int StartAddress { get; set; }
		public byte NofBytesToRead { get; set; }

		public override TRX_COMMANDS Command
		{
			get { return TRX_COMMANDS.TRXCMD_READMEM; }
		}
		public override CommPackets.TRXRequestFrame AsTRXRequestFrame
		{
			get { return NewFrame((byte)MemType, (byte)(StartAddress >> 8), (byte)StartAddress, NofBytesToRead); }
		}
	}

	//------------------------------------------------------------------------------
	// Go: execution address high, low
	public class TRXGo : TRXCommand
	{
		public int ExecutionAddress { get; set; }

		public override TRX_COMMANDS Command
		{
			get { return TRX_COMMANDS.TRXCMD_GO; }
		}
		public override CommPackets.TRXRequestFrame AsTRXRequestFrame
		{
			get { return NewFrame((byte)(ExecutionAddress >> 8), (byte)ExecutionAddress); }
		}
	}

	//------------------------------------------------------------------------------
	// RAM test: start high, start low, end high, end low
	internal class TRXRamTest : TRXCommand
	{
		public int StartAddress { get; set; }
		public int EndAddress { get; set; }

		public override TRX_COMMANDS Command
		{
			get { return TRX_COMMANDS.TRXCMD_RAMTEST; }
		}
		public override CommPackets.TRXRequestFrame AsTRXRequestFrame
		{
			get { return NewFrame((byte)(StartAddress >> 8), (byte)StartAddress, (byte)(EndAddress >> 8), (byte)EndAddress); }
		}
	}

	//------------------------------------------------------------------------------
	// Fill memory: start high, start low, end high, end low, fill byte
	internal class TRXFillMem : TRXRamTest
	{
		public byte FillData { get; set; }

		public override TRX_COMMANDS Command
		{
			get { return TRX_COMMANDS.TRXCMD_FILLMEM; }
		}
		public override CommPackets.TRXRequestFrame AsTRXRequestFrame
		{
			get { return NewFrame((byte)(StartAddress >> 8), (byte)StartAddress, (byte)(EndAddress >> 8), (byte)EndAddress, FillData); }
		}
	}

	/// <summary>
	/// A transceiver's answer: the base station's exception code (0xFF when no reply came) and the
	/// data bytes.
	/// </summary>
	public class TRXResponse
	{
		public byte Exception { get; set; }
		public byte[] DataBytes { get; set; }
	}
}
