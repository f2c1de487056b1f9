using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using PDFReport;
using PDFReport.FAT;
using PDFReport.Infra;
using PDFReport.IRLT;
using Xunit;

namespace RENRIREN.Tests
{
	public class PdfReportTests
	{
		[Fact]
		public void SavedReportHoldsInstallationFatAndIrltValues()
		{
			var report = new ISTT_AutoCompleteLog { Username = "tester", Store = "Store 7", BaseStation_Name = "BS-A1", BaseStation_HWID = "HW-BS-42" };
			report.Transceivers.Add(new Transceiver(0) { HW_ID = "TRXHW0", Type = "TRX50", SW_ID = "TRX50-S2018010115" });
			report.Transceivers.Add(new Transceiver(1) { HW_ID = "TRXHW1", Type = "TRX45" });

			var fat = new ISTT_FATLog { Subcell = 2 };
			var started = new FATLogItem(FATLogItemType.TestStarted, DateTime.Now);
			started.PortList.Add(1);
			started.PortList.Add(2);
			fat.FATLogItems.Add(started);
			fat.FATLogItems.Add(new FATLogItem(FATLogItemType.FalseAck, DateTime.Now, 2, 9));
			fat.FATLogItems.Add(new FATLogItem(FATLogItemType.TestEnded, DateTime.Now));
			fat.Transceivers.Add(new Transceiver(0) { HW_ID = "TRXHW0", Type = "TRX50", FramesSent = 2345, ReceivedACKS = 0, Result = TestResult.OK });
			fat.Transceivers.Add(new Transceiver(1) { HW_ID = "TRXHW1", Type = "TRX45", FramesSent = 2345, ReceivedACKS = 7, Result = TestResult.Fail });

			var irlt = new ISTT_IRLTLog { Subcell = 3, FramesSent = 500, Result = TestResult.Interrupted };
			irlt.TestLabels.Add("LABEL0001");
			irlt.Transceivers.Add(new Transceiver(4) { FramesSent = 500, ReceivedACKS = 480 });

			string msg;
			Assert.True(report.AddInstallationRecord(out msg), msg);
			Assert.True(report.AddFATresult(fat, out msg), msg);
			Assert.True(report.AddIRLTresult(irlt, out msg), msg);
			string file = Path.GetTempFileName();
			Assert.True(report.SaveDocument(file, out msg), msg);

			string text = "|" + string.Join("|", PdfStrings(file)) + "|";
			File.Delete(file);
			foreach (var s in new[] {"User: tester", "Store: Store 7", "Base station: BS-A1", "HWID: HW-BS-42", "|1|TRXHW0|TRX50|TRX50-S2018010115|",
			                         "False ACK test, subcell 2", "|2|TRXHW1|TRX45|2345|7|Fail|", "|False ACK|2|9|", "|Test started|1, 2|",
			                         "IR link test, subcell 3", "Result: Interrupted", "Frames sent: 500", "LABEL0001", "|5|500|480|"}) {
				Assert.Contains(s, text);
			}
		}

		[Fact]
		public void EmptyFatLogIsRefusedWithAMessage()
		{
			string msg;
			Assert.False(new ISTT_AutoCompleteLog().AddFATresult(new ISTT_FATLog(), out msg));
			Assert.False(string.IsNullOrEmpty(msg));
		}

		// The strings of the content streams, in drawing order.
		internal static List<string> PdfStrings(string file)
		{
			var strings = new List<string>();
			foreach (var page in PdfReader.Open(file, PdfDocumentOpenMode.Import).Pages) {
				Collect(ContentReader.ReadContent(page), strings);
			}
			return strings;
		}

		private static void Collect(CObject obj, List<string> strings)
		{
			if (obj is CString s) {
				strings.Add(s.Value);
			} else if (obj is COperator op) {
				Collect(op.Operands, strings);
			} else if (obj is CSequence seq) {
				foreach (var o in seq) {
					Collect(o, strings);
				}
			}
		}
	}
}
