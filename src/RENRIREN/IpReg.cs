/*
 * Runs a DHCP-style responder that listens on one local IPv4 address, tracks each device by MAC
 * address and shows the devices in the main form's grid for editing. The constructor picks the
 * address through GetLocalIP, binds a UDP socket to port 67 and starts a background worker. The
 * worker's DoWork loop receives each datagram and passes it to ProcessPacket under the
 * mTableValues lock, then reports a copy of the updated entry to ProgressChanged, which writes it
 * into the grid. UI calls move a row's status through its save cycle: CellBeginEdit, then
 * CellEndEdit, then SaveSettings and SetSecsToFinish. The next request from a COMMITED device
 * makes ProcessPacket broadcast an OFFER or ACK built by CreateResponsePacket. Cancel closes the
 * socket and disposes the worker; RunWorkerCompleted restarts it only after an exception.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.VisualBasic;
using RENRIREN.My.Resources;
using Microsoft.VisualBasic.CompilerServices;

namespace RENRIREN
{
    public class IpReg
    {
        /// <summary>
        /// Inclusive bounds for an interval, enforced by CellEndEdit and RowValuesValid.
        /// SetSecsToFinish multiplies the interval by 60 to get seconds, and CreateResponsePacket
        /// narrows it to ushort, which these bounds keep in range.
        /// </summary>
        private const int INTERVAL_MIN = 1;
        private const int INTERVAL_MAX = 255;

        /// <summary>
        /// Backing field for mWorker. Always assign through the property so the three event
        /// handlers move with the worker.
        /// </summary>
        private BackgroundWorker _mWorker;
        /// <summary>
        /// Starts as the local address on port 67 used for Bind. Each Receive in the worker loop
        /// passes it by ref and overwrites it with the sender's endpoint.
        /// </summary>
        private IPEndPoint _Client;
        /// <summary>
        /// Limited-broadcast destination on port 68, the DHCP client port. Every response is sent
        /// here rather than back to the sender's endpoint.
        /// </summary>
        private IPEndPoint _Broadcast;
        /// <summary>
        /// The single socket used both to receive requests and to send responses. Cancel closes it
        /// to end the blocking Receive.
        /// </summary>
        private UdpClient _UDPClient;
        private UdpClient _UDPServer;

        private ToolStripMenuItem[] NICmenuItems = new ToolStripMenuItem[1];
        // number of active nics will dynamically grow in this
        private IPAddress mIPAddress;

        /// <summary>
        /// Cell whose edit failed validation in CellEndEdit. col 0 means nothing is pending,
        /// because column 0 is the INDEX column and is never edited. CellSelectionChanged reads it
        /// and clears it.
        /// </summary>
        private TableCell mEditedCell;
        private DHCPpacket mCurrentDHCPPacket;
        /// <summary>
        /// Latest packet per MAC address, at the same indexes as mTableValues. A null slot 0 marks
        /// the empty state, so the first packet fills that slot instead of growing the array.
        /// </summary>
        private DHCPpacket[] mDHCPPackets = new DHCPpacket[1];
        /// <summary>
        /// Reply built by CreateResponsePacket and sent straight after by ProcessPacket, both on
        /// the worker thread. It is overwritten for every reply.
        /// </summary>
        private DHCPpacket mAnswerDHCPPacket;

        /// <summary>
        /// Display and edit state for each tracked device, at the same indexes as mDHCPPackets and
        /// as the grid's INDEX column. The worker, ProgressChanged and CellBeginEdit all lock on
        /// this array object.
        /// </summary>
        private TableValues[] mTableValues = new TableValues[1];
        /// <summary>
        /// Set by the worker loop or ProgressChanged when they fail. RunWorkerCompleted uses it to
        /// decide whether to log and restart.
        /// </summary>
        private Exception mException;
        /// <summary>
        /// While CellSelectionChanged is moving the selection itself, this flag makes any nested
        /// call return false at once.
        /// </summary>
        private bool mSelectingEditedCell;

        /// <summary>
        /// The setter moves the ProgressChanged, DoWork and RunWorkerCompleted handlers from the
        /// old worker to the new one. Removing freshly created delegates works because delegates
        /// compare equal by target and method. Setting null only unhooks the handlers, which Cancel
        /// relies on.
        /// </summary>
        private BackgroundWorker mWorker
        {
            get
            {
                return _mWorker;
            }
            // Locks on this instance, so two assignments cannot interleave their unhook and hook
            // steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                ProgressChangedEventHandler ev1 = new ProgressChangedEventHandler(ProgressChanged);
                DoWorkEventHandler ev2 = new DoWorkEventHandler(mWorker_DoWork);
                RunWorkerCompletedEventHandler ev3 = new RunWorkerCompletedEventHandler(RunWorkerCompleted);
                if (_mWorker != null)
                {
                    _mWorker.ProgressChanged -= ev1;
                    _mWorker.DoWork -= ev2;
                    _mWorker.RunWorkerCompleted -= ev3;
                }

                _mWorker = value;
                if (_mWorker != null)
                {
                    _mWorker.ProgressChanged += ev1;
                    _mWorker.DoWork += ev2;
                    _mWorker.RunWorkerCompleted += ev3;
                }
            }
        }

        /// <summary>
        /// Reads the worker made by the constructor. The constructor makes none when no local
        /// address is found, and Cancel sets the worker to null.
        /// </summary>
        public bool Busy
        {
            get
            {
                return mWorker.IsBusy;
            }
        }

        /// <summary>
        /// The IPv4 address chosen by GetLocalIP and bound by the constructor, or null when none
        /// was found.
        /// </summary>
        public IPAddress IpAddr
        {
            get
            {
                return mIPAddress;
            }
        }

        /// <summary>
        /// Picks the address and hides the countdown controls. It then either shows the no-network
        /// label and stops, or binds the socket and starts the receive loop. The worker is started
        /// last, so DoWork never sees an unbound socket.
        /// </summary>
        public IpReg()
        {
            try
            {
                // GetLocalIP also rebuilds the interface menu, so that runs before any other
                // setup.
                mIPAddress = GetLocalIP();
                RENRIREN.My.MyProject.Forms.frmMain.IpRegTimer.Enabled = false;
                RENRIREN.My.MyProject.Forms.frmMain.ProgBarIpReg.Visible = false;
                RENRIREN.My.MyProject.Forms.frmMain.labIpRegTimeLeft.Visible = false;
                // With no address there is no socket and no worker. The grid is hidden and
                // labNetwork is shown instead.
                if (mIPAddress == null)
                {
                    RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.Visible = false;
                    RENRIREN.My.MyProject.Forms.frmMain.labNetwork.Visible = true;
                    return;
                }
                RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.Visible = true;
                RENRIREN.My.MyProject.Forms.frmMain.labNetwork.Visible = false;
                // Port 67 is the DHCP server port. Binding to the chosen address, not to any
                // address, ties the listener to that interface's address.
                this._Client = new IPEndPoint(this.mIPAddress, 67);
                this._UDPClient = new UdpClient();
                // ReuseAddress must be set before Bind to take effect. It lets the bind succeed
                // when another socket already uses this address and port.
                this._UDPClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                this._UDPClient.Client.Bind(this._Client);
                this._Broadcast = new IPEndPoint(IPAddress.Parse("255.255.255.255"), 68);
                // Assigning through the property hooks the three handlers before RunWorkerAsync
                // starts the loop.
                this.mWorker = new BackgroundWorker();
                this.mWorker.WorkerReportsProgress = true;
                this.mWorker.WorkerSupportsCancellation = true;
                this.mWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Closes a socket created before the failure, then passes the exception on to the
                // caller.
                this._UDPClient?.Close();
                throw ex;
            }
        }

        public IPAddress GetLocalIP()
        {
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            IPAddress iPAddress = null;
            int nicCount = 0;
            int checkedIndex = 0;
            bool noneFound = true;
            // Nothing to list, so the menu is left as it was and null means no network.
            if (allNetworkInterfaces == null || allNetworkInterfaces.Length < 1)
            {
                return null;
            }
            // The menu and NICmenuItems are reset together, so positions in NICmenuItems match
            // nicCount.
            RENRIREN.My.MyProject.Forms.frmMain.ActiveNetworkInterfaceToolStripMenuItem1.DropDownItems.Clear();
            this.NICmenuItems = new ToolStripMenuItem[]
            {
            null
            };
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus == OperationalStatus.Up && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    // Only InterNetwork (IPv4) addresses are listed. Other addresses of the same
                    // interface are skipped.
                    int lastAddress = networkInterface.GetIPProperties().UnicastAddresses.Count - 1;
                    for (int j = 0; j <= lastAddress; j++)
                    {
                        IPAddress address = networkInterface.GetIPProperties().UnicastAddresses[j].Address;
                        if (address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            // The first IPv4 address found is the fallback when no saved interface
                            // matches.
                            if (nicCount == 0)
                            {
                                checkedIndex = nicCount;
                                iPAddress = address;
                            }
                            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
                            // The physical address string is the key that HandleNIC_Click and
                            // Settings.NIC compare against. An interface with several IPv4
                            // addresses therefore yields several items with the same Name.
                            toolStripMenuItem.Name = networkInterface.GetPhysicalAddress().ToString();
                            toolStripMenuItem.Text = address.ToString() + " - " + networkInterface.Description;
                            // Binary, case-sensitive comparison. If one interface has several IPv4
                            // addresses, each of them matches and the last one wins.
                            if (Operators.CompareString(RENRIREN.My.MySettingsProperty.Settings.NIC, networkInterface.GetPhysicalAddress().ToString(), false) == 0)
                            {
                                checkedIndex = nicCount;
                                iPAddress = address;
                            }
                            RENRIREN.My.MyProject.Forms.frmMain.ActiveNetworkInterfaceToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { toolStripMenuItem });
                            toolStripMenuItem.Click += new EventHandler(HandleNIC_Click);
                            // Slot 0 is filled in place for the first item. Only later items grow
                            // the array to nicCount + 1, which keeps its length equal to the item
                            // count.
                            if (NICmenuItems[0] != null)
                            {
                                NICmenuItems = (ToolStripMenuItem[])Utils.CopyArray(NICmenuItems, new ToolStripMenuItem[checked(nicCount + 1)]);
                            }
                            NICmenuItems[nicCount] = toolStripMenuItem;
                            checked { nicCount++; }
                            noneFound = false;
                        }
                    }
                }
            }
            // noneFound stays true unless an IPv4 address was seen, so null here means no usable
            // interface and no checked item.
            if (noneFound == true)
            {
                RENRIREN.My.MyProject.Forms.frmMain.ActiveNetworkInterfaceToolStripMenuItem1.Text = "No active network interfaces found";
                return null;
            }
            RENRIREN.My.MyProject.Forms.frmMain.ActiveNetworkInterfaceToolStripMenuItem1.Text = "Active network interface";
            // checkedIndex points at a filled slot here, because noneFound is false.
            NICmenuItems[checkedIndex].Checked = true;

            return iPAddress;
        }

        /// <summary>
        /// Finds or adds the entry for the packet's MAC address, updates it according to its status
        /// and returns its index. It is called only from the worker loop while the mTableValues
        /// lock is held. In the COMMITED case it also builds and broadcasts the reply. Unknown MACs
        /// are appended, so indexes stay stable for the life of this object and match the INDEX
        /// column.
        /// </summary>
        private int ProcessPacket(DHCPpacket packet)
        {
            bool knownDHCPPacket = false;
            int idx = 0;

            // Linear search by MAC with a binary string compare. If the loop ends without a match,
            // idx equals the array length, which is where the new entry goes.
            if (mDHCPPackets[0] != null)
            {
                for (idx = 0; idx <= mDHCPPackets.Length - 1; idx++)
                {
                    if (Operators.CompareString(packet.MacAddress, mDHCPPackets[idx].MacAddress, false) == 0)
                    {
                        knownDHCPPacket = true;
                        break;
                    }
                }
            }
            if (!knownDHCPPacket)
            {
                // Example: with 3 known devices idx is 3, both arrays grow to 4 and the new table
                // entry starts NORMAL. While slot 0 is still null nothing grows and the packet
                // takes slot 0, whose default status is already NORMAL.
                if (mDHCPPackets[0] != null)
                {
                    mDHCPPackets = (DHCPpacket[])Utils.CopyArray(mDHCPPackets, new DHCPpacket[idx + 1]);
                    mTableValues = (TableValues[])Utils.CopyArray(mTableValues, new TableValues[idx + 1]);
                    mTableValues[idx].status = IpReg.eStatus.NORMAL;
                }
                idx = mDHCPPackets.Length - 1;
            }

            // The stored packet is replaced on every arrival, so mDHCPPackets holds the latest one
            // for that MAC.
            mDHCPPackets[idx] = packet;
            switch (this.mTableValues[idx].status)
            {
                // Uncommitted edits stay in the usr fields. Only the device's reported values are
                // refreshed, and the icon shows whether the edits still differ from them.
                case IpReg.eStatus.UNCOMMITED:
                    mTableValues[idx].bsHostname = packet.Hostname;
                    mTableValues[idx].bsIpaddr = packet.IpAddress;
                    mTableValues[idx].bsSubnetmask = packet.SubnetMask;
                    mTableValues[idx].bsGateway = packet.Gateway;
                    mTableValues[idx].bsMacaddr = packet.MacAddress;
                    mTableValues[idx].bsInterval = packet.EllatiaInterval;
                    mTableValues[idx].bsStatic = packet.EllatiaStatic;
                    mTableValues[idx].bsLastcomm = packet.LastComm;
                    mTableValues[idx].bsLastcommAsDate = packet.LastCommAsDate;
                    if (valsChanged(idx))
                    {
                        mTableValues[idx].applied = Resources.applied_modified;
                        break;
                    }
                    mTableValues[idx].applied = Resources.applied_normal;
                    break;
                // Saved settings: the reply goes out in answer to this request. The bs fields then
                // take the user's values, so later comparisons treat those as what the device now
                // has. ProgressChanged picks up RSP_SENT.
                case IpReg.eStatus.COMMITED:
                    mTableValues[idx].bsHostname = packet.Hostname;
                    mTableValues[idx].bsIpaddr = packet.IpAddress;
                    mTableValues[idx].bsSubnetmask = packet.SubnetMask;
                    mTableValues[idx].bsGateway = packet.Gateway;
                    mTableValues[idx].bsMacaddr = packet.MacAddress;
                    mTableValues[idx].bsInterval = packet.EllatiaInterval;
                    mTableValues[idx].bsStatic = packet.EllatiaStatic;
                    mTableValues[idx].bsLastcomm = packet.LastComm;
                    mTableValues[idx].bsLastcommAsDate = packet.LastCommAsDate;
                    CreateResponsePacket(idx);
                    // Waits 100 ms on the worker thread before answering. This also delays the
                    // next Receive by the same time.
                    Thread.Sleep(100);
                    this._UDPClient.Send(this.mAnswerDHCPPacket.Raw, this.mAnswerDHCPPacket.Raw.Length, this._Broadcast);
                    mTableValues[idx].status = IpReg.eStatus.RSP_SENT;
                    mTableValues[idx].applied = Resources.applied_normal;
                    // These overwrite the values just copied from the packet, so the row shows as
                    // applied without waiting for the device to report back.
                    mTableValues[idx].bsIpaddr = mTableValues[idx].usrIpaddr;
                    mTableValues[idx].bsSubnetmask = mTableValues[idx].usrSubnetmask;
                    mTableValues[idx].bsGateway = mTableValues[idx].usrGateway;
                    mTableValues[idx].bsInterval = mTableValues[idx].usrInterval;
                    mTableValues[idx].bsStatic = mTableValues[idx].usrStatic;
                    break;
                // Same as UNCOMMITED: the cell being edited is not overwritten, and no reply is
                // sent while editing.
                case IpReg.eStatus.EDITING:
                    mTableValues[idx].bsHostname = packet.Hostname;
                    mTableValues[idx].bsIpaddr = packet.IpAddress;
                    mTableValues[idx].bsSubnetmask = packet.SubnetMask;
                    mTableValues[idx].bsGateway = packet.Gateway;
                    mTableValues[idx].bsMacaddr = packet.MacAddress;
                    mTableValues[idx].bsInterval = packet.EllatiaInterval;
                    mTableValues[idx].bsStatic = packet.EllatiaStatic;
                    mTableValues[idx].bsLastcomm = packet.LastComm;
                    mTableValues[idx].bsLastcommAsDate = packet.LastCommAsDate;
                    if (valsChanged(idx))
                    {
                        mTableValues[idx].applied = Resources.applied_modified;
                        break;
                    }
                    mTableValues[idx].applied = Resources.applied_normal;
                    break;
                // NORMAL and RSP_SENT: the device's values also become the user values and every
                // changed flag is cleared, so the row mirrors the device.
                default:
                    mTableValues[idx].applied = Resources.applied_normal;
                    mTableValues[idx].bsHostname = packet.Hostname;
                    mTableValues[idx].bsIpaddr = packet.IpAddress;
                    mTableValues[idx].bsSubnetmask = packet.SubnetMask;
                    mTableValues[idx].bsGateway = packet.Gateway;
                    mTableValues[idx].bsMacaddr = packet.MacAddress;
                    mTableValues[idx].bsInterval = packet.EllatiaInterval;
                    mTableValues[idx].bsStatic = packet.EllatiaStatic;
                    mTableValues[idx].bsLastcomm = packet.LastComm;
                    mTableValues[idx].bsLastcommAsDate = packet.LastCommAsDate;
                    mTableValues[idx].changedIpaddr = false;
                    mTableValues[idx].changedGateway = false;
                    mTableValues[idx].changedSubnetmask = false;
                    mTableValues[idx].changedInterval = false;
                    mTableValues[idx].changedStatic = false;
                    mTableValues[idx].usrIpaddr = packet.IpAddress;
                    mTableValues[idx].usrGateway = packet.Gateway;
                    mTableValues[idx].usrSubnetmask = packet.SubnetMask;
                    mTableValues[idx].usrInterval = packet.EllatiaInterval;
                    mTableValues[idx].usrStatic = packet.EllatiaStatic;
                    break;
            }
            return idx;
        }

        private bool valsChanged(int index)
        {
            bool changed = false;
            if (Operators.CompareString(this.mTableValues[index].usrIpaddr, this.mTableValues[index].bsIpaddr, false) == 0)
            {
                this.mTableValues[index].changedIpaddr = false;
            }
            else
            {
                this.mTableValues[index].changedIpaddr = true;
                changed = true;
            }
            if (Operators.CompareString(this.mTableValues[index].usrSubnetmask, this.mTableValues[index].bsSubnetmask, false) == 0)
            {
                this.mTableValues[index].changedSubnetmask = false;
            }
            else
            {
                this.mTableValues[index].changedSubnetmask = true;
                changed = true;
            }
            if (Operators.CompareString(this.mTableValues[index].usrGateway, this.mTableValues[index].bsGateway, false) == 0)
            {
                this.mTableValues[index].changedGateway = false;
            }
            else
            {
                this.mTableValues[index].changedGateway = true;
                changed = true;
            }
            if (this.mTableValues[index].usrInterval == this.mTableValues[index].bsInterval)
            {
                this.mTableValues[index].changedInterval = false;
            }
            else
            {
                this.mTableValues[index].changedInterval = true;
                changed = true;
            }
            if (this.mTableValues[index].usrStatic == this.mTableValues[index].bsStatic)
            {
                this.mTableValues[index].changedStatic = false;
            }
            else
            {
                this.mTableValues[index].changedStatic = true;
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Runs until cancelled or until an exception. Each datagram is parsed and processed under
        /// the mTableValues lock, and a copy of its entry is reported to the UI. Any exception is
        /// stored in mException and ends the loop. That includes the one raised when Cancel closes
        /// the socket during Receive.
        /// </summary>
        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                while (true)
                {
                    // Blocks until a datagram arrives. _Client is passed by ref and receives the
                    // sender's endpoint.
                    byte[] Content = this._UDPClient.Receive(ref this._Client);
                    string ClientEndPoint;
                    DHCPpacket packet;

                    ClientEndPoint = this._UDPClient.Client.LocalEndPoint.ToString();
                    packet = new DHCPpacket(Content);
                    // Checked after Receive returns, because a cancel request alone does not
                    // interrupt a blocking Receive.
                    if (mWorker.CancellationPending)
                        return;
                    // Only packets whose EllatiaKeyValid is true are tracked. Any other DHCP
                    // traffic on the segment is ignored.
                    if (packet.EllatiaKeyValid)
                    {
                        int idx;
                        TableValues tableValues;
                        // The lock object is copied into a local so Exit releases the same object
                        // Enter took. This matters because ProcessPacket may replace mTableValues
                        // with a larger array.
                        TableValues[] lockedValues = this.mTableValues;
                        Monitor.Enter(lockedValues);
                        try
                        {
                            idx = this.ProcessPacket(packet);
                            // TableValues is a struct, so this is a copy. The UI gets a snapshot
                            // that later worker updates do not change, apart from the bsLastcomm
                            // array it shares.
                            tableValues = this.mTableValues[idx];
                        }
                        finally
                        {
                            Monitor.Exit(lockedValues);
                        }
                        // UserState is an object[] holding the index and then the TableValues, and
                        // ProgressChanged unpacks it in that order. The percentage is not used.
                        this.mWorker.ReportProgress(0, new object[]
                        {
                            idx,
                            tableValues
                        });
                    }
                    if (mWorker.CancellationPending)
                        return;
                }
            }
            catch (Exception ex)
            {
                // Kept for RunWorkerCompleted. CancelAsync marks the worker as cancelled before
                // the method returns.
                this.mException = ex;
                if (this.mWorker != null)
                {
                    this.mWorker.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Writes one reported entry into the grid: it updates the row whose INDEX cell matches, or
        /// adds a row, then reformats and re-sorts. An in-progress edit is kept alive across the
        /// update. Afterwards RSP_SENT entries return to NORMAL, and once no COMMITED entry remains
        /// the countdown stops and the saved message shows. Example: with two rows committed, the
        /// first reply is reset quietly while the other is still COMMITED; the second reply shows
        /// the message.
        /// </summary>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            object currentCellValue = null;
            try
            {
                // The index travels as the first element and is converted through its string form.
                int idx = Conversions.ToInteger(((object[])e.UserState)[0].ToString());
                TableValues tableValues;
                object userValues = ((object[])e.UserState)[1];
                if (userValues != null)
                {
                    tableValues = (IpReg.TableValues)userValues;
                }
                else
                {
                    // A null second element gives an all-default struct.
                    tableValues = default(IpReg.TableValues);
                }
                DataGridView grid = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg;
                Monitor.Enter(grid);
                try
                {
                    // A pending edit is committed and its value kept, because the update and
                    // re-sort below can end edit mode. At the end the value is written back and
                    // edit mode is reopened.
                    if (RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.IsCurrentCellInEditMode)
                    {
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.CommitEdit(DataGridViewDataErrorContexts.Commit);
                        currentCellValue = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.CurrentCell.Value;
                    }
                    int row;
                    // An index below RowCount is an existing device. Rows may be sorted, so the
                    // row is found by its INDEX cell rather than by position.
                    if (idx < RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.RowCount)
                    {
                        int lastRow = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.RowCount - 1;
                        for (row = 0; row <= lastRow; row++)
                        {
                            if (Operators.ConditionalCompareObjectEqual(idx, RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.INDEX, row].Value, false))
                            {
                                break;
                            }
                        }
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.APPLIED, row].Value = tableValues.applied;
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.HOSTNAME, row].Value = tableValues.bsHostname;
                        // Editable columns show the usr values, so an uncommitted edit survives
                        // each new packet. Hostname, MAC and last communication show the device's
                        // reported values.
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.IPADDR, row].Value = tableValues.usrIpaddr;
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.SUBMASK, row].Value = tableValues.usrSubnetmask;
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.GATEWAY, row].Value = tableValues.usrGateway;
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.MACADDR, row].Value = tableValues.bsMacaddr;
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.INTERVAL, row].Value = tableValues.usrInterval;
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.ELLATIA_STATIC, row].Value = tableValues.usrStatic;
                        // The cell shows element 1 of bsLastcomm. The tooltip joins elements 0 and
                        // 1 with two spaces.
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.LASTCOMM, row].Value = tableValues.bsLastcomm[1];
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.LASTCOMM, row].ToolTipText = tableValues.bsLastcomm[0] + "  " + tableValues.bsLastcomm[1];
                    }
                    else
                    {
                        // A new index equals RowCount, because ProcessPacket appends entries one
                        // at a time. The new row carries that index in its INDEX cell and is
                        // addressed as row idx.
                        row = idx;
                        object[] cellValues = new object[]
                        {
                            row,
                            tableValues.applied,
                            tableValues.bsHostname,
                            tableValues.usrIpaddr,
                            tableValues.usrSubnetmask,
                            tableValues.usrGateway,
                            tableValues.bsMacaddr,
                            tableValues.usrInterval,
                            tableValues.usrStatic,
                            tableValues.bsLastcomm[1]
                        };
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.Rows.Add(cellValues);
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.LASTCOMM, row].ToolTipText = tableValues.bsLastcomm[0] + "  " + tableValues.bsLastcomm[1];
                    }
                    // The address cells' read-only state follows the static checkbox value just
                    // written.
                    FormatRow(row);
                    // Values have changed, so the current sort is applied again in the same
                    // direction.
                    if (RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.SortedColumn != null)
                    {
                        if (RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.SortOrder == System.Windows.Forms.SortOrder.Ascending)
                        {
                            RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.Sort(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.SortedColumn, System.ComponentModel.ListSortDirection.Ascending);
                        }
                        else
                        {
                            RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.Sort(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.SortedColumn, System.ComponentModel.ListSortDirection.Descending);
                        }
                    }
                    if (!Equals(currentCellValue, null))
                    {
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.CurrentCell.Value = currentCellValue;
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.BeginEdit(false);
                    }
                }
                finally
                {
                    Monitor.Exit(grid);
                }
                // Second phase, under the table lock: looks for responses sent since the last
                // report.
                TableValues[] lockedValues = mTableValues;
                Monitor.Enter(lockedValues);
                try
                {
                    bool noneCommitted = true;
                    bool responseSent = false;
                    int lastIdx = mTableValues.Length - 1;
                    for (int i = 0; i <= lastIdx; i++)
                    {
                        if (mTableValues[i].status == IpReg.eStatus.COMMITED)
                        {
                            noneCommitted = false;
                        }
                        if (mTableValues[i].status == IpReg.eStatus.RSP_SENT)
                        {
                            mTableValues[i].status = IpReg.eStatus.NORMAL;
                            responseSent = true;
                        }
                    }
                    // Both conditions are needed: at least one reply went out, and none is still
                    // waiting. The progress bar is filled to its maximum to show completion.
                    if (noneCommitted & responseSent)
                    {
                        RENRIREN.My.MyProject.Forms.frmMain.IpRegTimer.Enabled = false;
                        RENRIREN.My.MyProject.Forms.frmMain.tlpIpReg.BackColor = System.Drawing.SystemColors.Control;
                        RENRIREN.My.MyProject.Forms.frmMain.ProgBarIpReg.Value = RENRIREN.My.MyProject.Forms.frmMain.ProgBarIpReg.Maximum;
                        RENRIREN.My.MyProject.Forms.frmMain.labIpRegTimeLeft.Text = "Settings saved in base station!";
                    }
                }
                finally
                {
                    Monitor.Exit(lockedValues);
                }
            }
            catch (Exception ex)
            {
                // A failure here also stops the worker; RunWorkerCompleted then logs it and
                // restarts.
                this.mException = ex;
                this.mWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Acts only on a stop caused by an exception: it logs it and asks the main form to restart
        /// the thread. A stop through Cancel without an error does nothing here.
        /// </summary>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!Equals(mException, null))
            {
                Common.AppendStatus("IP reg thread stopped with exception: " + mException.Message, true);
                RENRIREN.My.MyProject.Forms.frmMain.RestartIpRegThread();
            }
        }

        /// <summary>
        /// Stops the listener. Closing the socket first makes the blocked Receive in DoWork end
        /// with an exception. Cancellation is then requested, and after one second the worker is
        /// disposed and the property set to null, which unhooks its handlers. Does nothing when no
        /// worker was created.
        /// </summary>
        public void Cancel()
        {
            if (!Equals(mWorker, null))
            {
                this._UDPClient.Close();
                if (!mWorker.CancellationPending)
                {
                    mWorker.CancelAsync();
                    // Gives the worker loop one second to exit before its handlers are removed.
                    Thread.Sleep(1000);
                }
                mWorker.Dispose();
                mWorker = null;
            }
        }

        /// <summary>
        /// Builds mAnswerDHCPPacket for the entry at index from the stored request and the user's
        /// values. An INFORM gets an ACK, a DISCOVER gets an OFFER, and any other type throws,
        /// which ends the worker loop. IPAddress.Parse throwing on an unparsable stored value ends
        /// the loop the same way.
        /// </summary>
        private void CreateResponsePacket(int index)
        {
            // The address the worker is bound to. This runs on the worker thread, so the interface
            // menu that GetLocalIP rebuilds is not touched here.
            IPAddress localIP = mIPAddress;
            if (mDHCPPackets[index].MessageType == DHCPpacket.MESSTYPE.INFORM)
            {
                mAnswerDHCPPacket = new DHCPpacket(DHCPpacket.MESSTYPE.ACK);
            }
            else
            {
                if (mDHCPPackets[index].MessageType != DHCPpacket.MESSTYPE.DISCOVER)
                {
                    throw new Exception("Unknown DHCP message type!");
                }
                mAnswerDHCPPacket = new DHCPpacket(DHCPpacket.MESSTYPE.OFFER);
            }
            // The transaction id is copied so the client can match this reply to its request;
            // chaddr is copied for the same client.
            mAnswerDHCPPacket.xid = mDHCPPackets[index].xid;
            mAnswerDHCPPacket.ciaddr = new byte[] {
            0,
            0,
            0,
            0
        };
            // Set here for both cases: the static branch sets it again and the non-static branch
            // zeroes it. The parse runs either way.
            mAnswerDHCPPacket.yiaddr = IPAddress.Parse(mTableValues[index].usrIpaddr).GetAddressBytes();
            mAnswerDHCPPacket.siaddr = localIP.GetAddressBytes();
            mAnswerDHCPPacket.chaddr = mDHCPPackets[index].chaddr;
            // In DHCP, option 54 is the server identifier. It carries the bound local address, the
            // same value as siaddr.
            mAnswerDHCPPacket[54] = localIP.GetAddressBytes();
            // The checked ushort cast throws OverflowException outside 0 to 65535; INTERVAL_MIN
            // and INTERVAL_MAX keep edited values inside that range. The two returned bytes go
            // into option 252 in reverse of the order U16AsByteArray returns them.
            byte[] interval = InfraStructureUtility.Utility.U16AsByteArray((uint)checked((ushort)mTableValues[index].usrInterval));
            mAnswerDHCPPacket[252] = new byte[] {
            interval[1],
            interval[0]
        };
            // base station key
            mAnswerDHCPPacket[254] = new byte[] {
            0,
            0,
            0,
            0,
            0,
            0,
            0,
            0
        };
            // A static row carries its address, subnet mask (option 1), router (option 3) and a
            // fixed four-byte lease time (option 51), with option 253 set to 1. Otherwise yiaddr
            // is zeroed, option 253 is 0 and no address options are added.
            if (mTableValues[index].usrStatic)
            {
                mAnswerDHCPPacket.yiaddr = IPAddress.Parse(mTableValues[index].usrIpaddr).GetAddressBytes();
                mAnswerDHCPPacket[253] = new byte[] { 1 };
                byte[] bytes = IPAddress.Parse(mTableValues[index].usrSubnetmask).GetAddressBytes();
                mAnswerDHCPPacket[1] = bytes;
                bytes = IPAddress.Parse(mTableValues[index].usrGateway).GetAddressBytes();
                mAnswerDHCPPacket[3] = bytes;
                mAnswerDHCPPacket[51] = new byte[] {
                30,
                19,
                56,
                0
            };
            }
            else
            {
                mAnswerDHCPPacket.yiaddr = new byte[] { 0, 0, 0, 0 };
                mAnswerDHCPPacket[253] = new byte[] { 0 };
            }
        }

        /// <summary>
        /// Unchecks every item, then checks any item whose Name equals the clicked one, stores that
        /// Name in Settings.NIC and saves it. RestartIpRegThread is called even when the
        /// already-checked item is clicked again.
        /// </summary>
        private void HandleNIC_Click(object sender, EventArgs e)
        {
            for (int i = 0; i <= this.NICmenuItems.Length - 1; i++)
            {
                this.NICmenuItems[i].Checked = false;
                if (Operators.ConditionalCompareObjectEqual(this.NICmenuItems[i].Name, ((ToolStripMenuItem)sender).Name, false))
                {
                    NICmenuItems[i].Checked = true;
                    RENRIREN.My.MySettingsProperty.Settings.NIC = NICmenuItems[i].Name;
                    RENRIREN.My.MySettingsProperty.Settings.Save();
                }
            }
            RENRIREN.My.MyProject.Forms.frmMain.RestartIpRegThread();
        }

        /// <summary>
        /// Marks the row being edited as EDITING under the table lock. ProcessPacket then refreshes
        /// only its device values and sends no reply until CellEndEdit sets a new status. The table
        /// index comes from the row's INDEX cell, since grid rows may be sorted.
        /// </summary>
        public void CellBeginEdit()
        {
            TableValues[] tableValues = this.mTableValues;
            Monitor.Enter(tableValues);
            try
            {
                int idx = Conversions.ToInteger(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.INDEX, RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.CurrentCell.RowIndex].Value);
                this.mTableValues[idx].status = IpReg.eStatus.EDITING;
            }
            finally
            {
                Monitor.Exit(tableValues);
            }
        }

        /// <summary>
        /// Validates the edited cell, stores it in the usr field and sets that field's changed
        /// flag. It then recomputes the row's status and icon and, for all rows, the Apply button
        /// state. An invalid entry falls back to the device value and is recorded in mEditedCell,
        /// so CellSelectionChanged can return the user to it.
        /// </summary>
        public void CellEndEdit()
        {
            int column = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.CurrentCell.ColumnIndex;
            int row = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.CurrentCell.RowIndex;
            int idx = Conversions.ToInteger(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.INDEX, RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.CurrentCell.RowIndex].Value);
            // Cleared first, so only a failure in this call leaves a pending cell.
            this.mEditedCell = default(IpReg.TableCell);
            switch (column)
            {
                case (int)COL.IPADDR:
                    {
                        string text;
                        try
                        {
                            // Parsing and then calling ToString normalises the text.
                            // IPAddress.Parse accepts shorthand such as 10.1, which is stored as
                            // 10.0.0.1.
                            text = IPAddress.Parse(Conversions.ToString(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[column, row].Value)).ToString();
                            // A COMMITED row whose value really changes drops back to UNCOMMITED.
                            if (this.mTableValues[idx].status == IpReg.eStatus.COMMITED && Operators.CompareString(text, this.mTableValues[idx].usrIpaddr, false) != 0)
                            {
                                this.mTableValues[idx].status = IpReg.eStatus.UNCOMMITED;
                            }
                            this.mTableValues[idx].usrIpaddr = text;
                        }
                        catch (Exception)
                        {
                            // Text that is not an address: the device value is restored and the
                            // cell is remembered for re-selection.
                            this.mTableValues[idx].usrIpaddr = this.mTableValues[idx].bsIpaddr;
                            this.mEditedCell.col = column;
                            this.mEditedCell.row = row;
                        }
                        if (Operators.CompareString(this.mTableValues[idx].usrIpaddr, this.mTableValues[idx].bsIpaddr, false) == 0)
                        {
                            this.mTableValues[idx].changedIpaddr = false;
                        }
                        else
                        {
                            this.mTableValues[idx].changedIpaddr = true;
                        }
                        // The cell is rewritten with the stored value, either normalised or
                        // restored.
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[column, row].Value = this.mTableValues[idx].usrIpaddr;
                        break;
                    }
                case (int)COL.SUBMASK:
                    {
                        string text;
                        try
                        {
                            text = IPAddress.Parse(Conversions.ToString(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[column, row].Value)).ToString();
                            if (this.mTableValues[idx].status == IpReg.eStatus.COMMITED && Operators.CompareString(text, this.mTableValues[idx].usrSubnetmask, false) != 0)
                            {
                                this.mTableValues[idx].status = IpReg.eStatus.UNCOMMITED;
                            }
                            this.mTableValues[idx].usrSubnetmask = text;
                        }
                        catch (Exception)
                        {
                            this.mTableValues[idx].usrSubnetmask = this.mTableValues[idx].bsSubnetmask;
                            this.mEditedCell.col = column;
                            this.mEditedCell.row = row;
                        }
                        if (Operators.CompareString(this.mTableValues[idx].usrSubnetmask, this.mTableValues[idx].bsSubnetmask, false) == 0)
                        {
                            this.mTableValues[idx].changedSubnetmask = false;
                        }
                        else
                        {
                            this.mTableValues[idx].changedSubnetmask = true;
                        }
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[column, row].Value = this.mTableValues[idx].usrSubnetmask;
                        break;
                    }
                case (int)COL.GATEWAY:
                    {
                        string text;
                        try
                        {
                            text = IPAddress.Parse(Conversions.ToString(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[column, row].Value)).ToString();
                            if (this.mTableValues[idx].status == IpReg.eStatus.COMMITED && Operators.CompareString(text, this.mTableValues[idx].usrGateway, false) != 0)
                            {
                                this.mTableValues[idx].status = IpReg.eStatus.UNCOMMITED;
                            }
                            this.mTableValues[idx].usrGateway = text;
                        }
                        catch (Exception)
                        {
                            this.mTableValues[idx].usrGateway = this.mTableValues[idx].bsGateway;
                            this.mEditedCell.col = column;
                            this.mEditedCell.row = row;
                        }
                        if (Operators.CompareString(this.mTableValues[idx].usrGateway, this.mTableValues[idx].bsGateway, false) == 0)
                        {
                            this.mTableValues[idx].changedGateway = false;
                        }
                        else
                        {
                            this.mTableValues[idx].changedGateway = true;
                        }
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[column, row].Value = this.mTableValues[idx].usrGateway;
                        break;
                    }
                // No value is stored for the MAC column.
                case (int)COL.MACADDR:
                    break;
                case (int)COL.INTERVAL:
                    {
                        object value = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.Rows[row].Cells[(int)COL.INTERVAL].Value;
                        // Example: 300 is numeric but above INTERVAL_MAX, so bsInterval is
                        // restored and the cell flagged. Text such as abc falls back to the
                        // interval of the last stored packet.
                        if (Versioned.IsNumeric(value))
                        {
                            if (Conversions.ToInteger(value) < IpReg.INTERVAL_MIN || Conversions.ToInteger(value) > INTERVAL_MAX)
                            {
                                this.mTableValues[idx].usrInterval = this.mTableValues[idx].bsInterval;
                                this.mEditedCell.col = column;
                                this.mEditedCell.row = row;
                            }
                            else
                            {
                                this.mTableValues[idx].usrInterval = Conversions.ToInteger(value);
                            }
                        }
                        else
                        {
                            this.mTableValues[idx].usrInterval = this.mDHCPPackets[idx].EllatiaInterval;
                            this.mEditedCell.col = column;
                            this.mEditedCell.row = row;
                        }
                        if (this.mTableValues[idx].usrInterval == this.mTableValues[idx].bsInterval)
                        {
                            this.mTableValues[idx].changedInterval = false;
                        }
                        else
                        {
                            this.mTableValues[idx].changedInterval = true;
                        }
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[column, row].Value = this.mTableValues[idx].usrInterval;
                        break;
                    }
                case (int)COL.ELLATIA_STATIC:
                    {
                        // Any edit of a COMMITED row's checkbox sets it back to UNCOMMITED.
                        this.mTableValues[idx].usrStatic = Conversions.ToBoolean(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[column, row].Value);
                        if (this.mTableValues[idx].usrStatic == this.mTableValues[idx].bsStatic)
                        {
                            this.mTableValues[idx].changedStatic = false;
                        }
                        else
                        {
                            this.mTableValues[idx].changedStatic = true;
                        }
                        if (this.mTableValues[idx].status == IpReg.eStatus.COMMITED)
                        {
                            this.mTableValues[idx].status = IpReg.eStatus.UNCOMMITED;
                        }
                        break;
                    }
                default:
                    break;
            }

            // FormatRow runs before the status is computed, so the address cells' read-only state
            // follows a new checkbox value at once.
            this.FormatRow(row);
            // status starts as NORMAL, the enum's default, and becomes UNCOMMITED if any changed
            // flag is set. The result replaces whatever status the row had, including EDITING.
            IpReg.eStatus status = default(IpReg.eStatus);
            if (mTableValues[idx].changedIpaddr)
            {
                status = IpReg.eStatus.UNCOMMITED;
            }
            else if (mTableValues[idx].changedGateway)
            {
                status = IpReg.eStatus.UNCOMMITED;
            }
            else if (mTableValues[idx].changedSubnetmask)
            {
                status = IpReg.eStatus.UNCOMMITED;
            }
            else if (mTableValues[idx].changedInterval)
            {
                status = IpReg.eStatus.UNCOMMITED;
            }
            else if (mTableValues[idx].changedStatic)
            {
                status = IpReg.eStatus.UNCOMMITED;
            }
            else if (mTableValues[idx].status != IpReg.eStatus.COMMITED)
            {
                status = IpReg.eStatus.NORMAL;
            }
            if (status == IpReg.eStatus.NORMAL)
            {
                mTableValues[idx].applied = Resources.applied_normal;

            }
            else if (status == IpReg.eStatus.UNCOMMITED)
            {
                mTableValues[idx].applied = Resources.applied_modified;
            }
            else if (status == IpReg.eStatus.COMMITED)
            {
                mTableValues[idx].applied = Resources.svn_conflicted;
            }
            // The icon is written to the grid directly; ProgressChanged writes it again on the
            // next packet.
            RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.Rows[row].Cells[(int)COL.APPLIED].Value = mTableValues[idx].applied;
            mTableValues[idx].status = status;
            bool uncommittedChanges = false;
            // Treats table indexes and grid rows as the same range, since each row has one entry.
            // Each UNCOMMITED row gets the save reminder tooltip, and every other non-COMMITED row
            // loses it.
            int lastRow = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.RowCount - 1;
            for (int valueIdx = 0; valueIdx <= lastRow; valueIdx++)
            {
                if (mTableValues[valueIdx].status == IpReg.eStatus.UNCOMMITED)
                {
                    int lastSearchRow = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.RowCount - 1;
                    for (row = 0; row <= lastSearchRow; row++)
                    {
                        if (Operators.ConditionalCompareObjectEqual(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.INDEX, row].Value, valueIdx, false))
                        {
                            break;
                        }
                    }
                    RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.APPLIED, row].ToolTipText = "Uncommited changes made.\r\nClick <Save settings> button to apply!";
                    uncommittedChanges = true;
                }
                else if (mTableValues[valueIdx].status != IpReg.eStatus.COMMITED)
                {
                    int lastSearchRow = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.RowCount - 1;
                    for (row = 0; row <= lastSearchRow; row++)
                    {
                        if (Operators.ConditionalCompareObjectEqual(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.INDEX, row].Value, valueIdx, false))
                        {
                            break;
                        }
                    }
                    RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.APPLIED, row].ToolTipText = null;
                }
            }
            // Apply is enabled only while at least one row is UNCOMMITED.
            RENRIREN.My.MyProject.Forms.frmMain.btnIpRegApply.Enabled = uncommittedChanges;
        }

        /// <summary>
        /// Acts only on a dirty static checkbox cell: it selects the APPLIED cell of the same row,
        /// moving the selection off the checkbox.
        /// </summary>
        public void FireCheckboxCellEndEditEvent()
        {
            if (RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.CurrentCell.ColumnIndex == (int)COL.ELLATIA_STATIC && RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.IsCurrentCellDirty)
            {
                RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.APPLIED, RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.CurrentCell.RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Returns false when it has handled the selection itself. That covers its own nested call,
        /// and a pending cell rejected by CellEndEdit, which is selected again and reopened for
        /// editing with its text selected. Otherwise it changes nothing and returns true.
        /// </summary>
        public bool CellSelectionChanged()
        {
            if (mSelectingEditedCell)
            {
                return false;
            }
            // Column 0 is never edited, so col 0 means nothing is pending.
            if (mEditedCell.col > 0)
            {
                mSelectingEditedCell = true;
                RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.Rows[mEditedCell.row].Cells[mEditedCell.col].Selected = true;
                this.mEditedCell.col = 0;
                this.mEditedCell.row = 0;
                RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.BeginEdit(true);
                mSelectingEditedCell = false;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Commits every UNCOMMITED row that passes RowValuesValid: the row becomes COMMITED, and
        /// its icon and tooltip show that the reply is pending. ProcessPacket sends the reply on
        /// that device's next request. Rows that fail stay UNCOMMITED, each showing its own message
        /// box.
        /// </summary>
        public void SaveSettings()
        {
            bool invalidRows = false;

            int lastRow = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.RowCount - 1;
            for (int idx = 0; idx <= lastRow; idx++)
            {
                if (mTableValues[idx].status == IpReg.eStatus.UNCOMMITED)
                {
                    if (RowValuesValid(idx))
                    {
                        mTableValues[idx].status = IpReg.eStatus.COMMITED;
                        int lastSearchRow = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.RowCount - 1;
                        int row;
                        for (row = 0; row <= lastSearchRow; row++)
                        {
                            if (Operators.ConditionalCompareObjectEqual(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.INDEX, row].Value, idx, false))
                            {
                                break;
                            }
                        }
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.APPLIED, row].Value = RENRIREN.My.Resources.Resources.svn_conflicted;
                        RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.APPLIED, row].ToolTipText = "Settings committed.\r\nPlease wait until the icon turns green before closing the application.";
                    }
                    else
                    {
                        invalidRows = true;
                    }
                }
            }
            // Starts the countdown for all COMMITED rows, including rows committed earlier.
            this.SetSecsToFinish();

            // Set after SetSecsToFinish, which disables the button, so this value wins. The button
            // stays enabled only when some row failed validation.
            RENRIREN.My.MyProject.Forms.frmMain.btnIpRegApply.Enabled = invalidRows;
        }

        /// <summary>
        /// Finds a device by exact, case-sensitive match on both its reported address and its
        /// hostname. The first match sets macaddr and returns true. With no match, macaddr is set
        /// to null and the result is false.
        /// </summary>
        public bool GetMacAddress(string ipaddr, string hostname, ref string macaddr)
        {
            int lastIdx = this.mTableValues.Length - 1;
            for (int i = 0; i <= lastIdx; i++)
            {
                if (Operators.CompareString(mTableValues[i].bsIpaddr, ipaddr, false) == 0 && Operators.CompareString(mTableValues[i].bsHostname, hostname, false) == 0)
                {
                    macaddr = mTableValues[i].bsMacaddr;
                    return true;
                }
            }

            macaddr = null;
            return false;
        }

        /// <summary>
        /// Sets the countdown to the longest expected wait among COMMITED rows. Each wait is
        /// bsInterval times 60 minus the seconds since the row's last communication, plus 15 when
        /// its MAC text starts with 00:13. Example: interval 5 and last communication 100 s ago
        /// give 300 - 100 = 200 s. -100 marks the case with no COMMITED row; once any such row is
        /// seen, the value is at least 0.
        /// </summary>
        private void SetSecsToFinish()
        {
            int maxSeconds = -100;
            DateTime now = DateTime.Now;

            int lastRow = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.RowCount - 1;
            for (int idx = 0; idx <= lastRow; idx++)
            {
                TimeSpan ts;
                int seconds;

                if (mTableValues[idx].status == IpReg.eStatus.COMMITED)
                {
                    int lastSearchRow = RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg.RowCount - 1;
                    int row;
                    for (row = 0; row <= lastSearchRow; row++)
                    {
                        if (Operators.ConditionalCompareObjectEqual(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.INDEX, row].Value, idx, false))
                        {
                            break;
                        }
                    }
                    ts = now.Subtract(mTableValues[idx].bsLastcommAsDate);
                    // checked arithmetic throws if the result does not fit in an int. A wait that
                    // has already passed gives a negative number, which the clamp below turns into
                    // 0.
                    seconds = checked((int)Math.Round(mTableValues[idx].bsInterval * 60 - ts.TotalSeconds));
                    try
                    {
                        // A null MAC or one shorter than five characters makes Substring throw.
                        // The empty catch then skips the extra 15 seconds.
                        if (Operators.CompareString(mTableValues[idx].bsMacaddr.Substring(0, 5), "00:13", false) == 0)
                        {
                            seconds = checked(seconds + 15);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    if (seconds > maxSeconds)
                    {
                        maxSeconds = seconds;
                    }
                    if (maxSeconds < 0)
                    {
                        maxSeconds = 0;
                    }
                }
            }
            // No row is waiting, so the timer and countdown controls are turned off and hidden.
            if (maxSeconds == -100)
            {
                RENRIREN.My.MyProject.Forms.frmMain.IpRegTimer.Enabled = false;
                RENRIREN.My.MyProject.Forms.frmMain.ProgBarIpReg.Visible = false;
                RENRIREN.My.MyProject.Forms.frmMain.labIpRegTimeLeft.Visible = false;
                return;
            }
            // Example: maxSeconds 200 gives a bar range of 0 to 200 starting empty, and the label
            // shows 200 s.
            RENRIREN.My.MyProject.Forms.frmMain.ProgBarIpReg.Maximum = maxSeconds;
            RENRIREN.My.MyProject.Forms.frmMain.ProgBarIpReg.Value = 0;
            RENRIREN.My.MyProject.Forms.frmMain.IpRegTimer.Enabled = true;
            RENRIREN.My.MyProject.Forms.frmMain.ProgBarIpReg.Visible = true;
            RENRIREN.My.MyProject.Forms.frmMain.labIpRegTimeLeft.Text = "Time left before settings are saved in base station: " + Conversions.ToString(maxSeconds) + " s";
            RENRIREN.My.MyProject.Forms.frmMain.labIpRegTimeLeft.Visible = true;
            RENRIREN.My.MyProject.Forms.frmMain.btnIpRegApply.Enabled = false;
        }

        private bool RowValuesValid(int index)
        {
            if (Versioned.IsNumeric(this.mTableValues[index].usrInterval))
            {
                if (this.mTableValues[index].usrInterval < INTERVAL_MIN || this.mTableValues[index].usrInterval > INTERVAL_MAX)
                {
                    Interaction.MsgBox("Invalid interval.", MsgBoxStyle.OkOnly, null);
                    return false;
                }
            }
            else
            {
                Interaction.MsgBox("Invalid interval.", MsgBoxStyle.OkOnly, null);
                return false;
            }
            if (this.mTableValues[index].usrStatic)
            {
                try
                {
                    IPAddress.Parse(this.mTableValues[index].usrIpaddr);
                }
                catch (Exception)
                {
                    Interaction.MsgBox("Invalid IP address.", MsgBoxStyle.OkOnly, null);
                    return false;
                }
                try
                {
                    IPAddress.Parse(this.mTableValues[index].usrGateway);
                }
                catch (Exception)
                {
                    Interaction.MsgBox("Invalid gateway.", MsgBoxStyle.OkOnly, null);
                    return false;
                }
                try
                {
                    IPAddress.Parse(this.mTableValues[index].usrSubnetmask);
                }
                catch (Exception)
                {
                    Interaction.MsgBox("Invalid subnet mask.", MsgBoxStyle.OkOnly, null);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For one grid row, makes the address cells read-only and grey when the static checkbox is
        /// off, and editable in the normal colour when it is on. The loop covers COL indexes 3 and
        /// 4, which are IPADDR and SUBMASK.
        /// </summary>
        private void FormatRow(int row)
        {
            bool notStatic = Conversions.ToBoolean(Operators.NotObject(RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.ELLATIA_STATIC, row].Value));
            // The icon cell keeps the window colour when selected, so selection does not highlight
            // it.
            RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[(int)COL.APPLIED, row].Style.SelectionBackColor = System.Drawing.SystemColors.Window;
            for (int col = (int)COL.IPADDR; col <= (int)COL.SUBMASK; col++)
            {
                if (notStatic)
                {
                    RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[col, row].ReadOnly = true;
                    RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[col, row].Style.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
                }
                else
                {
                    RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[col, row].ReadOnly = false;
                    RENRIREN.My.MyProject.Forms.frmMain.dgvIpReg[col, row].Style.ForeColor = System.Drawing.SystemColors.ControlText;
                }
            }
        }

        /// <summary>
        /// A grid cell position. It is used only for mEditedCell, where col 0 means none.
        /// </summary>
        private struct TableCell
        {
            private int _col;
            private int _row;
            public int col
            {
                get
                {
                    return _col;
                }

                set
                {
                    _col = value;
                }
            }
            public int row
            {
                get
                {
                    return _row;
                }

                set
                {
                    _row = value;
                }
            }
        }


        /// <summary>
        /// One device entry. bs fields hold what the last packet reported, or the values sent after
        /// a reply; usr fields hold the values shown and edited in the grid. The changed flags mark
        /// where usr and bs differ, status drives the save cycle, and applied is the row's icon.
        /// Being a struct, assignments through mTableValues[idx] change the array element in place,
        /// while a local copy is independent.
        /// </summary>
        private struct TableValues
        {
            private Bitmap _applied;
            private string _bsHostname;
            private string _bsIpaddr;
            private string _bsGateway;
            private string _bsSubnetmask;
            private string _bsMacaddr;
            private int _bsInterval;
            private bool _bsStatic;
            private string[] _bsLastcomm;
            /// <summary>
            /// SetSecsToFinish subtracts this from the current time to get the seconds since the
            /// last packet.
            /// </summary>
            private DateTime _bsLastcommAsDate;
            private string _usrIpaddr;
            private string _usrGateway;
            private string _usrSubnetmask;
            private int _usrInterval;
            private bool _usrStatic;
            private IpReg.eStatus _status;
            private bool _changedIpaddr;
            private bool _changedGateway;
            private bool _changedSubnetmask;
            private bool _changedInterval;
            private bool _changedStatic;

            public Bitmap applied
            {
                get
                {
                    return _applied;
                }
                set
                {
                    _applied = value;
                }
            }
            public string bsHostname
            {
                get
                {
                    return _bsHostname;
                }
                set
                {
                    _bsHostname = value;
                }
            }
            public string bsIpaddr
            {
                get
                {
                    return _bsIpaddr;
                }
                set
                {
                    _bsIpaddr = value;
                }
            }
            public string bsGateway
            {
                get
                {
                    return _bsGateway;
                }
                set
                {
                    _bsGateway = value;
                }
            }
            public string bsSubnetmask
            {
                get
                {
                    return _bsSubnetmask;
                }
                set
                {
                    _bsSubnetmask = value;
                }
            }
            public string bsMacaddr
            {
                get
                {
                    return _bsMacaddr;
                }
                set
                {
                    _bsMacaddr = value;
                }
            }
            public int bsInterval
            {
                get
                {
                    return _bsInterval;
                }

                set
                {
                    _bsInterval = value;
                }
            }
            public bool bsStatic
            {
                get
                {
                    return _bsStatic;
                }
                set
                {
                    _bsStatic = value;
                }
            }
            public string[] bsLastcomm
            {
                get
                {
                    return _bsLastcomm;
                }
                set
                {
                    _bsLastcomm = value;
                }
            }
            public DateTime bsLastcommAsDate
            {
                get
                {
                    return _bsLastcommAsDate;
                }
                set
                {
                    _bsLastcommAsDate = value;
                }
            }
            public string usrIpaddr
            {
                get
                {
                    return _usrIpaddr;
                }
                set
                {
                    _usrIpaddr = value;
                }
            }
            public string usrGateway
            {
                get
                {
                    return _usrGateway;
                }
                set
                {
                    _usrGateway = value;
                }
            }
            public string usrSubnetmask
            {
                get
                {
                    return _usrSubnetmask;
                }
                set
                {
                    _usrSubnetmask = value;
                }
            }
            public int usrInterval
            {
                get
                {
                    return _usrInterval;
                }
                set
                {
                    _usrInterval = value;
                }
            }
            public bool usrStatic
            {
                get
                {
                    return _usrStatic;
                }
                set
                {
                    _usrStatic = value;
                }
            }
            public IpReg.eStatus status
            {
                get
                {
                    return _status;
                }
                set
                {
                    _status = value;
                }
            }
            public bool changedIpaddr
            {
                get
                {
                    return _changedIpaddr;
                }
                set
                {
                    _changedIpaddr = value;
                }
            }
            public bool changedGateway
            {
                get
                {
                    return _changedGateway;
                }
                set
                {
                    _changedGateway = value;
                }
            }
            public bool changedSubnetmask
            {
                get
                {
                    return _changedSubnetmask;
                }
                set
                {
                    _changedSubnetmask = value;
                }
            }
            public bool changedInterval
            {
                get
                {
                    return _changedInterval;
                }
                set
                {
                    _changedInterval = value;
                }
            }
            public bool changedStatic
            {
                get
                {
                    return _changedStatic;
                }
                set
                {
                    _changedStatic = value;
                }
            }

        }

        /// <summary>
        /// Grid column indexes. These must match the grid layout.
        /// </summary>
        public enum COL : int
        {
            /// <summary>
            /// Holds the row's mTableValues index, so rows can be found after sorting. This is also
            /// why column 0 can stand for no pending cell in mEditedCell.
            /// </summary>
            INDEX = 0,
            APPLIED = 1,
            HOSTNAME = 2,
            IPADDR = 3,
            SUBMASK = 4,
            GATEWAY = 5,
            MACADDR = 6,
            INTERVAL =7,
            ELLATIA_STATIC = 8,
            LASTCOMM = 9
        }
        /// <summary>
        /// Save cycle of one entry. NORMAL mirrors the device. Editing sets EDITING, and then
        /// UNCOMMITED if values differ. SaveSettings sets COMMITED, ProcessPacket sends the reply
        /// on the next request and sets RSP_SENT, and ProgressChanged returns the entry to NORMAL.
        /// NORMAL is the default value, so a new entry starts there.
        /// </summary>
        private enum eStatus : int
        {
            NORMAL,
            UNCOMMITED,
            COMMITED,
            EDITING,
            RSP_SENT
        }
    }
}
