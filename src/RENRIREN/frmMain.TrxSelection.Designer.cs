namespace RENRIREN
{
    public partial class frmMain : global::System.Windows.Forms.Form
    {
        private global::System.Windows.Forms.ToolStripMenuItem _ExitToolStripMenuItem;
        private global::System.Windows.Forms.Button _btnBaseStationConnect;
        private global::System.Windows.Forms.ComboBox _cbBsConnection;
        private global::System.Windows.Forms.Button _btnBaseStationReboot;
        private global::System.Windows.Forms.TabControl _tabTrxAndConn;

        internal virtual global::System.Windows.Forms.MenuStrip MenuStrip1 { get; set; }

        internal virtual global::System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem { get; set; }

        internal virtual global::System.Windows.Forms.ToolStripMenuItem SettingsToolStripMenuItem { get; set; }

        internal virtual global::System.Windows.Forms.ToolStripMenuItem HelpToolStripMenuItem { get; set; }

        internal virtual global::System.Windows.Forms.GroupBox gbInfra { get; set; }

        internal virtual global::System.Windows.Forms.GroupBox gbSelectTrx { get; set; }

        internal virtual global::System.Windows.Forms.GroupBox gbBaseStation { get; set; }

        /// <summary>
        /// Group 1 holds transceivers 1 to 8. Groups 2, 3 and 4 hold 9 to 16, 17 to 24 and 25 to
        /// 32, for 32 in total.
        /// </summary>
        internal virtual global::System.Windows.Forms.GroupBox gbTrxGroup1 { get; set; }

        /// <summary>
        /// Each group has its own group checkbox beside the eight per-transceiver checkboxes. The
        /// checkbox has no handler wired in this file.
        /// </summary>
        internal virtual global::System.Windows.Forms.CheckBox cbTrxGroup1 { get; set; }

        /// <summary>
        /// Every transceiver has a label and checkbox pair with matching numbers. For example,
        /// lblTrx8 belongs to cbTrx8.
        /// </summary>
        internal virtual global::System.Windows.Forms.Label lblTrx8 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx8 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx7 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx7 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx6 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx6 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx5 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx5 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx4 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx4 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx3 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx3 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx2 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx2 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx1 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx1 { get; set; }

        internal virtual global::System.Windows.Forms.GroupBox gbTrxGroup4 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx32 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx32 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx31 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx31 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx30 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx30 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx29 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx29 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx28 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx28 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx27 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx27 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx26 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx26 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx25 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx25 { get; set; }

        /// <summary>
        /// cbTrxGroup4 is declared after its transceivers, unlike group 1, but it serves the same
        /// role for transceivers 25 to 32.
        /// </summary>
        internal virtual global::System.Windows.Forms.CheckBox cbTrxGroup4 { get; set; }

        internal virtual global::System.Windows.Forms.GroupBox gbTrxGroup3 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx24 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx24 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx23 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx23 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx22 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx22 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx21 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx21 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx20 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx20 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx19 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx19 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx18 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx18 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx17 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx17 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrxGroup3 { get; set; }

        internal virtual global::System.Windows.Forms.GroupBox gbTrxGroup2 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx16 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx16 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx15 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx15 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx14 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx14 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx13 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx13 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx12 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx12 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx11 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx11 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx10 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx10 { get; set; }

        internal virtual global::System.Windows.Forms.Label lblTrx9 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrx9 { get; set; }

        internal virtual global::System.Windows.Forms.CheckBox cbTrxGroup2 { get; set; }

        internal virtual global::System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem
        {
            get
            {
                return _ExitToolStripMenuItem;
            }

            // Synchronized takes a lock on this form instance for the whole setter. Two threads
            // assigning at once cannot interleave the detach, store and attach steps.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate is built on every set. Removing it from the old control still
                // works because delegates for the same target and method compare equal.
                global::System.EventHandler handler = new global::System.EventHandler(ExitToolStripMenuItem_Click);
                // Detach from the previous control first. Otherwise the replaced menu item would
                // keep calling ExitToolStripMenuItem_Click after it is swapped out.
                if (_ExitToolStripMenuItem != null)
                {
                    _ExitToolStripMenuItem.Click -= handler;
                }

                // Assigning null leaves the property empty with no handler attached to anything.
                // Assigning the same item again detaches and reattaches, so Click ends up
                // subscribed once, not twice.
                _ExitToolStripMenuItem = value;
                if (_ExitToolStripMenuItem != null)
                {
                    _ExitToolStripMenuItem.Click += handler;
                }
            }
        }

        /// <summary>
        /// Auto-properties like this one carry no event wiring. Swapping the button in this file
        /// does not attach any click handler.
        /// </summary>
        internal virtual global::System.Windows.Forms.GroupBox gbIrLinkTestInhouse { get; set; }

        internal virtual global::System.Windows.Forms.Button btnIrLinkTest_Inh { get; set; }

        /// <summary>
        /// Same wiring as the exit item: btnBaseStationConnect_Click follows whichever button is
        /// stored here.
        /// </summary>
        internal virtual global::System.Windows.Forms.Button btnBaseStationConnect
        {
            get
            {
                return _btnBaseStationConnect;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler handler = new global::System.EventHandler(btnBaseStationConnect_Click);
                // Skipping this removal would leave a discarded button still triggering a connect
                // attempt.
                if (_btnBaseStationConnect != null)
                {
                    _btnBaseStationConnect.Click -= handler;
                }

                _btnBaseStationConnect = value;
                if (_btnBaseStationConnect != null)
                {
                    _btnBaseStationConnect.Click += handler;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Label lblBsName { get; set; }

        internal virtual global::System.Windows.Forms.Label lblBsAddress { get; set; }

        /// <summary>
        /// Wires KeyPress rather than a selection event, so cbBsConnection_KeyPress sees typed keys
        /// on the connection combo box.
        /// </summary>
        internal virtual global::System.Windows.Forms.ComboBox cbBsConnection
        {
            get
            {
                return _cbBsConnection;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.Windows.Forms.KeyPressEventHandler handler = new global::System.Windows.Forms.KeyPressEventHandler(cbBsConnection_KeyPress);
                // Unhooking the old combo box keeps a replaced box from still feeding key presses
                // into the handler.
                if (_cbBsConnection != null)
                {
                    _cbBsConnection.KeyPress -= handler;
                }

                _cbBsConnection = value;
                if (_cbBsConnection != null)
                {
                    _cbBsConnection.KeyPress += handler;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Label lblBsType { get; set; }

        /// <summary>
        /// The station type, software id, hardware id, name and connection are shown in text boxes,
        /// each next to its describing label.
        /// </summary>
        internal virtual global::System.Windows.Forms.TextBox txtBsType { get; set; }

        internal virtual global::System.Windows.Forms.Label lblBsSwid { get; set; }

        internal virtual global::System.Windows.Forms.TextBox txtBsSwid { get; set; }

        internal virtual global::System.Windows.Forms.Label lblBsHwid { get; set; }

        internal virtual global::System.Windows.Forms.TextBox txtBsHwid { get; set; }

        /// <summary>
        /// Reboot is wired like Connect. Each stored button raises btnBaseStationReboot_Click, and
        /// a replaced one stops doing so.
        /// </summary>
        internal virtual global::System.Windows.Forms.Button btnBaseStationReboot
        {
            get
            {
                return _btnBaseStationReboot;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler handler = new global::System.EventHandler(btnBaseStationReboot_Click);
                if (_btnBaseStationReboot != null)
                {
                    _btnBaseStationReboot.Click -= handler;
                }

                _btnBaseStationReboot = value;
                if (_btnBaseStationReboot != null)
                {
                    _btnBaseStationReboot.Click += handler;
                }
            }
        }

        internal virtual global::System.Windows.Forms.TextBox txtBsName { get; set; }

        internal virtual global::System.Windows.Forms.TextBox txtBsConnection { get; set; }

        /// <summary>
        /// SelectedIndexChanged is hooked so tabTrxAndConn_SelectedIndexChanged runs whenever the
        /// user switches between tabTrx and tabConn.
        /// </summary>
        internal virtual global::System.Windows.Forms.TabControl tabTrxAndConn
        {
            get
            {
                return _tabTrxAndConn;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler handler = new global::System.EventHandler(tabTrxAndConn_SelectedIndexChanged);
                // Detach before replacing so a previous tab control cannot raise the handler
                // alongside the new one.
                if (_tabTrxAndConn != null)
                {
                    _tabTrxAndConn.SelectedIndexChanged -= handler;
                }

                _tabTrxAndConn = value;
                if (_tabTrxAndConn != null)
                {
                    _tabTrxAndConn.SelectedIndexChanged += handler;
                }
            }
        }

        internal virtual global::System.Windows.Forms.TabPage tabTrx { get; set; }

        internal virtual global::System.Windows.Forms.TabPage tabConn { get; set; }

        /// <summary>
        /// Connection status text and ProgBar report the progress of station operations on the
        /// form.
        /// </summary>
        internal virtual global::System.Windows.Forms.TextBox txtConnectionStatus { get; set; }

        internal virtual global::System.Windows.Forms.ProgressBar ProgBar { get; set; }
    }
}
