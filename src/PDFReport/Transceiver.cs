namespace PDFReport
{
	/// <summary>
	/// Outcome of one transceiver in a test, as the report shows it.
	/// </summary>
	public enum TestResult
	{
		OK,
		Fail,
		NotEnoughFrames,
		Interrupted
	}

	/// <summary>
	/// One transceiver row of the report: the installation fields, or the counts of a FAT or IRLT.
	/// </summary>
	public class Transceiver
	{
		public Transceiver(int port)
		{
			Port = port;
		}

		// 0-based; the report shows it 1-based.
		public int Port { get; }

		public string HW_ID { get; set; }
		public string Type { get; set; }
		public int CableDelay { get; set; }
		public string HW_Status { get; set; }
		public string IQ_Offset { get; set; }
		public string IRLED_Status { get; set; }
		public string ReceiverThreshold { get; set; }
		public string SW_ID { get; set; }
		public string SW_Status { get; set; }
		public string ThresholdMultipier { get; set; }
		public string SnrMultipier { get; set; }
		public string Noise { get; set; }
		public string OldDmMode { get; set; }
		public string C3Mode { get; set; }

		public int FramesSent { get; set; }
		public int ReceivedACKS { get; set; }
		public TestResult Result { get; set; }
	}
}
