namespace RENRIREN
{
    /// <summary>
    /// this class is the common of of IrLink Check and ISTT
    /// </summary>
    abstract public class IrLinkTest
    {
        /// <summary>
        /// gets the current base station
        /// </summary>
        /// <returns>the current base station and port</returns>
        abstract public InfraStructureComponent.BaseStation BS { get; set; }

        /// <summary>
        /// the separate IR links to use
        /// </summary>
        /// <returns>for IrLinkCheck it is the Bits that are set for each IR Link, else all bits are set</returns>
        abstract public System.Collections.BitArray TxMask { get; set; }

        /// <summary>
        /// delay between Frame transmission
        /// </summary>
        abstract public int FrameDelay { get; set; }

        /// <summary>
        /// toggle, when ISTT is winnowing for Connectivity measurement the ack strength may be of interest
        /// </summary>
        abstract public bool ShowAckStrength { get; set; }

        /// <summary>
        /// tells if a run is in progress
        /// </summary>
        abstract public bool IsBusy { get; }

        /// <summary>
        /// the item ids to use
        /// </summary>
        abstract public string[] PLIDs { get; set; }            //the item ids to use

        /// <summary>
        /// how many responses did we get
        /// </summary>
        abstract public int PLCount { get; set; }               // how many responses did we get


        /// <summary>
        /// the statistics of the current run.
        /// </summary>
        abstract public string TestStats { get; }

        /// <summary>
        /// starts the Run.
        /// </summary>
        abstract public void Run();

        /// <summary>
        /// cancels the Run. The base station should be left unharmed.
        /// </summary>
        abstract public void Cancel();
    }
}
