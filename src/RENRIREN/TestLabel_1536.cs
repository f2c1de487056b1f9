namespace RENRIREN
{
	/// <summary>
	/// Test label of type 1536. Its barcode names the label id (read by GenericDisplayPacket.CreateId).
	/// </summary>
	public class TestLabel_1536 : TestLabelBase
	{
		private CommPackets.GenericDisplayPacket mIrFrame;

		public TestLabel_1536(string barcode) : base(barcode)
		{
			// ACK request to the label, as the single frame of the false ACK test
			mIrFrame = new CommPackets.GenericDisplayPacket();
			mIrFrame.Protocol = 0x80;
			mIrFrame.ID = barcode;
			mIrFrame.PLCommand = 0x97;
			mIrFrame.PLLen = 0;
		}

		public override CommPackets.GenericDisplayPacket IrFrame {
			get { return mIrFrame; }
		}
	}
}
