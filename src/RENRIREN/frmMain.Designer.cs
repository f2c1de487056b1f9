namespace RENRIREN
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frmMain : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		internal System.Windows.Forms.CheckBox[] cbTrx = new System.Windows.Forms.CheckBox[32];
		internal System.Windows.Forms.Label[] lblTrx = new System.Windows.Forms.Label[32];
		internal System.Windows.Forms.CheckBox[] cbTrxGroup = new System.Windows.Forms.CheckBox[4];
		internal System.Windows.Forms.GroupBox[] gbTrxGroup = new System.Windows.Forms.GroupBox[4];
		internal bool[,] mSubcell = new bool[5, 32];
		internal DefineBatch mBatch = new DefineBatch();
		private frmUser mUser;
		private frmTrxDetails mTrxDetails;
		private string mCurrentConnection;
		internal bool exitReq;
		private int activationCount;
		private const string cUserManualPath = "\\UserManual.html";

		public frmMain()
		{
			Load += Main_Load;
			Shown += frmMain_Shown;
			Activated += Main_Activated;
			FormClosing += Main_FormClosing;
			InitializeComponent();
		}

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.MenuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RescanCOMPortsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewTestReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FalseACKTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.IRLinkTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowACKStrengthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectIRLTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.IRLTE5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.IRLTDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowAdditionalTRX50SettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PingMCUInsteadOfASICToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PingASICforDMESLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PingC3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BaseStationIPRegistrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ActiveNetworkInterfaceToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ProtocolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PPM4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PPM16ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MCMIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetReportsRootDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BaseStationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BSCommandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetHostnameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TRXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TRXLocalCommandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TRX50ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TRX50DumpEEPROMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.EnableC3ModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisableC3ModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.EnableOldDmModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisableOldDmModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UserManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gbInfra = new System.Windows.Forms.GroupBox();
            this.ProgBar = new System.Windows.Forms.ProgressBar();
            this.tabTrxAndConn = new System.Windows.Forms.TabControl();
            this.tabTrx = new System.Windows.Forms.TabPage();
            this.rbTRX50Params = new System.Windows.Forms.RadioButton();
            this.btnTrxRefreshTable = new System.Windows.Forms.Button();
            this.dgvTrx = new System.Windows.Forms.DataGridView();
            this.colTrx_Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_Hwid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_Swid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_IrLedStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_CableDelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_Threshold = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_ThresholdMultiplier = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_IqOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_C3Mode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_OldDmMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_Noise = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_SNRMult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_HwStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_SwStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTrx_Details = new System.Windows.Forms.DataGridViewButtonColumn();
            this.rbGeneral = new System.Windows.Forms.RadioButton();
            this.rbThresholds = new System.Windows.Forms.RadioButton();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.tabFAT = new System.Windows.Forms.TabPage();
            this.gbFalseAckTest = new System.Windows.Forms.GroupBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.lvFAT = new System.Windows.Forms.ListView();
            this.ColumnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.Label3 = new System.Windows.Forms.Label();
            this.txtFATacksRec = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.txtFATframesSent = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.txtFATframesToSend = new System.Windows.Forms.TextBox();
            this.btnFalseAckTest = new System.Windows.Forms.Button();
            this.tabIRL = new System.Windows.Forms.TabPage();
            this.gbIrLinkTestRelease = new System.Windows.Forms.GroupBox();
            this.cbIrltAckStrenght = new System.Windows.Forms.CheckBox();
            this.lvTestLabels = new System.Windows.Forms.ListView();
            this.Number = new System.Windows.Forms.ColumnHeader();
            this.TL = new System.Windows.Forms.ColumnHeader();
            this.btnEditTestLabels = new System.Windows.Forms.Button();
            this.Label21 = new System.Windows.Forms.Label();
            this.txtIRLtrxAckCount_Rel = new System.Windows.Forms.TextBox();
            this.Label22 = new System.Windows.Forms.Label();
            this.txtIRLtrxStrongest_Rel = new System.Windows.Forms.TextBox();
            this.Label25 = new System.Windows.Forms.Label();
            this.txtIRLackStrength_Rel = new System.Windows.Forms.TextBox();
            this.Label26 = new System.Windows.Forms.Label();
            this.txtIRLframesSent_Rel = new System.Windows.Forms.TextBox();
            this.btnIrLinkTest_Rel = new System.Windows.Forms.Button();
            this.gbIrLinkTestInhouse = new System.Windows.Forms.GroupBox();
            this.lblTrxPort = new System.Windows.Forms.Label();
            this.cbTrxPort = new System.Windows.Forms.ComboBox();
            this.btnIRLTShowStats = new System.Windows.Forms.Button();
            this.multiPL = new System.Windows.Forms.Button();
            this.lvTrxAckNack = new System.Windows.Forms.ListView();
            this.ColumnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.gbIRLTtrx50 = new System.Windows.Forms.GroupBox();
            this.cbTrxDumpSamples = new System.Windows.Forms.CheckBox();
            this.cbTrxDumpRims = new System.Windows.Forms.CheckBox();
            this.cbTrxDumpInfo = new System.Windows.Forms.CheckBox();
            this.cbTrxDumpNack = new System.Windows.Forms.CheckBox();
            this.cbTrxDumpAck = new System.Windows.Forms.CheckBox();
            this.cbTrxDumpOffset = new System.Windows.Forms.CheckBox();
            this.Label15 = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.butTrx50Path = new System.Windows.Forms.Button();
            this.labTrx50Path = new System.Windows.Forms.Label();
            this.labTrx50FileName = new System.Windows.Forms.Label();
            this.Label13 = new System.Windows.Forms.Label();
            this.txtTrx50comment = new System.Windows.Forms.TextBox();
            this.cbTrxDumpEnable = new System.Windows.Forms.CheckBox();
            this.gbIRLTspeed = new System.Windows.Forms.GroupBox();
            this.Label12 = new System.Windows.Forms.Label();
            this.Label11 = new System.Windows.Forms.Label();
            this.trackBarIRLTspeed = new System.Windows.Forms.TrackBar();
            this.Label9 = new System.Windows.Forms.Label();
            this.txtIRLtrxAckCount_Inh = new System.Windows.Forms.TextBox();
            this.Label10 = new System.Windows.Forms.Label();
            this.lblPingDmPayload = new System.Windows.Forms.Label();
            this.lblFramesToSend = new System.Windows.Forms.Label();
            this.txtIRLtrxStrongest_Inh = new System.Windows.Forms.TextBox();
            this.txtPingDmPayload = new System.Windows.Forms.TextBox();
            this.txtFramesToSend = new System.Windows.Forms.TextBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.txtIRLackStrength_Inh = new System.Windows.Forms.TextBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.txtIRLframesSent_Inh = new System.Windows.Forms.TextBox();
            this.btnIrLinkTest_Inh = new System.Windows.Forms.Button();
            this.tabIpReg = new System.Windows.Forms.TabPage();
            this.tlpIpReg = new System.Windows.Forms.TableLayoutPanel();
            this.ProgBarIpReg = new System.Windows.Forms.ProgressBar();
            this.labIpRegTimeLeft = new System.Windows.Forms.Label();
            this.btnIpRegRestart = new System.Windows.Forms.Button();
            this.btnIpRegApply = new System.Windows.Forms.Button();
            this.dgvIpReg = new System.Windows.Forms.DataGridView();
            this.ColumnIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.DataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labNetwork = new System.Windows.Forms.Label();
            this.tabFwUpgrade = new System.Windows.Forms.TabPage();
            this.gbFwUpgrade = new System.Windows.Forms.GroupBox();
            this.lvFwUpgrade = new System.Windows.Forms.ListView();
            this.ColumnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.btnStartFwUpgrade = new System.Windows.Forms.Button();
            this.gbSelectTarget = new System.Windows.Forms.GroupBox();
            this.rbTRX50 = new System.Windows.Forms.RadioButton();
            this.rbBS = new System.Windows.Forms.RadioButton();
            this.btnSelectFw = new System.Windows.Forms.Button();
            this.tabConn = new System.Windows.Forms.TabPage();
            this.txtConnectionStatus = new System.Windows.Forms.TextBox();
            this.gbBaseStation = new System.Windows.Forms.GroupBox();
            this.lblBsHostname = new System.Windows.Forms.Label();
            this.txtBsHostname = new System.Windows.Forms.TextBox();
            this.cbBsConnection = new System.Windows.Forms.ComboBox();
            this.txtBsConnection = new System.Windows.Forms.TextBox();
            this.lblBsType = new System.Windows.Forms.Label();
            this.txtBsType = new System.Windows.Forms.TextBox();
            this.lblBsSwid = new System.Windows.Forms.Label();
            this.txtBsSwid = new System.Windows.Forms.TextBox();
            this.lblBsHwid = new System.Windows.Forms.Label();
            this.txtBsHwid = new System.Windows.Forms.TextBox();
            this.btnBaseStationReboot = new System.Windows.Forms.Button();
            this.lblBsName = new System.Windows.Forms.Label();
            this.txtBsName = new System.Windows.Forms.TextBox();
            this.lblBsAddress = new System.Windows.Forms.Label();
            this.btnBaseStationConnect = new System.Windows.Forms.Button();
            this.TestLabel = new System.Windows.Forms.ColumnHeader();
            this.gbSelectTrx = new System.Windows.Forms.GroupBox();
            this.ComboBoxSubcell = new System.Windows.Forms.ComboBox();
            this.gbTrxGroup4 = new System.Windows.Forms.GroupBox();
            this.lblTrx32 = new System.Windows.Forms.Label();
            this.cbTrx32 = new System.Windows.Forms.CheckBox();
            this.lblTrx31 = new System.Windows.Forms.Label();
            this.cbTrx31 = new System.Windows.Forms.CheckBox();
            this.lblTrx30 = new System.Windows.Forms.Label();
            this.cbTrx30 = new System.Windows.Forms.CheckBox();
            this.lblTrx29 = new System.Windows.Forms.Label();
            this.cbTrx29 = new System.Windows.Forms.CheckBox();
            this.lblTrx28 = new System.Windows.Forms.Label();
            this.cbTrx28 = new System.Windows.Forms.CheckBox();
            this.lblTrx27 = new System.Windows.Forms.Label();
            this.cbTrx27 = new System.Windows.Forms.CheckBox();
            this.lblTrx26 = new System.Windows.Forms.Label();
            this.cbTrx26 = new System.Windows.Forms.CheckBox();
            this.lblTrx25 = new System.Windows.Forms.Label();
            this.cbTrx25 = new System.Windows.Forms.CheckBox();
            this.cbTrxGroup4 = new System.Windows.Forms.CheckBox();
            this.gbTrxGroup3 = new System.Windows.Forms.GroupBox();
            this.lblTrx24 = new System.Windows.Forms.Label();
            this.cbTrx24 = new System.Windows.Forms.CheckBox();
            this.lblTrx23 = new System.Windows.Forms.Label();
            this.cbTrx23 = new System.Windows.Forms.CheckBox();
            this.lblTrx22 = new System.Windows.Forms.Label();
            this.cbTrx22 = new System.Windows.Forms.CheckBox();
            this.lblTrx21 = new System.Windows.Forms.Label();
            this.cbTrx21 = new System.Windows.Forms.CheckBox();
            this.lblTrx20 = new System.Windows.Forms.Label();
            this.cbTrx20 = new System.Windows.Forms.CheckBox();
            this.lblTrx19 = new System.Windows.Forms.Label();
            this.cbTrx19 = new System.Windows.Forms.CheckBox();
            this.lblTrx18 = new System.Windows.Forms.Label();
            this.cbTrx18 = new System.Windows.Forms.CheckBox();
            this.lblTrx17 = new System.Windows.Forms.Label();
            this.cbTrx17 = new System.Windows.Forms.CheckBox();
            this.cbTrxGroup3 = new System.Windows.Forms.CheckBox();
            this.gbTrxGroup2 = new System.Windows.Forms.GroupBox();
            this.lblTrx16 = new System.Windows.Forms.Label();
            this.cbTrx16 = new System.Windows.Forms.CheckBox();
            this.lblTrx15 = new System.Windows.Forms.Label();
            this.cbTrx15 = new System.Windows.Forms.CheckBox();
            this.lblTrx14 = new System.Windows.Forms.Label();
            this.cbTrx14 = new System.Windows.Forms.CheckBox();
            this.lblTrx13 = new System.Windows.Forms.Label();
            this.cbTrx13 = new System.Windows.Forms.CheckBox();
            this.lblTrx12 = new System.Windows.Forms.Label();
            this.cbTrx12 = new System.Windows.Forms.CheckBox();
            this.lblTrx11 = new System.Windows.Forms.Label();
            this.cbTrx11 = new System.Windows.Forms.CheckBox();
            this.lblTrx10 = new System.Windows.Forms.Label();
            this.cbTrx10 = new System.Windows.Forms.CheckBox();
            this.lblTrx9 = new System.Windows.Forms.Label();
            this.cbTrx9 = new System.Windows.Forms.CheckBox();
            this.cbTrxGroup2 = new System.Windows.Forms.CheckBox();
            this.gbTrxGroup1 = new System.Windows.Forms.GroupBox();
            this.lblTrx8 = new System.Windows.Forms.Label();
            this.cbTrx8 = new System.Windows.Forms.CheckBox();
            this.lblTrx7 = new System.Windows.Forms.Label();
            this.cbTrx7 = new System.Windows.Forms.CheckBox();
            this.lblTrx6 = new System.Windows.Forms.Label();
            this.cbTrx6 = new System.Windows.Forms.CheckBox();
            this.lblTrx5 = new System.Windows.Forms.Label();
            this.cbTrx5 = new System.Windows.Forms.CheckBox();
            this.lblTrx4 = new System.Windows.Forms.Label();
            this.cbTrx4 = new System.Windows.Forms.CheckBox();
            this.lblTrx3 = new System.Windows.Forms.Label();
            this.cbTrx3 = new System.Windows.Forms.CheckBox();
            this.lblTrx2 = new System.Windows.Forms.Label();
            this.cbTrx2 = new System.Windows.Forms.CheckBox();
            this.lblTrx1 = new System.Windows.Forms.Label();
            this.cbTrx1 = new System.Windows.Forms.CheckBox();
            this.cbTrxGroup1 = new System.Windows.Forms.CheckBox();
            this.exitTimer = new System.Windows.Forms.Timer(this.components);
            this.btnCalibrate = new System.Windows.Forms.Button();
            this.bntExit = new System.Windows.Forms.Button();
            this.testTimeoutTimer = new System.Windows.Forms.Timer(this.components);
            this.StatusStrip = new System.Windows.Forms.StatusStrip();
            this.StatusBar = new System.Windows.Forms.ToolStripStatusLabel();
            this.bntLEDtoggle = new System.Windows.Forms.Button();
            this.IpRegTimer = new System.Windows.Forms.Timer(this.components);
            this.Trx50PathDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.OpenFwFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.DataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.ReportsRootDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.lblBsMacAddress = new System.Windows.Forms.Label();
            this.txtBsMacAddress = new System.Windows.Forms.TextBox();
            this.MenuStrip1.SuspendLayout();
            this.gbInfra.SuspendLayout();
            this.tabTrxAndConn.SuspendLayout();
            this.tabTrx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrx)).BeginInit();
            this.tabFAT.SuspendLayout();
            this.gbFalseAckTest.SuspendLayout();
            this.tabIRL.SuspendLayout();
            this.gbIrLinkTestRelease.SuspendLayout();
            this.gbIrLinkTestInhouse.SuspendLayout();
            this.gbIRLTtrx50.SuspendLayout();
            this.gbIRLTspeed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarIRLTspeed)).BeginInit();
            this.tabIpReg.SuspendLayout();
            this.tlpIpReg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIpReg)).BeginInit();
            this.tabFwUpgrade.SuspendLayout();
            this.gbFwUpgrade.SuspendLayout();
            this.gbSelectTarget.SuspendLayout();
            this.tabConn.SuspendLayout();
            this.gbBaseStation.SuspendLayout();
            this.gbSelectTrx.SuspendLayout();
            this.gbTrxGroup4.SuspendLayout();
            this.gbTrxGroup3.SuspendLayout();
            this.gbTrxGroup2.SuspendLayout();
            this.gbTrxGroup1.SuspendLayout();
            this.StatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuStrip1
            // 
            this.MenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.SettingsToolStripMenuItem,
            this.BaseStationToolStripMenuItem,
            this.TRXToolStripMenuItem,
            this.HelpToolStripMenuItem});
            resources.ApplyResources(this.MenuStrip1, "MenuStrip1");
            this.MenuStrip1.Name = "MenuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RescanCOMPortsToolStripMenuItem,
            this.ViewTestReportToolStripMenuItem,
            this.ExitToolStripMenuItem});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            resources.ApplyResources(this.FileToolStripMenuItem, "FileToolStripMenuItem");
            // 
            // RescanCOMPortsToolStripMenuItem
            // 
            this.RescanCOMPortsToolStripMenuItem.Name = "RescanCOMPortsToolStripMenuItem";
            resources.ApplyResources(this.RescanCOMPortsToolStripMenuItem, "RescanCOMPortsToolStripMenuItem");
            // 
            // ViewTestReportToolStripMenuItem
            // 
            this.ViewTestReportToolStripMenuItem.Name = "ViewTestReportToolStripMenuItem";
            resources.ApplyResources(this.ViewTestReportToolStripMenuItem, "ViewTestReportToolStripMenuItem");
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            resources.ApplyResources(this.ExitToolStripMenuItem, "ExitToolStripMenuItem");
            // 
            // SettingsToolStripMenuItem
            // 
            this.SettingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FalseACKTestToolStripMenuItem,
            this.IRLinkTestToolStripMenuItem,
            this.BaseStationIPRegistrationToolStripMenuItem,
            this.ProtocolToolStripMenuItem,
            this.SetReportsRootDirectoryToolStripMenuItem});
            this.SettingsToolStripMenuItem.Name = "SettingsToolStripMenuItem";
            resources.ApplyResources(this.SettingsToolStripMenuItem, "SettingsToolStripMenuItem");
            // 
            // FalseACKTestToolStripMenuItem
            // 
            this.FalseACKTestToolStripMenuItem.Name = "FalseACKTestToolStripMenuItem";
            resources.ApplyResources(this.FalseACKTestToolStripMenuItem, "FalseACKTestToolStripMenuItem");
            // 
            // IRLinkTestToolStripMenuItem
            // 
            this.IRLinkTestToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowACKStrengthToolStripMenuItem,
            this.SelectIRLTToolStripMenuItem,
            this.ShowAdditionalTRX50SettingsToolStripMenuItem,
            this.PingMCUInsteadOfASICToolStripMenuItem,
            this.PingASICforDMESLToolStripMenuItem,
            this.PingC3ToolStripMenuItem});
            this.IRLinkTestToolStripMenuItem.Name = "IRLinkTestToolStripMenuItem";
            resources.ApplyResources(this.IRLinkTestToolStripMenuItem, "IRLinkTestToolStripMenuItem");
            // 
            // ShowACKStrengthToolStripMenuItem
            // 
            this.ShowACKStrengthToolStripMenuItem.Checked = true;
            this.ShowACKStrengthToolStripMenuItem.CheckOnClick = true;
            this.ShowACKStrengthToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShowACKStrengthToolStripMenuItem.Name = "ShowACKStrengthToolStripMenuItem";
            resources.ApplyResources(this.ShowACKStrengthToolStripMenuItem, "ShowACKStrengthToolStripMenuItem");
            // 
            // SelectIRLTToolStripMenuItem
            // 
            this.SelectIRLTToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.IRLTE5ToolStripMenuItem,
            this.IRLTDefaultToolStripMenuItem});
            this.SelectIRLTToolStripMenuItem.Name = "SelectIRLTToolStripMenuItem";
            resources.ApplyResources(this.SelectIRLTToolStripMenuItem, "SelectIRLTToolStripMenuItem");
            // 
            // IRLTE5ToolStripMenuItem
            // 
            this.IRLTE5ToolStripMenuItem.Name = "IRLTE5ToolStripMenuItem";
            resources.ApplyResources(this.IRLTE5ToolStripMenuItem, "IRLTE5ToolStripMenuItem");
            // 
            // IRLTDefaultToolStripMenuItem
            // 
            this.IRLTDefaultToolStripMenuItem.CheckOnClick = true;
            this.IRLTDefaultToolStripMenuItem.Name = "IRLTDefaultToolStripMenuItem";
            resources.ApplyResources(this.IRLTDefaultToolStripMenuItem, "IRLTDefaultToolStripMenuItem");
            // 
            // ShowAdditionalTRX50SettingsToolStripMenuItem
            // 
            this.ShowAdditionalTRX50SettingsToolStripMenuItem.CheckOnClick = true;
            this.ShowAdditionalTRX50SettingsToolStripMenuItem.Name = "ShowAdditionalTRX50SettingsToolStripMenuItem";
            resources.ApplyResources(this.ShowAdditionalTRX50SettingsToolStripMenuItem, "ShowAdditionalTRX50SettingsToolStripMenuItem");
            // 
            // PingMCUInsteadOfASICToolStripMenuItem
            // 
            this.PingMCUInsteadOfASICToolStripMenuItem.CheckOnClick = true;
            this.PingMCUInsteadOfASICToolStripMenuItem.Name = "PingMCUInsteadOfASICToolStripMenuItem";
            resources.ApplyResources(this.PingMCUInsteadOfASICToolStripMenuItem, "PingMCUInsteadOfASICToolStripMenuItem");
            // 
            // PingASICforDMESLToolStripMenuItem
            // 
            this.PingASICforDMESLToolStripMenuItem.CheckOnClick = true;
            this.PingASICforDMESLToolStripMenuItem.Name = "PingASICforDMESLToolStripMenuItem";
            resources.ApplyResources(this.PingASICforDMESLToolStripMenuItem, "PingASICforDMESLToolStripMenuItem");
            // 
            // PingC3ToolStripMenuItem
            // 
            this.PingC3ToolStripMenuItem.CheckOnClick = true;
            this.PingC3ToolStripMenuItem.Name = "PingC3ToolStripMenuItem";
            resources.ApplyResources(this.PingC3ToolStripMenuItem, "PingC3ToolStripMenuItem");
            // 
            // BaseStationIPRegistrationToolStripMenuItem
            // 
            this.BaseStationIPRegistrationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ActiveNetworkInterfaceToolStripMenuItem1});
            this.BaseStationIPRegistrationToolStripMenuItem.Name = "BaseStationIPRegistrationToolStripMenuItem";
            resources.ApplyResources(this.BaseStationIPRegistrationToolStripMenuItem, "BaseStationIPRegistrationToolStripMenuItem");
            // 
            // ActiveNetworkInterfaceToolStripMenuItem1
            // 
            this.ActiveNetworkInterfaceToolStripMenuItem1.Name = "ActiveNetworkInterfaceToolStripMenuItem1";
            resources.ApplyResources(this.ActiveNetworkInterfaceToolStripMenuItem1, "ActiveNetworkInterfaceToolStripMenuItem1");
            // 
            // ProtocolToolStripMenuItem
            // 
            this.ProtocolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PPM4ToolStripMenuItem,
            this.PPM16ToolStripMenuItem,
            this.MCMIToolStripMenuItem});
            resources.ApplyResources(this.ProtocolToolStripMenuItem, "ProtocolToolStripMenuItem");
            this.ProtocolToolStripMenuItem.Name = "ProtocolToolStripMenuItem";
            // 
            // PPM4ToolStripMenuItem
            // 
            this.PPM4ToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(this.PPM4ToolStripMenuItem, "PPM4ToolStripMenuItem");
            this.PPM4ToolStripMenuItem.Name = "PPM4ToolStripMenuItem";
            // 
            // PPM16ToolStripMenuItem
            // 
            this.PPM16ToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(this.PPM16ToolStripMenuItem, "PPM16ToolStripMenuItem");
            this.PPM16ToolStripMenuItem.Name = "PPM16ToolStripMenuItem";
            // 
            // MCMIToolStripMenuItem
            // 
            this.MCMIToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(this.MCMIToolStripMenuItem, "MCMIToolStripMenuItem");
            this.MCMIToolStripMenuItem.Name = "MCMIToolStripMenuItem";
            // 
            // SetReportsRootDirectoryToolStripMenuItem
            // 
            this.SetReportsRootDirectoryToolStripMenuItem.Name = "SetReportsRootDirectoryToolStripMenuItem";
            resources.ApplyResources(this.SetReportsRootDirectoryToolStripMenuItem, "SetReportsRootDirectoryToolStripMenuItem");
            // 
            // BaseStationToolStripMenuItem
            // 
            this.BaseStationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BSCommandToolStripMenuItem,
            this.SetHostnameToolStripMenuItem});
            this.BaseStationToolStripMenuItem.Name = "BaseStationToolStripMenuItem";
            resources.ApplyResources(this.BaseStationToolStripMenuItem, "BaseStationToolStripMenuItem");
            // 
            // BSCommandToolStripMenuItem
            // 
            this.BSCommandToolStripMenuItem.Name = "BSCommandToolStripMenuItem";
            resources.ApplyResources(this.BSCommandToolStripMenuItem, "BSCommandToolStripMenuItem");
            // 
            // SetHostnameToolStripMenuItem
            // 
            this.SetHostnameToolStripMenuItem.Name = "SetHostnameToolStripMenuItem";
            resources.ApplyResources(this.SetHostnameToolStripMenuItem, "SetHostnameToolStripMenuItem");
            // 
            // TRXToolStripMenuItem
            // 
            this.TRXToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TRXLocalCommandToolStripMenuItem,
            this.TRX50ToolStripMenuItem});
            this.TRXToolStripMenuItem.Name = "TRXToolStripMenuItem";
            resources.ApplyResources(this.TRXToolStripMenuItem, "TRXToolStripMenuItem");
            // 
            // TRXLocalCommandToolStripMenuItem
            // 
            this.TRXLocalCommandToolStripMenuItem.Name = "TRXLocalCommandToolStripMenuItem";
            resources.ApplyResources(this.TRXLocalCommandToolStripMenuItem, "TRXLocalCommandToolStripMenuItem");
            // 
            // TRX50ToolStripMenuItem
            // 
            this.TRX50ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TRX50DumpEEPROMToolStripMenuItem,
            this.ToolStripMenuItem1,
            this.ToolStripMenuItem4});
            this.TRX50ToolStripMenuItem.Name = "TRX50ToolStripMenuItem";
            resources.ApplyResources(this.TRX50ToolStripMenuItem, "TRX50ToolStripMenuItem");
            // 
            // TRX50DumpEEPROMToolStripMenuItem
            // 
            this.TRX50DumpEEPROMToolStripMenuItem.Name = "TRX50DumpEEPROMToolStripMenuItem";
            resources.ApplyResources(this.TRX50DumpEEPROMToolStripMenuItem, "TRX50DumpEEPROMToolStripMenuItem");
            // 
            // ToolStripMenuItem1
            // 
            this.ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EnableC3ModeToolStripMenuItem,
            this.DisableC3ModeToolStripMenuItem});
            this.ToolStripMenuItem1.Name = "ToolStripMenuItem1";
            resources.ApplyResources(this.ToolStripMenuItem1, "ToolStripMenuItem1");
            // 
            // EnableC3ModeToolStripMenuItem
            // 
            this.EnableC3ModeToolStripMenuItem.Name = "EnableC3ModeToolStripMenuItem";
            resources.ApplyResources(this.EnableC3ModeToolStripMenuItem, "EnableC3ModeToolStripMenuItem");
            // 
            // DisableC3ModeToolStripMenuItem
            // 
            this.DisableC3ModeToolStripMenuItem.Name = "DisableC3ModeToolStripMenuItem";
            resources.ApplyResources(this.DisableC3ModeToolStripMenuItem, "DisableC3ModeToolStripMenuItem");
            // 
            // ToolStripMenuItem4
            // 
            this.ToolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EnableOldDmModeToolStripMenuItem,
            this.DisableOldDmModeToolStripMenuItem});
            this.ToolStripMenuItem4.Name = "ToolStripMenuItem4";
            resources.ApplyResources(this.ToolStripMenuItem4, "ToolStripMenuItem4");
            // 
            // EnableOldDmModeToolStripMenuItem
            // 
            this.EnableOldDmModeToolStripMenuItem.Name = "EnableOldDmModeToolStripMenuItem";
            resources.ApplyResources(this.EnableOldDmModeToolStripMenuItem, "EnableOldDmModeToolStripMenuItem");
            // 
            // DisableOldDmModeToolStripMenuItem
            // 
            this.DisableOldDmModeToolStripMenuItem.Name = "DisableOldDmModeToolStripMenuItem";
            resources.ApplyResources(this.DisableOldDmModeToolStripMenuItem, "DisableOldDmModeToolStripMenuItem");
            // 
            // HelpToolStripMenuItem
            // 
            this.HelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UserManualToolStripMenuItem,
            this.AboutToolStripMenuItem});
            this.HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
            resources.ApplyResources(this.HelpToolStripMenuItem, "HelpToolStripMenuItem");
            // 
            // UserManualToolStripMenuItem
            // 
            this.UserManualToolStripMenuItem.Name = "UserManualToolStripMenuItem";
            resources.ApplyResources(this.UserManualToolStripMenuItem, "UserManualToolStripMenuItem");
            // 
            // AboutToolStripMenuItem
            // 
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            resources.ApplyResources(this.AboutToolStripMenuItem, "AboutToolStripMenuItem");
            // 
            // gbInfra
            // 
            this.gbInfra.Controls.Add(this.ProgBar);
            this.gbInfra.Controls.Add(this.tabTrxAndConn);
            this.gbInfra.Controls.Add(this.gbBaseStation);
            resources.ApplyResources(this.gbInfra, "gbInfra");
            this.gbInfra.Name = "gbInfra";
            this.gbInfra.TabStop = false;
            // 
            // ProgBar
            // 
            resources.ApplyResources(this.ProgBar, "ProgBar");
            this.ProgBar.Name = "ProgBar";
            // 
            // tabTrxAndConn
            // 
            this.tabTrxAndConn.Controls.Add(this.tabTrx);
            this.tabTrxAndConn.Controls.Add(this.tabFAT);
            this.tabTrxAndConn.Controls.Add(this.tabIRL);
            this.tabTrxAndConn.Controls.Add(this.tabIpReg);
            this.tabTrxAndConn.Controls.Add(this.tabFwUpgrade);
            this.tabTrxAndConn.Controls.Add(this.tabConn);
            resources.ApplyResources(this.tabTrxAndConn, "tabTrxAndConn");
            this.tabTrxAndConn.Name = "tabTrxAndConn";
            this.tabTrxAndConn.SelectedIndex = 0;
            // 
            // tabTrx
            // 
            this.tabTrx.BackColor = System.Drawing.Color.Transparent;
            this.tabTrx.Controls.Add(this.rbTRX50Params);
            this.tabTrx.Controls.Add(this.btnTrxRefreshTable);
            this.tabTrx.Controls.Add(this.dgvTrx);
            this.tabTrx.Controls.Add(this.rbGeneral);
            this.tabTrx.Controls.Add(this.rbThresholds);
            this.tabTrx.Controls.Add(this.rbAll);
            resources.ApplyResources(this.tabTrx, "tabTrx");
            this.tabTrx.Name = "tabTrx";
            // 
            // rbTRX50Params
            // 
            resources.ApplyResources(this.rbTRX50Params, "rbTRX50Params");
            this.rbTRX50Params.Name = "rbTRX50Params";
            this.rbTRX50Params.UseVisualStyleBackColor = true;
            // 
            // btnTrxRefreshTable
            // 
            resources.ApplyResources(this.btnTrxRefreshTable, "btnTrxRefreshTable");
            this.btnTrxRefreshTable.Name = "btnTrxRefreshTable";
            this.btnTrxRefreshTable.UseVisualStyleBackColor = true;
            // 
            // dgvTrx
            // 
            this.dgvTrx.AllowUserToAddRows = false;
            this.dgvTrx.AllowUserToDeleteRows = false;
            this.dgvTrx.AllowUserToResizeColumns = false;
            this.dgvTrx.AllowUserToResizeRows = false;
            this.dgvTrx.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvTrx.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvTrx.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrx.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTrx_Port,
            this.colTrx_Hwid,
            this.colTrx_Swid,
            this.colTrx_IrLedStatus,
            this.colTrx_CableDelay,
            this.colTrx_Threshold,
            this.colTrx_ThresholdMultiplier,
            this.colTrx_IqOffset,
            this.colTrx_C3Mode,
            this.col_OldDmMode,
            this.colTrx_Noise,
            this.colTrx_SNRMult,
            this.colTrx_HwStatus,
            this.colTrx_SwStatus,
            this.colTrx_Type,
            this.colTrx_Details});
            this.dgvTrx.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            resources.ApplyResources(this.dgvTrx, "dgvTrx");
            this.dgvTrx.MultiSelect = false;
            this.dgvTrx.Name = "dgvTrx";
            this.dgvTrx.RowHeadersVisible = false;
            this.dgvTrx.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvTrx.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTrx.ShowEditingIcon = false;
            // 
            // colTrx_Port
            // 
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colTrx_Port.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.colTrx_Port, "colTrx_Port");
            this.colTrx_Port.Name = "colTrx_Port";
            this.colTrx_Port.ReadOnly = true;
            this.colTrx_Port.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_Hwid
            // 
            resources.ApplyResources(this.colTrx_Hwid, "colTrx_Hwid");
            this.colTrx_Hwid.Name = "colTrx_Hwid";
            this.colTrx_Hwid.ReadOnly = true;
            this.colTrx_Hwid.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_Swid
            // 
            resources.ApplyResources(this.colTrx_Swid, "colTrx_Swid");
            this.colTrx_Swid.Name = "colTrx_Swid";
            this.colTrx_Swid.ReadOnly = true;
            this.colTrx_Swid.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_IrLedStatus
            // 
            resources.ApplyResources(this.colTrx_IrLedStatus, "colTrx_IrLedStatus");
            this.colTrx_IrLedStatus.Name = "colTrx_IrLedStatus";
            this.colTrx_IrLedStatus.ReadOnly = true;
            this.colTrx_IrLedStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_CableDelay
            // 
            resources.ApplyResources(this.colTrx_CableDelay, "colTrx_CableDelay");
            this.colTrx_CableDelay.Name = "colTrx_CableDelay";
            this.colTrx_CableDelay.ReadOnly = true;
            this.colTrx_CableDelay.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_Threshold
            // 
            resources.ApplyResources(this.colTrx_Threshold, "colTrx_Threshold");
            this.colTrx_Threshold.Name = "colTrx_Threshold";
            this.colTrx_Threshold.ReadOnly = true;
            this.colTrx_Threshold.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_ThresholdMultiplier
            // 
            resources.ApplyResources(this.colTrx_ThresholdMultiplier, "colTrx_ThresholdMultiplier");
            this.colTrx_ThresholdMultiplier.Name = "colTrx_ThresholdMultiplier";
            this.colTrx_ThresholdMultiplier.ReadOnly = true;
            this.colTrx_ThresholdMultiplier.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_IqOffset
            // 
            resources.ApplyResources(this.colTrx_IqOffset, "colTrx_IqOffset");
            this.colTrx_IqOffset.Name = "colTrx_IqOffset";
            this.colTrx_IqOffset.ReadOnly = true;
            this.colTrx_IqOffset.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_C3Mode
            // 
            resources.ApplyResources(this.colTrx_C3Mode, "colTrx_C3Mode");
            this.colTrx_C3Mode.Name = "colTrx_C3Mode";
            this.colTrx_C3Mode.ReadOnly = true;
            this.colTrx_C3Mode.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // col_OldDmMode
            // 
            resources.ApplyResources(this.col_OldDmMode, "col_OldDmMode");
            this.col_OldDmMode.Name = "col_OldDmMode";
            this.col_OldDmMode.ReadOnly = true;
            this.col_OldDmMode.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_Noise
            // 
            resources.ApplyResources(this.colTrx_Noise, "colTrx_Noise");
            this.colTrx_Noise.Name = "colTrx_Noise";
            this.colTrx_Noise.ReadOnly = true;
            this.colTrx_Noise.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_SNRMult
            // 
            resources.ApplyResources(this.colTrx_SNRMult, "colTrx_SNRMult");
            this.colTrx_SNRMult.Name = "colTrx_SNRMult";
            this.colTrx_SNRMult.ReadOnly = true;
            this.colTrx_SNRMult.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_HwStatus
            // 
            resources.ApplyResources(this.colTrx_HwStatus, "colTrx_HwStatus");
            this.colTrx_HwStatus.Name = "colTrx_HwStatus";
            this.colTrx_HwStatus.ReadOnly = true;
            this.colTrx_HwStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_SwStatus
            // 
            resources.ApplyResources(this.colTrx_SwStatus, "colTrx_SwStatus");
            this.colTrx_SwStatus.Name = "colTrx_SwStatus";
            this.colTrx_SwStatus.ReadOnly = true;
            this.colTrx_SwStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_Type
            // 
            resources.ApplyResources(this.colTrx_Type, "colTrx_Type");
            this.colTrx_Type.Name = "colTrx_Type";
            this.colTrx_Type.ReadOnly = true;
            this.colTrx_Type.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colTrx_Details
            // 
            resources.ApplyResources(this.colTrx_Details, "colTrx_Details");
            this.colTrx_Details.Name = "colTrx_Details";
            this.colTrx_Details.ReadOnly = true;
            this.colTrx_Details.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colTrx_Details.Text = "Details";
            // 
            // rbGeneral
            // 
            resources.ApplyResources(this.rbGeneral, "rbGeneral");
            this.rbGeneral.Name = "rbGeneral";
            this.rbGeneral.UseVisualStyleBackColor = true;
            // 
            // rbThresholds
            // 
            resources.ApplyResources(this.rbThresholds, "rbThresholds");
            this.rbThresholds.Name = "rbThresholds";
            this.rbThresholds.UseVisualStyleBackColor = true;
            // 
            // rbAll
            // 
            resources.ApplyResources(this.rbAll, "rbAll");
            this.rbAll.Checked = true;
            this.rbAll.Name = "rbAll";
            this.rbAll.TabStop = true;
            this.rbAll.UseVisualStyleBackColor = true;
            // 
            // tabFAT
            // 
            this.tabFAT.BackColor = System.Drawing.SystemColors.Control;
            this.tabFAT.Controls.Add(this.gbFalseAckTest);
            resources.ApplyResources(this.tabFAT, "tabFAT");
            this.tabFAT.Name = "tabFAT";
            // 
            // gbFalseAckTest
            // 
            this.gbFalseAckTest.Controls.Add(this.Label6);
            this.gbFalseAckTest.Controls.Add(this.lvFAT);
            this.gbFalseAckTest.Controls.Add(this.Label3);
            this.gbFalseAckTest.Controls.Add(this.txtFATacksRec);
            this.gbFalseAckTest.Controls.Add(this.Label2);
            this.gbFalseAckTest.Controls.Add(this.txtFATframesSent);
            this.gbFalseAckTest.Controls.Add(this.Label1);
            this.gbFalseAckTest.Controls.Add(this.txtFATframesToSend);
            this.gbFalseAckTest.Controls.Add(this.btnFalseAckTest);
            resources.ApplyResources(this.gbFalseAckTest, "gbFalseAckTest");
            this.gbFalseAckTest.Name = "gbFalseAckTest";
            this.gbFalseAckTest.TabStop = false;
            // 
            // Label6
            // 
            resources.ApplyResources(this.Label6, "Label6");
            this.Label6.Name = "Label6";
            // 
            // lvFAT
            // 
            this.lvFAT.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader1,
            this.ColumnHeader2});
            this.lvFAT.FullRowSelect = true;
            this.lvFAT.GridLines = true;
            resources.ApplyResources(this.lvFAT, "lvFAT");
            this.lvFAT.Name = "lvFAT";
            this.lvFAT.UseCompatibleStateImageBehavior = false;
            this.lvFAT.View = System.Windows.Forms.View.Details;
            // 
            // ColumnHeader1
            // 
            resources.ApplyResources(this.ColumnHeader1, "ColumnHeader1");
            // 
            // ColumnHeader2
            // 
            resources.ApplyResources(this.ColumnHeader2, "ColumnHeader2");
            // 
            // Label3
            // 
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Name = "Label3";
            // 
            // txtFATacksRec
            // 
            this.txtFATacksRec.BackColor = System.Drawing.SystemColors.Window;
            this.txtFATacksRec.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtFATacksRec, "txtFATacksRec");
            this.txtFATacksRec.Name = "txtFATacksRec";
            this.txtFATacksRec.ReadOnly = true;
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // txtFATframesSent
            // 
            this.txtFATframesSent.BackColor = System.Drawing.SystemColors.Window;
            this.txtFATframesSent.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtFATframesSent, "txtFATframesSent");
            this.txtFATframesSent.Name = "txtFATframesSent";
            this.txtFATframesSent.ReadOnly = true;
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // txtFATframesToSend
            // 
            this.txtFATframesToSend.BackColor = System.Drawing.SystemColors.Window;
            this.txtFATframesToSend.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtFATframesToSend, "txtFATframesToSend");
            this.txtFATframesToSend.Name = "txtFATframesToSend";
            // 
            // btnFalseAckTest
            // 
            resources.ApplyResources(this.btnFalseAckTest, "btnFalseAckTest");
            this.btnFalseAckTest.Name = "btnFalseAckTest";
            this.btnFalseAckTest.UseVisualStyleBackColor = true;
            // 
            // tabIRL
            // 
            this.tabIRL.BackColor = System.Drawing.SystemColors.Control;
            this.tabIRL.Controls.Add(this.gbIrLinkTestRelease);
            this.tabIRL.Controls.Add(this.gbIrLinkTestInhouse);
            resources.ApplyResources(this.tabIRL, "tabIRL");
            this.tabIRL.Name = "tabIRL";
            // 
            // gbIrLinkTestRelease
            // 
            this.gbIrLinkTestRelease.Controls.Add(this.cbIrltAckStrenght);
            this.gbIrLinkTestRelease.Controls.Add(this.lvTestLabels);
            this.gbIrLinkTestRelease.Controls.Add(this.btnEditTestLabels);
            this.gbIrLinkTestRelease.Controls.Add(this.Label21);
            this.gbIrLinkTestRelease.Controls.Add(this.txtIRLtrxAckCount_Rel);
            this.gbIrLinkTestRelease.Controls.Add(this.Label22);
            this.gbIrLinkTestRelease.Controls.Add(this.txtIRLtrxStrongest_Rel);
            this.gbIrLinkTestRelease.Controls.Add(this.Label25);
            this.gbIrLinkTestRelease.Controls.Add(this.txtIRLackStrength_Rel);
            this.gbIrLinkTestRelease.Controls.Add(this.Label26);
            this.gbIrLinkTestRelease.Controls.Add(this.txtIRLframesSent_Rel);
            this.gbIrLinkTestRelease.Controls.Add(this.btnIrLinkTest_Rel);
            resources.ApplyResources(this.gbIrLinkTestRelease, "gbIrLinkTestRelease");
            this.gbIrLinkTestRelease.Name = "gbIrLinkTestRelease";
            this.gbIrLinkTestRelease.TabStop = false;
            // 
            // cbIrltAckStrenght
            // 
            resources.ApplyResources(this.cbIrltAckStrenght, "cbIrltAckStrenght");
            this.cbIrltAckStrenght.Checked = true;
            this.cbIrltAckStrenght.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIrltAckStrenght.Name = "cbIrltAckStrenght";
            this.cbIrltAckStrenght.UseVisualStyleBackColor = true;
            // 
            // lvTestLabels
            // 
            this.lvTestLabels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Number,
            this.TL});
            this.lvTestLabels.FullRowSelect = true;
            resources.ApplyResources(this.lvTestLabels, "lvTestLabels");
            this.lvTestLabels.Name = "lvTestLabels";
            this.lvTestLabels.UseCompatibleStateImageBehavior = false;
            this.lvTestLabels.View = System.Windows.Forms.View.Details;
            // 
            // Number
            // 
            resources.ApplyResources(this.Number, "Number");
            // 
            // TL
            // 
            resources.ApplyResources(this.TL, "TL");
            // 
            // btnEditTestLabels
            // 
            resources.ApplyResources(this.btnEditTestLabels, "btnEditTestLabels");
            this.btnEditTestLabels.Name = "btnEditTestLabels";
            this.btnEditTestLabels.UseVisualStyleBackColor = true;
            // 
            // Label21
            // 
            resources.ApplyResources(this.Label21, "Label21");
            this.Label21.Name = "Label21";
            // 
            // txtIRLtrxAckCount_Rel
            // 
            this.txtIRLtrxAckCount_Rel.BackColor = System.Drawing.SystemColors.Window;
            this.txtIRLtrxAckCount_Rel.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtIRLtrxAckCount_Rel, "txtIRLtrxAckCount_Rel");
            this.txtIRLtrxAckCount_Rel.Name = "txtIRLtrxAckCount_Rel";
            this.txtIRLtrxAckCount_Rel.ReadOnly = true;
            // 
            // Label22
            // 
            resources.ApplyResources(this.Label22, "Label22");
            this.Label22.Name = "Label22";
            // 
            // txtIRLtrxStrongest_Rel
            // 
            this.txtIRLtrxStrongest_Rel.BackColor = System.Drawing.SystemColors.Window;
            this.txtIRLtrxStrongest_Rel.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtIRLtrxStrongest_Rel, "txtIRLtrxStrongest_Rel");
            this.txtIRLtrxStrongest_Rel.Name = "txtIRLtrxStrongest_Rel";
            this.txtIRLtrxStrongest_Rel.ReadOnly = true;
            // 
            // Label25
            // 
            resources.ApplyResources(this.Label25, "Label25");
            this.Label25.Name = "Label25";
            // 
            // txtIRLackStrength_Rel
            // 
            this.txtIRLackStrength_Rel.BackColor = System.Drawing.SystemColors.Window;
            this.txtIRLackStrength_Rel.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtIRLackStrength_Rel, "txtIRLackStrength_Rel");
            this.txtIRLackStrength_Rel.Name = "txtIRLackStrength_Rel";
            this.txtIRLackStrength_Rel.ReadOnly = true;
            // 
            // Label26
            // 
            resources.ApplyResources(this.Label26, "Label26");
            this.Label26.Name = "Label26";
            // 
            // txtIRLframesSent_Rel
            // 
            this.txtIRLframesSent_Rel.BackColor = System.Drawing.SystemColors.Window;
            this.txtIRLframesSent_Rel.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtIRLframesSent_Rel, "txtIRLframesSent_Rel");
            this.txtIRLframesSent_Rel.Name = "txtIRLframesSent_Rel";
            this.txtIRLframesSent_Rel.ReadOnly = true;
            // 
            // btnIrLinkTest_Rel
            // 
            resources.ApplyResources(this.btnIrLinkTest_Rel, "btnIrLinkTest_Rel");
            this.btnIrLinkTest_Rel.Name = "btnIrLinkTest_Rel";
            this.btnIrLinkTest_Rel.UseVisualStyleBackColor = true;
            // 
            // gbIrLinkTestInhouse
            // 
            this.gbIrLinkTestInhouse.Controls.Add(this.lblTrxPort);
            this.gbIrLinkTestInhouse.Controls.Add(this.cbTrxPort);
            this.gbIrLinkTestInhouse.Controls.Add(this.btnIRLTShowStats);
            this.gbIrLinkTestInhouse.Controls.Add(this.multiPL);
            this.gbIrLinkTestInhouse.Controls.Add(this.lvTrxAckNack);
            this.gbIrLinkTestInhouse.Controls.Add(this.gbIRLTtrx50);
            this.gbIrLinkTestInhouse.Controls.Add(this.gbIRLTspeed);
            this.gbIrLinkTestInhouse.Controls.Add(this.Label9);
            this.gbIrLinkTestInhouse.Controls.Add(this.txtIRLtrxAckCount_Inh);
            this.gbIrLinkTestInhouse.Controls.Add(this.Label10);
            this.gbIrLinkTestInhouse.Controls.Add(this.lblPingDmPayload);
            this.gbIrLinkTestInhouse.Controls.Add(this.lblFramesToSend);
            this.gbIrLinkTestInhouse.Controls.Add(this.txtIRLtrxStrongest_Inh);
            this.gbIrLinkTestInhouse.Controls.Add(this.txtPingDmPayload);
            this.gbIrLinkTestInhouse.Controls.Add(this.txtFramesToSend);
            this.gbIrLinkTestInhouse.Controls.Add(this.Label7);
            this.gbIrLinkTestInhouse.Controls.Add(this.txtIRLackStrength_Inh);
            this.gbIrLinkTestInhouse.Controls.Add(this.Label8);
            this.gbIrLinkTestInhouse.Controls.Add(this.txtIRLframesSent_Inh);
            this.gbIrLinkTestInhouse.Controls.Add(this.btnIrLinkTest_Inh);
            resources.ApplyResources(this.gbIrLinkTestInhouse, "gbIrLinkTestInhouse");
            this.gbIrLinkTestInhouse.Name = "gbIrLinkTestInhouse";
            this.gbIrLinkTestInhouse.TabStop = false;
            // 
            // lblTrxPort
            // 
            resources.ApplyResources(this.lblTrxPort, "lblTrxPort");
            this.lblTrxPort.Name = "lblTrxPort";
            // 
            // cbTrxPort
            // 
            this.cbTrxPort.FormattingEnabled = true;
            resources.ApplyResources(this.cbTrxPort, "cbTrxPort");
            this.cbTrxPort.Name = "cbTrxPort";
            // 
            // btnIRLTShowStats
            // 
            resources.ApplyResources(this.btnIRLTShowStats, "btnIRLTShowStats");
            this.btnIRLTShowStats.Name = "btnIRLTShowStats";
            this.btnIRLTShowStats.UseVisualStyleBackColor = true;
            // 
            // multiPL
            // 
            resources.ApplyResources(this.multiPL, "multiPL");
            this.multiPL.Name = "multiPL";
            this.multiPL.UseVisualStyleBackColor = true;
            // 
            // lvTrxAckNack
            // 
            this.lvTrxAckNack.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader5,
            this.ColumnHeader6,
            this.ColumnHeader7});
            this.lvTrxAckNack.FullRowSelect = true;
            resources.ApplyResources(this.lvTrxAckNack, "lvTrxAckNack");
            this.lvTrxAckNack.Name = "lvTrxAckNack";
            this.lvTrxAckNack.UseCompatibleStateImageBehavior = false;
            this.lvTrxAckNack.View = System.Windows.Forms.View.Details;
            // 
            // ColumnHeader5
            // 
            resources.ApplyResources(this.ColumnHeader5, "ColumnHeader5");
            // 
            // ColumnHeader6
            // 
            resources.ApplyResources(this.ColumnHeader6, "ColumnHeader6");
            // 
            // ColumnHeader7
            // 
            resources.ApplyResources(this.ColumnHeader7, "ColumnHeader7");
            // 
            // gbIRLTtrx50
            // 
            this.gbIRLTtrx50.Controls.Add(this.cbTrxDumpSamples);
            this.gbIRLTtrx50.Controls.Add(this.cbTrxDumpRims);
            this.gbIRLTtrx50.Controls.Add(this.cbTrxDumpInfo);
            this.gbIRLTtrx50.Controls.Add(this.cbTrxDumpNack);
            this.gbIRLTtrx50.Controls.Add(this.cbTrxDumpAck);
            this.gbIRLTtrx50.Controls.Add(this.cbTrxDumpOffset);
            this.gbIRLTtrx50.Controls.Add(this.Label15);
            this.gbIRLTtrx50.Controls.Add(this.txtEmail);
            this.gbIRLTtrx50.Controls.Add(this.butTrx50Path);
            this.gbIRLTtrx50.Controls.Add(this.labTrx50Path);
            this.gbIRLTtrx50.Controls.Add(this.labTrx50FileName);
            this.gbIRLTtrx50.Controls.Add(this.Label13);
            this.gbIRLTtrx50.Controls.Add(this.txtTrx50comment);
            this.gbIRLTtrx50.Controls.Add(this.cbTrxDumpEnable);
            resources.ApplyResources(this.gbIRLTtrx50, "gbIRLTtrx50");
            this.gbIRLTtrx50.Name = "gbIRLTtrx50";
            this.gbIRLTtrx50.TabStop = false;
            // 
            // cbTrxDumpSamples
            // 
            resources.ApplyResources(this.cbTrxDumpSamples, "cbTrxDumpSamples");
            this.cbTrxDumpSamples.Checked = true;
            this.cbTrxDumpSamples.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTrxDumpSamples.Name = "cbTrxDumpSamples";
            this.ToolTip1.SetToolTip(this.cbTrxDumpSamples, resources.GetString("cbTrxDumpSamples.ToolTip"));
            this.cbTrxDumpSamples.UseVisualStyleBackColor = true;
            // 
            // cbTrxDumpRims
            // 
            resources.ApplyResources(this.cbTrxDumpRims, "cbTrxDumpRims");
            this.cbTrxDumpRims.Checked = true;
            this.cbTrxDumpRims.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTrxDumpRims.Name = "cbTrxDumpRims";
            this.ToolTip1.SetToolTip(this.cbTrxDumpRims, resources.GetString("cbTrxDumpRims.ToolTip"));
            this.cbTrxDumpRims.UseVisualStyleBackColor = true;
            // 
            // cbTrxDumpInfo
            // 
            resources.ApplyResources(this.cbTrxDumpInfo, "cbTrxDumpInfo");
            this.cbTrxDumpInfo.Checked = true;
            this.cbTrxDumpInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTrxDumpInfo.Name = "cbTrxDumpInfo";
            this.ToolTip1.SetToolTip(this.cbTrxDumpInfo, resources.GetString("cbTrxDumpInfo.ToolTip"));
            this.cbTrxDumpInfo.UseVisualStyleBackColor = true;
            // 
            // cbTrxDumpNack
            // 
            resources.ApplyResources(this.cbTrxDumpNack, "cbTrxDumpNack");
            this.cbTrxDumpNack.Checked = true;
            this.cbTrxDumpNack.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTrxDumpNack.Name = "cbTrxDumpNack";
            this.ToolTip1.SetToolTip(this.cbTrxDumpNack, resources.GetString("cbTrxDumpNack.ToolTip"));
            this.cbTrxDumpNack.UseVisualStyleBackColor = true;
            // 
            // cbTrxDumpAck
            // 
            resources.ApplyResources(this.cbTrxDumpAck, "cbTrxDumpAck");
            this.cbTrxDumpAck.Checked = true;
            this.cbTrxDumpAck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTrxDumpAck.Name = "cbTrxDumpAck";
            this.ToolTip1.SetToolTip(this.cbTrxDumpAck, resources.GetString("cbTrxDumpAck.ToolTip"));
            this.cbTrxDumpAck.UseVisualStyleBackColor = true;
            // 
            // cbTrxDumpOffset
            // 
            resources.ApplyResources(this.cbTrxDumpOffset, "cbTrxDumpOffset");
            this.cbTrxDumpOffset.Checked = true;
            this.cbTrxDumpOffset.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTrxDumpOffset.Name = "cbTrxDumpOffset";
            this.ToolTip1.SetToolTip(this.cbTrxDumpOffset, resources.GetString("cbTrxDumpOffset.ToolTip"));
            this.cbTrxDumpOffset.UseVisualStyleBackColor = true;
            // 
            // Label15
            // 
            resources.ApplyResources(this.Label15, "Label15");
            this.Label15.Name = "Label15";
            // 
            // txtEmail
            // 
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Name = "txtEmail";
            // 
            // butTrx50Path
            // 
            resources.ApplyResources(this.butTrx50Path, "butTrx50Path");
            this.butTrx50Path.Name = "butTrx50Path";
            this.butTrx50Path.UseVisualStyleBackColor = true;
            // 
            // labTrx50Path
            // 
            resources.ApplyResources(this.labTrx50Path, "labTrx50Path");
            this.labTrx50Path.Name = "labTrx50Path";
            // 
            // labTrx50FileName
            // 
            resources.ApplyResources(this.labTrx50FileName, "labTrx50FileName");
            this.labTrx50FileName.Name = "labTrx50FileName";
            // 
            // Label13
            // 
            resources.ApplyResources(this.Label13, "Label13");
            this.Label13.Name = "Label13";
            // 
            // txtTrx50comment
            // 
            resources.ApplyResources(this.txtTrx50comment, "txtTrx50comment");
            this.txtTrx50comment.Name = "txtTrx50comment";
            // 
            // cbTrxDumpEnable
            // 
            resources.ApplyResources(this.cbTrxDumpEnable, "cbTrxDumpEnable");
            this.cbTrxDumpEnable.Name = "cbTrxDumpEnable";
            this.ToolTip1.SetToolTip(this.cbTrxDumpEnable, resources.GetString("cbTrxDumpEnable.ToolTip"));
            this.cbTrxDumpEnable.UseVisualStyleBackColor = true;
            // 
            // gbIRLTspeed
            // 
            this.gbIRLTspeed.Controls.Add(this.Label12);
            this.gbIRLTspeed.Controls.Add(this.Label11);
            this.gbIRLTspeed.Controls.Add(this.trackBarIRLTspeed);
            resources.ApplyResources(this.gbIRLTspeed, "gbIRLTspeed");
            this.gbIRLTspeed.Name = "gbIRLTspeed";
            this.gbIRLTspeed.TabStop = false;
            // 
            // Label12
            // 
            resources.ApplyResources(this.Label12, "Label12");
            this.Label12.Name = "Label12";
            // 
            // Label11
            // 
            resources.ApplyResources(this.Label11, "Label11");
            this.Label11.Name = "Label11";
            // 
            // trackBarIRLTspeed
            // 
            this.trackBarIRLTspeed.LargeChange = 1;
            resources.ApplyResources(this.trackBarIRLTspeed, "trackBarIRLTspeed");
            this.trackBarIRLTspeed.Maximum = 5;
            this.trackBarIRLTspeed.Name = "trackBarIRLTspeed";
            this.trackBarIRLTspeed.Value = 1;
            // 
            // Label9
            // 
            resources.ApplyResources(this.Label9, "Label9");
            this.Label9.Name = "Label9";
            // 
            // txtIRLtrxAckCount_Inh
            // 
            this.txtIRLtrxAckCount_Inh.BackColor = System.Drawing.SystemColors.Window;
            this.txtIRLtrxAckCount_Inh.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtIRLtrxAckCount_Inh, "txtIRLtrxAckCount_Inh");
            this.txtIRLtrxAckCount_Inh.Name = "txtIRLtrxAckCount_Inh";
            this.txtIRLtrxAckCount_Inh.ReadOnly = true;
            // 
            // Label10
            // 
            resources.ApplyResources(this.Label10, "Label10");
            this.Label10.Name = "Label10";
            // 
            // lblPingDmPayload
            // 
            resources.ApplyResources(this.lblPingDmPayload, "lblPingDmPayload");
            this.lblPingDmPayload.Name = "lblPingDmPayload";
            // 
            // lblFramesToSend
            // 
            resources.ApplyResources(this.lblFramesToSend, "lblFramesToSend");
            this.lblFramesToSend.Name = "lblFramesToSend";
            // 
            // txtIRLtrxStrongest_Inh
            // 
            this.txtIRLtrxStrongest_Inh.BackColor = System.Drawing.SystemColors.Window;
            this.txtIRLtrxStrongest_Inh.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtIRLtrxStrongest_Inh, "txtIRLtrxStrongest_Inh");
            this.txtIRLtrxStrongest_Inh.Name = "txtIRLtrxStrongest_Inh";
            this.txtIRLtrxStrongest_Inh.ReadOnly = true;
            // 
            // txtPingDmPayload
            // 
            resources.ApplyResources(this.txtPingDmPayload, "txtPingDmPayload");
            this.txtPingDmPayload.Name = "txtPingDmPayload";
            // 
            // txtFramesToSend
            // 
            resources.ApplyResources(this.txtFramesToSend, "txtFramesToSend");
            this.txtFramesToSend.Name = "txtFramesToSend";
            // 
            // Label7
            // 
            resources.ApplyResources(this.Label7, "Label7");
            this.Label7.Name = "Label7";
            // 
            // txtIRLackStrength_Inh
            // 
            this.txtIRLackStrength_Inh.BackColor = System.Drawing.SystemColors.Window;
            this.txtIRLackStrength_Inh.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtIRLackStrength_Inh, "txtIRLackStrength_Inh");
            this.txtIRLackStrength_Inh.Name = "txtIRLackStrength_Inh";
            this.txtIRLackStrength_Inh.ReadOnly = true;
            // 
            // Label8
            // 
            resources.ApplyResources(this.Label8, "Label8");
            this.Label8.Name = "Label8";
            // 
            // txtIRLframesSent_Inh
            // 
            this.txtIRLframesSent_Inh.BackColor = System.Drawing.SystemColors.Window;
            this.txtIRLframesSent_Inh.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtIRLframesSent_Inh, "txtIRLframesSent_Inh");
            this.txtIRLframesSent_Inh.Name = "txtIRLframesSent_Inh";
            this.txtIRLframesSent_Inh.ReadOnly = true;
            // 
            // btnIrLinkTest_Inh
            // 
            resources.ApplyResources(this.btnIrLinkTest_Inh, "btnIrLinkTest_Inh");
            this.btnIrLinkTest_Inh.Name = "btnIrLinkTest_Inh";
            this.btnIrLinkTest_Inh.UseVisualStyleBackColor = true;
            // 
            // tabIpReg
            // 
            this.tabIpReg.BackColor = System.Drawing.SystemColors.Control;
            this.tabIpReg.Controls.Add(this.tlpIpReg);
            this.tabIpReg.Controls.Add(this.btnIpRegRestart);
            this.tabIpReg.Controls.Add(this.btnIpRegApply);
            this.tabIpReg.Controls.Add(this.dgvIpReg);
            this.tabIpReg.Controls.Add(this.labNetwork);
            resources.ApplyResources(this.tabIpReg, "tabIpReg");
            this.tabIpReg.Name = "tabIpReg";
            // 
            // tlpIpReg
            // 
            resources.ApplyResources(this.tlpIpReg, "tlpIpReg");
            this.tlpIpReg.Controls.Add(this.ProgBarIpReg, 1, 0);
            this.tlpIpReg.Controls.Add(this.labIpRegTimeLeft, 0, 0);
            this.tlpIpReg.Name = "tlpIpReg";
            // 
            // ProgBarIpReg
            // 
            resources.ApplyResources(this.ProgBarIpReg, "ProgBarIpReg");
            this.ProgBarIpReg.Name = "ProgBarIpReg";
            // 
            // labIpRegTimeLeft
            // 
            resources.ApplyResources(this.labIpRegTimeLeft, "labIpRegTimeLeft");
            this.labIpRegTimeLeft.Name = "labIpRegTimeLeft";
            // 
            // btnIpRegRestart
            // 
            resources.ApplyResources(this.btnIpRegRestart, "btnIpRegRestart");
            this.btnIpRegRestart.Name = "btnIpRegRestart";
            this.btnIpRegRestart.UseVisualStyleBackColor = true;
            // 
            // btnIpRegApply
            // 
            resources.ApplyResources(this.btnIpRegApply, "btnIpRegApply");
            this.btnIpRegApply.Name = "btnIpRegApply";
            this.btnIpRegApply.UseVisualStyleBackColor = true;
            // 
            // dgvIpReg
            // 
            this.dgvIpReg.AllowUserToAddRows = false;
            this.dgvIpReg.AllowUserToDeleteRows = false;
            this.dgvIpReg.AllowUserToResizeColumns = false;
            this.dgvIpReg.AllowUserToResizeRows = false;
            this.dgvIpReg.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvIpReg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvIpReg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvIpReg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnIndex,
            this.DataGridViewImageColumn1,
            this.DataGridViewTextBoxColumn2,
            this.DataGridViewTextBoxColumn3,
            this.DataGridViewTextBoxColumn5,
            this.DataGridViewTextBoxColumn4,
            this.DataGridViewTextBoxColumn6,
            this.DataGridViewTextBoxColumn7,
            this.DataGridViewTextBoxColumn8,
            this.DataGridViewTextBoxColumn9});
            this.dgvIpReg.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            resources.ApplyResources(this.dgvIpReg, "dgvIpReg");
            this.dgvIpReg.MultiSelect = false;
            this.dgvIpReg.Name = "dgvIpReg";
            this.dgvIpReg.RowHeadersVisible = false;
            this.dgvIpReg.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvIpReg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvIpReg.ShowEditingIcon = false;
            // 
            // ColumnIndex
            // 
            resources.ApplyResources(this.ColumnIndex, "ColumnIndex");
            this.ColumnIndex.Name = "ColumnIndex";
            // 
            // DataGridViewImageColumn1
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.NullValue = null;
            this.DataGridViewImageColumn1.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.DataGridViewImageColumn1, "DataGridViewImageColumn1");
            this.DataGridViewImageColumn1.Image = global::RENRIREN.My.Resources.Resources.applied_normal;
            this.DataGridViewImageColumn1.Name = "DataGridViewImageColumn1";
            this.DataGridViewImageColumn1.ReadOnly = true;
            this.DataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridViewImageColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // DataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.DataGridViewTextBoxColumn2, "DataGridViewTextBoxColumn2");
            this.DataGridViewTextBoxColumn2.Name = "DataGridViewTextBoxColumn2";
            this.DataGridViewTextBoxColumn2.ReadOnly = true;
            this.DataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // DataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.DataGridViewTextBoxColumn3, "DataGridViewTextBoxColumn3");
            this.DataGridViewTextBoxColumn3.Name = "DataGridViewTextBoxColumn3";
            this.DataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // DataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.DataGridViewTextBoxColumn5, "DataGridViewTextBoxColumn5");
            this.DataGridViewTextBoxColumn5.Name = "DataGridViewTextBoxColumn5";
            this.DataGridViewTextBoxColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // DataGridViewTextBoxColumn4
            // 
            resources.ApplyResources(this.DataGridViewTextBoxColumn4, "DataGridViewTextBoxColumn4");
            this.DataGridViewTextBoxColumn4.Name = "DataGridViewTextBoxColumn4";
            this.DataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // DataGridViewTextBoxColumn6
            // 
            resources.ApplyResources(this.DataGridViewTextBoxColumn6, "DataGridViewTextBoxColumn6");
            this.DataGridViewTextBoxColumn6.Name = "DataGridViewTextBoxColumn6";
            this.DataGridViewTextBoxColumn6.ReadOnly = true;
            this.DataGridViewTextBoxColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // DataGridViewTextBoxColumn7
            // 
            resources.ApplyResources(this.DataGridViewTextBoxColumn7, "DataGridViewTextBoxColumn7");
            this.DataGridViewTextBoxColumn7.Name = "DataGridViewTextBoxColumn7";
            this.DataGridViewTextBoxColumn7.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // DataGridViewTextBoxColumn8
            // 
            resources.ApplyResources(this.DataGridViewTextBoxColumn8, "DataGridViewTextBoxColumn8");
            this.DataGridViewTextBoxColumn8.Name = "DataGridViewTextBoxColumn8";
            this.DataGridViewTextBoxColumn8.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridViewTextBoxColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // DataGridViewTextBoxColumn9
            // 
            resources.ApplyResources(this.DataGridViewTextBoxColumn9, "DataGridViewTextBoxColumn9");
            this.DataGridViewTextBoxColumn9.Name = "DataGridViewTextBoxColumn9";
            this.DataGridViewTextBoxColumn9.ReadOnly = true;
            this.DataGridViewTextBoxColumn9.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // labNetwork
            // 
            resources.ApplyResources(this.labNetwork, "labNetwork");
            this.labNetwork.Name = "labNetwork";
            // 
            // tabFwUpgrade
            // 
            this.tabFwUpgrade.BackColor = System.Drawing.SystemColors.Control;
            this.tabFwUpgrade.Controls.Add(this.gbFwUpgrade);
            resources.ApplyResources(this.tabFwUpgrade, "tabFwUpgrade");
            this.tabFwUpgrade.Name = "tabFwUpgrade";
            // 
            // gbFwUpgrade
            // 
            this.gbFwUpgrade.Controls.Add(this.lvFwUpgrade);
            this.gbFwUpgrade.Controls.Add(this.btnStartFwUpgrade);
            this.gbFwUpgrade.Controls.Add(this.gbSelectTarget);
            this.gbFwUpgrade.Controls.Add(this.btnSelectFw);
            resources.ApplyResources(this.gbFwUpgrade, "gbFwUpgrade");
            this.gbFwUpgrade.Name = "gbFwUpgrade";
            this.gbFwUpgrade.TabStop = false;
            // 
            // lvFwUpgrade
            // 
            this.lvFwUpgrade.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader3,
            this.ColumnHeader4});
            this.lvFwUpgrade.FullRowSelect = true;
            this.lvFwUpgrade.GridLines = true;
            resources.ApplyResources(this.lvFwUpgrade, "lvFwUpgrade");
            this.lvFwUpgrade.Name = "lvFwUpgrade";
            this.lvFwUpgrade.UseCompatibleStateImageBehavior = false;
            this.lvFwUpgrade.View = System.Windows.Forms.View.Details;
            // 
            // ColumnHeader3
            // 
            resources.ApplyResources(this.ColumnHeader3, "ColumnHeader3");
            // 
            // ColumnHeader4
            // 
            resources.ApplyResources(this.ColumnHeader4, "ColumnHeader4");
            // 
            // btnStartFwUpgrade
            // 
            resources.ApplyResources(this.btnStartFwUpgrade, "btnStartFwUpgrade");
            this.btnStartFwUpgrade.Name = "btnStartFwUpgrade";
            this.btnStartFwUpgrade.UseVisualStyleBackColor = true;
            // 
            // gbSelectTarget
            // 
            this.gbSelectTarget.Controls.Add(this.rbTRX50);
            this.gbSelectTarget.Controls.Add(this.rbBS);
            resources.ApplyResources(this.gbSelectTarget, "gbSelectTarget");
            this.gbSelectTarget.Name = "gbSelectTarget";
            this.gbSelectTarget.TabStop = false;
            // 
            // rbTRX50
            // 
            resources.ApplyResources(this.rbTRX50, "rbTRX50");
            this.rbTRX50.Name = "rbTRX50";
            this.rbTRX50.TabStop = true;
            this.rbTRX50.UseVisualStyleBackColor = true;
            // 
            // rbBS
            // 
            resources.ApplyResources(this.rbBS, "rbBS");
            this.rbBS.Name = "rbBS";
            this.rbBS.TabStop = true;
            this.rbBS.UseVisualStyleBackColor = true;
            // 
            // btnSelectFw
            // 
            resources.ApplyResources(this.btnSelectFw, "btnSelectFw");
            this.btnSelectFw.Name = "btnSelectFw";
            this.btnSelectFw.UseVisualStyleBackColor = true;
            // 
            // tabConn
            // 
            this.tabConn.BackColor = System.Drawing.Color.Transparent;
            this.tabConn.Controls.Add(this.txtConnectionStatus);
            resources.ApplyResources(this.tabConn, "tabConn");
            this.tabConn.Name = "tabConn";
            // 
            // txtConnectionStatus
            // 
            resources.ApplyResources(this.txtConnectionStatus, "txtConnectionStatus");
            this.txtConnectionStatus.Name = "txtConnectionStatus";
            // 
            // gbBaseStation
            // 
            this.gbBaseStation.Controls.Add(this.lblBsMacAddress);
            this.gbBaseStation.Controls.Add(this.txtBsMacAddress);
            this.gbBaseStation.Controls.Add(this.lblBsHostname);
            this.gbBaseStation.Controls.Add(this.txtBsHostname);
            this.gbBaseStation.Controls.Add(this.cbBsConnection);
            this.gbBaseStation.Controls.Add(this.txtBsConnection);
            this.gbBaseStation.Controls.Add(this.lblBsType);
            this.gbBaseStation.Controls.Add(this.txtBsType);
            this.gbBaseStation.Controls.Add(this.lblBsSwid);
            this.gbBaseStation.Controls.Add(this.txtBsSwid);
            this.gbBaseStation.Controls.Add(this.lblBsHwid);
            this.gbBaseStation.Controls.Add(this.txtBsHwid);
            this.gbBaseStation.Controls.Add(this.btnBaseStationReboot);
            this.gbBaseStation.Controls.Add(this.lblBsName);
            this.gbBaseStation.Controls.Add(this.txtBsName);
            this.gbBaseStation.Controls.Add(this.lblBsAddress);
            this.gbBaseStation.Controls.Add(this.btnBaseStationConnect);
            resources.ApplyResources(this.gbBaseStation, "gbBaseStation");
            this.gbBaseStation.Name = "gbBaseStation";
            this.gbBaseStation.TabStop = false;
            // 
            // lblBsHostname
            // 
            resources.ApplyResources(this.lblBsHostname, "lblBsHostname");
            this.lblBsHostname.Name = "lblBsHostname";
            // 
            // txtBsHostname
            // 
            this.txtBsHostname.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtBsHostname, "txtBsHostname");
            this.txtBsHostname.Name = "txtBsHostname";
            // 
            // cbBsConnection
            // 
            this.cbBsConnection.FormattingEnabled = true;
            resources.ApplyResources(this.cbBsConnection, "cbBsConnection");
            this.cbBsConnection.Name = "cbBsConnection";
            // 
            // txtBsConnection
            // 
            this.txtBsConnection.BackColor = System.Drawing.SystemColors.Control;
            this.txtBsConnection.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtBsConnection, "txtBsConnection");
            this.txtBsConnection.Name = "txtBsConnection";
            // 
            // lblBsType
            // 
            resources.ApplyResources(this.lblBsType, "lblBsType");
            this.lblBsType.Name = "lblBsType";
            // 
            // txtBsType
            // 
            this.txtBsType.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtBsType, "txtBsType");
            this.txtBsType.Name = "txtBsType";
            // 
            // lblBsSwid
            // 
            resources.ApplyResources(this.lblBsSwid, "lblBsSwid");
            this.lblBsSwid.Name = "lblBsSwid";
            // 
            // txtBsSwid
            // 
            this.txtBsSwid.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtBsSwid, "txtBsSwid");
            this.txtBsSwid.Name = "txtBsSwid";
            // 
            // lblBsHwid
            // 
            resources.ApplyResources(this.lblBsHwid, "lblBsHwid");
            this.lblBsHwid.Name = "lblBsHwid";
            // 
            // txtBsHwid
            // 
            this.txtBsHwid.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtBsHwid, "txtBsHwid");
            this.txtBsHwid.Name = "txtBsHwid";
            // 
            // btnBaseStationReboot
            // 
            resources.ApplyResources(this.btnBaseStationReboot, "btnBaseStationReboot");
            this.btnBaseStationReboot.Name = "btnBaseStationReboot";
            this.btnBaseStationReboot.UseVisualStyleBackColor = true;
            // 
            // lblBsName
            // 
            resources.ApplyResources(this.lblBsName, "lblBsName");
            this.lblBsName.Name = "lblBsName";
            // 
            // txtBsName
            // 
            this.txtBsName.BackColor = System.Drawing.SystemColors.Window;
            this.txtBsName.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.txtBsName, "txtBsName");
            this.txtBsName.Name = "txtBsName";
            // 
            // lblBsAddress
            // 
            resources.ApplyResources(this.lblBsAddress, "lblBsAddress");
            this.lblBsAddress.Name = "lblBsAddress";
            // 
            // btnBaseStationConnect
            // 
            resources.ApplyResources(this.btnBaseStationConnect, "btnBaseStationConnect");
            this.btnBaseStationConnect.Name = "btnBaseStationConnect";
            this.btnBaseStationConnect.UseVisualStyleBackColor = true;
            // 
            // TestLabel
            // 
            resources.ApplyResources(this.TestLabel, "TestLabel");
            // 
            // gbSelectTrx
            // 
            this.gbSelectTrx.Controls.Add(this.ComboBoxSubcell);
            this.gbSelectTrx.Controls.Add(this.gbTrxGroup4);
            this.gbSelectTrx.Controls.Add(this.gbTrxGroup3);
            this.gbSelectTrx.Controls.Add(this.gbTrxGroup2);
            this.gbSelectTrx.Controls.Add(this.gbTrxGroup1);
            resources.ApplyResources(this.gbSelectTrx, "gbSelectTrx");
            this.gbSelectTrx.Name = "gbSelectTrx";
            this.gbSelectTrx.TabStop = false;
            // 
            // ComboBoxSubcell
            // 
            this.ComboBoxSubcell.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxSubcell.FormattingEnabled = true;
            this.ComboBoxSubcell.Items.AddRange(new object[] {
            resources.GetString("ComboBoxSubcell.Items"),
            resources.GetString("ComboBoxSubcell.Items1"),
            resources.GetString("ComboBoxSubcell.Items2"),
            resources.GetString("ComboBoxSubcell.Items3"),
            resources.GetString("ComboBoxSubcell.Items4")});
            resources.ApplyResources(this.ComboBoxSubcell, "ComboBoxSubcell");
            this.ComboBoxSubcell.Name = "ComboBoxSubcell";
            // 
            // gbTrxGroup4
            // 
            this.gbTrxGroup4.Controls.Add(this.lblTrx32);
            this.gbTrxGroup4.Controls.Add(this.cbTrx32);
            this.gbTrxGroup4.Controls.Add(this.lblTrx31);
            this.gbTrxGroup4.Controls.Add(this.cbTrx31);
            this.gbTrxGroup4.Controls.Add(this.lblTrx30);
            this.gbTrxGroup4.Controls.Add(this.cbTrx30);
            this.gbTrxGroup4.Controls.Add(this.lblTrx29);
            this.gbTrxGroup4.Controls.Add(this.cbTrx29);
            this.gbTrxGroup4.Controls.Add(this.lblTrx28);
            this.gbTrxGroup4.Controls.Add(this.cbTrx28);
            this.gbTrxGroup4.Controls.Add(this.lblTrx27);
            this.gbTrxGroup4.Controls.Add(this.cbTrx27);
            this.gbTrxGroup4.Controls.Add(this.lblTrx26);
            this.gbTrxGroup4.Controls.Add(this.cbTrx26);
            this.gbTrxGroup4.Controls.Add(this.lblTrx25);
            this.gbTrxGroup4.Controls.Add(this.cbTrx25);
            this.gbTrxGroup4.Controls.Add(this.cbTrxGroup4);
            resources.ApplyResources(this.gbTrxGroup4, "gbTrxGroup4");
            this.gbTrxGroup4.Name = "gbTrxGroup4";
            this.gbTrxGroup4.TabStop = false;
            // 
            // lblTrx32
            // 
            resources.ApplyResources(this.lblTrx32, "lblTrx32");
            this.lblTrx32.Name = "lblTrx32";
            // 
            // cbTrx32
            // 
            resources.ApplyResources(this.cbTrx32, "cbTrx32");
            this.cbTrx32.Name = "cbTrx32";
            this.cbTrx32.UseVisualStyleBackColor = true;
            // 
            // lblTrx31
            // 
            resources.ApplyResources(this.lblTrx31, "lblTrx31");
            this.lblTrx31.Name = "lblTrx31";
            // 
            // cbTrx31
            // 
            resources.ApplyResources(this.cbTrx31, "cbTrx31");
            this.cbTrx31.Name = "cbTrx31";
            this.cbTrx31.UseVisualStyleBackColor = true;
            // 
            // lblTrx30
            // 
            resources.ApplyResources(this.lblTrx30, "lblTrx30");
            this.lblTrx30.Name = "lblTrx30";
            // 
            // cbTrx30
            // 
            resources.ApplyResources(this.cbTrx30, "cbTrx30");
            this.cbTrx30.Name = "cbTrx30";
            this.cbTrx30.UseVisualStyleBackColor = true;
            // 
            // lblTrx29
            // 
            resources.ApplyResources(this.lblTrx29, "lblTrx29");
            this.lblTrx29.Name = "lblTrx29";
            // 
            // cbTrx29
            // 
            resources.ApplyResources(this.cbTrx29, "cbTrx29");
            this.cbTrx29.Name = "cbTrx29";
            this.cbTrx29.UseVisualStyleBackColor = true;
            // 
            // lblTrx28
            // 
            resources.ApplyResources(this.lblTrx28, "lblTrx28");
            this.lblTrx28.Name = "lblTrx28";
            // 
            // cbTrx28
            // 
            resources.ApplyResources(this.cbTrx28, "cbTrx28");
            this.cbTrx28.Name = "cbTrx28";
            this.cbTrx28.UseVisualStyleBackColor = true;
            // 
            // lblTrx27
            // 
            resources.ApplyResources(this.lblTrx27, "lblTrx27");
            this.lblTrx27.Name = "lblTrx27";
            // 
            // cbTrx27
            // 
            resources.ApplyResources(this.cbTrx27, "cbTrx27");
            this.cbTrx27.Name = "cbTrx27";
            this.cbTrx27.UseVisualStyleBackColor = true;
            // 
            // lblTrx26
            // 
            resources.ApplyResources(this.lblTrx26, "lblTrx26");
            this.lblTrx26.Name = "lblTrx26";
            // 
            // cbTrx26
            // 
            resources.ApplyResources(this.cbTrx26, "cbTrx26");
            this.cbTrx26.Name = "cbTrx26";
            this.cbTrx26.UseVisualStyleBackColor = true;
            // 
            // lblTrx25
            // 
            resources.ApplyResources(this.lblTrx25, "lblTrx25");
            this.lblTrx25.Name = "lblTrx25";
            // 
            // cbTrx25
            // 
            resources.ApplyResources(this.cbTrx25, "cbTrx25");
            this.cbTrx25.Name = "cbTrx25";
            this.cbTrx25.UseVisualStyleBackColor = true;
            // 
            // cbTrxGroup4
            // 
            resources.ApplyResources(this.cbTrxGroup4, "cbTrxGroup4");
            this.cbTrxGroup4.Name = "cbTrxGroup4";
            this.cbTrxGroup4.UseVisualStyleBackColor = true;
            // 
            // gbTrxGroup3
            // 
            this.gbTrxGroup3.Controls.Add(this.lblTrx24);
            this.gbTrxGroup3.Controls.Add(this.cbTrx24);
            this.gbTrxGroup3.Controls.Add(this.lblTrx23);
            this.gbTrxGroup3.Controls.Add(this.cbTrx23);
            this.gbTrxGroup3.Controls.Add(this.lblTrx22);
            this.gbTrxGroup3.Controls.Add(this.cbTrx22);
            this.gbTrxGroup3.Controls.Add(this.lblTrx21);
            this.gbTrxGroup3.Controls.Add(this.cbTrx21);
            this.gbTrxGroup3.Controls.Add(this.lblTrx20);
            this.gbTrxGroup3.Controls.Add(this.cbTrx20);
            this.gbTrxGroup3.Controls.Add(this.lblTrx19);
            this.gbTrxGroup3.Controls.Add(this.cbTrx19);
            this.gbTrxGroup3.Controls.Add(this.lblTrx18);
            this.gbTrxGroup3.Controls.Add(this.cbTrx18);
            this.gbTrxGroup3.Controls.Add(this.lblTrx17);
            this.gbTrxGroup3.Controls.Add(this.cbTrx17);
            this.gbTrxGroup3.Controls.Add(this.cbTrxGroup3);
            resources.ApplyResources(this.gbTrxGroup3, "gbTrxGroup3");
            this.gbTrxGroup3.Name = "gbTrxGroup3";
            this.gbTrxGroup3.TabStop = false;
            // 
            // lblTrx24
            // 
            resources.ApplyResources(this.lblTrx24, "lblTrx24");
            this.lblTrx24.Name = "lblTrx24";
            // 
            // cbTrx24
            // 
            resources.ApplyResources(this.cbTrx24, "cbTrx24");
            this.cbTrx24.Name = "cbTrx24";
            this.cbTrx24.UseVisualStyleBackColor = true;
            // 
            // lblTrx23
            // 
            resources.ApplyResources(this.lblTrx23, "lblTrx23");
            this.lblTrx23.Name = "lblTrx23";
            // 
            // cbTrx23
            // 
            resources.ApplyResources(this.cbTrx23, "cbTrx23");
            this.cbTrx23.Name = "cbTrx23";
            this.cbTrx23.UseVisualStyleBackColor = true;
            // 
            // lblTrx22
            // 
            resources.ApplyResources(this.lblTrx22, "lblTrx22");
            this.lblTrx22.Name = "lblTrx22";
            // 
            // cbTrx22
            // 
            resources.ApplyResources(this.cbTrx22, "cbTrx22");
            this.cbTrx22.Name = "cbTrx22";
            this.cbTrx22.UseVisualStyleBackColor = true;
            // 
            // lblTrx21
            // 
            resources.ApplyResources(this.lblTrx21, "lblTrx21");
            this.lblTrx21.Name = "lblTrx21";
            // 
            // cbTrx21
            // 
            resources.ApplyResources(this.cbTrx21, "cbTrx21");
            this.cbTrx21.Name = "cbTrx21";
            this.cbTrx21.UseVisualStyleBackColor = true;
            // 
            // lblTrx20
            // 
            resources.ApplyResources(this.lblTrx20, "lblTrx20");
            this.lblTrx20.Name = "lblTrx20";
            // 
            // cbTrx20
            // 
            resources.ApplyResources(this.cbTrx20, "cbTrx20");
            this.cbTrx20.Name = "cbTrx20";
            this.cbTrx20.UseVisualStyleBackColor = true;
            // 
            // lblTrx19
            // 
            resources.ApplyResources(this.lblTrx19, "lblTrx19");
            this.lblTrx19.Name = "lblTrx19";
            // 
            // cbTrx19
            // 
            resources.ApplyResources(this.cbTrx19, "cbTrx19");
            this.cbTrx19.Name = "cbTrx19";
            this.cbTrx19.UseVisualStyleBackColor = true;
            // 
            // lblTrx18
            // 
            resources.ApplyResources(this.lblTrx18, "lblTrx18");
            this.lblTrx18.Name = "lblTrx18";
            // 
            // cbTrx18
            // 
            resources.ApplyResources(this.cbTrx18, "cbTrx18");
            this.cbTrx18.Name = "cbTrx18";
            this.cbTrx18.UseVisualStyleBackColor = true;
            // 
            // lblTrx17
            // 
            resources.ApplyResources(this.lblTrx17, "lblTrx17");
            this.lblTrx17.Name = "lblTrx17";
            // 
            // cbTrx17
            // 
            resources.ApplyResources(this.cbTrx17, "cbTrx17");
            this.cbTrx17.Name = "cbTrx17";
            this.cbTrx17.UseVisualStyleBackColor = true;
            // 
            // cbTrxGroup3
            // 
            resources.ApplyResources(this.cbTrxGroup3, "cbTrxGroup3");
            this.cbTrxGroup3.Name = "cbTrxGroup3";
            this.cbTrxGroup3.UseVisualStyleBackColor = true;
            // 
            // gbTrxGroup2
            // 
            this.gbTrxGroup2.Controls.Add(this.lblTrx16);
            this.gbTrxGroup2.Controls.Add(this.cbTrx16);
            this.gbTrxGroup2.Controls.Add(this.lblTrx15);
            this.gbTrxGroup2.Controls.Add(this.cbTrx15);
            this.gbTrxGroup2.Controls.Add(this.lblTrx14);
            this.gbTrxGroup2.Controls.Add(this.cbTrx14);
            this.gbTrxGroup2.Controls.Add(this.lblTrx13);
            this.gbTrxGroup2.Controls.Add(this.cbTrx13);
            this.gbTrxGroup2.Controls.Add(this.lblTrx12);
            this.gbTrxGroup2.Controls.Add(this.cbTrx12);
            this.gbTrxGroup2.Controls.Add(this.lblTrx11);
            this.gbTrxGroup2.Controls.Add(this.cbTrx11);
            this.gbTrxGroup2.Controls.Add(this.lblTrx10);
            this.gbTrxGroup2.Controls.Add(this.cbTrx10);
            this.gbTrxGroup2.Controls.Add(this.lblTrx9);
            this.gbTrxGroup2.Controls.Add(this.cbTrx9);
            this.gbTrxGroup2.Controls.Add(this.cbTrxGroup2);
            resources.ApplyResources(this.gbTrxGroup2, "gbTrxGroup2");
            this.gbTrxGroup2.Name = "gbTrxGroup2";
            this.gbTrxGroup2.TabStop = false;
            // 
            // lblTrx16
            // 
            resources.ApplyResources(this.lblTrx16, "lblTrx16");
            this.lblTrx16.Name = "lblTrx16";
            // 
            // cbTrx16
            // 
            resources.ApplyResources(this.cbTrx16, "cbTrx16");
            this.cbTrx16.Name = "cbTrx16";
            this.cbTrx16.UseVisualStyleBackColor = true;
            // 
            // lblTrx15
            // 
            resources.ApplyResources(this.lblTrx15, "lblTrx15");
            this.lblTrx15.Name = "lblTrx15";
            // 
            // cbTrx15
            // 
            resources.ApplyResources(this.cbTrx15, "cbTrx15");
            this.cbTrx15.Name = "cbTrx15";
            this.cbTrx15.UseVisualStyleBackColor = true;
            // 
            // lblTrx14
            // 
            resources.ApplyResources(this.lblTrx14, "lblTrx14");
            this.lblTrx14.Name = "lblTrx14";
            // 
            // cbTrx14
            // 
            resources.ApplyResources(this.cbTrx14, "cbTrx14");
            this.cbTrx14.Name = "cbTrx14";
            this.cbTrx14.UseVisualStyleBackColor = true;
            // 
            // lblTrx13
            // 
            resources.ApplyResources(this.lblTrx13, "lblTrx13");
            this.lblTrx13.Name = "lblTrx13";
            // 
            // cbTrx13
            // 
            resources.ApplyResources(this.cbTrx13, "cbTrx13");
            this.cbTrx13.Name = "cbTrx13";
            this.cbTrx13.UseVisualStyleBackColor = true;
            // 
            // lblTrx12
            // 
            resources.ApplyResources(this.lblTrx12, "lblTrx12");
            this.lblTrx12.Name = "lblTrx12";
            // 
            // cbTrx12
            // 
            resources.ApplyResources(this.cbTrx12, "cbTrx12");
            this.cbTrx12.Name = "cbTrx12";
            this.cbTrx12.UseVisualStyleBackColor = true;
            // 
            // lblTrx11
            // 
            resources.ApplyResources(this.lblTrx11, "lblTrx11");
            this.lblTrx11.Name = "lblTrx11";
            // 
            // cbTrx11
            // 
            resources.ApplyResources(this.cbTrx11, "cbTrx11");
            this.cbTrx11.Name = "cbTrx11";
            this.cbTrx11.UseVisualStyleBackColor = true;
            // 
            // lblTrx10
            // 
            resources.ApplyResources(this.lblTrx10, "lblTrx10");
            this.lblTrx10.Name = "lblTrx10";
            // 
            // cbTrx10
            // 
            resources.ApplyResources(this.cbTrx10, "cbTrx10");
            this.cbTrx10.Name = "cbTrx10";
            this.cbTrx10.UseVisualStyleBackColor = true;
            // 
            // lblTrx9
            // 
            resources.ApplyResources(this.lblTrx9, "lblTrx9");
            this.lblTrx9.Name = "lblTrx9";
            // 
            // cbTrx9
            // 
            resources.ApplyResources(this.cbTrx9, "cbTrx9");
            this.cbTrx9.Name = "cbTrx9";
            this.cbTrx9.UseVisualStyleBackColor = true;
            // 
            // cbTrxGroup2
            // 
            resources.ApplyResources(this.cbTrxGroup2, "cbTrxGroup2");
            this.cbTrxGroup2.Name = "cbTrxGroup2";
            this.cbTrxGroup2.UseVisualStyleBackColor = true;
            // 
            // gbTrxGroup1
            // 
            this.gbTrxGroup1.Controls.Add(this.lblTrx8);
            this.gbTrxGroup1.Controls.Add(this.cbTrx8);
            this.gbTrxGroup1.Controls.Add(this.lblTrx7);
            this.gbTrxGroup1.Controls.Add(this.cbTrx7);
            this.gbTrxGroup1.Controls.Add(this.lblTrx6);
            this.gbTrxGroup1.Controls.Add(this.cbTrx6);
            this.gbTrxGroup1.Controls.Add(this.lblTrx5);
            this.gbTrxGroup1.Controls.Add(this.cbTrx5);
            this.gbTrxGroup1.Controls.Add(this.lblTrx4);
            this.gbTrxGroup1.Controls.Add(this.cbTrx4);
            this.gbTrxGroup1.Controls.Add(this.lblTrx3);
            this.gbTrxGroup1.Controls.Add(this.cbTrx3);
            this.gbTrxGroup1.Controls.Add(this.lblTrx2);
            this.gbTrxGroup1.Controls.Add(this.cbTrx2);
            this.gbTrxGroup1.Controls.Add(this.lblTrx1);
            this.gbTrxGroup1.Controls.Add(this.cbTrx1);
            this.gbTrxGroup1.Controls.Add(this.cbTrxGroup1);
            resources.ApplyResources(this.gbTrxGroup1, "gbTrxGroup1");
            this.gbTrxGroup1.Name = "gbTrxGroup1";
            this.gbTrxGroup1.TabStop = false;
            // 
            // lblTrx8
            // 
            resources.ApplyResources(this.lblTrx8, "lblTrx8");
            this.lblTrx8.Name = "lblTrx8";
            // 
            // cbTrx8
            // 
            resources.ApplyResources(this.cbTrx8, "cbTrx8");
            this.cbTrx8.Name = "cbTrx8";
            this.cbTrx8.UseVisualStyleBackColor = true;
            // 
            // lblTrx7
            // 
            resources.ApplyResources(this.lblTrx7, "lblTrx7");
            this.lblTrx7.Name = "lblTrx7";
            // 
            // cbTrx7
            // 
            resources.ApplyResources(this.cbTrx7, "cbTrx7");
            this.cbTrx7.Name = "cbTrx7";
            this.cbTrx7.UseVisualStyleBackColor = true;
            // 
            // lblTrx6
            // 
            resources.ApplyResources(this.lblTrx6, "lblTrx6");
            this.lblTrx6.Name = "lblTrx6";
            // 
            // cbTrx6
            // 
            resources.ApplyResources(this.cbTrx6, "cbTrx6");
            this.cbTrx6.Name = "cbTrx6";
            this.cbTrx6.UseVisualStyleBackColor = true;
            // 
            // lblTrx5
            // 
            resources.ApplyResources(this.lblTrx5, "lblTrx5");
            this.lblTrx5.Name = "lblTrx5";
            // 
            // cbTrx5
            // 
            resources.ApplyResources(this.cbTrx5, "cbTrx5");
            this.cbTrx5.Name = "cbTrx5";
            this.cbTrx5.UseVisualStyleBackColor = true;
            // 
            // lblTrx4
            // 
            resources.ApplyResources(this.lblTrx4, "lblTrx4");
            this.lblTrx4.Name = "lblTrx4";
            // 
            // cbTrx4
            // 
            resources.ApplyResources(this.cbTrx4, "cbTrx4");
            this.cbTrx4.Name = "cbTrx4";
            this.cbTrx4.UseVisualStyleBackColor = true;
            // 
            // lblTrx3
            // 
            resources.ApplyResources(this.lblTrx3, "lblTrx3");
            this.lblTrx3.Name = "lblTrx3";
            // 
            // cbTrx3
            // 
            resources.ApplyResources(this.cbTrx3, "cbTrx3");
            this.cbTrx3.Name = "cbTrx3";
            this.cbTrx3.UseVisualStyleBackColor = true;
            // 
            // lblTrx2
            // 
            resources.ApplyResources(this.lblTrx2, "lblTrx2");
            this.lblTrx2.Name = "lblTrx2";
            // 
            // cbTrx2
            // 
            resources.ApplyResources(this.cbTrx2, "cbTrx2");
            this.cbTrx2.Name = "cbTrx2";
            this.cbTrx2.UseVisualStyleBackColor = true;
            // 
            // lblTrx1
            // 
            resources.ApplyResources(this.lblTrx1, "lblTrx1");
            this.lblTrx1.Name = "lblTrx1";
            // 
            // cbTrx1
            // 
            resources.ApplyResources(this.cbTrx1, "cbTrx1");
            this.cbTrx1.Name = "cbTrx1";
            this.cbTrx1.UseVisualStyleBackColor = true;
            // 
            // cbTrxGroup1
            // 
            resources.ApplyResources(this.cbTrxGroup1, "cbTrxGroup1");
            this.cbTrxGroup1.Name = "cbTrxGroup1";
            this.cbTrxGroup1.UseVisualStyleBackColor = true;
            // 
            // exitTimer
            // 
            this.exitTimer.Interval = 500;
            // 
            // btnCalibrate
            // 
            resources.ApplyResources(this.btnCalibrate, "btnCalibrate");
            this.btnCalibrate.Name = "btnCalibrate";
            this.btnCalibrate.UseVisualStyleBackColor = true;
            // 
            // bntExit
            // 
            resources.ApplyResources(this.bntExit, "bntExit");
            this.bntExit.Name = "bntExit";
            this.bntExit.UseVisualStyleBackColor = true;
            // 
            // testTimeoutTimer
            // 
            this.testTimeoutTimer.Interval = 7200000;
            // 
            // StatusStrip
            // 
            this.StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusBar});
            resources.ApplyResources(this.StatusStrip, "StatusStrip");
            this.StatusStrip.Name = "StatusStrip";
            this.StatusStrip.SizingGrip = false;
            this.StatusStrip.Stretch = false;
            // 
            // StatusBar
            // 
            this.StatusBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.StatusBar, "StatusBar");
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Spring = true;
            // 
            // bntLEDtoggle
            // 
            resources.ApplyResources(this.bntLEDtoggle, "bntLEDtoggle");
            this.bntLEDtoggle.Name = "bntLEDtoggle";
            this.bntLEDtoggle.UseVisualStyleBackColor = true;
            // 
            // IpRegTimer
            // 
            this.IpRegTimer.Interval = 1000;
            // 
            // OpenFwFileDialog
            // 
            this.OpenFwFileDialog.DefaultExt = "*.hex";
            this.OpenFwFileDialog.FileName = "*.hex";
            resources.ApplyResources(this.OpenFwFileDialog, "OpenFwFileDialog");
            this.OpenFwFileDialog.RestoreDirectory = true;
            // 
            // ToolTip1
            // 
            this.ToolTip1.AutoPopDelay = 5000;
            this.ToolTip1.InitialDelay = 200;
            this.ToolTip1.ReshowDelay = 100;
            // 
            // DataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.NullValue = null;
            this.DataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.DataGridViewTextBoxColumn1, "DataGridViewTextBoxColumn1");
            this.DataGridViewTextBoxColumn1.Image = global::RENRIREN.My.Resources.Resources.applied_normal;
            this.DataGridViewTextBoxColumn1.Name = "DataGridViewTextBoxColumn1";
            this.DataGridViewTextBoxColumn1.ReadOnly = true;
            this.DataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // lblBsMacAddress
            // 
            resources.ApplyResources(this.lblBsMacAddress, "lblBsMacAddress");
            this.lblBsMacAddress.Name = "lblBsMacAddress";
            // 
            // txtBsMacAddress
            // 
            this.txtBsMacAddress.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtBsMacAddress, "txtBsMacAddress");
            this.txtBsMacAddress.Name = "txtBsMacAddress";
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bntLEDtoggle);
            this.Controls.Add(this.StatusStrip);
            this.Controls.Add(this.bntExit);
            this.Controls.Add(this.btnCalibrate);
            this.Controls.Add(this.gbSelectTrx);
            this.Controls.Add(this.gbInfra);
            this.Controls.Add(this.MenuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.MenuStrip1;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.MenuStrip1.ResumeLayout(false);
            this.MenuStrip1.PerformLayout();
            this.gbInfra.ResumeLayout(false);
            this.tabTrxAndConn.ResumeLayout(false);
            this.tabTrx.ResumeLayout(false);
            this.tabTrx.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrx)).EndInit();
            this.tabFAT.ResumeLayout(false);
            this.gbFalseAckTest.ResumeLayout(false);
            this.gbFalseAckTest.PerformLayout();
            this.tabIRL.ResumeLayout(false);
            this.gbIrLinkTestRelease.ResumeLayout(false);
            this.gbIrLinkTestRelease.PerformLayout();
            this.gbIrLinkTestInhouse.ResumeLayout(false);
            this.gbIrLinkTestInhouse.PerformLayout();
            this.gbIRLTtrx50.ResumeLayout(false);
            this.gbIRLTtrx50.PerformLayout();
            this.gbIRLTspeed.ResumeLayout(false);
            this.gbIRLTspeed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarIRLTspeed)).EndInit();
            this.tabIpReg.ResumeLayout(false);
            this.tabIpReg.PerformLayout();
            this.tlpIpReg.ResumeLayout(false);
            this.tlpIpReg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIpReg)).EndInit();
            this.tabFwUpgrade.ResumeLayout(false);
            this.gbFwUpgrade.ResumeLayout(false);
            this.gbSelectTarget.ResumeLayout(false);
            this.gbSelectTarget.PerformLayout();
            this.tabConn.ResumeLayout(false);
            this.tabConn.PerformLayout();
            this.gbBaseStation.ResumeLayout(false);
            this.gbBaseStation.PerformLayout();
            this.gbSelectTrx.ResumeLayout(false);
            this.gbTrxGroup4.ResumeLayout(false);
            this.gbTrxGroup4.PerformLayout();
            this.gbTrxGroup3.ResumeLayout(false);
            this.gbTrxGroup3.PerformLayout();
            this.gbTrxGroup2.ResumeLayout(false);
            this.gbTrxGroup2.PerformLayout();
            this.gbTrxGroup1.ResumeLayout(false);
            this.gbTrxGroup1.PerformLayout();
            this.StatusStrip.ResumeLayout(false);
            this.StatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
