/*
 * Gathers the parts of one report and renders them into a PDF through ReportWriter. The static
 * constructor installs the DejaVu font resolver for the whole process before any instance is made,
 * so the writer's fonts can be found. The installation flag and the FAT and IRLT lists are the
 * only state. Clear methods empty a list, Add methods append to it, and SaveDocument reads all of
 * it again on every call. The Add methods always return true with an empty message, so only
 * SaveDocument can report a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PdfSharp.Fonts;
using PDFReport.FAT;
using PDFReport.IRLT;

namespace PDFReport.Infra
{
	/// <summary>
	/// The installation and test report of one connection. The Add methods collect the parts and
	/// SaveDocument writes them all as a PDF: user and store, the installation record, every FAT
	/// result, then every IRLT result.
	/// </summary>
	public class ISTT_AutoCompleteLog
	{
		/// <summary>
		/// Nothing in this class sets it back to false, so once AddInstallationRecord is called,
		/// every later save includes the record.
		/// </summary>
		private bool mInstallationRecord;
		private List<ISTT_FATLog> mFATresults = new List<ISTT_FATLog>();
		private List<ISTT_IRLTLog> mIRLTresults = new List<ISTT_IRLTLog>();

		/// <summary>
		/// This runs before the first instance is created. It replaces any font resolver set
		/// elsewhere in the process.
		/// </summary>
		static ISTT_AutoCompleteLog()
		{
			GlobalFontSettings.FontResolver = new DejaVuFontResolver();
		}

		public string Username { get; set; }
		public string Store { get; set; }
		public string BaseStation_Name { get; set; }
		public string BaseStation_IPAddress { get; set; }
		public string BaseStation_HWID { get; set; }
		public string BaseStation_SWID { get; set; }
		public string BaseStation_Hostname { get; set; }
		public string BaseStation_MacAddress { get; set; }
		public string BaseStation_Type { get; set; }
		public List<Transceiver> Transceivers { get; } = new List<Transceiver>();

		// The record is read from the fields above when the document is saved.
		public bool AddInstallationRecord(out string errMesg)
		{
			errMesg = "";
			mInstallationRecord = true;
			return true;
		}

		public void ClearFATresults()
		{
			mFATresults.Clear();
		}

		/// <summary>
		/// The log is stored by reference and only read at save time, so later changes to it show
		/// in the report. Adding the same log twice prints its section twice.
		/// </summary>
		public bool AddFATresult(ISTT_FATLog log, out string errMesg)
		{
			errMesg = "";
			mFATresults.Add(log);
			return true;
		}

		public void ClearIRLTresults()
		{
			mIRLTresults.Clear();
		}

		public bool AddIRLTresult(ISTT_IRLTLog log, out string errMesg)
		{
			errMesg = "";
			mIRLTresults.Add(log);
			return true;
		}

		/// <summary>
		/// Each call builds a fresh ReportWriter, so repeated saves each write the whole report.
		/// Any exception is turned into errMesg and a false result.
		/// </summary>
		public bool SaveDocument(string file, out string errMesg)
		{
			errMesg = "";
			try {
				var w = new ReportWriter();
				w.Heading("Installation and test report");
				w.Text("User: " + Username);
				w.Text("Store: " + Store);

				if (mInstallationRecord) {
					WriteInstallationRecord(w);
				}
				foreach (var log in mFATresults) {
					WriteFATresult(w, log);
				}
				foreach (var log in mIRLTresults) {
					WriteIRLTresult(w, log);
				}

				w.Save(file);
			} catch (Exception ex) {
				errMesg = "Saving the report failed: " + ex.Message;
				return false;
			}
			return true;
		}

		private void WriteInstallationRecord(ReportWriter w)
		{
			w.Heading("Installation record");
			w.Text("Base station: " + BaseStation_Name);
			w.Text("Connection: " + BaseStation_IPAddress);
			w.Text("HWID: " + BaseStation_HWID);
			w.Text("SWID: " + BaseStation_SWID);
			w.Text("Hostname: " + BaseStation_Hostname);
			w.Text("MAC address: " + BaseStation_MacAddress);
			w.Text("Type: " + BaseStation_Type);

			var rows = new List<string[]> {
				new[] {"Port", "HWID", "Type", "SWID", "SW status", "HW status", "Cable delay", "IQ offset", "IR LED", "Threshold", "Thr. mult.", "SNR mult.", "Noise", "Old DM", "C3 mode"}
			};
			foreach (var t in Transceivers) {
				// Transceiver ports are 0-based, so port 0 prints as 1. Null strings print as
				// empty cells because Table treats null as "".
				rows.Add(new[] {(t.Port + 1).ToString(), t.HW_ID, t.Type, t.SW_ID, t.SW_Status, t.HW_Status, t.CableDelay.ToString(), t.IQ_Offset,
				                t.IRLED_Status, t.ReceiverThreshold, t.ThresholdMultipier, t.SnrMultipier, t.Noise, t.OldDmMode, t.C3Mode});
			}
			w.Table(rows);
		}

		private void WriteFATresult(ReportWriter w, ISTT_FATLog log)
		{
			w.Heading("False ACK test, subcell " + log.Subcell);

			var rows = new List<string[]> {
				new[] {"Port", "HWID", "Type", "Frames sent", "ACKs received", "Result"}
			};
			foreach (var t in log.Transceivers) {
				rows.Add(new[] {(t.Port + 1).ToString(), t.HW_ID, t.Type, t.FramesSent.ToString(), t.ReceivedACKS.ToString(), t.Result.ToString()});
			}
			w.Table(rows);

			rows = new List<string[]> {
				new[] {"Time", "Event", "Port", "ACK strength"}
			};
			foreach (var item in log.FATLogItems) {
				// Millisecond resolution keeps events within the same second apart.
				string time = item.Time.ToString("yyyy-MM-dd HH:mm:ss.fff");
				if (item.Type == FATLogItemType.FalseAck) {
					// FATLogItem ports are already 1-based, so no 1 is added here, unlike the
					// transceiver rows above.
					rows.Add(new[] {time, "False ACK", item.Port.ToString(), item.AckStrength.ToString()});
				} else if (item.Type == FATLogItemType.TestStarted) {
					// The ports are joined with commas, e.g. "1, 2, 3". Any item that is neither
					// FalseAck nor TestStarted falls through to "Test ended".
					rows.Add(new[] {time, "Test started", string.Join(", ", item.PortList), ""});
				} else {
					rows.Add(new[] {time, "Test ended", "", ""});
				}
			}
			w.Table(rows);
		}

		private void WriteIRLTresult(ReportWriter w, ISTT_IRLTLog log)
		{
			w.Heading("IR link test, subcell " + log.Subcell);
			w.Text("Result: " + log.Result);
			w.Text("Frames sent: " + log.FramesSent);
			// An empty label list means the test ran in default mode.
			w.Text("Test labels: " + (log.TestLabels.Count == 0 ? "none (default mode)" : string.Join(", ", log.TestLabels)));

			var rows = new List<string[]> {
				new[] {"Port", "Frames sent", "ACKs received"}
			};
			foreach (var t in log.Transceivers) {
				rows.Add(new[] {(t.Port + 1).ToString(), t.FramesSent.ToString(), t.ReceivedACKS.ToString()});
			}
			w.Table(rows);
		}
	}
}
