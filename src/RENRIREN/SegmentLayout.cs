namespace RENRIREN
{
	/// <summary>
	/// This class contains a collection of raw bytes that are sent to the panel
	/// via the BaseStation Simulator. It is also used as the basis for the
	/// CaliTabSummary.
	/// </summary>
	public class SegmentLayout
	{
		private byte[,] mDownlink;
		private byte[,] mAckStrength;
		private byte[,] mTrxStrongest;
		private byte[,] mTrxAckCount;
		private byte[] mNack;
		private int mLowBat;

		/// <summary>
		/// Each call returns a fresh array, so callers may change it without affecting others.
		/// </summary>
		public byte[] Digit {
			get {
				// One byte per decimal digit, indexed 0 to 9, giving the segment pattern that
				// shows that digit.
				byte[] Digits = {
					0xFC,  // '0'.
					0x60,  // '1'.
					0xDB,  // '2'.
					0xF3,  // '3'.
					0x67,  // '4'.
					0xB7,  // '5'.
					0xBF,  // '6'.
					0xE4,  // '7'.
					0xFF,  // '8'.
					0XF7   // '9'.
				};
				return Digits;
			}
		}

		/// <summary>
		/// The arrays below are stored and returned by reference, not copied, so changes by either
		/// side are shared.
		/// </summary>
		public byte[,] Downlink {
			get { return mDownlink; }
			set { mDownlink = value; }
		}

		public byte[,] AckStrength {
			get { return mAckStrength; }
			set { mAckStrength = value; }
		}

		public byte[,] TrxStrongest {
			get { return mTrxStrongest; }
			set { mTrxStrongest = value; }
		}

		public byte[,] TrxAckCount {
			get { return mTrxAckCount; }
			set { mTrxAckCount = value; }
		}

		public byte[] Nack {
			get { return mNack; }
			set { mNack = value; }
		}

		public int LowBat {
			get { return mLowBat; }
			set { mLowBat = value; }
		}
	}
}
