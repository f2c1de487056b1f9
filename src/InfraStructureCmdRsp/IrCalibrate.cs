namespace InfraStructureCmdRsp
{
    /// <summary>
    /// IR calibration packet: the sub commands index the packet's two X fields.
    /// </summary>
    public class IrCalibrate
    {
        public enum IrCalSubCommands
        {
            IrTxMask = 0,
            IrCalSubMask = 1
        }
    }
}
