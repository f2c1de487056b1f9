// Stand-in for the base station: every number the wire protocol uses, in one place.
// They match the program's enums in src/InfraStructureCmdRsp/Enums.cs.

namespace BaseStationStandIn
{
    /// <summary>Base-station commands (BS_COMMANDS, and FwUpgrade's raw 0x20-0x22).</summary>
    enum BsCmd : byte
    {
        TD_TRIRPL = 1, TD_IRTXMASK = 2, TD_SETPAR = 3, TD_GETPAR = 4, TD_SETTRXPAR = 5,
        TD_GETTRXPAR = 6, TD_WRMEM = 7, TD_RDMEM = 8, TD_FILLMEM = 9, TD_CALCCHK = 10,
        TD_DLPLD = 11, TD_GO = 12, TD_RAMTST = 13, TD_TRXLOCCMD = 14, TD_TRXLOCCMD2 = 15,
        TD_IRRXMASK = 16, TD_CABLELEN = 17, TD_HWTEST = 18, TD_IRTXIS2MASK = 19,
        TD_IMAGE = 0x20, TD_PACKET = 0x21, TD_SWITCHENV = 0x22
    }

    /// <summary>Base-station parameters (BS_PARAMIDENUM).</summary>
    enum BsPar : byte
    {
        OPERSTATE = 0, HWID = 1, SWID = 2, HOSTNAME = 3, TRXDRESET = 4, PPMPROT = 5, PPMPROTBSE32 = 6
    }

    /// <summary>Operating states (OPERSTATE_ENUM), sent as one byte.</summary>
    enum OperState : byte { BOOT = 0, APPL = 1, LOOPBACK = 2 }

    /// <summary>Base-station memory types (BS_MEMTYPE).</summary>
    enum BsMem : byte { RAM = 0, FWUPGRADE = 1 }

    /// <summary>IR send modes (SEND_MODE); the frame's tag is the mode plus the protocol mode.</summary>
    enum SendMode : byte { NORMAL = 0, WAKEUP = 1, WAKEUP_TERM = 2 }

    /// <summary>Protocol send modes (PROTOCOL_SEND_MODE), added to the send mode.</summary>
    enum ProtocolMode : byte { PP4 = 0x00, PP16 = 0x10, MCMI = 0x20 }

    /// <summary>Transceiver commands (TRX_COMMANDS).</summary>
    enum TrxCmd : byte
    {
        SETPARAM = 0x00, TEST = 0x01, GETPARAM = 0x02, NRFRAME = 0x03, RAMTEST = 0x04, FILLMEM = 0x05,
        GO = 0x06, TXMASK = 0x08, FILTFRAME = 0x09, WRITEMEM = 0x1E, READMEM = 0x1F
    }

    /// <summary>Transceiver memory types (TRX_MEM_TYPE).</summary>
    enum TrxMem : byte { RAM = 0, RAM24 = 1, FWUPGRADE = 2 }

    /// <summary>Transceiver parameters (TRX_PARAM_ID).</summary>
    enum TrxPar : byte
    {
        STATUS = 0, TYPE = 1, HWID = 2, HWID_REAL = 3, SWID = 4, HWSTATUS = 5, TIME = 6, CMD = 7,
        PROT = 8, EXTRA_CONFIG_LEVEL = 9, NEW_VCO_ON = 10, DDSVAL = 11, PWMVAL = 12, DEBUG = 13,
        IRDUTYVAL = 14, PLDVERSION = 15, DCOFFSET = 16, RXDATA = 17, NDLEV = 18, IRRXCOEFF = 19,
        CORRECTIONTABLEON = 20, HALFWAYTORAIL = 21, AVERAGENOISE = 22, NDT = 23, HWREV = 24,
        DISPLAY = 25, IQOFFSET50 = 26, NOISE = 27, SNRMULT = 28, SIGNAL_INFO_CH1 = 29,
        SIGNAL_INFO_CH2 = 30, LEDCHAIN = 31, DELAY = 32, THRESH = 33, TRSHMULT = 34, IQOFFSET = 35,
        LEDS = 36, C3MODE = 89, OLDDMMODE = 92
    }

    /// <summary>Exception codes the stand-in answers with (0 is OK).</summary>
    static class Ex
    {
        public const byte OK = 0, UNKNOWN_COMMAND = 0x01, BAD_LENGTH = 0x02, UNKNOWN_PARAM = 0x03,
            NOT_BOOTED = 0x04, NO_TRX = 0x10, FW_CRC = 0x22, FW_PROTOCOL = 0x24;
    }
}
