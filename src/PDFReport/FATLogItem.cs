using System;
using System.Collections.Generic;

namespace PDFReport
{
	public enum FATLogItemType
	{
		TestStarted,
		FalseAck,
		TestEnded
	}

	/// <summary>
	/// One event of a false-ACK test. Ports and ACK strengths arrive 1-based.
	/// </summary>
	public class FATLogItem
	{
		public FATLogItem(FATLogItemType type, DateTime time)
		{
			Type = type;
			Time = time;
		}

		public FATLogItem(FATLogItemType type, DateTime time, int port, int ackStrength) : this(type, time)
		{
			Port = port;
			AckStrength = ackStrength;
		}

		public FATLogItemType Type { get; }
		public DateTime Time { get; }
		public int Port { get; }
		public int AckStrength { get; }

		// The ports a TestStarted item names.
		public List<int> PortList { get; } = new List<int>();
	}
}
