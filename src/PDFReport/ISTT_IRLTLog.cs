using System.Collections.Generic;

namespace PDFReport.IRLT
{
	/// <summary>
	/// The result of one IR link test: frames sent, the ACKs of each transceiver and the test
	/// labels (none in default mode). Result is OK when the test was stopped, Interrupted when an
	/// exception ended it.
	/// </summary>
	public class ISTT_IRLTLog
	{
		public int Subcell { get; set; }
		public int FramesSent { get; set; }
		public List<Transceiver> Transceivers { get; set; } = new List<Transceiver>();
		public List<string> TestLabels { get; set; } = new List<string>();
		public TestResult Result { get; set; }
	}
}
