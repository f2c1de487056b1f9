/*
 * Defines the shape of base-station commands: each subclass reports its BS_COMMANDS value through
 * Command and builds the frame to send through AsBSRequestFrame. CreateCommand maps a command
 * value to a new instance of the matching subclass. In BSCableLen and BSCalcChk the frame is built
 * from the fields at the moment the property is read, so properties must be set before the frame
 * is taken.
 */
namespace InfraStructureCmdRsp{
    public abstract class BSCommand{
        // Factory Methods
        public BSCommand CreateCommand(BS_COMMANDS CmdType){
            // CreateCommand is an instance method, so it needs an existing command object to be
            // called on; it returns a new object on each call, and a value with no case gives
            // null, which callers must check.
            BSCommand Result;

            switch (CmdType) {
                case BS_COMMANDS.TD_TRIRPL:
                    Result = new BSTrIrPl();
                    break;
                case BS_COMMANDS.TD_IRTXMASK:
                    Result = new BSIrTxMask();
                    break;
                case BS_COMMANDS.TD_SETPAR:
                    Result = new BSSetPar();
                    break;
                case BS_COMMANDS.TD_GETPAR:
                    Result = new BSGetPar();
                    break;
                case BS_COMMANDS.TD_SETTRXPAR:
                    Result = new BSSetTrxPar();
                    break;
                case BS_COMMANDS.TD_GETTRXPAR:
                    Result = new BSGetTrxPar();
                    break;
                case BS_COMMANDS.TD_WRMEM:
                    Result = new BSWrMem();
                    break;
                case BS_COMMANDS.TD_RDMEM:
                    Result = new BSRdMem();
                    break;
                case BS_COMMANDS.TD_FILLMEM:
                    Result = new BSFillMem();
                    break;
                case BS_COMMANDS.TD_CALCCHK:
                    Result = new BSCalcChk();
                    break;
                case BS_COMMANDS.TD_DLPLD:
                    Result = new BSDlPld();
                    break;
                case BS_COMMANDS.TD_GO:
                    Result = new BSGo();
                    break;
                case BS_COMMANDS.TD_RAMTST:
                    Result = new BSRamTst();
                    break;
                case BS_COMMANDS.TD_TRXLOCCMD:
                    Result = new BSTrxLocCmd();
                    break;
                case BS_COMMANDS.TD_TRXLOCCMD2:
                    Result = new BSTrxLocCmd2();
                    break;
                case BS_COMMANDS.TD_IRRXMASK:
                    Result = new BSIrRxMask();
                    break;
                case BS_COMMANDS.TD_CABLELEN:
                    Result = new BSCableLen();
                    break;
                default:
                    Result = null;
                    break;
            }
            return Result;
        }
        /// <summary>
        /// BSCableLen and BSCalcChk return the same value that CreateCommand maps to them, so the
        /// factory and the command byte agree.
        /// </summary>
        public abstract BS_COMMANDS Command { get;}
        public abstract CommPackets.BSRequestFrame AsBSRequestFrame { get;}
    }
}
