/*
 * Backs part of the main form. Designer controls are wrapped in properties whose setters move
 * event handlers from the old control to the new one. Load fills the transceiver and group control
 * arrays and lists the connection choices: the saved IP address, then the sorted serial ports.
 * Load also creates the shared IP registration and MAC address helpers. Common.mStatus links the
 * handlers: connect, disconnect and reboot set BUSY and then READY, and closing is refused, with
 * any running test stopped, until it is READY. IP registration grid events lock the grid, forward
 * to Common.mIpReg, and restart its thread when a call throws.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace RENRIREN
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Backing fields for the properties below. Assigning a control through its property, not
		/// the field, is what attaches the Click or CheckedChanged handler.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem _DisableOldDmModeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _TRXLocalCommandToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _UserManualToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _AboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _SetHostnameToolStripMenuItem;
		private System.Windows.Forms.Label _lblBsHostname;
		private System.Windows.Forms.TextBox _txtBsHostname;
		private System.Windows.Forms.GroupBox _gbIrLinkTestRelease;
		private System.Windows.Forms.Button _btnEditTestLabels;
		private System.Windows.Forms.Label _Label21;
		private System.Windows.Forms.TextBox _txtIRLtrxAckCount_Rel;
		private System.Windows.Forms.Label _Label22;
		private System.Windows.Forms.TextBox _txtIRLtrxStrongest_Rel;
		private System.Windows.Forms.Label _Label25;
		private System.Windows.Forms.TextBox _txtIRLackStrength_Rel;
		private System.Windows.Forms.Label _Label26;
		private System.Windows.Forms.TextBox _txtIRLframesSent_Rel;
		private System.Windows.Forms.Button _btnIrLinkTest_Rel;
		private System.Windows.Forms.ListView _lvTestLabels;
		private System.Windows.Forms.ColumnHeader _TestLabel;
		private System.Windows.Forms.ColumnHeader _Number;
		private System.Windows.Forms.ColumnHeader _TL;
		private System.Windows.Forms.CheckBox _cbIrltAckStrenght;
		private System.Windows.Forms.Label _lblBsMacAddress;
		private System.Windows.Forms.TextBox _txtBsMacAddress;

		/// <summary>
		/// Each setter with a handler follows one pattern: detach the handler from the old control,
		/// store the new one, then attach it. Replacing a control never leaves it wired twice, and
		/// assigning null only detaches. Synchronized makes the setter lock on this form instance.
		/// </summary>
		internal virtual System.Windows.Forms.ToolStripMenuItem DisableOldDmModeToolStripMenuItem
		{
			get
			{
				return _DisableOldDmModeToolStripMenuItem;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler val = DisableOldDmModeToolStripMenuItem_Click;
				if (_DisableOldDmModeToolStripMenuItem != null)
				{
					_DisableOldDmModeToolStripMenuItem.Click -= val;
				}

				_DisableOldDmModeToolStripMenuItem = value;
				if (_DisableOldDmModeToolStripMenuItem != null)
				{
					_DisableOldDmModeToolStripMenuItem.Click += val;
				}
			}
		}

		internal virtual System.Windows.Forms.ToolStripMenuItem TRXLocalCommandToolStripMenuItem
		{
			get
			{
				return _TRXLocalCommandToolStripMenuItem;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler val = TRXLocalCommandToolStripMenuItem_Click;
				if (_TRXLocalCommandToolStripMenuItem != null)
				{
					_TRXLocalCommandToolStripMenuItem.Click -= val;
				}

				_TRXLocalCommandToolStripMenuItem = value;
				if (_TRXLocalCommandToolStripMenuItem != null)
				{
					_TRXLocalCommandToolStripMenuItem.Click += val;
				}
			}
		}

		internal virtual System.Windows.Forms.ToolStripMenuItem UserManualToolStripMenuItem
		{
			get
			{
				return _UserManualToolStripMenuItem;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler val = UserManualToolStripMenuItem_Click;
				if (_UserManualToolStripMenuItem != null)
				{
					_UserManualToolStripMenuItem.Click -= val;
				}

				_UserManualToolStripMenuItem = value;
				if (_UserManualToolStripMenuItem != null)
				{
					_UserManualToolStripMenuItem.Click += val;
				}
			}
		}

		internal virtual System.Windows.Forms.ToolStripMenuItem AboutToolStripMenuItem
		{
			get
			{
				return _AboutToolStripMenuItem;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler val = AboutToolStripMenuItem_Click;
				if (_AboutToolStripMenuItem != null)
				{
					_AboutToolStripMenuItem.Click -= val;
				}

				_AboutToolStripMenuItem = value;
				if (_AboutToolStripMenuItem != null)
				{
					_AboutToolStripMenuItem.Click += val;
				}
			}
		}

		internal virtual System.Windows.Forms.ToolStripMenuItem SetHostnameToolStripMenuItem
		{
			get
			{
				return _SetHostnameToolStripMenuItem;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler val = SetHostnameToolStripMenuItem_Click;
				if (_SetHostnameToolStripMenuItem != null)
				{
					_SetHostnameToolStripMenuItem.Click -= val;
				}

				_SetHostnameToolStripMenuItem = value;
				if (_SetHostnameToolStripMenuItem != null)
				{
					_SetHostnameToolStripMenuItem.Click += val;
				}
			}
		}

		/// <summary>
		/// Plain wrappers from here on: these setters only store the control and wire no events.
		/// </summary>
		internal virtual System.Windows.Forms.Label lblBsHostname
		{
			get
			{
				return _lblBsHostname;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblBsHostname = value;
			}
		}

		internal virtual System.Windows.Forms.TextBox txtBsHostname
		{
			get
			{
				return _txtBsHostname;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtBsHostname = value;
			}
		}

		internal virtual System.Windows.Forms.GroupBox gbIrLinkTestRelease
		{
			get
			{
				return _gbIrLinkTestRelease;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_gbIrLinkTestRelease = value;
			}
		}

		internal virtual System.Windows.Forms.Button btnEditTestLabels
		{
			get
			{
				return _btnEditTestLabels;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// This button's Click goes to multiPL_Click, which is not named after the button,
				// so look there when changing what the button does.
				System.EventHandler val = multiPL_Click;
				if (_btnEditTestLabels != null)
				{
					_btnEditTestLabels.Click -= val;
				}

				_btnEditTestLabels = value;
				if (_btnEditTestLabels != null)
				{
					_btnEditTestLabels.Click += val;
				}
			}
		}

		internal virtual System.Windows.Forms.Label Label21
		{
			get
			{
				return _Label21;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label21 = value;
			}
		}

		internal virtual System.Windows.Forms.TextBox txtIRLtrxAckCount_Rel
		{
			get
			{
				return _txtIRLtrxAckCount_Rel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtIRLtrxAckCount_Rel = value;
			}
		}

		internal virtual System.Windows.Forms.Label Label22
		{
			get
			{
				return _Label22;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label22 = value;
			}
		}

		internal virtual System.Windows.Forms.TextBox txtIRLtrxStrongest_Rel
		{
			get
			{
				return _txtIRLtrxStrongest_Rel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtIRLtrxStrongest_Rel = value;
			}
		}

		internal virtual System.Windows.Forms.Label Label25
		{
			get
			{
				return _Label25;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label25 = value;
			}
		}

		internal virtual System.Windows.Forms.TextBox txtIRLackStrength_Rel
		{
			get
			{
				return _txtIRLackStrength_Rel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtIRLackStrength_Rel = value;
			}
		}

		internal virtual System.Windows.Forms.Label Label26
		{
			get
			{
				return _Label26;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label26 = value;
			}
		}

		internal virtual System.Windows.Forms.TextBox txtIRLframesSent_Rel
		{
			get
			{
				return _txtIRLframesSent_Rel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtIRLframesSent_Rel = value;
			}
		}

		internal virtual System.Windows.Forms.Button btnIrLinkTest_Rel
		{
			get
			{
				return _btnIrLinkTest_Rel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Clicking the release IR link test button runs btnIrLinkTest_Rel_Click.
				System.EventHandler val = btnIrLinkTest_Rel_Click;
				if (_btnIrLinkTest_Rel != null)
				{
					_btnIrLinkTest_Rel.Click -= val;
				}

				_btnIrLinkTest_Rel = value;
				if (_btnIrLinkTest_Rel != null)
				{
					_btnIrLinkTest_Rel.Click += val;
				}
			}
		}

		internal virtual System.Windows.Forms.ListView lvTestLabels
		{
			get
			{
				return _lvTestLabels;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lvTestLabels = value;
			}
		}

		internal virtual System.Windows.Forms.ColumnHeader TestLabel
		{
			get
			{
				return _TestLabel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TestLabel = value;
			}
		}

		internal virtual System.Windows.Forms.ColumnHeader Number
		{
			get
			{
				return _Number;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Number = value;
			}
		}

		internal virtual System.Windows.Forms.ColumnHeader TL
		{
			get
			{
				return _TL;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TL = value;
			}
		}

		internal virtual System.Windows.Forms.CheckBox cbIrltAckStrenght
		{
			get
			{
				return _cbIrltAckStrenght;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// This check box is wired through CheckedChanged rather than Click, so its handler
				// also runs when Checked is set in code.
				System.EventHandler val = cbIrltAckStrenght_CheckedChanged;
				if (_cbIrltAckStrenght != null)
				{
					_cbIrltAckStrenght.CheckedChanged -= val;
				}

				_cbIrltAckStrenght = value;
				if (_cbIrltAckStrenght != null)
				{
					_cbIrltAckStrenght.CheckedChanged += val;
				}
			}
		}

		internal virtual System.Windows.Forms.Label lblBsMacAddress
		{
			get
			{
				return _lblBsMacAddress;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblBsMacAddress = value;
			}
		}

		internal virtual System.Windows.Forms.TextBox txtBsMacAddress
		{
			get
			{
				return _txtBsMacAddress;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtBsMacAddress = value;
			}
		}

		/// <summary>
		/// Restores the window if it was activated while minimized, and counts every activation in
		/// activationCount.
		/// </summary>
		private void Main_Activated(object sender, EventArgs e)
		{
			if (base.WindowState == FormWindowState.Minimized)
			{
				base.WindowState = FormWindowState.Normal;
			}
			this.activationCount++;
		}

		/// <summary>
		/// Runs once the form is first shown. The frmUser dialog is modal and owned by this form;
		/// any result other than OK, or any exception, closes the main form. The exception message
		/// is first written to the status log.
		/// </summary>
		private void frmMain_Shown(object sender, EventArgs e)
		{
			try
			{
				this.mUser = new frmUser();
				if (this.mUser.ShowDialog(this) != DialogResult.OK)
				{
					base.Close();
				}
			}
			catch (Exception ex)
			{
				// SetProjectError and ClearProjectError keep the Visual Basic Err object in step
				// with the caught exception; every catch in this file brackets its work with them.
				ProjectData.SetProjectError(ex);
				Common.AppendStatus("RENRIREN exception: " + ex.Message, true);
				base.Close();
				ProjectData.ClearProjectError();
			}
		}

		private void Main_Load(object sender, EventArgs e)
		{
			// The title holds three placeholders filled from the product version of the running
			// assembly file. For example, product version 2.3.14 gives "ISTT 2.3.14".
			base.Text = "ISTT {0}.{1}.{2}";
			FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			base.Text = string.Format(base.Text, versionInfo.ProductMajorPart, versionInfo.ProductMinorPart, versionInfo.ProductBuildPart);
			this.SelectIRLTToolStripMenuItem.Visible = true;
			// Calls the IRLTE5 menu handler directly, with null event args, so that selection is
			// in force from startup.
			this.IRLTE5ToolStripMenuItem_Click(this, null);
			this.gbIRLTspeed.Visible = false;

			// These command menu items start hidden.
			this.TRXLocalCommandToolStripMenuItem.Visible = false;
			this.TRX50DumpEEPROMToolStripMenuItem.Visible = false;
			this.BSCommandToolStripMenuItem.Visible = false;

			// Index i of cbTrx and lblTrx holds transceiver control i+1, for example cbTrx[31] is
			// cbTrx32. The loops below and cbTrxGroup_CheckedChanged index only through these
			// arrays, so all 32 slots must be filled before them.
			this.cbTrx[0] = this.cbTrx1;
			this.cbTrx[1] = this.cbTrx2;
			this.cbTrx[2] = this.cbTrx3;
			this.cbTrx[3] = this.cbTrx4;
			this.cbTrx[4] = this.cbTrx5;
			this.cbTrx[5] = this.cbTrx6;
			this.cbTrx[6] = this.cbTrx7;
			this.cbTrx[7] = this.cbTrx8;
			this.cbTrx[8] = this.cbTrx9;
			this.cbTrx[9] = this.cbTrx10;
			this.cbTrx[10] = this.cbTrx11;
			this.cbTrx[11] = this.cbTrx12;
			this.cbTrx[12] = this.cbTrx13;
			this.cbTrx[13] = this.cbTrx14;
			this.cbTrx[14] = this.cbTrx15;
			this.cbTrx[15] = this.cbTrx16;
			this.cbTrx[16] = this.cbTrx17;
			this.cbTrx[17] = this.cbTrx18;
			this.cbTrx[18] = this.cbTrx19;
			this.cbTrx[19] = this.cbTrx20;
			this.cbTrx[20] = this.cbTrx21;
			this.cbTrx[21] = this.cbTrx22;
			this.cbTrx[22] = this.cbTrx23;
			this.cbTrx[23] = this.cbTrx24;
			this.cbTrx[24] = this.cbTrx25;
			this.cbTrx[25] = this.cbTrx26;
			this.cbTrx[26] = this.cbTrx27;
			this.cbTrx[27] = this.cbTrx28;
			this.cbTrx[28] = this.cbTrx29;
			this.cbTrx[29] = this.cbTrx30;
			this.cbTrx[30] = this.cbTrx31;
			this.cbTrx[31] = this.cbTrx32;
			this.lblTrx[0] = this.lblTrx1;
			this.lblTrx[1] = this.lblTrx2;
			this.lblTrx[2] = this.lblTrx3;
			this.lblTrx[3] = this.lblTrx4;
			this.lblTrx[4] = this.lblTrx5;
			this.lblTrx[5] = this.lblTrx6;
			this.lblTrx[6] = this.lblTrx7;
			this.lblTrx[7] = this.lblTrx8;
			this.lblTrx[8] = this.lblTrx9;
			this.lblTrx[9] = this.lblTrx10;
			this.lblTrx[10] = this.lblTrx11;
			this.lblTrx[11] = this.lblTrx12;
			this.lblTrx[12] = this.lblTrx13;
			this.lblTrx[13] = this.lblTrx14;
			this.lblTrx[14] = this.lblTrx15;
			this.lblTrx[15] = this.lblTrx16;
			this.lblTrx[16] = this.lblTrx17;
			this.lblTrx[17] = this.lblTrx18;
			this.lblTrx[18] = this.lblTrx19;
			this.lblTrx[19] = this.lblTrx20;
			this.lblTrx[20] = this.lblTrx21;
			this.lblTrx[21] = this.lblTrx22;
			this.lblTrx[22] = this.lblTrx23;
			this.lblTrx[23] = this.lblTrx24;
			this.lblTrx[24] = this.lblTrx25;
			this.lblTrx[25] = this.lblTrx26;
			this.lblTrx[26] = this.lblTrx27;
			this.lblTrx[27] = this.lblTrx28;
			this.lblTrx[28] = this.lblTrx29;
			this.lblTrx[29] = this.lblTrx30;
			this.lblTrx[30] = this.lblTrx31;
			this.lblTrx[31] = this.lblTrx32;
			// Four group check boxes and group boxes, indexed 0 to 3.
			this.cbTrxGroup[0] = this.cbTrxGroup1;
			this.cbTrxGroup[1] = this.cbTrxGroup2;
			this.cbTrxGroup[2] = this.cbTrxGroup3;
			this.cbTrxGroup[3] = this.cbTrxGroup4;
			this.gbTrxGroup[0] = this.gbTrxGroup1;
			this.gbTrxGroup[1] = this.gbTrxGroup2;
			this.gbTrxGroup[2] = this.gbTrxGroup3;
			this.gbTrxGroup[3] = this.gbTrxGroup4;
			this.ComboBoxSubcell.SelectedIndex = 0;
			this.rbGeneral.Checked = true;
			// The do-while runs for i = 0 to 31. Every transceiver starts disabled, with all five
			// mSubcell rows cleared for that column. TrxCheckedChangedHandler is attached exactly
			// once per box here.
			Common.DisableControls();
			int i = 0;
			do
			{
				this.cbTrx[i].Enabled = false;
				this.lblTrx[i].Enabled = false;
				this.mSubcell[0, i] = false;
				this.mSubcell[1, i] = false;
				this.mSubcell[2, i] = false;
				this.mSubcell[3, i] = false;
				this.mSubcell[4, i] = false;
				this.cbTrx[i].CheckedChanged += this.TrxCheckedChangedHandler;
				i++;
			}
			while (i <= 31);
			// The group's index is stored as its Name ("0" to "3"); cbTrxGroup_CheckedChanged
			// converts the Name back to know which eight transceivers to change. The handler is
			// attached before Checked is set to false, but every transceiver box is already
			// disabled, so a change event raised here alters none of them.
			i = 0;
			do
			{
				this.cbTrxGroup[i].Name = Conversions.ToString(i);
				this.cbTrxGroup[i].CheckedChanged += this.cbTrxGroup_CheckedChanged;
				this.cbTrxGroup[i].Checked = false;
				this.cbTrxGroup[i].Enabled = false;
				this.gbTrxGroup[i].Enabled = false;
				i++;
			}
			while (i <= 3);
			this.txtBsName.Text = RENRIREN.My.MySettingsProperty.Settings.BsName;
			try
			{
				try
				{
					// Entry 0 of the connection list is always the saved IP address, and serial
					// ports follow from entry 1.
					int portCount = 0;
					this.cbBsConnection.Items.Clear();
					string connection = RENRIREN.My.MySettingsProperty.Settings.IPAddress;
					this.cbBsConnection.Items.Add(connection);
					// The port array starts with one slot and grows by one after each name. It is
					// then trimmed to portCount, so with no ports it ends empty. With COM3 then
					// COM1 it becomes [COM3, COM1, empty], then [COM3, COM1], and after sorting
					// [COM1, COM3]. COM10 sorts before COM2.
					string[] array = new string[1];
					foreach (string portName in RENRIREN.My.MyProject.Computer.Ports.SerialPortNames)
					{
						array[portCount] = portName;
						portCount++;
						array = (string[])Utils.CopyArray(array, new string[portCount + 1]);
					}
					array = (string[])Utils.CopyArray(array, new string[portCount]);
					Array.Sort(array);
					for (int j = 0; j < array.Length; j++)
					{
						this.cbBsConnection.Items.Add(array[j]);
					}
					// "COMdefault" in the settings means no saved port. It picks the first serial
					// port, entry 1, or the IP address when no port exists. Any other saved value
					// is shown as typed, even when it is not in the list.
					connection = RENRIREN.My.MySettingsProperty.Settings.DefaultCom;
					if (Operators.CompareString(connection, "COMdefault", false) == 0)
					{
						if (this.cbBsConnection.Items.Count > 1)
						{
							connection = Conversions.ToString(this.cbBsConnection.Items[1]);
						}
						else
						{
							connection = Conversions.ToString(this.cbBsConnection.Items[0]);
						}
					}
					this.cbBsConnection.Text = connection;
					// mCurrentConnection remembers the chosen connection so
					// dgvIPreg_SelectionChanged can put it back after an IP address from the grid
					// was shown.
					this.mCurrentConnection = this.cbBsConnection.Text;
					InfraStructureUtility.MyTrace.Trace.Switch.Level = SourceLevels.Error;
					// If either helper's constructor throws, a critical message box is shown and
					// Close is requested. Load still continues to SetDisconnectedState, and
					// mMacAddress is then left unset when IpReg failed.
					try
					{
						Common.mIpReg = new IpReg();
						Common.mMacAddress = new MacAddress();
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, null);
						base.Close();
						ProjectData.ClearProjectError();
					}
					Common.SetDisconnectedState();
				}
				catch (Exception ex3)
				{
					ProjectData.SetProjectError(ex3);
					Interaction.MsgBox(ex3.Message, MsgBoxStyle.Critical, null);
					ProjectData.ClearProjectError();
				}
			}
			finally
			{
				// The finally sets READY even after a failed load, so Main_FormClosing will let
				// the form close.
				Common.mStatus = Common.App_Status.READY;
			}
		}

		/// <summary>
		/// exitReq is set on every attempt. Unless mStatus is READY, the close is cancelled,
		/// exitTimer is started and the running test matching the status is asked to stop. Other
		/// non-READY states, such as BUSY or TRXCALIBRATION_RUNNING, only cancel the close. When
		/// READY, the timer is stopped and any infrastructure connection is disconnected and
		/// dropped.
		/// </summary>
		private void Main_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.exitReq = true;
			Common.App_Status status = Common.mStatus;
			if (status != Common.App_Status.READY)
			{
				e.Cancel = true;
				this.exitTimer.Start();
				this.StatusBar.Text = "User close request. Terminating running processes...";
				status = Common.mStatus;
				if (status != Common.App_Status.FAT_RUNNING)
				{
					if (status != Common.App_Status.IRLT_RUNNING)
					{
						if (status == Common.App_Status.TRXLEDTOGGLE_RUNNING)
						{
							modLED.StopLEDtoggleTRX();
						}
					}
					else
					{
						modIRLT.StopIrLinkTest();
					}
				}
				else
				{
					modFAT.StopFalseAckTest();
				}
			}
			else
			{
				this.exitTimer.Stop();
				if (Common.mInfra != null)
				{
					Common.mInfra.Disconnect();
				}
				Common.mInfra = null;
			}
			// The IP registration and MAC address helpers are cancelled on every close attempt,
			// including cancelled ones, when the load made them.
			Common.mIpReg?.Cancel();
			Common.mMacAddress?.Cancel();
		}

		/// <summary>
		/// Rebuilds the connection list the same way Main_Load does, the IP address first and then
		/// sorted serial ports. It does not choose a default entry or update mCurrentConnection.
		/// Failures go to the status log instead of a message box.
		/// </summary>
		private void RescanCOMPortsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				int portCount = 0;
				this.cbBsConnection.Items.Clear();
				string item = RENRIREN.My.MySettingsProperty.Settings.IPAddress;
				this.cbBsConnection.Items.Add(item);
				string[] array = new string[1];
				foreach (string portName in RENRIREN.My.MyProject.Computer.Ports.SerialPortNames)
				{
					array[portCount] = portName;
					portCount++;
					array = (string[])Utils.CopyArray(array, new string[portCount + 1]);
				}
				array = (string[])Utils.CopyArray(array, new string[portCount]);
				Array.Sort(array);
				for (int i = 0; i < array.Length; i++)
				{
					this.cbBsConnection.Items.Add(array[i]);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Common.AppendStatus("Exception occured when rescanning COM ports: " + ex.Message, true);
				ProjectData.ClearProjectError();
			}
		}

		private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// Every IP registration grid handler below locks the grid object with Monitor. Calls into
		/// Common.mIpReg are then serialized with any other code locking the same grid. A call that
		/// throws is logged and RestartIpRegThread runs while the lock is still held.
		/// </summary>
		private void dgvIpReg_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			DataGridView dataGridView = this.dgvIpReg;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(dataGridView, ref lockTaken);
				try
				{
					Common.mIpReg.CellBeginEdit();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Common.AppendStatus("IP reg thread stopped with exception: " + ex.Message, true);
					this.RestartIpRegThread();
					ProjectData.ClearProjectError();
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(dataGridView);
				}
			}
		}

		private void dgvIpReg_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			DataGridView dataGridView = this.dgvIpReg;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(dataGridView, ref lockTaken);
				try
				{
					Common.mIpReg.CellEndEdit();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Common.AppendStatus("IP reg thread stopped with exception: " + ex.Message, true);
					this.RestartIpRegThread();
					ProjectData.ClearProjectError();
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(dataGridView);
				}
			}
		}

		/// <summary>
		/// The grid raises this as soon as the current cell becomes dirty, for a check box cell on
		/// the click itself, before the cell is left. FireCheckboxCellEndEditEvent receives that
		/// change straight away.
		/// </summary>
		private void dgvIpReg_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			DataGridView dataGridView = this.dgvIpReg;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(dataGridView, ref lockTaken);
				try
				{
					Common.mIpReg.FireCheckboxCellEndEditEvent();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Common.AppendStatus("IP reg thread stopped with exception: " + ex.Message, true);
					this.RestartIpRegThread();
					ProjectData.ClearProjectError();
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(dataGridView);
				}
			}
		}

		/// <summary>
		/// Checks mIpReg for null first, so a selection event before the helper exists does
		/// nothing. Because of the &amp;&amp; order, CellSelectionChanged is called whenever the
		/// helper exists, even when the IP registration tab is not selected. It acts only when that
		/// call returns true on the IPREG tab.
		/// </summary>
		private void dgvIPreg_SelectionChanged(object sender, EventArgs e)
		{
			DataGridView dataGridView = this.dgvIpReg;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(dataGridView, ref lockTaken);
				try
				{
					if (Common.mIpReg != null && Common.mIpReg.CellSelectionChanged() && this.tabTrxAndConn.SelectedIndex == (int)TABS.IPREG)
					{
						// Selecting a cell in the IP address column copies that address into the
						// connection box. Any other column puts back the remembered
						// mCurrentConnection.
						if (this.dgvIpReg.CurrentCell.ColumnIndex == (int)IpReg.COL.IPADDR)
						{
							this.CopyIpRegIpToBsConn();
						}
						else
						{
							this.cbBsConnection.Text = this.mCurrentConnection;
						}
					}
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Common.AppendStatus("IP reg thread stopped with exception: " + ex.Message, true);
					this.RestartIpRegThread();
					ProjectData.ClearProjectError();
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(dataGridView);
				}
			}
		}

		/// <summary>
		/// SaveSettings runs under the grid lock, like the edit handlers.
		/// </summary>
		private void btnIpRegApply_Click(object sender, EventArgs e)
		{
			DataGridView dataGridView = this.dgvIpReg;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(dataGridView, ref lockTaken);
				try
				{
					Common.mIpReg.SaveSettings();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Common.AppendStatus("IP reg thread stopped with exception: " + ex.Message, true);
					this.RestartIpRegThread();
					ProjectData.ClearProjectError();
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(dataGridView);
				}
			}
		}

		/// <summary>
		/// A user restart writes a delimiter and a message to the status log, then restarts the
		/// thread. If that throws, the catch logs it and calls RestartIpRegThread once more.
		/// </summary>
		private void btnIpRegRestart_Click(object sender, EventArgs e)
		{
			DataGridView dataGridView = this.dgvIpReg;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(dataGridView, ref lockTaken);
				try
				{
					Common.AppendStatusDelimiter();
					Common.AppendStatus("IP reg thread stopped by user.", true);
					this.RestartIpRegThread();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Common.AppendStatus("IP reg thread stopped with exception: " + ex.Message, true);
					this.RestartIpRegThread();
					ProjectData.ClearProjectError();
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(dataGridView);
				}
			}
		}

		/// <summary>
		/// The button text serves as the connection state: "Connect" means not connected, so it
		/// connects; any other text disconnects. mStatus is BUSY only while that call runs.
		/// </summary>
		private void btnBaseStationConnect_Click(object sender, EventArgs e)
		{
			Common.mStatus = Common.App_Status.BUSY;
			if (Operators.CompareString(this.btnBaseStationConnect.Text, "Connect", false) == 0)
			{
				this.Connect(true);
			}
			else
			{
				this.Disconnect();
			}
			Common.mStatus = Common.App_Status.READY;
		}

		/// <summary>
		/// The two arguments are passed to Reboot as they stand, and mStatus is BUSY while that
		/// call runs.
		/// </summary>
		private void btnBaseStationReboot_Click(object sender, EventArgs e)
		{
			Common.mStatus = Common.App_Status.BUSY;
			this.Reboot(1000, false);
			Common.mStatus = Common.App_Status.READY;
		}

		/// <summary>
		/// Enter in the connection box acts like the connect button, switching on the same
		/// "Connect" text and setting BUSY and READY around the call.
		/// </summary>
		private void cbBsConnection_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (Operators.CompareString(Conversions.ToString(e.KeyChar), '\r'.ToString(), false) == 0)
			{
				if (Operators.CompareString(this.btnBaseStationConnect.Text, "Connect", false) == 0)
				{
					Common.mStatus = Common.App_Status.BUSY;
					this.Connect(true);
					Common.mStatus = Common.App_Status.READY;
				}
				else
				{
					Common.mStatus = Common.App_Status.BUSY;
					this.Disconnect();
					Common.mStatus = Common.App_Status.READY;
				}
			}
		}

		/// <summary>
		/// The group index comes from the Name that Main_Load set, read through late binding, as is
		/// the sender's Checked value. Group g covers cbTrx[g*8] to cbTrx[g*8+7]; for example "2"
		/// covers indices 16 to 23, transceivers 17 to 24. Only enabled boxes follow the group;
		/// disabled ones keep their state. A Name that is not a number makes ToInteger throw.
		/// </summary>
		private void cbTrxGroup_CheckedChanged(object sender, EventArgs e)
		{
			int groupIndex = Conversions.ToInteger(NewLateBinding.LateGet(sender, null, "Name", new object[0], null, null, null));
			int i = 0;
			do
			{
				if (this.cbTrx[checked((groupIndex * 8) + i)].Enabled)
				{
					this.cbTrx[checked((groupIndex * 8) + i)].Checked = Conversions.ToBoolean(NewLateBinding.LateGet(sender, null, "Checked", new object[0], null, null, null));
				}
				i++;
			}
			while (i <= 7);
		}

		/// <summary>
		/// Does nothing unless CheckConnection returns true. The button text decides the action:
		/// its default text starts calibration and changes the text to "Cancel calibration", and
		/// any other text requests a stop. While TRXCALIBRATION_RUNNING is set, Main_FormClosing
		/// cancels a close but has no calibration branch to stop.
		/// </summary>
		private void btnCalibrate_Click(object sender, EventArgs e)
		{
			if (this.CheckConnection())
			{
				if (Operators.CompareString(this.btnCalibrate.Text, "Calibrate transceivers", false) == 0)
				{
					this.btnCalibrate.Text = "Cancel calibration";
					// Status is set before CalibrateTRX runs, so a close request during
					// calibration is refused.
					Common.mStatus = Common.App_Status.TRXCALIBRATION_RUNNING;
					modCAL.CalibrateTRX();
				}
				else
				{
					Common.AppendStatus("Cancelling calibration...", true);
					modCAL.StopTrxCalibration();
				}
			}
		}
	}
}
