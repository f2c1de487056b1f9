/*
 * Holds one set of protocol parameters as single bytes, with a nested PlParValueBS. AsByteBuffer
 * lays them out as a fixed 24-byte block, and AsString renders the same fields in the same order
 * for logging.
 */
using Microsoft.VisualBasic;

namespace InfraStructureComponent
{
	public struct PpmProtValueBS
	{
		/// <summary>
		/// Byte 0 of AsByteBuffer; the fields below follow in declaration order up to res6 at byte
		/// 13.
		/// </summary>
		public byte protId;
		public byte downLink;
		public byte upLink;
		public byte downPeriod00;
		public byte downPeriod01;
		public byte downPeriod10;
		public byte downPeriod11;
		public byte downNofPulses;
		public byte res1;
		public byte res2;
		public byte res3;
		public byte res4;
		public byte res5;
		public byte res6;
		/// <summary>
		/// Its nine fields fill bytes 14 to 22 of AsByteBuffer.
		/// </summary>
		public PlParValueBS plPar;
		/// <summary>
		/// Always the last byte, index 23.
		/// </summary>
		public byte resF;
		public string AsString {
			get {
				string retStr = "";
				// Conversion.Str leaves a leading blank for non-negative numbers, so a protId of 5
				// gives "protID: 5".
				retStr = retStr + "protID:" + Conversion.Str(protId);
				retStr = retStr + " downLink:" + Conversion.Str(downLink);
				retStr = retStr + " upLink:" + Conversion.Str(upLink);
				retStr = retStr + " downPeriod00:" + Conversion.Str(downPeriod00);
				retStr = retStr + " downPeriod01:" + Conversion.Str(downPeriod01);
				retStr = retStr + " downPeriod10:" + Conversion.Str(downPeriod10);
				retStr = retStr + " downPeriod11:" + Conversion.Str(downPeriod11);
				retStr = retStr + " downNofPulses:" + Conversion.Str(downNofPulses);
				retStr = retStr + " res1:" + Conversion.Str(res1);
				retStr = retStr + " res2:" + Conversion.Str(res2);
				retStr = retStr + " res3:" + Conversion.Str(res3);
				retStr = retStr + " res4:" + Conversion.Str(res4);
				retStr = retStr + " res5:" + Conversion.Str(res5);
				retStr = retStr + " res6:" + Conversion.Str(res6);
				retStr = retStr + " plPar.tx2Ack:" + Conversion.Str(plPar.tx2Ack);
				retStr = retStr + " plPar.ackTime:" + Conversion.Str(plPar.ackTime);
				retStr = retStr + " plPar.maxSep:" + Conversion.Str(plPar.maxSep);
				retStr = retStr + " plPar.tx2RimWin:" + Conversion.Str(plPar.tx2RimWin);
				retStr = retStr + " plPar.tx2tx:" + Conversion.Str(plPar.tx2tx);
				retStr = retStr + " plPar.ndTime:" + Conversion.Str(plPar.ndTime);
				retStr = retStr + " plPar.scTx2Tx:" + Conversion.Str(plPar.scTx2Tx);
				retStr = retStr + " plPar.filterDelay:" + Conversion.Str(plPar.filterDelay);
				retStr = retStr + " plPar.filterTx2RimWin:" + Conversion.Str(plPar.filterTx2RimWin);
				retStr = retStr + " resF:" + Conversion.Str(resF);
				return retStr;
			}
		}
		public byte[] AsByteBuffer {
			get {
				// A new array is built on every read, so changing the returned bytes does not
				// change the struct.
				byte[] OBuff = new byte[24];
				OBuff[0] = protId;
				OBuff[1] = downLink;
				OBuff[2] = upLink;
				OBuff[3] = downPeriod00;
				OBuff[4] = downPeriod01;
				OBuff[5] = downPeriod10;
				OBuff[6] = downPeriod11;
				OBuff[7] = downNofPulses;
				OBuff[8] = res1;
				OBuff[9] = res2;
				OBuff[10] = res3;
				OBuff[11] = res4;
				OBuff[12] = res5;
				OBuff[13] = res6;
				OBuff[14] = plPar.tx2Ack;
				OBuff[15] = plPar.ackTime;
				OBuff[16] = plPar.maxSep;
				OBuff[17] = plPar.tx2RimWin;
				OBuff[18] = plPar.tx2tx;
				OBuff[19] = plPar.ndTime;
				OBuff[20] = plPar.scTx2Tx;
				OBuff[21] = plPar.filterDelay;
				OBuff[22] = plPar.filterTx2RimWin;
				OBuff[23] = resF;
				return OBuff;
			}
		}
	}
}
