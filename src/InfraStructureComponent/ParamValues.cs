namespace InfraStructureComponent
{
	/// <summary>
	/// Link timing of the base station protocol, in buffer order (PpmProtValueBS bytes 14 to 22).
	/// </summary>
	public struct PlParValueBS
	{
		public byte tx2Ack;
		public byte ackTime;
		public byte maxSep;
		public byte tx2RimWin;
		public byte tx2tx;
		public byte ndTime;
		public byte scTx2Tx;
		public byte filterDelay;
		public byte filterTx2RimWin;
	}

	/// <summary>
	/// Link timing of the transceiver protocol, in buffer order (PpmProtValueTRX bytes 14 to 23).
	/// </summary>
	public struct PlParValueTRX
	{
		public byte tx2Ack;
		public byte ackTime;
		public byte maxSep;
		public byte tx2RimWin;
		public byte tx2tx;
		public byte ndTime;
		public byte scTx2Tx;
		public byte filterDelay;
		public byte filterTx2RimWin;
		public byte res24;
	}

	/// <summary>
	/// Protocol of a BSE32-type base station: the PP4 and the PP16 protocol, 48 bytes on the wire.
	/// </summary>
	public struct PpmProtValueBSE32
	{
		public PpmProtValueBS PP4;
		public PpmProtValueBS PP16;

		public byte[] AsByteBuffer
		{
			get
			{
				byte[] buf = new byte[48];
				PP4.AsByteBuffer.CopyTo(buf, 0);
				PP16.AsByteBuffer.CopyTo(buf, 24);
				return buf;
			}
		}
	}

	// TRX45 parameter values, in reply order
	public struct DdsValue
	{
		public byte val1;
		public byte val2;
		public byte val3;
		public byte val4;
	}

	public struct PwmValue
	{
		public byte val1;
		public byte val2;
	}

	public struct CoeffValue
	{
		public byte K;
		public byte L;
		public byte M;
		public byte N;
		public byte O;
		public byte P;
		public byte Q;
		public byte R;
	}

	public struct RxDataValue
	{
		public int u16PreRxIntgr;
		public int u16FeedBackRxIntgr;
	}

	public struct NdLevValue
	{
		public int noiseConstant;
		public int largestNoise;
		public int preFbRxLevAverage;
	}
}
