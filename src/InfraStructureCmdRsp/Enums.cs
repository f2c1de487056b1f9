namespace InfraStructureCmdRsp
{
	/// <summary>
	/// Base station command codes, numbered in the order of BSCommand.CreateCommand.
	/// </summary>
	public enum BS_COMMANDS : byte
	{
		TD_TRIRPL = 1,
		TD_IRTXMASK = 2,
		TD_SETPAR = 3,
		TD_GETPAR = 4,
		TD_SETTRXPAR = 5,
		TD_GETTRXPAR = 6,
		TD_WRMEM = 7,
		TD_RDMEM = 8,
		TD_FILLMEM = 9,
		TD_CALCCHK = 10,
		TD_DLPLD = 11,
		TD_GO = 12,
		TD_RAMTST = 13,
		TD_TRXLOCCMD = 14,
		TD_TRXLOCCMD2 = 15,
		TD_IRRXMASK = 16,
		TD_CABLELEN = 17,
		TD_HWTEST = 18,
		TD_IRTXIS2MASK = 19
	}

	public enum BS_MEMTYPE : byte
	{
		MEM_RAM = 0,
		MEM_FWUPGRADE = 1
	}

	public enum BS_PARAMIDENUM : byte
	{
		BSPAR_OPERSTATE = 0,
		BSPAR_HWID = 1,
		BSPAR_SWID = 2,
		BSPAR_HOSTNAME = 3,
		BSPAR_TRXDRESET = 4,
		BSPAR_PPMPROT = 5,
		BSPAR_PPMPROTBSE32 = 6
	}

	public enum BS_TESTCOMMANDS : byte
	{
		HWTEST_1 = 1,
		HWTEST_10 = 10,
		HWTEST_12 = 12,
		HWTEST_18 = 18
	}

	/// <summary>
	/// Added to SEND_MODE to form the TD_TRIRPL tag, so the high nibble is the protocol and the low
	/// nibble the send mode.
	/// </summary>
	public enum PROTOCOL_SEND_MODE : byte
	{
		PP4 = 0x00,
		PP16 = 0x10,
		MCMI = 0x20
	}

	public enum SEND_MODE : byte
	{
		NORMAL = 0,
		WAKEUP = 1,
		WAKEUP_TERM = 2
	}

	/// <summary>
	/// Transceiver command codes; they go into the upper six bits of the TRX header, so 0 to 63.
	/// </summary>
	public enum TRX_COMMANDS : byte
	{
		TRXCMD_SETPARAM = 0x00,
		TRXCMD_TEST = 0x01,
		TRXCMD_GETPARAM = 0x02,
		TRXCMD_NRFRAME = 0x03,
		TRXCMD_RAMTEST = 0x04,
		TRXCMD_FILLMEM = 0x05,
		TRXCMD_GO = 0x06,
		TRXCMD_TXMASK = 0x08,
		TRXCMD_FILTFRAME = 0x09,
		TRXCMD_WRITEMEM = 0x1E,
		TRXCMD_READMEM = 0x1F
	}

	public enum TRX_PARAM_ID : byte
	{
		TRXPAR_STATUS = 0,
		TRXPAR_TYPE = 1,
		TRXPAR_HWID = 2,
		TRXPAR_HWID_REAL = 3,
		TRXPAR_SWID = 4,
		TRXPAR_HWSTATUS = 5,
		TRXPAR_TIME = 6,
		TRXPAR_CMD = 7,
		TRXPAR_PROT = 8,
		TRXPAR_EXTRA_CONFIG_LEVEL = 9,
		TRXPAR_NEW_VCO_ON = 10,
		TRXPAR_DDSVAL = 11,
		TRXPAR_PWMVAL = 12,
		TRXPAR_DEBUG = 13,
		TRXPAR_IRDUTYVAL = 14,
		TRXPAR_PLDVERSION = 15,
		TRXPAR_DCOFFSET = 16,
		TRXPAR_RXDATA = 17,
		TRXPAR_NDLEV = 18,
		TRXPAR_IRRXCOEFF = 19,
		TRXPAR_CORRECTIONTABLEON = 20,
		TRXPAR_HALFWAYTORAIL = 21,
		TRXPAR_AVERAGENOISE = 22,
		TRXPAR_NDT = 23,
		TRXPAR_HWREV = 24,
		TRXPAR_DISPLAY = 25,
		TRXPAR_IQOFFSET50 = 26,
		TRXPAR_NOISE = 27,
		TRXPAR_SNRMULT = 28,
		TRXPAR_SIGNAL_INFO_CH1 = 29,
		TRXPAR_SIGNAL_INFO_CH2 = 30,
		TRXPAR_LEDCHAIN = 31,
		TRXPAR_DELAY = 32,
		TRXPAR_THRESH = 33,
		TRXPAR_TRSHMULT = 34,
		TRXPAR_IQOFFSET = 35,
		TRXPAR_LEDS = 36,
		TRXPAR_C3MODE = 89,
		TRXPAR_OLDDMMODE = 92
	}

	public enum TRX_MEM_TYPE : byte
	{
		TRX_MEM_RAM = 0,
		TRX_MEM_RAM24 = 1,
		TRX_MEM_FWUPGRADE = 2
	}

	public enum OPERSTATE_ENUM : byte
	{
		OPER_BOOTSTATE = 0,
		OPER_APPLSTATE = 1,
		OPER_LOOPBACKSTATE = 2
	}
}
