/*
 * Counts the acknowledgement responses a BaseStation reports, kept separately for each port and
 * cable index. Setting Listen subscribes FrameReceived to the station's FrameReceived event. Each
 * response frame holds byte pairs: the first byte gives the port, the cable index and ACK or NACK,
 * and the second gives an ack strength or NACK code. FrameReceived updates counters and histograms
 * and adds to a per-slot history, which the getters, SummaryReport and GetAckRes then read.
 * ListeningTo must be set before Listen is turned on.
 */
using System;
using CommPackets;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace InfraStructureComponent
{
	class AckListener
	{
		
		/// <summary>
		/// FrameReceived grows both arrays together, so they keep the same length, and RspID[n]
		/// holds the frame ResponseID that goes with Ackstrength[n].
		/// </summary>
		public struct AckRes
		{
			public byte[] Ackstrength;
			
			public byte[] RspID;
		}
		
		private BaseStation moBaseStation;
		
		private bool mblnListening;
		
		private int[, ] miAcks;
		
		private int[, , ] miAckStrength;
		
		private int[, ] miNacks;
		
		private int[, , ] miNackCodes;

		/// <summary>
		/// Set when a port/cable pair has had any response since the last Clear; SummaryReport
		/// lists only the flagged pairs.
		/// </summary>
		private bool[, ] mblnHasSentAckInfo;
		
		private int miLastAckStrength;
		
		private int[, ] mAcksArr;
		
		private int[, , ] mAckStrengthArr;
		
		private int[, ] mNacksArr;
		
		private AckRes[, ] mAckRes;
		
		public AckListener()
		{
			this.miAcks = new int[BaseStation.MAX_NOF_PORTS, BaseStation.MAX_NOF_CABLEINDEX];
			this.miAckStrength = new int[BaseStation.MAX_NOF_PORTS, BaseStation.MAX_NOF_CABLEINDEX, 16];
			this.miNacks = new int[BaseStation.MAX_NOF_PORTS, BaseStation.MAX_NOF_CABLEINDEX];
			this.miNackCodes = new int[BaseStation.MAX_NOF_PORTS, BaseStation.MAX_NOF_CABLEINDEX, 5];
			this.mblnHasSentAckInfo = new bool[32, 32];
			
			this.mAcksArr = new int[BaseStation.MAX_NOF_PORTS, BaseStation.MAX_NOF_CABLEINDEX];
			this.mAckStrengthArr = new int[BaseStation.MAX_NOF_PORTS, BaseStation.MAX_NOF_CABLEINDEX, 16];
			this.mNacksArr = new int[BaseStation.MAX_NOF_PORTS, BaseStation.MAX_NOF_CABLEINDEX];
			this.mAckRes = new AckRes[BaseStation.MAX_NOF_PORTS, BaseStation.MAX_NOF_CABLEINDEX];
		}
		
		public BaseStation ListeningTo
		{
			get
			{
				return this.moBaseStation;
			}
			set
			{
				// Dropping the listening state first unsubscribes from the old station; the caller
				// must set Listen to true again to receive from the new one.
				this.Listen = false;
				this.moBaseStation = value;
			}
		}
		
		public bool Listen
		{
			get
			{
				return this.mblnListening;
			}
			set
			{
				// The subscription changes only on a real transition, so setting true twice does
				// not add the handler twice.
				bool wasListening = this.mblnListening;
				if ((this.mblnListening & !value))
				{
					moBaseStation.FrameReceived -= FrameReceived;
				}
				this.mblnListening = value;
				if (this.mblnListening && !wasListening)
				{
					moBaseStation.FrameReceived += FrameReceived;
				}
			}
		}
		
		public int LastAckStrength
		{
			get
			{
				return this.miLastAckStrength;
			}
		}
		
		/// <summary>
		/// Total ACK count for the pair, exposed under the indexer name NofAcks.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("NofAcks")]
		public int this[int port, int cableIndex]
		{
			get
			{
				return this.miAcks[port, cableIndex];
			}
		}
		
		/// <summary>
		/// Returns a fresh copy of the 16-bin strength histogram, so changing the result does not
		/// alter the counts.
		/// </summary>
		public int [] NofAckStrengths(int port, int cableIndex)
		{
			int[] arr = new int[16]; //Size of Strength array is 16
			int i = 0;
			do
			{
				arr[i] = this.miAckStrength[port, cableIndex, i];
				i += 1;
			}
			while (i <= 15);
			return arr;
		}
		
		public int[] NofNAckCodes(int port, int cableIndex)
		{
			int[] arr = new int[5]; //Size of codes array is 5
			int i = 0;
			do
			{
				arr[i] = this.miNackCodes[port, cableIndex, i];
				i += 1;
			}
			while (i <= 4);
			return arr;
		}
		
		public int NofNAcks(int port, int cableIndex)
		{
			return this.miNacks[port, cableIndex];
		}
		
		/// <summary>
		/// Clear leaves mAckRes and LastAckStrength untouched, so GetAckRes still returns responses
		/// received before the reset.
		/// </summary>
		public void Clear()
		{
			int port = 0;
			do
			{
				int cableIndex = 0;
				do
				{
					this.miAcks[port, cableIndex] = 0;
					this.miNacks[port, cableIndex] = 0;
					this.mblnHasSentAckInfo[port, cableIndex] = false;
					int i = 0;
					do
					{
						this.miAckStrength[port, cableIndex, i] = 0;
						i += 1;
					}
					while (i <= 15);
					int j = 0;
					do
					{
						this.miNackCodes[port, cableIndex, j] = 0;
						j += 1;
					}
					while (j <= 4);
					cableIndex += 1;
				}
				while (cableIndex < BaseStation.MAX_NOF_CABLEINDEX);
				port += 1;
			}
			while (port < BaseStation.MAX_NOF_PORTS);
		}
		
		public string SummaryReport
		{
			get
			{
				// Conversion.Str puts a leading space before non-negative numbers, so port 5,
				// cable 1 prints as "TRX 5: 1" and histogram bins run together as " 0= 3 1= 0".
				string report = "IR Response Report:\r\n";
				int port = 0;
				do
				{
					int cableIndex = 0;
					do
					{
						
						if (this.mblnHasSentAckInfo[port, cableIndex])
						{
							report = report + "TRX" + Conversion.Str(port) + ":" + Conversion.Str(cableIndex) + "\r\n";
							report = report + " ACKS:" + Conversion.Str(this.miAcks[port, cableIndex]) + "\r\n";
							report = report + " NACKS:" + Conversion.Str(this.miNacks[port, cableIndex]) + "\r\n";
							report = report + " Ack strengths:\r\n";
							report = report + " ";
							int k = 0;
							do
							{
								report = report + Conversion.Str(k) + "=" + Conversion.Str(this.miAckStrength[port, cableIndex, k]);
								k += 1;
							}
							while (k <= 15);
							report = report + "\r\n";
							report = report + " Nack codes:\r\n";
							report = report + " ";
							k = 0;
							do
							{
								report = report + Conversion.Str(k) + "=" + Conversion.Str(this.miNackCodes[port, cableIndex, k]);
								k += 1;
							}
							while (k <= 4);
							report = report + "\r\n";
						}
						cableIndex += 1;
					}
					while (cableIndex < BaseStation.MAX_NOF_CABLEINDEX);
					port += 1;
				}
				while (port < BaseStation.MAX_NOF_PORTS);
				return report;
			}
		}
		
		private void FrameReceived(BSResponseFrame frame)
		{
			int NofData;
			int i;
			byte data;
			if ((frame.Response == 1))
			{
				// Entries are two bytes long: a Length of 6 gives three entries, whose first bytes
				// sit at offsets 0, 2 and 4.
				NofData = ((int) Math.Round(frame.Length / 2d));
				for (i = 0; i < NofData; i++)
				{
					data = frame[i * 2];
					byte rspid = frame.ResponseID;
					// The low five bits give the port, bits 5-6 the cable index, and bit 7 marks
					// an ACK. For example, 0xA5 (165) decodes as port 5, cable index 1, ACK.
					byte port = (byte) (data & 31);
					byte cableIndex = (byte) ((data & 96) / 32);
					
					this.mblnHasSentAckInfo[port, cableIndex] = true;
					
					int newIndex = 0;
					//Extend Array...
					if (mAckRes[port, cableIndex].RspID == null)
					{
						mAckRes[port, cableIndex].Ackstrength = new byte[1];
						mAckRes[port, cableIndex].RspID = new byte[1];
					}
					else //Extend Arrays.. 
					{
						// Each response grows both history arrays by one slot, and newIndex becomes the
						// index of the new slot. A NACK also grows them but writes nothing,
						// leaving a zero in that slot.
						newIndex = mAckRes[port, cableIndex].RspID.GetUpperBound(0) + 1;
						mAckRes[port, cableIndex].Ackstrength = (byte[]) Utils.CopyArray(mAckRes[port, cableIndex].Ackstrength, new byte[newIndex+1]);
						mAckRes[port, cableIndex].RspID = (byte[]) Utils.CopyArray(mAckRes[port, cableIndex].RspID, new byte[newIndex+1]);
					}
					
					
					if ((data & 128) == 128)
					{
						byte ackstrength = frame[i * 2 + 1];
						this.miAcks[port, cableIndex]++;
						// Strengths of 16 or more count toward the total and go into the history,
						// but have no histogram bin.
						if (ackstrength < this.miAckStrength.GetLength(2))
						{
							this.miAckStrength[port, cableIndex, ackstrength]++;
						}
						this.miLastAckStrength = ackstrength;
						
						mAckRes[port, cableIndex].Ackstrength[newIndex] = ackstrength;
						mAckRes[port, cableIndex].RspID[newIndex] = rspid;
					}
					else
					{
						byte nackcode = frame[i * 2 + 1];
						this.miNacks[port, cableIndex]++;
						if (nackcode < this.miNackCodes.GetLength(2))
						{
							this.miNackCodes[port, cableIndex, nackcode]++;
						}
						// A NACK sets LastAckStrength back to zero, so the value reflects only the
						// latest entry processed.
						this.miLastAckStrength = 0;
					}
				}
			}
			else
			{
				NofData = ((int) Math.Round(frame.Length / 2d));
			}
		}
		
		/// <summary>
		/// Both arrays in the result are null for a pair that has never had a response.
		/// </summary>
		public AckRes GetAckRes(int port, int cableIndex)
		{
			return mAckRes[port, cableIndex];
		}
		
	}
	
	
}
