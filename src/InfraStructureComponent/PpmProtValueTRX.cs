/*
 * Holds one transceiver protocol parameter set as fourteen single-byte fields plus a nested
 * PlParValueTRX block, and renders it in two forms: AsString gives a readable name:value line, and
 * AsByteBuffer packs the same values into 24 bytes in a fixed order for sending as a parameter
 * payload. Both properties walk the fields in the same sequence, so a field added to one belongs
 * at the matching position in the other. Because it is a struct, assignment copies it, so editing
 * a copy (as RecalibrateAll does with the default set) leaves the source unchanged.
 */
using System.Windows.Forms;


using Microsoft.VisualBasic;



namespace InfraStructureComponent
{
    public struct PpmProtValueTRX
    {
        public byte protId;
        public byte downLink;
        public byte upLink;
        public byte downPeriod00;
        public byte downPeriod01;
        public byte downPeriod10;
        public byte downPeriod11;
        public byte downNofPulses;
        public byte ppmDuty;
        public byte res10;
        public byte res11;
        public byte res12;
        public byte res13;
        public byte res14;
        /// <summary>
        /// Its ten bytes come after the fourteen own fields in both AsString and AsByteBuffer,
        /// filling buffer positions 14 to 23.
        /// </summary>
        public PlParValueTRX plPar;

        public string AsString
        {
            get
            {
                string retval = "";
                // Conversion.Str puts a leading space before a non-negative number, so a protId of
                // 5 shows as "protID: 5"; the text is built by plain concatenation, one field per
                // line.
                retval = retval + "protID:" + Conversion.Str(protId);
                retval = retval + " downLink:" + Conversion.Str(downLink);
                retval = retval + " upLink:" + Conversion.Str(upLink);
                retval = retval + " downPeriod00:" + Conversion.Str(downPeriod00);
                retval = retval + " downPeriod01:" + Conversion.Str(downPeriod01);
                retval = retval + " downPeriod10:" + Conversion.Str(downPeriod10);
                retval = retval + " downPeriod11:" + Conversion.Str(downPeriod11);
                retval = retval + " downNofPulses:" + Conversion.Str(downNofPulses);
                retval = retval + " ppmDuty:" + Conversion.Str(ppmDuty);
                retval = retval + " res10:" + Conversion.Str(res10);
                retval = retval + " res11:" + Conversion.Str(res11);
                retval = retval + " res12:" + Conversion.Str(res12);
                retval = retval + " res13:" + Conversion.Str(res13);
                retval = retval + " res14:" + Conversion.Str(res14);
                retval = retval + " plPar.tx2Ack:" + Conversion.Str(plPar.tx2Ack);
                retval = retval + " plPar.ackTime:" + Conversion.Str(plPar.ackTime);
                retval = retval + " plPar.maxSep:" + Conversion.Str(plPar.maxSep);
                retval = retval + " plPar.tx2RimWin:" + Conversion.Str(plPar.tx2RimWin);
                retval = retval + " plPar.tx2tx:" + Conversion.Str(plPar.tx2tx);
                retval = retval + " plPar.ndTime:" + Conversion.Str(plPar.ndTime);
                retval = retval + " plPar.scTx2Tx:" + Conversion.Str(plPar.scTx2Tx);
                retval = retval + " plPar.filterDelay:" + Conversion.Str(plPar.filterDelay);
                retval = retval + " plPar.filterTx2RimWin:" + Conversion.Str(plPar.filterTx2RimWin);
                retval = retval + " plPar.res24:" + Conversion.Str(plPar.res24);

                return retval;

            }
        }

        public byte[] AsByteBuffer
        {
            get
            {
                // The length is fixed at 24: bytes 0 to 13 come from this struct's own fields in
                // declaration order and bytes 14 to 23 from plPar, so a receiver parsing by offset
                // depends on exactly this order.
                byte[] buf = new byte[24];
                buf[0] = protId;
                buf[1] = downLink;
                buf[2] = upLink;
                buf[3] = downPeriod00;
                buf[4] = downPeriod01;
                buf[5] = downPeriod10;
                buf[6] = downPeriod11;
                buf[7] = downNofPulses;
                buf[8] = ppmDuty;
                buf[9] = res10;
                buf[10] = res11;
                buf[11] = res12;
                buf[12] = res13;
                buf[13] = res14;
                buf[14] = plPar.tx2Ack;
                buf[15] = plPar.ackTime;
                buf[16] = plPar.maxSep;
                buf[17] = plPar.tx2RimWin;
                buf[18] = plPar.tx2tx;
                buf[19] = plPar.ndTime;
                buf[20] = plPar.scTx2Tx;
                buf[21] = plPar.filterDelay;
                buf[22] = plPar.filterTx2RimWin;
                buf[23] = plPar.res24;
                return buf;
            }
        }

    }
}
