/*
 * Builds and rewrites one PDF test report whose path is fixed when a Report is constructed: a
 * per-store folder under the report root and a timestamped name that includes the base station
 * name from the main form. FAT and IRLT logs build up in two lists. Each add or view call rebuilds
 * the whole document: it fills the installation record from the form and Common.mInfra, clears and
 * re-adds every stored result, and saves. Before each rebuild TryOpen waits until the file is free
 * or the user cancels, and failures are shown in message boxes rather than thrown.
 */
using Microsoft.VisualBasic;
using PDFReport;
using PDFReport.FAT;
using PDFReport.Infra;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace RENRIREN
{
	public class Report
	{
		/// <summary>
		/// Reused across rebuilds: the constructor sets Username and Store once, and
		/// CreateInstallationRecord overwrites the station fields on each rebuild.
		/// </summary>
		private ISTT_AutoCompleteLog mPdfReport;
		private List<ISTT_FATLog> mFatReports;
		private List<PDFReport.IRLT.ISTT_IRLTLog> mIrltReports;
		private string mFilename;

		public Report(DateTime _date)
		{
			string report_location = null;

			// If the folder check fails, the constructor returns here and every field stays null.
			if ( ! ValidateReportPath(ref report_location)) {
				return;
			}

			// Create the output filename.
			mFilename = _date.Year.ToString("0000")
					  + _date.Month.ToString("00")
					  + _date.Day.ToString("00");

			// The name takes the form yyyyMMdd_HHmmss_BS_<name>.pdf, with each part zero-padded,
			// so hour 9, minute 5 and second 0 give 090500; report_location already ends in a
			// backslash, so the name is appended directly.
			mFilename = mFilename + "_" + _date.Hour.ToString("00")
									   + _date.Minute.ToString("00")
									   + _date.Second.ToString("00") + "_BS_" + My.MyProject.Forms.frmMain.txtBsName.Text + ".pdf";
			mFilename = report_location + mFilename;

			// Create the empty list of FAT reports.
			mFatReports = new List<ISTT_FATLog>();

			// Create the empty list of IRLT reports.
			mIrltReports = new List<PDFReport.IRLT.ISTT_IRLTLog>();

			mPdfReport = null;

			mPdfReport = new PDFReport.Infra.ISTT_AutoCompleteLog();
			mPdfReport.Username = My.MySettings.Default.User;
			mPdfReport.Store    = My.MySettings.Default.Store;
		}

		/// <summary>
		/// This function should be used only for viewing partial test reports.
		/// </summary>
		public void ViewTestReport()
		{
			try {
				if (TryOpen(mFilename)) {
					if (CreateReport(mFilename)) {
						// Opens the saved file with the program associated with its type.
						Process.Start(mFilename);
					}

				}
			} catch (Exception ex) {
				MessageBox.Show("View test report exception: " + ex.Message, "RENRIREN", MessageBoxButtons.OK);
			}
		}


		public void AddFATreport(ISTT_FATLog fatLog)
		{
			// The log is kept even if the file is busy or the save fails, so the next rebuild
			// still includes it.
			mFatReports.Add(fatLog);

			try {
				// The result is ignored because TryOpen's prompt or CreateReport's message boxes
				// have already shown any failure.
				if (TryOpen(mFilename)) {
					if (CreateReport(mFilename)) {
					}
				}
			} catch (Exception ex) {
				MessageBox.Show("Create FAT report exception: " + ex.Message, "RENRIREN", MessageBoxButtons.OK);
			}
		}

		public void AddIRLTreport(PDFReport.IRLT.ISTT_IRLTLog irltLog)
		{
			mIrltReports.Add(irltLog);

			try {
				if (TryOpen(mFilename)) {
					if (CreateReport(mFilename)) {
					}
				}
			} catch (Exception ex) {
				MessageBox.Show("Create IRLT report exception: " + ex.Message, "RENRIREN", MessageBoxButtons.OK);
			}
		}


		/// <summary>
		/// Returns true only when the installation record, every FAT and IRLT result and the save
		/// all succeed; the first failure shows its message and stops before saving.
		/// </summary>
		private bool CreateReport(string file)
		{
			string errMesg;

			// The station fields must be filled before AddInstallationRecord reads them.
			CreateInstallationRecord();

			if ( ! mPdfReport.AddInstallationRecord(out errMesg)) {
				MessageBox.Show(errMesg, "RENRIREN", MessageBoxButtons.OK);
				return false;
			}

			// Every stored log is re-added on each call, so earlier results are cleared first.
			mPdfReport.ClearFATresults();

			foreach (ISTT_FATLog fatlog in mFatReports) {
				if ( ! mPdfReport.AddFATresult(fatlog, out errMesg)) {
					MessageBox.Show(errMesg, "RENRIREN", MessageBoxButtons.OK);
					return false;
				}
			}

			mPdfReport.ClearIRLTresults();

			foreach (var irltlog in mIrltReports) {
				if ( ! mPdfReport.AddIRLTresult(irltlog, out errMesg)) {
					MessageBox.Show(errMesg, "RENRIREN", MessageBoxButtons.OK);
					return false;
				}
			}

			if ( ! mPdfReport.SaveDocument(file, out errMesg)) {
				MessageBox.Show(errMesg, "RENRIREN", MessageBoxButtons.OK);
				return false;
			}

			return true;
		}

		private void CreateInstallationRecord()
		{
			mPdfReport.BaseStation_Name = My.MyProject.Forms.frmMain.txtBsName.Text;
			mPdfReport.BaseStation_IPAddress = My.MyProject.Forms.frmMain.txtBsConnection.Text;

			// Without infrastructure data only the name and address are refreshed; the other
			// station fields and the transceiver list keep whatever an earlier call set.
			if (Common.mInfra != null) {
				mPdfReport.BaseStation_HWID = My.MyProject.Forms.frmMain.txtBsHwid.Text.Trim();
				mPdfReport.BaseStation_SWID = My.MyProject.Forms.frmMain.txtBsSwid.Text;
				mPdfReport.BaseStation_Hostname = My.MyProject.Forms.frmMain.txtBsHostname.Text;
				mPdfReport.BaseStation_MacAddress = My.MyProject.Forms.frmMain.txtBsMacAddress.Text;
				mPdfReport.BaseStation_Type = My.MyProject.Forms.frmMain.txtBsType.Text;

				mPdfReport.Transceivers.Clear();
				// Null slots in mTrxParams are skipped, so the transceiver count can be lower than
				// the array length.
				for (int i = 0; i <= Common.mInfra.mTrxParams.Length - 1; i++) {
					if (Common.mInfra.mTrxParams[i] != null) {
						var port = Common.mInfra.mTrxParams[i].Port;
						var transceiver = new Transceiver(port);    // New Transceiver instance initilized with port.

						transceiver.HW_ID = Common.mInfra.mTrxParams[i].Hwid;
						transceiver.Type = Common.mInfra.mTrxParams[i].Type;

						transceiver.CableDelay = Common.mInfra.mTrxParams[i].CableDelay;
						transceiver.HW_Status = Common.mInfra.mTrxParams[i].HwStatusAsString;
						transceiver.IQ_Offset = Common.mInfra.mTrxParams[i].IqOffsetAsString;
						transceiver.IRLED_Status = Common.mInfra.mTrxParams[i].IrLedStatusAsString;
						transceiver.ReceiverThreshold = Common.mInfra.mTrxParams[i].ThresholdAsString;

						// Keeps the first 17 characters; a shorter Swid makes Substring throw,
						// which the public caller catches and shows.
						transceiver.SW_ID = Common.mInfra.mTrxParams[i].Swid.Substring(0, 17);
						transceiver.SW_Status = Common.mInfra.mTrxParams[i].SwStatusAsString;
						transceiver.ThresholdMultipier = Common.mInfra.mTrxParams[i].MultiplierAsString;
						transceiver.SnrMultipier = Common.mInfra.mTrxParams[i].SNRMultAsString;
						transceiver.Noise = Common.mInfra.mTrxParams[i].NoiseAsString;
						transceiver.OldDmMode = Common.mInfra.mTrxParams[i].OldDmModeAsString;
						transceiver.C3Mode = Common.mInfra.mTrxParams[i].C3ModeAsString;

						mPdfReport.Transceivers.Add(transceiver);
					}
				}
			}
		}

		private bool TryOpen(string file)
		{
			MsgBoxResult result = MsgBoxResult.Ok;

			// Prompts again after every Retry while the file is still in use; Cancel returns false
			// and the report is not rewritten on this call.
			while (Common.FileInUse(file)) {
				result = Interaction.MsgBox("Report file is open in another program, please close it.\r\nReport will be incomplete if cancelled!", MsgBoxStyle.RetryCancel);
				if (result == MsgBoxResult.Cancel) {
					return false;
				}
			}

			return true;
		}

		private bool ValidateReportPath(ref string path)
		{
			// Matches any character that is not a word character, dot, @, hyphen, backslash or
			// space, so a store of "A/B:1" becomes "AB1".
			string BadChars = @"[^\w\.@\-\\ ]";
			string report_root;

			try {
				report_root = My.MySettings.Default.ReportRootDir;

				// An empty setting falls back to a Reports folder beside the application, which is
				// created on demand, whereas a configured root must already exist.
				if (string.IsNullOrEmpty(report_root)) {
					report_root = My.MyProject.Application.Info.DirectoryPath + "\\Reports\\";

					if ( ! My.MyProject.Computer.FileSystem.DirectoryExists(report_root)) {
						My.MyProject.Computer.FileSystem.CreateDirectory(report_root);
					}

				} else if ( ! My.MyProject.Computer.FileSystem.DirectoryExists(report_root)) {
					MessageBox.Show("Report root directory does not exist: " + report_root, "RENRIREN", MessageBoxButtons.OK);
					return false;
				}

				// Remove any characters that are not alphanumeric or part of the set @-_. or backslash.
				path = Regex.Replace(My.MySettings.Default.Store, BadChars, "");

				// The trailing backslash lets the constructor append the file name directly.
				path = report_root + path + "\\";

				if ( ! My.MyProject.Computer.FileSystem.DirectoryExists(path)) {
					My.MyProject.Computer.FileSystem.CreateDirectory(path);
				}

			} catch (Exception ex) {
				// Any exception from reading the settings or creating the folders is shown here
				// and counts as failure.
				MessageBox.Show("Create report root directory exception: " + ex.Message, "RENRIREN", MessageBoxButtons.OK);
				return false;
			}

			return true;
		}
	}
}
