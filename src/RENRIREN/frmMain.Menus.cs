/*
 * Menu and checkbox handlers of the main form. The C3 and old DM toggles each wrap a broadcast
 * transceiver set-parameter frame inside a base station frame, send it, then re-read the
 * transceiver parameters. Other handlers keep related menu items mutually exclusive, enable dump
 * options and pick the report folder. Subcell editing keeps the mSubcell table in step with the 32
 * port checkboxes: opening the drop-down saves the current ticks under the old index, a new
 * selection loads the chosen row, and each tick change enforces a limit of twelve ports.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace RENRIREN
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Members take the values 0 to 5 in declaration order.
		/// </summary>
		private enum TABS
		{
			TRX,
			FAT,
			IRLT,
			IPREG,
			FWUPGRADE,
			LOG
		}

		/// <summary>
		/// The six dump sub-options are usable only while the master dump box is ticked.
		/// </summary>
		private void cbTrxDumpEnable_CheckedChanged(object sender, EventArgs e)
		{
			this.cbTrxDumpAck.Enabled = this.cbTrxDumpEnable.Checked;
			this.cbTrxDumpNack.Enabled = this.cbTrxDumpEnable.Checked;
			this.cbTrxDumpOffset.Enabled = this.cbTrxDumpEnable.Checked;
			this.cbTrxDumpInfo.Enabled = this.cbTrxDumpEnable.Checked;
			this.cbTrxDumpRims.Enabled = this.cbTrxDumpEnable.Checked;
			this.cbTrxDumpSamples.Enabled = this.cbTrxDumpEnable.Checked;
		}

		/// <summary>
		/// Sets the type and a limit of ten on the shared batch dialog before showing it modally.
		/// The barcodes are added after the dialog closes, whatever result it returned.
		/// </summary>
		private void multiPL_Click(object sender, EventArgs e)
		{
			this.mBatch.PlType = 1536;
			this.mBatch.MaxBatchSize = 10;
			this.mBatch.ShowDialog();
			modIRLT.AddIRLTUbarcodes();
		}

		private void EnableC3ModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.C3Mode(true);
		}

		private void DisableC3ModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.C3Mode(false);
		}

		/// <summary>
		/// The inner payload is the parameter id followed by a value byte of 1 or 0.
		/// </summary>
		private void C3Mode(bool enable)
		{
			CommPackets.BSRequestFrame bSRequestFrame = new CommPackets.BSRequestFrame();
			CommPackets.TRXRequestFrame tRXRequestFrame = new CommPackets.TRXRequestFrame();
			try
			{
				bSRequestFrame.Command = (byte)InfraStructureCmdRsp.BS_COMMANDS.TD_TRXLOCCMD;
				tRXRequestFrame.Command = (byte)InfraStructureCmdRsp.TRX_COMMANDS.TRXCMD_SETPARAM;
				tRXRequestFrame.Broadcast = true;
				tRXRequestFrame.AddDataByte((byte)InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_C3MODE);
				if (enable)
				{
					tRXRequestFrame.AddDataByte(1);
				}
				else
				{
					tRXRequestFrame.AddDataByte(0);
				}
				// Called only after both data bytes are added.
				tRXRequestFrame.AddChecksum();
				// The outer payload is 255, then the inner command byte, then every inner byte
				// from index 0 to Length - 1.
				bSRequestFrame.AddDataByte(255);
				bSRequestFrame.AddDataByte(tRXRequestFrame.Command);
				for (int i = 0; i < tRXRequestFrame.Length; i++)
				{
					bSRequestFrame.AddDataByte(tRXRequestFrame[i]);
				}
				byte reqID = 0;
				// The request id is passed by reference and set by the call. The
				// parameters are re-read only after a send that did not throw.
				Common.mInfra.mBasestation.Commands.SendCommand(bSRequestFrame, ref reqID);
				this.RefreshTrxParameters();
			}
			catch (Exception ex)
			{
				// Any failure while building or sending the frame ends up here as a critical
				// message box, and the parameters are not refreshed.
				ProjectData.SetProjectError(ex);
				Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, null);
				ProjectData.ClearProjectError();
			}
		}

		private void EnableOldDmModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.OldDmMode(true);
		}

		private void DisableOldDmModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.OldDmMode(false);
		}

		/// <summary>
		/// Same frame layout and error handling as C3Mode, with only the parameter id changed. Any
		/// change to the layout must be made in both methods.
		/// </summary>
		private void OldDmMode(bool enable)
		{
			CommPackets.BSRequestFrame bSRequestFrame = new CommPackets.BSRequestFrame();
			CommPackets.TRXRequestFrame tRXRequestFrame = new CommPackets.TRXRequestFrame();
			try
			{
				bSRequestFrame.Command = (byte)InfraStructureCmdRsp.BS_COMMANDS.TD_TRXLOCCMD;
				tRXRequestFrame.Command = (byte)InfraStructureCmdRsp.TRX_COMMANDS.TRXCMD_SETPARAM;
				tRXRequestFrame.Broadcast = true;
				tRXRequestFrame.AddDataByte((byte)InfraStructureCmdRsp.TRX_PARAM_ID.TRXPAR_OLDDMMODE);
				if (enable)
				{
					tRXRequestFrame.AddDataByte(1);
				}
				else
				{
					tRXRequestFrame.AddDataByte(0);
				}
				tRXRequestFrame.AddChecksum();
				bSRequestFrame.AddDataByte(255);
				bSRequestFrame.AddDataByte(tRXRequestFrame.Command);
				for (int i = 0; i < tRXRequestFrame.Length; i++)
				{
					bSRequestFrame.AddDataByte(tRXRequestFrame[i]);
				}
				byte reqID = 0;
				Common.mInfra.mBasestation.Commands.SendCommand(bSRequestFrame, ref reqID);
				this.RefreshTrxParameters();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, null);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Ticking this item clears the ASIC option. Unticking it leaves the other item alone, so
		/// both items can end up off.
		/// </summary>
		private void PingMCUInsteadOfASICToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.PingMCUInsteadOfASICToolStripMenuItem.Checked)
			{
				this.PingASICforDMESLToolStripMenuItem.Checked = false;
			}
		}

		/// <summary>
		/// Mirror of the MCU handler: a tick here clears the MCU option.
		/// </summary>
		private void PingASICforDMESLToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.PingASICforDMESLToolStripMenuItem.Checked)
			{
				this.PingMCUInsteadOfASICToolStripMenuItem.Checked = false;
			}
		}

		/// <summary>
		/// PPM4, PPM16 and MCMI act as one group. Clicking any of them clears the other two, and
		/// the clicked item's own state is left as the click set it.
		/// </summary>
		private void PPM4ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.PPM16ToolStripMenuItem.Checked = false;
			this.MCMIToolStripMenuItem.Checked = false;
		}

		private void PPM16ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.PPM4ToolStripMenuItem.Checked = false;
			this.MCMIToolStripMenuItem.Checked = false;
		}

		private void MCMIToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.PPM4ToolStripMenuItem.Checked = false;
			this.PPM16ToolStripMenuItem.Checked = false;
		}

		private void ViewTestReportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Common.mReport.ViewTestReport();
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private void SetReportsRootDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// An empty setting falls back to a Reports folder under the application directory,
			// which is created if it is missing. A set but missing folder only triggers a warning
			// and is still used as the dialog's start path.
			string reportDir = My.MySettingsProperty.Settings.ReportRootDir;
			if (Operators.CompareString(reportDir, "", false) == 0)
			{
				reportDir = My.MyProject.Application.Info.DirectoryPath + "\\Reports\\";
				if (!My.MyProject.Computer.FileSystem.DirectoryExists(reportDir))
				{
					My.MyProject.Computer.FileSystem.CreateDirectory(reportDir);
				}
			}
			else if (!My.MyProject.Computer.FileSystem.DirectoryExists(reportDir))
			{
				MessageBox.Show("Report directory does not exist: " + reportDir, "RENRIREN", MessageBoxButtons.OK);
			}
			this.ReportsRootDialog.SelectedPath = reportDir;
			if (this.ReportsRootDialog.ShowDialog() == DialogResult.OK)
			{
				// A backslash is appended before saving, so choosing D:\Out stores D:\Out\.
				My.MySettingsProperty.Settings.ReportRootDir = this.ReportsRootDialog.SelectedPath + "\\";
				My.MySettingsProperty.Settings.Save();
			}
		}

		private void ComboBoxSubcell_SelectedIndexChanged(object sender, EventArgs e)
		{
			int i = 0;
			do
			{
				// Clears the four group boxes, indices 0 to 3.
				this.cbTrxGroup[i].Checked = false;
				i = checked(i + 1);
			}
			while (i <= 3);
			i = 0;
			do
			{
				// Unticks every port first, so the ticks of the previous subcell do not count
				// against the twelve while the chosen subcell's ticks are loaded below.
				this.cbTrx[i].Checked = false;
				i = checked(i + 1);
			}
			while (i <= 31);
			i = 0;
			do
			{
				// Loads row SelectedIndex of mSubcell into ports 0 to 31.
				this.cbTrx[i].Checked = this.mSubcell[this.ComboBoxSubcell.SelectedIndex, i];
				i = checked(i + 1);
			}
			while (i <= 31);
		}

		/// <summary>
		/// Runs before the user picks a new entry, so SelectedIndex still names the subcell being
		/// left. Its ticks are saved here before the selection-change handler reloads the ports.
		/// </summary>
		private void ComboBoxSubcell_DropDown(object sender, EventArgs e)
		{
			int i = 0;
			do
			{
				this.mSubcell[this.ComboBoxSubcell.SelectedIndex, i] = this.cbTrx[i].Checked;
				i = checked(i + 1);
			}
			while (i <= 31);
		}

		/// <summary>
		/// Counts the ticked ports among all 32. More than twelve means the box that just changed
		/// was the thirteenth tick.
		/// </summary>
		private void TrxCheckedChangedHandler(object sender, EventArgs e)
		{
			int checkedCount = 0;
			int i = 0;
			do
			{
				if (this.cbTrx[i].Checked)
				{
					checkedCount = checked(checkedCount + 1);
				}
				i = checked(i + 1);
			}
			while (i <= 31);
			if (checkedCount > 12)
			{
				// Unticks the sender through late binding, which brings the count back to twelve.
				NewLateBinding.LateSet(sender, null, "Checked", new object[1]
				{
					false
				}, null, null);
				// The port label is the sender's name after its first five characters, so a sender
				// named cbTrx17 gives 17. A name shorter than five characters would throw here.
				string port = NewLateBinding.LateGet(sender, null, "Name", new object[0], null, null, null).ToString().Substring(5, checked(NewLateBinding.LateGet(sender, null, "Name", new object[0], null, null, null).ToString().Length - 5));
				Interaction.MsgBox("Max. 12 transceivers per subcell is allowed!\r\nTRX on port " + port + " is not added to subcell.", MsgBoxStyle.Information);
			}
		}

		private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			My.MyProject.Forms.frmAboutBox.ShowDialog(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private void UserManualToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// The manual path is the application directory joined with cUserManualPath. If the
				// start fails, the exception text is shown instead.
				Process.Start(My.MyProject.Application.Info.DirectoryPath + cUserManualPath);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				MessageBox.Show("Open user manual exception: " + ex.Message, "RENRIREN", MessageBoxButtons.OK);
				ProjectData.ClearProjectError();
			}
		}

		private void SetHostnameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			My.MyProject.Forms.frmSetHostname.ShowDialog(this);
		}
	}
}
