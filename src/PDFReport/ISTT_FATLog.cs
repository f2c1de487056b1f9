using System.Collections.Generic;

namespace PDFReport.FAT
{
	/// <summary>
	/// The result of one false-ACK test.
	/// </summary>
	public class ISTT_FATLog
	{
		public int Subcell { get; set; }
		public List<FATLogItem> FATLogItems { get; } = new List<FATLogItem>();
		public List<Transceiver> Transceivers { get; } = new List<Transceiver>();
	}
}
