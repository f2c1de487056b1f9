using Microsoft.VisualBasic;
using System;
namespace RENRIREN
{
    public partial class frmMain : System.Windows.Forms.Form
    {

        public System.Windows.Forms.Timer _exitTimer;

        internal virtual System.Windows.Forms.Timer exitTimer
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _exitTimer;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_exitTimer_Tick = exitTimer_Tick;
				if (_exitTimer != null)
				{
					_exitTimer.Tick -= obj_exitTimer_Tick;
				}
				_exitTimer = value;
				if (_exitTimer != null)
				{
					_exitTimer.Tick += obj_exitTimer_Tick;
				}
			}
		}
		public System.Windows.Forms.Button _btnCalibrate;

		internal virtual System.Windows.Forms.Button btnCalibrate
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnCalibrate;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_btnCalibrate_Click = btnCalibrate_Click;
				if (_btnCalibrate != null)
				{
					_btnCalibrate.Click -= obj_btnCalibrate_Click;
				}
				_btnCalibrate = value;
				if (_btnCalibrate != null)
				{
					_btnCalibrate.Click += obj_btnCalibrate_Click;
				}
			}
		}
		private System.Windows.Forms.RadioButton _rbAll;

		internal virtual System.Windows.Forms.RadioButton rbAll
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _rbAll;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_rbAll_CheckedChanged = rbAll_CheckedChanged;
				if (_rbAll != null)
				{
					_rbAll.CheckedChanged -= obj_rbAll_CheckedChanged;
				}
				_rbAll = value;
				if (_rbAll != null)
				{
					_rbAll.CheckedChanged += obj_rbAll_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.RadioButton _rbGeneral;

		internal virtual System.Windows.Forms.RadioButton rbGeneral
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _rbGeneral;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_rbGeneral_CheckedChanged = rbGeneral_CheckedChanged;
				if (_rbGeneral != null)
				{
					_rbGeneral.CheckedChanged -= obj_rbGeneral_CheckedChanged;
				}
				_rbGeneral = value;
				if (_rbGeneral != null)
				{
					_rbGeneral.CheckedChanged += obj_rbGeneral_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.RadioButton _rbThresholds;

		internal virtual System.Windows.Forms.RadioButton rbThresholds
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _rbThresholds;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_rbThresholds_CheckedChanged = rbThresholds_CheckedChanged;
				if (_rbThresholds != null)
				{
					_rbThresholds.CheckedChanged -= obj_rbThresholds_CheckedChanged;
				}
				_rbThresholds = value;
				if (_rbThresholds != null)
				{
					_rbThresholds.CheckedChanged += obj_rbThresholds_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.TabPage _tabFAT;

		internal virtual System.Windows.Forms.TabPage tabFAT
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _tabFAT;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_tabFAT = value;
			}
		}
		public System.Windows.Forms.GroupBox _gbFalseAckTest;

		internal virtual System.Windows.Forms.GroupBox gbFalseAckTest
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _gbFalseAckTest;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_gbFalseAckTest = value;
			}
		}
		public System.Windows.Forms.Button _btnFalseAckTest;

		internal virtual System.Windows.Forms.Button btnFalseAckTest
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnFalseAckTest;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_btnFalseAckTest_Click = btnFalseAckTest_Click;
				if (_btnFalseAckTest != null)
				{
					_btnFalseAckTest.Click -= obj_btnFalseAckTest_Click;
				}
				_btnFalseAckTest = value;
				if (_btnFalseAckTest != null)
				{
					_btnFalseAckTest.Click += obj_btnFalseAckTest_Click;
				}
			}
		}
		private System.Windows.Forms.Label _Label6;

		internal virtual System.Windows.Forms.Label Label6
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label6;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label6 = value;
			}
		}
		public System.Windows.Forms.ListView _lvFAT;

		internal virtual System.Windows.Forms.ListView lvFAT
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lvFAT;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_lvFAT = value;
			}
		}
		private System.Windows.Forms.Label _Label3;

		internal virtual System.Windows.Forms.Label Label3
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label3;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label3 = value;
			}
		}
		public System.Windows.Forms.TextBox _txtFATacksRec;

		internal virtual System.Windows.Forms.TextBox txtFATacksRec
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtFATacksRec;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_txtFATacksRec = value;
			}
		}
		private System.Windows.Forms.Label _Label2;

		internal virtual System.Windows.Forms.Label Label2
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label2;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label2 = value;
			}
		}
		public System.Windows.Forms.TextBox _txtFATframesSent;

		internal virtual System.Windows.Forms.TextBox txtFATframesSent
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtFATframesSent;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_txtFATframesSent = value;
			}
		}
		private System.Windows.Forms.Label _Label1;

		internal virtual System.Windows.Forms.Label Label1
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label1;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label1 = value;
			}
		}
		public System.Windows.Forms.TextBox _txtFATframesToSend;

		internal virtual System.Windows.Forms.TextBox txtFATframesToSend
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtFATframesToSend;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_txtFATframesToSend = value;
			}
		}
		public System.Windows.Forms.ColumnHeader _ColumnHeader1;

		internal virtual System.Windows.Forms.ColumnHeader ColumnHeader1
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _ColumnHeader1;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_ColumnHeader1 = value;
			}
		}
		public System.Windows.Forms.ColumnHeader _ColumnHeader2;

		internal virtual System.Windows.Forms.ColumnHeader ColumnHeader2
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _ColumnHeader2;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_ColumnHeader2 = value;
			}
		}
		public System.Windows.Forms.Button _bntExit;

		internal virtual System.Windows.Forms.Button bntExit
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _bntExit;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_bntExit_Click = bntExit_Click;
				if (_bntExit != null)
				{
					_bntExit.Click -= obj_bntExit_Click;
				}
				_bntExit = value;
				if (_bntExit != null)
				{
					_bntExit.Click += obj_bntExit_Click;
				}
			}
		}
		private System.Windows.Forms.TabPage _tabIRL;

		internal virtual System.Windows.Forms.TabPage tabIRL
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _tabIRL;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_tabIRL = value;
			}
		}
		private System.Windows.Forms.Label _Label9;

		internal virtual System.Windows.Forms.Label Label9
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label9;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label9 = value;
			}
		}
		public System.Windows.Forms.TextBox _txtIRLtrxAckCount_Inh;

		internal virtual System.Windows.Forms.TextBox txtIRLtrxAckCount_Inh
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtIRLtrxAckCount_Inh;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_txtIRLtrxAckCount_Inh = value;
			}
		}
		private System.Windows.Forms.Label _Label10;

		internal virtual System.Windows.Forms.Label Label10
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label10;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label10 = value;
			}
		}
		public System.Windows.Forms.TextBox _txtIRLtrxStrongest_Inh;

		internal virtual System.Windows.Forms.TextBox txtIRLtrxStrongest_Inh
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtIRLtrxStrongest_Inh;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_txtIRLtrxStrongest_Inh = value;
			}
		}
		private System.Windows.Forms.Label _Label7;

		internal virtual System.Windows.Forms.Label Label7
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label7;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label7 = value;
			}
		}
		public System.Windows.Forms.TextBox _txtIRLackStrength_Inh;

		internal virtual System.Windows.Forms.TextBox txtIRLackStrength_Inh
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtIRLackStrength_Inh;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_txtIRLackStrength_Inh = value;
			}
		}
		private System.Windows.Forms.Label _Label8;

		internal virtual System.Windows.Forms.Label Label8
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label8;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label8 = value;
			}
		}
		public System.Windows.Forms.TextBox _txtIRLframesSent_Inh;

		internal virtual System.Windows.Forms.TextBox txtIRLframesSent_Inh
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtIRLframesSent_Inh;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_txtIRLframesSent_Inh = value;
			}
		}
		public System.Windows.Forms.Timer _testTimeoutTimer;

		internal virtual System.Windows.Forms.Timer testTimeoutTimer
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _testTimeoutTimer;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_testTimeoutTimer_Tick = testTimeoutTimer_Tick;
				if (_testTimeoutTimer != null)
				{
					_testTimeoutTimer.Tick -= obj_testTimeoutTimer_Tick;
				}
				_testTimeoutTimer = value;
				if (_testTimeoutTimer != null)
				{
					_testTimeoutTimer.Tick += obj_testTimeoutTimer_Tick;
				}
			}
		}
		private System.Windows.Forms.TabPage _tabIpReg;

		internal virtual System.Windows.Forms.TabPage tabIpReg
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _tabIpReg;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_tabIpReg = value;
			}
		}
		private System.Windows.Forms.Label _labNetwork;

		internal virtual System.Windows.Forms.Label labNetwork
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _labNetwork;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_labNetwork = value;
			}
		}
		private System.Windows.Forms.StatusStrip _StatusStrip;

		internal virtual System.Windows.Forms.StatusStrip StatusStrip
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _StatusStrip;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_StatusStrip = value;
			}
		}
		private System.Windows.Forms.ToolStripStatusLabel _StatusBar;

		internal virtual System.Windows.Forms.ToolStripStatusLabel StatusBar
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _StatusBar;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_StatusBar = value;
			}
		}
		public System.Windows.Forms.DataGridView _dgvTrx;

		internal virtual System.Windows.Forms.DataGridView dgvTrx
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _dgvTrx;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.Windows.Forms.DataGridViewCellEventHandler obj_dgvTrx_CellClick = dgvTrx_CellClick;
				if (_dgvTrx != null)
				{
					_dgvTrx.CellClick -= obj_dgvTrx_CellClick;
				}
				_dgvTrx = value;
				if (_dgvTrx != null)
				{
					_dgvTrx.CellClick += obj_dgvTrx_CellClick;
				}
			}
		}
		public System.Windows.Forms.DataGridView _dgvIpReg;

		internal virtual System.Windows.Forms.DataGridView dgvIpReg
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _dgvIpReg;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_dgvIPreg_SelectionChanged = dgvIPreg_SelectionChanged;
				System.EventHandler obj_dgvIpReg_CurrentCellDirtyStateChanged = dgvIpReg_CurrentCellDirtyStateChanged;
				System.Windows.Forms.DataGridViewCellEventHandler obj_dgvIpReg_CellEndEdit = dgvIpReg_CellEndEdit;
				System.Windows.Forms.DataGridViewCellCancelEventHandler obj_dgvIpReg_CellBeginEdit = dgvIpReg_CellBeginEdit;
				if (_dgvIpReg != null)
				{
					_dgvIpReg.SelectionChanged -= obj_dgvIPreg_SelectionChanged;
					_dgvIpReg.CurrentCellDirtyStateChanged -= obj_dgvIpReg_CurrentCellDirtyStateChanged;
					_dgvIpReg.CellEndEdit -= obj_dgvIpReg_CellEndEdit;
					_dgvIpReg.CellBeginEdit -= obj_dgvIpReg_CellBeginEdit;
				}
				_dgvIpReg = value;
				if (_dgvIpReg != null)
				{
					_dgvIpReg.SelectionChanged += obj_dgvIPreg_SelectionChanged;
					_dgvIpReg.CurrentCellDirtyStateChanged += obj_dgvIpReg_CurrentCellDirtyStateChanged;
					_dgvIpReg.CellEndEdit += obj_dgvIpReg_CellEndEdit;
					_dgvIpReg.CellBeginEdit += obj_dgvIpReg_CellBeginEdit;
				}
			}
		}
		public System.Windows.Forms.GroupBox _gbIRLTspeed;

		internal virtual System.Windows.Forms.GroupBox gbIRLTspeed
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _gbIRLTspeed;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_gbIRLTspeed = value;
			}
		}
		private System.Windows.Forms.Label _Label12;

		internal virtual System.Windows.Forms.Label Label12
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label12;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label12 = value;
			}
		}
		private System.Windows.Forms.Label _Label11;

		internal virtual System.Windows.Forms.Label Label11
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label11;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label11 = value;
			}
		}
		public System.Windows.Forms.TrackBar _trackBarIRLTspeed;

		internal virtual System.Windows.Forms.TrackBar trackBarIRLTspeed
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _trackBarIRLTspeed;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_trackBarIRLTspeed_ValueChanged = trackBarIRLTspeed_ValueChanged;
				if (_trackBarIRLTspeed != null)
				{
					_trackBarIRLTspeed.ValueChanged -= obj_trackBarIRLTspeed_ValueChanged;
				}
				_trackBarIRLTspeed = value;
				if (_trackBarIRLTspeed != null)
				{
					_trackBarIRLTspeed.ValueChanged += obj_trackBarIRLTspeed_ValueChanged;
				}
			}
		}
		public System.Windows.Forms.Button _bntLEDtoggle;

		internal virtual System.Windows.Forms.Button bntLEDtoggle
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _bntLEDtoggle;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_bntLEDtoggle_Click = bntLEDtoggle_Click;
				if (_bntLEDtoggle != null)
				{
					_bntLEDtoggle.Click -= obj_bntLEDtoggle_Click;
				}
				_bntLEDtoggle = value;
				if (_bntLEDtoggle != null)
				{
					_bntLEDtoggle.Click += obj_bntLEDtoggle_Click;
				}
			}
		}
		private System.Windows.Forms.ToolStripMenuItem _RescanCOMPortsToolStripMenuItem;

		internal virtual System.Windows.Forms.ToolStripMenuItem RescanCOMPortsToolStripMenuItem
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _RescanCOMPortsToolStripMenuItem;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj_RescanCOMPortsToolStripMenuItem_Click = RescanCOMPortsToolStripMenuItem_Click;
				if (_RescanCOMPortsToolStripMenuItem != null)
				{
					_RescanCOMPortsToolStripMenuItem.Click -= obj_RescanCOMPortsToolStripMenuItem_Click;
				}
				_RescanCOMPortsToolStripMenuItem = value;
				if (_RescanCOMPortsToolStripMenuItem != null)
				{
					_RescanCOMPortsToolStripMenuItem.Click += obj_RescanCOMPortsToolStripMenuItem_Click;
				}
			}
		}
		public System.Windows.Forms.Button _btnIpRegApply;

		internal virtual System.Windows.Forms.Button btnIpRegApply
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnIpRegApply;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_btnIpRegApply_Click = btnIpRegApply_Click;
				if (_btnIpRegApply != null)
				{
					_btnIpRegApply.Click -= obj_btnIpRegApply_Click;
				}
				_btnIpRegApply = value;
				if (_btnIpRegApply != null)
				{
					_btnIpRegApply.Click += obj_btnIpRegApply_Click;
				}
			}
		}
		public System.Windows.Forms.Button _btnTrxRefreshTable;

		internal virtual System.Windows.Forms.Button btnTrxRefreshTable
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnTrxRefreshTable;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_btnTrxRefreshTable_Click = btnTrxRefreshTable_Click;
				if (_btnTrxRefreshTable != null)
				{
					_btnTrxRefreshTable.Click -= obj_btnTrxRefreshTable_Click;
				}
				_btnTrxRefreshTable = value;
				if (_btnTrxRefreshTable != null)
				{
					_btnTrxRefreshTable.Click += obj_btnTrxRefreshTable_Click;
				}
			}
		}
		public System.Windows.Forms.Button _btnIpRegRestart;

		internal virtual System.Windows.Forms.Button btnIpRegRestart
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnIpRegRestart;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_btnIpRegRestart_Click = btnIpRegRestart_Click;
				if (_btnIpRegRestart != null)
				{
					_btnIpRegRestart.Click -= obj_btnIpRegRestart_Click;
				}
				_btnIpRegRestart = value;
				if (_btnIpRegRestart != null)
				{
					_btnIpRegRestart.Click += obj_btnIpRegRestart_Click;
				}
			}
		}
		private System.Windows.Forms.ProgressBar _ProgBarIpReg;

		internal virtual System.Windows.Forms.ProgressBar ProgBarIpReg
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _ProgBarIpReg;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_ProgBarIpReg = value;
			}
		}
		public System.Windows.Forms.Timer _IpRegTimer;

		internal virtual System.Windows.Forms.Timer IpRegTimer
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _IpRegTimer;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_IpRegTimer_Tick = IpRegTimer_Tick;
				if (_IpRegTimer != null)
				{
					_IpRegTimer.Tick -= obj_IpRegTimer_Tick;
				}
				_IpRegTimer = value;
				if (_IpRegTimer != null)
				{
					_IpRegTimer.Tick += obj_IpRegTimer_Tick;
				}
			}
		}
		private System.Windows.Forms.TableLayoutPanel _tlpIpReg;

		internal virtual System.Windows.Forms.TableLayoutPanel tlpIpReg
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _tlpIpReg;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_tlpIpReg = value;
			}
		}
		private System.Windows.Forms.Label _labIpRegTimeLeft;

		internal virtual System.Windows.Forms.Label labIpRegTimeLeft
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _labIpRegTimeLeft;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_labIpRegTimeLeft = value;
			}
		}
		public System.Windows.Forms.GroupBox _gbIRLTtrx50;

		internal virtual System.Windows.Forms.GroupBox gbIRLTtrx50
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _gbIRLTtrx50;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_gbIRLTtrx50 = value;
			}
		}
		public System.Windows.Forms.Button _butTrx50Path;

		internal virtual System.Windows.Forms.Button butTrx50Path
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _butTrx50Path;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_butTrx50Path_Click = butTrx50Path_Click;
				if (_butTrx50Path != null)
				{
					_butTrx50Path.Click -= obj_butTrx50Path_Click;
				}
				_butTrx50Path = value;
				if (_butTrx50Path != null)
				{
					_butTrx50Path.Click += obj_butTrx50Path_Click;
				}
			}
		}
		private System.Windows.Forms.Label _labTrx50Path;

		internal virtual System.Windows.Forms.Label labTrx50Path
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _labTrx50Path;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_labTrx50Path = value;
			}
		}
		private System.Windows.Forms.Label _labTrx50FileName;

		internal virtual System.Windows.Forms.Label labTrx50FileName
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _labTrx50FileName;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_labTrx50FileName = value;
			}
		}
		private System.Windows.Forms.Label _Label13;

		internal virtual System.Windows.Forms.Label Label13
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label13;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label13 = value;
			}
		}
		public System.Windows.Forms.TextBox _txtTrx50comment;

		internal virtual System.Windows.Forms.TextBox txtTrx50comment
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtTrx50comment;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_txtTrx50comment = value;
			}
		}
		public System.Windows.Forms.CheckBox _cbTrxDumpEnable;

		internal virtual System.Windows.Forms.CheckBox cbTrxDumpEnable
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbTrxDumpEnable;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_cbTrxDumpEnable_CheckedChanged = cbTrxDumpEnable_CheckedChanged;
				if (_cbTrxDumpEnable != null)
				{
					_cbTrxDumpEnable.CheckedChanged -= obj_cbTrxDumpEnable_CheckedChanged;
				}
				_cbTrxDumpEnable = value;
				if (_cbTrxDumpEnable != null)
				{
					_cbTrxDumpEnable.CheckedChanged += obj_cbTrxDumpEnable_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.TabPage _tabFwUpgrade;

		internal virtual System.Windows.Forms.TabPage tabFwUpgrade
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _tabFwUpgrade;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_tabFwUpgrade = value;
			}
		}
		public System.Windows.Forms.GroupBox _gbFwUpgrade;

		internal virtual System.Windows.Forms.GroupBox gbFwUpgrade
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _gbFwUpgrade;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_gbFwUpgrade = value;
			}
		}
		public System.Windows.Forms.ListView _lvFwUpgrade;

		internal virtual System.Windows.Forms.ListView lvFwUpgrade
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lvFwUpgrade;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_lvFwUpgrade = value;
			}
		}
		public System.Windows.Forms.ColumnHeader _ColumnHeader3;

		internal virtual System.Windows.Forms.ColumnHeader ColumnHeader3
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _ColumnHeader3;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_ColumnHeader3 = value;
			}
		}
		public System.Windows.Forms.ColumnHeader _ColumnHeader4;

		internal virtual System.Windows.Forms.ColumnHeader ColumnHeader4
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _ColumnHeader4;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_ColumnHeader4 = value;
			}
		}
		public System.Windows.Forms.Button _btnStartFwUpgrade;

		internal virtual System.Windows.Forms.Button btnStartFwUpgrade
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnStartFwUpgrade;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_btnStartFwUpgrade_Click = btnStartFwUpgrade_Click;
				if (_btnStartFwUpgrade != null)
				{
					_btnStartFwUpgrade.Click -= obj_btnStartFwUpgrade_Click;
				}
				_btnStartFwUpgrade = value;
				if (_btnStartFwUpgrade != null)
				{
					_btnStartFwUpgrade.Click += obj_btnStartFwUpgrade_Click;
				}
			}
		}
		private System.Windows.Forms.GroupBox _gbSelectTarget;

		internal virtual System.Windows.Forms.GroupBox gbSelectTarget
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _gbSelectTarget;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_gbSelectTarget = value;
			}
		}
		private System.Windows.Forms.RadioButton _rbTRX50;

		internal virtual System.Windows.Forms.RadioButton rbTRX50
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _rbTRX50;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_rbTRX50_CheckedChanged = rbTRX50_CheckedChanged;
				if (_rbTRX50 != null)
				{
					_rbTRX50.CheckedChanged -= obj_rbTRX50_CheckedChanged;
				}
				_rbTRX50 = value;
				if (_rbTRX50 != null)
				{
					_rbTRX50.CheckedChanged += obj_rbTRX50_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.RadioButton _rbBS;

		internal virtual System.Windows.Forms.RadioButton rbBS
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _rbBS;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_rbBS_CheckedChanged = rbBS_CheckedChanged;
				if (_rbBS != null)
				{
					_rbBS.CheckedChanged -= obj_rbBS_CheckedChanged;
				}
				_rbBS = value;
				if (_rbBS != null)
				{
					_rbBS.CheckedChanged += obj_rbBS_CheckedChanged;
				}
			}
		}
		public System.Windows.Forms.Button _btnSelectFw;

		internal virtual System.Windows.Forms.Button btnSelectFw
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _btnSelectFw;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler obj_btnSelectFw_Click = btnSelectFw_Click;
				if (_btnSelectFw != null)
				{
					_btnSelectFw.Click -= obj_btnSelectFw_Click;
				}
				_btnSelectFw = value;
				if (_btnSelectFw != null)
				{
					_btnSelectFw.Click += obj_btnSelectFw_Click;
				}
			}
		}
		public System.Windows.Forms.FolderBrowserDialog _Trx50PathDialog;

		internal virtual System.Windows.Forms.FolderBrowserDialog Trx50PathDialog
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Trx50PathDialog;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Trx50PathDialog = value;
			}
		}
		public System.Windows.Forms.OpenFileDialog _OpenFwFileDialog;

		internal virtual System.Windows.Forms.OpenFileDialog OpenFwFileDialog
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _OpenFwFileDialog;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_OpenFwFileDialog = value;
			}
		}
		public System.Windows.Forms.Label _lblFramesToSend;

		internal virtual System.Windows.Forms.Label lblFramesToSend
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _lblFramesToSend;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_lblFramesToSend = value;
			}
		}
		public System.Windows.Forms.TextBox _txtFramesToSend;

		internal virtual System.Windows.Forms.TextBox txtFramesToSend
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtFramesToSend;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_txtFramesToSend = value;
			}
		}
		public System.Windows.Forms.Label _Label15;

		internal virtual System.Windows.Forms.Label Label15
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _Label15;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label15 = value;
			}
		}
		public System.Windows.Forms.TextBox _txtEmail;

		internal virtual System.Windows.Forms.TextBox txtEmail
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _txtEmail;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_txtEmail = value;
			}
		}
		public System.Windows.Forms.ToolStripMenuItem _IRLinkTestToolStripMenuItem;

		internal virtual System.Windows.Forms.ToolStripMenuItem IRLinkTestToolStripMenuItem
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _IRLinkTestToolStripMenuItem;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_IRLinkTestToolStripMenuItem = value;
			}
		}
		public System.Windows.Forms.ToolStripMenuItem _BaseStationIPRegistrationToolStripMenuItem;

		internal virtual System.Windows.Forms.ToolStripMenuItem BaseStationIPRegistrationToolStripMenuItem
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _BaseStationIPRegistrationToolStripMenuItem;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_BaseStationIPRegistrationToolStripMenuItem = value;
			}
		}
		public System.Windows.Forms.ToolStripMenuItem _ActiveNetworkInterfaceToolStripMenuItem1;

		internal virtual System.Windows.Forms.ToolStripMenuItem ActiveNetworkInterfaceToolStripMenuItem1
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _ActiveNetworkInterfaceToolStripMenuItem1;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_ActiveNetworkInterfaceToolStripMenuItem1 = value;
			}
		}
		private System.Windows.Forms.ToolStripMenuItem _ShowACKStrengthToolStripMenuItem;

		internal virtual System.Windows.Forms.ToolStripMenuItem ShowACKStrengthToolStripMenuItem
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _ShowACKStrengthToolStripMenuItem;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj_ShowACKStrengthToolStripMenuItem_Click = ShowACKStrengthToolStripMenuItem_Click;
				if (_ShowACKStrengthToolStripMenuItem != null)
				{
					_ShowACKStrengthToolStripMenuItem.Click -= obj_ShowACKStrengthToolStripMenuItem_Click;
				}
				_ShowACKStrengthToolStripMenuItem = value;
				if (_ShowACKStrengthToolStripMenuItem != null)
				{
					_ShowACKStrengthToolStripMenuItem.Click += obj_ShowACKStrengthToolStripMenuItem_Click;
				}
			}
		}
		public System.Windows.Forms.CheckBox _cbTrxDumpOffset;

		internal virtual System.Windows.Forms.CheckBox cbTrxDumpOffset
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _cbTrxDumpOffset;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_cbTrxDumpOffset = value;
			}
		}
		private System.Windows.Forms.ToolStripMenuItem _FalseACKTestToolStripMenuItem;

		internal virtual System.Windows.Forms.ToolStripMenuItem FalseACKTestToolStripMenuItem
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get
			{
				return _FalseACKTestToolStripMenuItem;
			}
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_FalseACKTestToolStripMenuItem = value;
			}
		}
	}
}
