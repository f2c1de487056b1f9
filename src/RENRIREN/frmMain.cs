/*
 * Holds the form's controls and menu items as properties, so that swapping a control instance also
 * moves its event subscriptions. Most properties are plain auto-properties with no wiring. The
 * rest keep a private backing field, and their setter does three things in order: detach the
 * class's handler from the old instance, store the new one, and attach the handler to it.
 * Assigning null therefore only unsubscribes. Assigning the same instance again leaves exactly one
 * subscription, because removal runs before addition. Two of the properties, the stats button and
 * the view-test-report menu item, attach the same click handler, so either control runs the same
 * code.
 */
namespace RENRIREN
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Microsoft.VisualBasic.CompilerServices;

    public partial class frmMain : Form
    {
        /// <summary>
        /// Backing fields for the event-wired properties below. Each field should be changed only
        /// through its property, because writing the field directly skips the detach and attach
        /// steps and leaves the handler bound to whichever control was there before.
        /// </summary>
        private ToolStripMenuItem _ShowAdditionalTRX50SettingsToolStripMenuItem;
        private ToolStripMenuItem _IRLTDefaultToolStripMenuItem;
        private ToolStripMenuItem _IRLTE5ToolStripMenuItem;
        private Button _multiPL;
        private Button _btnIRLTShowStats;
        private ToolStripMenuItem _PingMCUInsteadOfASICToolStripMenuItem;
        private RadioButton _rbTRX50Params;
        private ToolStripMenuItem _PingASICforDMESLToolStripMenuItem;
        private ToolStripMenuItem _PPM4ToolStripMenuItem;
        private ToolStripMenuItem _PPM16ToolStripMenuItem;
        private ToolStripMenuItem _MCMIToolStripMenuItem;
        private ToolStripMenuItem _SetReportsRootDirectoryToolStripMenuItem;
        private ComboBox _ComboBoxSubcell;
        private ToolStripMenuItem _ViewTestReportToolStripMenuItem;
        private ToolStripMenuItem _BSCommandToolStripMenuItem;
        private ToolStripMenuItem _TRX50DumpEEPROMToolStripMenuItem;
        private ToolStripMenuItem _EnableC3ModeToolStripMenuItem;
        private ToolStripMenuItem _DisableC3ModeToolStripMenuItem;
        private ToolStripMenuItem _EnableOldDmModeToolStripMenuItem;

        /// <summary>
        /// Auto-properties like this one only store a reference. Replacing the control subscribes
        /// it to nothing.
        /// </summary>
        internal virtual DataGridViewImageColumn DataGridViewTextBoxColumn1 { get; set; }

        /// <summary>
        /// The getter just returns the field. Assigning a new menu item here moves the Click
        /// subscription from the old item to the new one.
        /// </summary>
        internal virtual ToolStripMenuItem ShowAdditionalTRX50SettingsToolStripMenuItem
        {
            get { return _ShowAdditionalTRX50SettingsToolStripMenuItem; }
            // Synchronized locks on this form instance while the setter runs. Two threads
            // assigning wired properties therefore cannot interleave their detach, store and
            // attach steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate is built on each call. The removal below still works, because
                // delegates over the same method and the same target compare equal.
                EventHandler handler = ShowAdditionalTRX50SettingsToolStripMenuItem_Click;
                // Without this removal, an old menu item that is still alive would keep calling
                // the handler after it has been replaced.
                if (_ShowAdditionalTRX50SettingsToolStripMenuItem != null) _ShowAdditionalTRX50SettingsToolStripMenuItem.Click -= handler;
                _ShowAdditionalTRX50SettingsToolStripMenuItem = value;
                // The null check makes assigning null valid: the old item is detached and nothing
                // new is subscribed.
                if (_ShowAdditionalTRX50SettingsToolStripMenuItem != null) _ShowAdditionalTRX50SettingsToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// Plain menu containers. Replacing either one wires no events.
        /// </summary>
        internal virtual ToolStripMenuItem BaseStationToolStripMenuItem { get; set; }
        internal virtual ToolStripMenuItem SelectIRLTToolStripMenuItem { get; set; }

        /// <summary>
        /// Follows the same detach, store, attach order as the property above, but with its own
        /// click handler.
        /// </summary>
        internal virtual ToolStripMenuItem IRLTDefaultToolStripMenuItem
        {
            get { return _IRLTDefaultToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = IRLTDefaultToolStripMenuItem_Click;
                if (_IRLTDefaultToolStripMenuItem != null) _IRLTDefaultToolStripMenuItem.Click -= handler;
                _IRLTDefaultToolStripMenuItem = value;
                if (_IRLTDefaultToolStripMenuItem != null) _IRLTDefaultToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// Has a click handler separate from the default item, so each of the two menu choices runs
        /// its own method.
        /// </summary>
        internal virtual ToolStripMenuItem IRLTE5ToolStripMenuItem
        {
            get { return _IRLTE5ToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = IRLTE5ToolStripMenuItem_Click;
                if (_IRLTE5ToolStripMenuItem != null) _IRLTE5ToolStripMenuItem.Click -= handler;
                _IRLTE5ToolStripMenuItem = value;
                if (_IRLTE5ToolStripMenuItem != null) _IRLTE5ToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// The list view, its column headers, the tooltip and these dump check boxes carry no
        /// handlers here. Their state is only read or written wherever they are used.
        /// </summary>
        internal virtual ListView lvTrxAckNack { get; set; }
        internal virtual ColumnHeader ColumnHeader5 { get; set; }
        internal virtual ColumnHeader ColumnHeader6 { get; set; }
        internal virtual ColumnHeader ColumnHeader7 { get; set; }
        internal virtual ToolTip ToolTip1 { get; set; }
        internal virtual CheckBox cbTrxDumpInfo { get; set; }
        internal virtual CheckBox cbTrxDumpNack { get; set; }
        internal virtual CheckBox cbTrxDumpAck { get; set; }
        internal virtual CheckBox cbTrxDumpRims { get; set; }
        internal virtual CheckBox cbTrxDumpSamples { get; set; }

        /// <summary>
        /// Wires the button's Click to multiPL_Click, keeping the same order of removal before
        /// addition.
        /// </summary>
        internal virtual Button multiPL
        {
            get { return _multiPL; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = multiPL_Click;
                if (_multiPL != null) _multiPL.Click -= handler;
                _multiPL = value;
                if (_multiPL != null) _multiPL.Click += handler;
            }
        }

        /// <summary>
        /// This button attaches the same handler as ViewTestReportToolStripMenuItem. A click on
        /// either control runs one method, and changing that method changes both.
        /// </summary>
        internal virtual Button btnIRLTShowStats
        {
            get { return _btnIRLTShowStats; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The sender passed to the handler is the Button here but the ToolStripMenuItem
                // for the menu path. Code that casts sender must accept both types.
                EventHandler handler = ViewTestReportToolStripMenuItem_Click;
                if (_btnIRLTShowStats != null) _btnIRLTShowStats.Click -= handler;
                _btnIRLTShowStats = value;
                if (_btnIRLTShowStats != null) _btnIRLTShowStats.Click += handler;
            }
        }

        /// <summary>
        /// Moves the Click subscription to the new item on every assignment, as the other wired
        /// menu items do.
        /// </summary>
        internal virtual ToolStripMenuItem PingMCUInsteadOfASICToolStripMenuItem
        {
            get { return _PingMCUInsteadOfASICToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = PingMCUInsteadOfASICToolStripMenuItem_Click;
                if (_PingMCUInsteadOfASICToolStripMenuItem != null) _PingMCUInsteadOfASICToolStripMenuItem.Click -= handler;
                _PingMCUInsteadOfASICToolStripMenuItem = value;
                if (_PingMCUInsteadOfASICToolStripMenuItem != null) _PingMCUInsteadOfASICToolStripMenuItem.Click += handler;
            }
        }

        internal virtual ToolStripMenuItem TRXToolStripMenuItem { get; set; }

        /// <summary>
        /// Subscribes to CheckedChanged rather than Click. In WinForms this event fires whenever
        /// Checked flips, so it runs both when this button becomes checked and when another button
        /// in the group unchecks it.
        /// </summary>
        internal virtual RadioButton rbTRX50Params
        {
            get { return _rbTRX50Params; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The handler has to read Checked itself to tell which of the two transitions
                // fired.
                EventHandler handler = rbTRX50Params_CheckedChanged;
                if (_rbTRX50Params != null) _rbTRX50Params.CheckedChanged -= handler;
                _rbTRX50Params = value;
                if (_rbTRX50Params != null) _rbTRX50Params.CheckedChanged += handler;
            }
        }

        /// <summary>
        /// The port label and combo box carry no handlers here, so a change in the selected port
        /// raises nothing through these properties.
        /// </summary>
        internal virtual Label lblTrxPort { get; set; }
        internal virtual ComboBox cbTrxPort { get; set; }

        /// <summary>
        /// Same wiring pattern, attached to the Click event of this menu item.
        /// </summary>
        internal virtual ToolStripMenuItem PingASICforDMESLToolStripMenuItem
        {
            get { return _PingASICforDMESLToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = PingASICforDMESLToolStripMenuItem_Click;
                if (_PingASICforDMESLToolStripMenuItem != null) _PingASICforDMESLToolStripMenuItem.Click -= handler;
                _PingASICforDMESLToolStripMenuItem = value;
                if (_PingASICforDMESLToolStripMenuItem != null) _PingASICforDMESLToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// A container item only. Its children, such as the PPM entries below, carry the handlers.
        /// </summary>
        internal virtual ToolStripMenuItem ProtocolToolStripMenuItem { get; set; }

        /// <summary>
        /// PPM4 and PPM16 each attach a separate click handler instead of sharing one.
        /// </summary>
        internal virtual ToolStripMenuItem PPM4ToolStripMenuItem
        {
            get { return _PPM4ToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = PPM4ToolStripMenuItem_Click;
                if (_PPM4ToolStripMenuItem != null) _PPM4ToolStripMenuItem.Click -= handler;
                _PPM4ToolStripMenuItem = value;
                if (_PPM4ToolStripMenuItem != null) _PPM4ToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// Wired independently of PPM4. Replacing one item leaves the other's subscription
        /// untouched.
        /// </summary>
        internal virtual ToolStripMenuItem PPM16ToolStripMenuItem
        {
            get { return _PPM16ToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = PPM16ToolStripMenuItem_Click;
                if (_PPM16ToolStripMenuItem != null) _PPM16ToolStripMenuItem.Click -= handler;
                _PPM16ToolStripMenuItem = value;
                if (_PPM16ToolStripMenuItem != null) _PPM16ToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// Moves the Click subscription on assignment, like the other wired menu items.
        /// </summary>
        internal virtual ToolStripMenuItem MCMIToolStripMenuItem
        {
            get { return _MCMIToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = MCMIToolStripMenuItem_Click;
                if (_MCMIToolStripMenuItem != null) _MCMIToolStripMenuItem.Click -= handler;
                _MCMIToolStripMenuItem = value;
                if (_MCMIToolStripMenuItem != null) _MCMIToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// No handler is attached through this property, so replacing this item subscribes nothing
        /// here.
        /// </summary>
        internal virtual ToolStripMenuItem PingC3ToolStripMenuItem { get; set; }

        /// <summary>
        /// Wires the menu item that handles the reports root directory choice.
        /// </summary>
        internal virtual ToolStripMenuItem SetReportsRootDirectoryToolStripMenuItem
        {
            get { return _SetReportsRootDirectoryToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = SetReportsRootDirectoryToolStripMenuItem_Click;
                if (_SetReportsRootDirectoryToolStripMenuItem != null) _SetReportsRootDirectoryToolStripMenuItem.Click -= handler;
                _SetReportsRootDirectoryToolStripMenuItem = value;
                if (_SetReportsRootDirectoryToolStripMenuItem != null) _SetReportsRootDirectoryToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// The folder dialog and the grid columns below are stored without any event wiring.
        /// </summary>
        internal virtual FolderBrowserDialog ReportsRootDialog { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_Port { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_Hwid { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_Swid { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_IrLedStatus { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_CableDelay { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_Threshold { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_ThresholdMultiplier { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_IqOffset { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_C3Mode { get; set; }
        /// <summary>
        /// The only column here whose name starts with col_ rather than colTrx_. Code that looks
        /// columns up by name must use the name exactly as it stands.
        /// </summary>
        internal virtual DataGridViewTextBoxColumn col_OldDmMode { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_Noise { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_SNRMult { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_HwStatus { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_SwStatus { get; set; }
        internal virtual DataGridViewTextBoxColumn colTrx_Type { get; set; }
        /// <summary>
        /// A button column. Clicks in its cells reach the grid's own cell events, not a Click
        /// subscription on this property.
        /// </summary>
        internal virtual DataGridViewButtonColumn colTrx_Details { get; set; }
        internal virtual Label lblPingDmPayload { get; set; }
        internal virtual TextBox txtPingDmPayload { get; set; }

        /// <summary>
        /// Wires two events on one combo box. Both are removed from the old instance before either
        /// is added to the new one.
        /// </summary>
        internal virtual ComboBox ComboBoxSubcell
        {
            get { return _ComboBoxSubcell; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Both delegates are built before the swap so the same pair is used for removal
                // and for addition.
                EventHandler dropDownHandler = ComboBoxSubcell_DropDown;
                EventHandler selectionHandler = ComboBoxSubcell_SelectedIndexChanged;
                // One null check covers both removals, so a null old value skips them together.
                if (_ComboBoxSubcell != null)
                {
                    _ComboBoxSubcell.DropDown -= dropDownHandler;
                    _ComboBoxSubcell.SelectedIndexChanged -= selectionHandler;
                }
                _ComboBoxSubcell = value;
                // DropDown fires when the list opens, before any choice is made.
                // SelectedIndexChanged fires after the selection changes, and also when code sets
                // the index.
                if (_ComboBoxSubcell != null)
                {
                    _ComboBoxSubcell.DropDown += dropDownHandler;
                    _ComboBoxSubcell.SelectedIndexChanged += selectionHandler;
                }
            }
        }

        /// <summary>
        /// Attaches the same handler as btnIRLTShowStats. Replacing this menu item leaves the
        /// button's subscription untouched, because each control keeps its own backing field.
        /// </summary>
        internal virtual ToolStripMenuItem ViewTestReportToolStripMenuItem
        {
            get { return _ViewTestReportToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = ViewTestReportToolStripMenuItem_Click;
                if (_ViewTestReportToolStripMenuItem != null) _ViewTestReportToolStripMenuItem.Click -= handler;
                _ViewTestReportToolStripMenuItem = value;
                if (_ViewTestReportToolStripMenuItem != null) _ViewTestReportToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// Wires this menu item's Click through the same detach, store, attach setter.
        /// </summary>
        internal virtual ToolStripMenuItem BSCommandToolStripMenuItem
        {
            get { return _BSCommandToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = BSCommandToolStripMenuItem_Click;
                if (_BSCommandToolStripMenuItem != null) _BSCommandToolStripMenuItem.Click -= handler;
                _BSCommandToolStripMenuItem = value;
                if (_BSCommandToolStripMenuItem != null) _BSCommandToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// Grid columns stored without wiring. Changing them affects layout and data only.
        /// </summary>
        internal virtual DataGridViewTextBoxColumn ColumnIndex { get; set; }
        internal virtual DataGridViewImageColumn DataGridViewImageColumn1 { get; set; }
        internal virtual DataGridViewTextBoxColumn DataGridViewTextBoxColumn2 { get; set; }
        internal virtual DataGridViewTextBoxColumn DataGridViewTextBoxColumn3 { get; set; }
        internal virtual DataGridViewTextBoxColumn DataGridViewTextBoxColumn5 { get; set; }
        internal virtual DataGridViewTextBoxColumn DataGridViewTextBoxColumn4 { get; set; }
        internal virtual DataGridViewTextBoxColumn DataGridViewTextBoxColumn6 { get; set; }
        internal virtual DataGridViewTextBoxColumn DataGridViewTextBoxColumn7 { get; set; }
        /// <summary>
        /// Typed as a DataGridViewCheckBoxColumn, so its cells hold check states rather than text.
        /// Code reading cell values should expect that.
        /// </summary>
        internal virtual DataGridViewCheckBoxColumn DataGridViewTextBoxColumn8 { get; set; }
        internal virtual DataGridViewTextBoxColumn DataGridViewTextBoxColumn9 { get; set; }
        /// <summary>
        /// A container item with no handler of its own.
        /// </summary>
        internal virtual ToolStripMenuItem TRX50ToolStripMenuItem { get; set; }

        /// <summary>
        /// Moves the Click subscription with the item, like the other wired menu items.
        /// </summary>
        internal virtual ToolStripMenuItem TRX50DumpEEPROMToolStripMenuItem
        {
            get { return _TRX50DumpEEPROMToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = TRX50DumpEEPROMToolStripMenuItem_Click;
                if (_TRX50DumpEEPROMToolStripMenuItem != null) _TRX50DumpEEPROMToolStripMenuItem.Click -= handler;
                _TRX50DumpEEPROMToolStripMenuItem = value;
                if (_TRX50DumpEEPROMToolStripMenuItem != null) _TRX50DumpEEPROMToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// A plain menu item, stored without any handler.
        /// </summary>
        internal virtual ToolStripMenuItem ToolStripMenuItem1 { get; set; }

        /// <summary>
        /// Enable and disable are two separate items with separate handlers, not one toggle.
        /// </summary>
        internal virtual ToolStripMenuItem EnableC3ModeToolStripMenuItem
        {
            get { return _EnableC3ModeToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = EnableC3ModeToolStripMenuItem_Click;
                if (_EnableC3ModeToolStripMenuItem != null) _EnableC3ModeToolStripMenuItem.Click -= handler;
                _EnableC3ModeToolStripMenuItem = value;
                if (_EnableC3ModeToolStripMenuItem != null) _EnableC3ModeToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// Wired independently of the enable item, using the same order of removal before addition.
        /// </summary>
        internal virtual ToolStripMenuItem DisableC3ModeToolStripMenuItem
        {
            get { return _DisableC3ModeToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = DisableC3ModeToolStripMenuItem_Click;
                if (_DisableC3ModeToolStripMenuItem != null) _DisableC3ModeToolStripMenuItem.Click -= handler;
                _DisableC3ModeToolStripMenuItem = value;
                if (_DisableC3ModeToolStripMenuItem != null) _DisableC3ModeToolStripMenuItem.Click += handler;
            }
        }

        /// <summary>
        /// Stored without wiring, like ToolStripMenuItem1.
        /// </summary>
        internal virtual ToolStripMenuItem ToolStripMenuItem4 { get; set; }

        /// <summary>
        /// The last wired property. It follows the same detach, store, attach sequence under the
        /// instance lock.
        /// </summary>
        internal virtual ToolStripMenuItem EnableOldDmModeToolStripMenuItem
        {
            get { return _EnableOldDmModeToolStripMenuItem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = EnableOldDmModeToolStripMenuItem_Click;
                if (_EnableOldDmModeToolStripMenuItem != null) _EnableOldDmModeToolStripMenuItem.Click -= handler;
                _EnableOldDmModeToolStripMenuItem = value;
                if (_EnableOldDmModeToolStripMenuItem != null) _EnableOldDmModeToolStripMenuItem.Click += handler;
            }
        }
    }
}
