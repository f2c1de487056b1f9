namespace RENRIREN
{
	/// <summary>
	/// A test label of the IR link test, made from a barcode of the batch dialog.
	/// </summary>
	public abstract class TestLabelBase
	{
		private string mBarcode;

		protected TestLabelBase(string barcode)
		{
			mBarcode = barcode;
		}

		public string Barcode {
			get { return mBarcode; }
		}

		/// <summary>
		/// The IR frame that asks this label for an ACK.
		/// </summary>
		public abstract CommPackets.GenericDisplayPacket IrFrame { get; }
	}
}
