using CommPackets;

namespace InfraStructureCmdRsp
{
	/// <summary>
	/// Transceiver commands for one address, or for all when broadcast (address -1 goes out as
	/// 0xFF). Parameters go through TD_GETTRXPAR and TD_SETTRXPAR, every other command through
	/// TD_TRXLOCCMD.
	/// </summary>
	public class TRXCommands
	{
		private BSCommands moBSCommands;
		private bool mblnBroadcast;
		private byte mbAddress;

		public TRXCommands(BSCommands bsCommands, bool broadcast, int address)
		{
			moBSCommands = bsCommands;
			mblnBroadcast = broadcast;
			mbAddress = unchecked((byte)address);
		}

		public BSCommands BSCommands
		{
			get { return moBSCommands; }
		}

		public BSResponseFrame SendCommand(TRXCommand cmd)
		{
			cmd.Broadcast = mblnBroadcast;
			cmd.Address = mbAddress;
			return moBSCommands.LocalTrxCmd(cmd);
		}

		public BSResponseFrame RamTest(int startAddress, int endAddress)
		{
			return SendCommand(new TRXRamTest { StartAddress = startAddress, EndAddress = endAddress });
		}

		public BSResponseFrame FillMem(int startAddress, int endAddress, byte pattern)
		{
			return SendCommand(new TRXFillMem { StartAddress = startAddress, EndAddress = endAddress, FillData = pattern });
		}

		public BSResponseFrame WriteMem(TRX_MEM_TYPE memType, int startAddress, byte[] data)
		{
			return SendCommand(new TRXWriteMem { MemType = memType, StartAddress = startAddress, ByteData = data });
		}

		public BSResponseFrame Go(int executionAddress)
		{
			return SendCommand(new TRXGo { ExecutionAddress = executionAddress });
		}

		public BSResponseFrame SetParam(TRX_PARAM_ID paramId, byte[] data)
		{
			TRXSetParam setParam = new TRXSetParam { ParameterID = paramId, ParameterData = data };
			setParam.Broadcast = mblnBroadcast;
			setParam.Address = mbAddress;
			return moBSCommands.TrxSetPar(setParam);
		}

		/// <summary>
		/// data is replaced by the reply's data bytes, the bare value of the parameter.
		/// </summary>
		public BSResponseFrame GetParam(TRX_PARAM_ID paramId, ref byte[] data)
		{
			TRXGetParam getParam = new TRXGetParam { ParamID = paramId };
			getParam.Broadcast = mblnBroadcast;
			getParam.Address = mbAddress;
			BSResponseFrame rsp = moBSCommands.TrxGetPar(getParam);
			data = rsp.DataBytes;
			return rsp;
		}
	}
}
