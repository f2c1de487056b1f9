using CommPackets;
using InfraStructureCmdRsp;

namespace InfraStructureComponent
{
    /// <summary>
    /// One transceiver behind the base station, reached through its own addressed command set.
    /// </summary>
    public class Transceiver
    {
        TrxParameters moParameters;

        public Transceiver()
        {
            moParameters = new TrxParameters();
            moParameters.MyTransceiver = this;
        }

        public byte Address { get; set; }

        /// <summary>
        /// The port is the address: AddTransceiver ignores its port, and every caller passes the
        /// port as the address.
        /// </summary>
        public int Port
        {
            get { return Address; }
        }

        public TRXCommands Commmands { get; set; }

        public TrxParameters Parameters { get { return moParameters; } }

        /// <summary>
        /// Returns null when no reply is awaited.
        /// </summary>
        public TRXResponse SendCommand(TRXCommand cmd)
        {
            BSResponseFrame bsR = Commmands.SendCommand(cmd);
            if (bsR == null)
                return null;
            return new TRXResponse { Exception = bsR.Exception, DataBytes = bsR.DataBytes };
        }
    }

    /// <summary>
    /// Transceiver type that owns a Trx45Parameters set bound to itself.
    /// </summary>
    class Transceiver45 : Transceiver
    {
        Trx45Parameters moParameters;

        public Transceiver45()
        {
            moParameters = new Trx45Parameters();
            moParameters.MyTransceiver = this;
        }

        public Trx45Parameters Parameters { get { return moParameters; } }
    }
}
