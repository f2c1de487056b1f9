/*
 * Builds the request frame for the RAM test command, which carries a start address and an end
 * address as four data bytes after the command code.
 */
using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
internal class BSRamTst : BSCommand
{

	private long mlStartAddress;

	private long mlEndAddress;


	public override BS_COMMANDS Command
	{
		get
		{
			return BS_COMMANDS.TD_RAMTST;
		}
	}


	public override CommPackets.BSRequestFrame AsBSRequestFrame
	{
		get
		{
			CommPackets.BSRequestFrame tRequestFrame = new CommPackets.BSRequestFrame();

			tRequestFrame.Command = (byte)Command;
			// Each address is sent as two bytes, high byte first. Only the low 16 bits are kept,
			// so 0x12345 sends 0x23 then 0x45.
			tRequestFrame.AddDataByte((byte)((StartAddress & 0xFF00) / 256));
			tRequestFrame.AddDataByte((byte)(StartAddress & 0xFF));
			tRequestFrame.AddDataByte((byte)((EndAddress & 0xFF00) / 256));
			tRequestFrame.AddDataByte((byte)(EndAddress & 0xFF));
			return tRequestFrame;
		}
	}


	public long StartAddress
	{
		get
		{
			return mlStartAddress;
		}
		set
		{
			mlStartAddress = value;
		}
	}


	public long EndAddress
	{
		get
		{
			return mlEndAddress;
		}
		set
		{
			mlEndAddress = value;
		}
	}


}





}
