/*
 * Dialog that lets the user pick a CTI line by walking from servers to TAPI components to lines.
 * Servers come from a caller-supplied list or from a background discovery run through
 * BonjourBrowser, plus names saved in user settings. Each server node gets a placeholder child so
 * it can be expanded. Expanding a server queries its registry over TCP for the configuration port,
 * then the component table there, and adds each matching TAPI component. Selecting a component
 * finds that component's port in the registry and fills the list with its line names; picking a
 * valid line enables OK, and callers then read SelectedCTILine.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using XMLFoamConverter;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public partial class CTILineBrowser : Form
    {
        /// <summary>
        /// Discovery engine shared between the worker thread, which fills its Entries, and the
        /// completion handler, which reads them on the UI thread.
        /// </summary>
        BonjourBrowser      m_browser = new BonjourBrowser();
        /// <summary>
        /// Runs discovery off the UI thread; its event handlers are attached in Initialize, and
        /// IsBusy guards against starting it twice.
        /// </summary>
        BackgroundWorker    m_browser_thread = new BackgroundWorker();
        /// <summary>
        /// Top tree node; every server node hangs directly under it, and the duplicate checks below
        /// walk its children.
        /// </summary>
        TreeNode            m_root;
        /// <summary>
        /// Server strings handed in by the caller, or rebuilt from discovery results when discovery
        /// finishes; exposed through ServerList.
        /// </summary>
        string[]            m_serverlist;

        /// <summary>
        /// With no list supplied, Initialize takes the null branch and starts discovery
        /// immediately.
        /// </summary>
        public CTILineBrowser()
        {
            Initialize(null);
        }

        /// <summary>
        /// Resolves a localized string, trying the satellite resource set first and the project
        /// resources second.
        /// </summary>
        private string GetResourceString(string str)
        {
            System.Resources.ResourceManager RMSat = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager RM = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
                // A failure in the satellite lookup, such as a missing resource set, falls through
                // to the project's own ResourceManager.
                return RMSat.GetString(str);
            }
            catch
            {
                try
                {
                    return RM.GetString(str);
                }
                catch 
                {
                    // Returned when both lookups throw, so the caller always gets a string to
                    // display.
                    return "<?>";
                }
            }
        }

        /// <summary>
        /// Fills the tree from the given names and skips discovery, so a list saved from a previous
        /// ServerList read can reopen the dialog without another search.
        /// </summary>
        public CTILineBrowser(string[] InitialServerList)
        {
            Initialize(InitialServerList);
        }

        private void Initialize(string[] IntitialServerList)
        {
            // Must run first, because every statement below touches controls that
            // InitializeComponent creates.
            InitializeComponent();
            // Lets the discovery code call ReportProgress; without this, ReportProgress throws and
            // the progress bar never moves.
            m_browser_thread.WorkerReportsProgress = true;
            m_browser_thread.DoWork += new DoWorkEventHandler(m_browser_thread_DoWork);
            m_browser_thread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_browser_thread_RunWorkerCompleted);
            m_browser_thread.ProgressChanged += new ProgressChangedEventHandler(m_browser_thread_ProgressChanged);

            m_ok.Enabled = false;

            // One list feeds both controls, so an image index means the same picture in the tree
            // and the list: 0 srv, 1 domain, 2 component, 3 phone, 4 info.
            ImageList icons = new ImageList();
            icons.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.srv);
            icons.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.domain);
            icons.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.component);
            icons.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.phone);
            icons.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.info);
            m_server_tree.ImageList = icons;
            m_line_list.SmallImageList = icons;

            m_root = new TreeNode(this.GetResourceString("ids_om_servers"   ), 1, 1);
            m_root.SelectedImageIndex = 1;
            // Every node's Tag holds a TNodeType that the tree handlers unbox, so the root needs
            // one too.
            m_root.Tag = TNodeType.NodeTypeRoot;

            m_server_tree.Nodes.Add(m_root);
            // Later Sort calls order the tree with this comparer.
            m_server_tree.TreeViewNodeSorter = new ServerNodeSorter();

            // The find and add buttons stay off until their text fields hold text;
            // OnChangeServerField and OnChangeFindField switch them back on.
            m_add.Enabled = false;
            m_find.Enabled = false;

            m_serverlist = IntitialServerList;

            // A null list means no known servers, so a background discovery run fills the tree
            // later through m_browser_thread_RunWorkerCompleted.
            if (m_serverlist == null)
            {
                Bonjour();
            }
            else
            {
                foreach (string server_name in m_serverlist)
                {
                    BonjourServerItem item = new BonjourServerItem(server_name);
                    // The placeholder child makes the node show an expand glyph;
                    // OnBeforeExpandTree then calls GetTapiComponents, which clears it and adds
                    // the real components.
                    TreeNode dummy = new TreeNode("dummy");
                    bool     _found = false;
                    // Case-insensitive name check: "HOST1" is skipped when "host1" already exists.
                    // The foreach casts every root child to BonjourServerItem, so only such nodes
                    // may sit under the root.
                    foreach (BonjourServerItem node in m_root.Nodes)
                    {
                        if (node.Text.ToLower() == item.Text.ToLower())
                        {
                            _found = true;
                            break;
                        }
                    }

                    if (_found == false)
                    {
                        m_root.Nodes.Add(item);
                        item.Nodes.Add(dummy);
                    }
                }

                m_root.Expand();
                m_server_tree.Sort();
            }

            //read servers from settings

            try
            {
                // Adds servers saved by OnAddServer, without the duplicate check used above. A
                // null setting makes the foreach throw, and the empty catch leaves the tree
                // unchanged.
                foreach (string item in Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.CtiLineServer)
                {
                    BonjourServerItem _item = new BonjourServerItem(item);
                    TreeNode          _node = new TreeNode("dummy");
                    m_root.Nodes.Add(_item);
                    _item.Nodes.Add(_node);
                }
                m_root.Expand();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Public so callers can restart discovery; the entries are cleared first so results from
        /// an earlier run are not merged again.
        /// </summary>
        public void Bonjour()
        {
            m_browser.Entries.Clear();
            // RunWorkerAsync throws when the worker is already busy, which is why OnDialogKeyDown
            // checks IsBusy first.
            m_browser_thread.RunWorkerAsync(m_browser);
        }

        /// <summary>
        /// Raised on the UI thread after DoWork returns, so touching the tree and progress bar here
        /// is allowed. Discovered servers are merged with the existing nodes and the same
        /// case-insensitive name check is applied.
        /// </summary>
        void m_browser_thread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            foreach (BonjourEntry item in m_browser.Entries)
            {
                BonjourServerItem _item = new BonjourServerItem(item);
                TreeNode dummy = new TreeNode("dummy");
                bool     _found = false;
                foreach (BonjourServerItem node in m_root.Nodes)
                {
                    if (node.Text.ToLower() == _item.Text.ToLower())
                    {
                        _found = true;
                        break;
                    }
                }

                if (_found == false)
                {
                    m_root.Nodes.Add(_item);
                    _item.Nodes.Add(dummy);
                }
            }

            // Rebuilt from every discovered entry, including ones skipped as duplicates in the
            // tree. An entry with DNSName "srv1" and Info "x" becomes "srv1##_INFO_##x".
            m_serverlist = new string[m_browser.Entries.Count];

            for (int i = 0; i < m_browser.Entries.Count; i++)
            {
                m_serverlist[i] = m_browser.Entries[i].DNSName + "##_INFO_##" + m_browser.Entries[i].Info;
            }

            if (m_root.Nodes.Count > 0)
            {
                // Setting SelectedNode raises AfterSelect, so OnSelChangeTree resets the line
                // list. The node is chosen before sorting, so it is the first child in insertion
                // order.
                m_server_tree.SelectedNode = m_root.Nodes[0];
            }

            m_server_tree.Sort();
            // Clears the bar after discovery; ProgressChanged events set it during the run.
            m_progress.Value = 0;
        }

        /// <summary>
        /// Returns whatever was last stored: the constructor argument, the rebuilt discovery list,
        /// or a value assigned by the caller.
        /// </summary>
        public string[] ServerList
        {
            get
            {
                return m_serverlist;
            }
            set
            {
                m_serverlist = value;
            }
        }

        void m_browser_thread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. The value must lie inside the bar's Minimum..Maximum range or
            // the ProgressBar setter throws.
            m_progress.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on the worker thread. The worker itself is passed in so the discovery code can
        /// report progress; results are left in the browser's Entries for the completion handler.
        /// </summary>
        void m_browser_thread_DoWork(object sender, DoWorkEventArgs e)
        {
            ((BonjourBrowser)e.Argument).StartPrirozaBrowserMulticast(m_browser_thread);
        }

        /// <summary>
        /// Only server nodes trigger a lookup. The root and component nodes expand without network
        /// calls, and every expanded node must carry a TNodeType Tag or the unboxing throws.
        /// </summary>
        void OnBeforeExpandTree(object sender, TreeViewCancelEventArgs e)
        {
            if ((TNodeType)e.Node.Tag == TNodeType.NodeTypeServer)
            {
                BonjourServerItem itm = (BonjourServerItem) e.Node;
                // Blocking network calls on the UI thread: the dialog stops responding until both
                // lookup phases finish or fail.
                GetTapiComponents(itm);
            }
        }

        void OnSelChangeTree(object sender, TreeViewEventArgs e)
        {
            TNodeType tag = (TNodeType)e.Node.Tag;

            // The list always starts with one item built by the parameterless constructor. For
            // non-component nodes it stays that way; for components GetLines replaces it when
            // lines arrive.
            TapiLineListItem item = new TapiLineListItem();
            m_line_list.Items.Clear();
            m_line_list.Items.Add(item);

            if (tag == TNodeType.NodeTypeTapiComponent)
            {
                TapiServerItem itm = (TapiServerItem)e.Node;
                GetLines(itm);
            }
        }

        public string SelectedCTILine
        {
            get
            {
                return m_selection.Text;
            }
        }

        void OnChangeIndex            (object sender, EventArgs e)
        {
            try
            {
                // SelectedIndexChanged also fires when the selection is cleared. Then
                // SelectedItems[0] throws, and the catch below empties both fields.
                TapiLineListItem itm = (TapiLineListItem)m_line_list.SelectedItems[0];

                if (itm != null)
                {      
                    // Items that are not Valid, such as entries shown in place of real lines,
                    // clear the selection instead of filling it.
                    if (itm.Valid)
                    {
                        m_selection.Text = itm.Text;

                        m_info.Text = itm.Info;
                    }
                    else
                    {
                        m_selection.Text = "";
                        m_info.Text = "";
                    }
                }
            }
            catch
            {
                m_info.Text = "";
                m_selection.Text = "";
            }

            // OK is enabled exactly when a line name is shown, so the caller never gets an empty
            // SelectedCTILine after OK.
            if (m_selection.Text.Length > 0)
            {
                m_ok.Enabled = true;
            }
            else
            {
                m_ok.Enabled = false;
            }
        }

        private byte[] StringToByteArray(string str)
        {
            // Request strings are ASCII-encoded, so any character outside ASCII becomes '?' on the
            // wire.
            System.Text.ASCIIEncoding encoding=new System.Text.ASCIIEncoding();
            return encoding.GetBytes(str);
        }

        private string ByteArrayToString(byte[] arr)
        {
            // Replies are decoded as UTF-8 before being handed to the XMLFoam converter.
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            return encoding.GetString(arr);
        }

        /// <summary>
        /// Two phases. The first asks the registry for its component list and takes the port of the
        /// entry named "CFG". The second asks that port for the component table and adds each
        /// component whose executable contains "ftapicti". An exception in the first phase returns
        /// early and leaves the node without children.
        /// </summary>
        private void GetTapiComponents(BonjourServerItem node)
        {
            string server_dns = "";
            ushort server_port = 0;

            // Removes the placeholder child. If both phases fail, the node ends up with no
            // children at all.
            node.Nodes.Clear();

            try
            {
                Socket socket = null;
                IPEndPoint ipe;
                IPAddress addr = null;
                ushort port = 3216; // CONFIG SERVER PORT

                string    serveraddress = "";

                // Discovered servers carry an Entry with a DNS name; servers typed in or loaded
                // from lists or settings fall back to the node text.
                if (node.Entry != null)
                {
                    serveraddress = node.Entry.DNSName;
                }
                else
                {
                    serveraddress = node.Text;
                }

                IPAddress[] list = Dns.GetHostEntry(serveraddress).AddressList;

                string send = "( STRING MsgType RegListReq ; )";
                byte[] msg = StringToByteArray(send);

                CsLog.Log("GetTapiComponents: Get configuration server.");

                for (int j = 0; j < list.Length; j++)
                {
                    CsLog.Log("GetTapiComponents: " + list[j].ToString());
                    CsLog.Log("GetTapiComponents: " + list[j].AddressFamily.ToString());

                    addr = list[j];

                    // Only IPv4 addresses are tried. Each one is queried in turn, and a later
                    // match overwrites the port found earlier.
                    if (addr.AddressFamily != AddressFamily.InterNetwork)
                        continue;

                    ipe = new IPEndPoint(addr, port);

                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    socket.Connect(ipe);

                    if (socket.Connected == false)
                    {
                        socket = null;
                        continue;
                    }

                    socket.Send(msg, msg.Length, SocketFlags.None);

                    byte[] buffer = new byte[500 * 1024];

                    // A single Receive call fills the 500 KB buffer with whatever has arrived. The
                    // whole buffer, not just the bytes received, is decoded and handed to the
                    // converter.
                    if (socket.Receive(buffer) > 0)
                    {
                        XMLFoamConverter.XMLFoam converter = new XMLFoamConverter.XMLFoam(ByteArrayToString(buffer));
                        XmlDocument doc = new XmlDocument();
                        converter.GetXML();
                        doc.LoadXml(converter.GetXML());
                        if (doc.DocumentElement.ChildNodes != null)
                            foreach (XmlNode application in doc.DocumentElement.ChildNodes)
                            {
                                // Each RegListComp element describes one registered component,
                                // through RegName and RegPort children.
                                if (application.Name == "RegListComp")
                                {
                                    string t = "";
                                    string p = "";

                                    foreach (XmlNode node_ in application.ChildNodes)
                                    {
                                        try
                                        {
                                            // The indexer returns null when the "multivalue"
                                            // attribute is missing, and the resulting exception is
                                            // swallowed per child, so such children are skipped.
                                            if (node_.Name == "RegName" && node_.Attributes["multivalue"].Value == "false")
                                                t = node_.InnerText;

                                            if (node_.Name == "RegPort" && node_.Attributes["multivalue"].Value == "false")
                                                p = node_.InnerText;
                                        }
                                        catch
                                        {
 
                                        }
                                    }

                                    // Requires a non-empty port. For example, RegName "CFG" with
                                    // RegPort "5000" sets server_port to 5000. The break leaves
                                    // only the element loop, not the address loop.
                                    if (t == "CFG" && p.Length > 0)
                                    {
                                        server_port = Convert.ToUInt16(p);
                                        server_dns = serveraddress;
                                        CsLog.Log(string.Format("GetTapiComponents: Configuration server found at {0} at port {1}.", server_dns, p));
                                        break;
                                    }
                                }
                            }
                    }
                }
            }
            catch (Exception ex1)
            {
                CsLog.Log("GetTapiComponents: Configuration server cannot be retrieved.");
                CsLog.Log("GetTapiComponents: " + ex1.Message);
                return;
            }

            //Read tapi servers on node
            try
            {
                Socket socket = null;
                IPEndPoint ipe;
                IPAddress addr = null;
                // server_port keeps its initial 0 when no CFG entry was found in the first phase.
                int port = server_port;

                string serveraddress = "";

                if (node.Entry != null)
                {
                    serveraddress = node.Entry.DNSName;
                }
                else
                {
                    serveraddress = node.Text;
                }

                IPAddress[] list = Dns.GetHostEntry(serveraddress).AddressList;

                string send = "( LONG cmd 0 ; STRING name comptab ; )";
                byte[] msg = StringToByteArray(send);

                for (int j = 0; j < list.Length; j++)
                {
                    addr = list[j];

                    if (addr.AddressFamily != AddressFamily.InterNetwork)
                        continue;

                    ipe = new IPEndPoint(addr, port);

                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    socket.Connect(ipe);

                    if (socket.Connected == false)
                    {
                        socket = null;
                        continue;
                    }

                    // ReadStringFromSocket replaces the receive timeout with 500 ms, so only the
                    // 1000 ms send timeout set here takes effect.
                    socket.SendTimeout = 1000;
                    socket.ReceiveTimeout = 1000;

                    socket.Send(msg, SocketFlags.None);

                    string LocalBuffer = this.ReadStringFromSocket(socket);

                    if (LocalBuffer.Length > 0)
                    {
                        XMLFoamConverter.XMLFoam converter = new XMLFoamConverter.XMLFoam(LocalBuffer);
                        XmlDocument _doc = new XmlDocument();
                        _doc.LoadXml(converter.GetXML());
                        // Unlike the registry reply, component entries are read under the first
                        // child of the document element.
                        XmlNode _root = _doc.DocumentElement.FirstChild;
                        if (_root.ChildNodes != null)
                            foreach (XmlNode application in _root.ChildNodes)
                            {
                                // Reset for every element, so an entry lacking an Executable or
                                // Name child never inherits values from the previous entry.
                                string ExeName = "";
                                string CompName = "";
                                if (application.Name == "ComponentList")
                                {
                                    foreach (XmlNode _node in application.ChildNodes)
                                    {
                                        if (_node.Name == "Executable")
                                            ExeName = _node.InnerText;

                                        if (_node.Name == "Name")
                                            CompName = _node.InnerText;
                                    }

                                    // Case-insensitive match: an executable such as "FTAPICTI.EXE"
                                    // qualifies. Only these become TapiServerItem children.
                                    if (ExeName.ToLower().Contains("ftapicti"))
                                    {
                                        TapiServerItem new_tapi_node = new TapiServerItem(CompName, ExeName);
                                        node.Nodes.Add(new_tapi_node);
                                    }
                                }
                            }
                    }
                }
            }
            catch
            {
                // Components added before the failure stay in the tree.
                CsLog.Log("GetTapiComponents: Tapi Components cannot be retrieved.");
                return;
            }
        }

        private string ReadStringFromSocket(Socket sock)
        {
            // Reads until the 500000-byte buffer is full, the peer closes the connection or a
            // receive throws; a receive timeout ends the loop through the catch, so an idle peer
            // costs about 500 ms before the method returns whatever arrived.
            int total = 0;
            // pos stays 0, so each receive writes at offset total, right after the bytes already
            // read, and asks for no more than the space left.
            int pos = 0;
            int size = 500000;
            byte[] LocalBuffer = new byte[size];
            sock.ReceiveTimeout = 500;

            do
            {
                try
                {
                    int received = sock.Receive(LocalBuffer, pos + total, size - total, SocketFlags.None);
                    if (received == 0)
                        break;
                    total += received;
                }
                catch
                {
                    break;
                }
            } while (total < size);

            return ByteArrayToString(LocalBuffer);
        }

        /// <summary>
        /// Same two-phase pattern as GetTapiComponents. The registry is asked for the port of the
        /// entry whose RegName matches this component's name, then that port is asked for line
        /// names, which replace the list contents. If no lines arrive, the list ends up with a
        /// single parameterless item.
        /// </summary>
        private void GetLines(TapiServerItem node)
        {
            ushort port = 0;
            node.Nodes.Clear();
            string comp = "";

            try
            {
                Socket socket = null;
                IPEndPoint ipe;
                IPAddress addr = null;
                ushort port_ = 3216; // CONFIG SERVER PORT

                string serveraddress = "";
                // Component nodes are only added under server nodes by GetTapiComponents, so the
                // parent cast holds and supplies the address.
                BonjourServerItem itm = (BonjourServerItem)node.Parent; 
                if (itm.Entry != null)
                {
                    serveraddress = itm.Entry.DNSName;
                }
                else
                {
                    serveraddress = itm.Text;
                }

                IPAddress[] list = Dns.GetHostEntry(serveraddress).AddressList;

                string send = "( STRING MsgType RegListReq ; )";
                byte[] msg = StringToByteArray(send);

                for (int j = 0; j < list.Length; j++)
                {
                    addr = list[j];

                    if (addr.AddressFamily != AddressFamily.InterNetwork)
                        continue;

                    ipe = new IPEndPoint(addr, port_);

                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    socket.Connect(ipe);

                    if (socket.Connected == false)
                    {
                        socket = null;
                        continue;
                    }

                    socket.Send(msg);

                    string LocalBuffer = this.ReadStringFromSocket(socket);

                    if (LocalBuffer.Length > 0)
                    {
                        XMLFoamConverter.XMLFoam converter = new XMLFoamConverter.XMLFoam(LocalBuffer);
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(converter.GetXML());
                        if (doc.DocumentElement.ChildNodes != null)
                            foreach (XmlNode application in doc.DocumentElement.ChildNodes)
                            {
                                if (application.Name == "RegListComp")
                                {
                                    string t = "";
                                    string p = "";

                                    foreach (XmlNode node_ in application.ChildNodes)
                                    {
                                        try
                                        {
                                            if (node_.Name == "RegName" && node_.Attributes["multivalue"].Value == "false")
                                                t = node_.InnerText;

                                            if (node_.Name == "RegPort" && node_.Attributes["multivalue"].Value == "false")
                                                p = node_.InnerText;

                                            // For multi-valued ports the second child's text is
                                            // used; when there is no such child, the inner catch
                                            // keeps p at its previous value.
                                            if (node_.Name == "RegPort" && node_.Attributes["multivalue"].Value == "true")
                                            {
                                                try
                                                {
                                                    p = node_.ChildNodes[1].InnerText;                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }

                                    // Case-insensitive match on the component name. For example,
                                    // RegName "TapiA" matches ComponentName "tapia" when a port is
                                    // present.
                                    if (t.ToLower() == node.ComponentName.ToLower() && p.Length > 0)
                                    {
                                        port = Convert.ToUInt16(p);
                                        comp = node.ComponentName;
                                        break;
                                    }
                                }

                            }
                    }
                }
            }
            catch 
            {
                // The early return keeps the item that OnSelChangeTree placed in the list.
                CsLog.Log("GetLines: Tapi component maybe not registered.");
                return;
            }

            //Read lines on node

            try
            {
                Socket socket = null;
                IPEndPoint ipe;
                IPAddress addr = null;
                // port keeps its initial 0 when the registry lookup matched no entry.
                int port_ = port;

                string _serveraddress = "";
                BonjourServerItem itm = (BonjourServerItem)node.Parent;
                if (itm.Entry != null)
                {
                    _serveraddress = itm.Entry.DNSName;
                }
                else
                {
                    _serveraddress = itm.Text;
                }

                CsLog.Log(string.Format("GetLines: Getting lines from {0} on port {1}.", _serveraddress, port_));
                CsLog.Log(string.Format("GetLines: Getting lines from component {0}.", comp));
                IPAddress[] list = Dns.GetHostEntry(_serveraddress).AddressList;

                string send = "( STRING Command GetTapiLines ; BOOL LinesInServiceOnly 0 ; )";
                byte[] msg = StringToByteArray(send);

                for (int j = 0; j < list.Length; j++)
                {
                    // Each address has its own try, so a refused connection on one address is
                    // logged and the next address is still tried.
                    try
                    {
                        addr = list[j];

                        if (addr.AddressFamily != AddressFamily.InterNetwork)
                            continue;

                        ipe = new IPEndPoint(addr, port_);

                        socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                        socket.Connect(ipe);

                        if (socket.Connected == false)
                        {
                            socket = null;
                            continue;
                        }

                        socket.Send(msg);

                        string LocalBuffer = this.ReadStringFromSocket(socket);
                        CsLog.Log(string.Format("GetLines: Connecting {0} on port {1}.", _serveraddress, port_));
                        CsLog.Log(string.Format("GetLines: Sending {0}", Encoding.Default.GetString(msg)));
                        CsLog.Log(string.Format("GetLines: Received {0} bytes.", LocalBuffer.Length));
                        CsLog.Log(string.Format("GetLines: {0}", LocalBuffer));

                        if (LocalBuffer.Length > 0)
                        {
                            XMLFoamConverter.XMLFoam converter = new XMLFoamConverter.XMLFoam(LocalBuffer);
                            XmlDocument _doc = new XmlDocument();
                            converter.GetXML();

                            _doc.LoadXml(converter.GetXML());
                            XmlNode _root = _doc.DocumentElement;
                            
                            // The list is cleared only once a reply has arrived, so lines from an
                            // earlier address are replaced by those from a later one.
                            m_line_list.Items.Clear();
                            if (_root.ChildNodes != null)
                                foreach (XmlNode application in _root.ChildNodes)
                                {
                                    try
                                    {
                                        // A single-valued LineNames element is one line; a
                                        // multi-valued one holds one line per child node.
                                        if (application.Name == "LineNames" && application.Attributes["multivalue"].Value == "false")
                                        {
                                            TapiLineListItem _item = new TapiLineListItem(application.InnerText);
                                            m_line_list.Items.Add(_item);
                                        }

                                        if (application.Name == "LineNames" && application.Attributes["multivalue"].Value == "true")
                                        {
                                            foreach (XmlNode _node in application)
                                            {
                                                TapiLineListItem _item = new TapiLineListItem(_node.InnerText);
                                                m_line_list.Items.Add(_item);
                                            }
                                        }
                                    }

                                    catch (Exception ex1)
                                    {
                                        CsLog.Log(string.Format("GetLines: XML decoder error."));
                                        CsLog.Log("GetLines: " + ex1.Message);
                                    }
                                }

                        }
                        else
                        {
                            CsLog.Log(string.Format("GetLines: No bytes received."));
                        }
                    }
                    catch (Exception ex1)
                    {
                        CsLog.Log(string.Format("GetLines: Connection error."));
                        CsLog.Log("GetLines: "+ex1.Message);
                    }
                }
            }
            catch
            {
                CsLog.Log("GetTapiLines: Tapi Lines cannot be retrieved.");
            }

            // Keeps the list non-empty in every path that reaches this point, matching what
            // OnSelChangeTree sets up.
            if (m_line_list.Items.Count == 0)
            {
                TapiLineListItem _item = new TapiLineListItem();
                m_line_list.Items.Add(_item);
            }
        }

        /// <summary>
        /// Adds the typed name without checking for duplicates and saves it to user settings so
        /// Initialize loads it next time. The Add button is enabled only while the field holds
        /// text.
        /// </summary>
        void OnAddServer        (object sender, EventArgs e)
        {
            BonjourServerItem _item = new BonjourServerItem(m_server_field.Text);
            TreeNode          _node = new TreeNode("dummy");
            m_root.Nodes.Add(_item);
            _item.Nodes.Add(_node);
            m_root.Expand();

            // The collection can be null on first use, so it is created before the first Add.
            if (Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.CtiLineServer == null)
                Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.CtiLineServer = new System.Collections.Specialized.StringCollection();

            Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.CtiLineServer.Add(m_server_field.Text);
            Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.Save();
        }

        void OnFindNumber       (object sender, EventArgs e)
        {
            this.OnFind();
        }

        void OnFind()
        {
            if (m_find_field.Text.Length > 0)
            {
                string tFind = m_find_field.Text;
                int next_index = 0;
                try
                {
                    // With no selection, indexing throws and next_index stays 0, so the search
                    // starts at the top.
                    next_index = m_line_list.SelectedIndices[0] + 1;
                }
                catch
                {
                }

                if (next_index >= m_line_list.Items.Count)
                    next_index = 0;

                TapiLineListItem node = null;

                for (int i = next_index; i < m_line_list.Items.Count; i++)
                {
                    if (m_line_list.Items[i].Text.ToLower().Contains(tFind.ToLower()))
                    {
                        node = (TapiLineListItem)m_line_list.Items[i];
                        break;
                    }
                }

                if (node != null)
                {
                    foreach (ListViewItem item in m_line_list.Items)
                    {
                        item.Selected = false;
                    }
                    node.Selected = true;
                    node.EnsureVisible();
                }
                else
                {
                    // A search that already started at the top has covered the whole list, so
                    // nothing is found and the selection stays as it was.
                    if (next_index == 0)
                        return;

                    next_index = 0;

                    node = null;

                    // The second pass scans the entire list, including the currently selected
                    // item.
                    for (int i = next_index; i < m_line_list.Items.Count; i++)
                    {
                        if (m_line_list.Items[i].Text.ToLower().Contains(tFind.ToLower()))
                        {
                            node = (TapiLineListItem)m_line_list.Items[i];
                            break;
                        }
                    }

                    if (node != null)
                    {
                        // All items are cleared first so only the match stays selected, even
                        // though the list allows multiple selection.
                        foreach (ListViewItem item in m_line_list.Items)
                        {
                            item.Selected = false;
                        }
                        node.Selected = true;
                        node.EnsureVisible();
                    }
                }
            }
        }

        void OnChangeServerField(object sender, EventArgs e)
        {
            if (m_server_field.Text.Length > 0)
            {
                m_add.Enabled = true;
            }
            else
            {
                m_add.Enabled = false;
            }
        }

        void OnChangeFindField  (object sender, EventArgs e)
        {
            if (m_find_field.Text.Length > 0)
            {
                m_find.Enabled = true;
            }
            else
            {
                m_find.Enabled = false;
            }
        }

        void OnCancel           (object sender, EventArgs e)
        {
            // Setting DialogResult lets the ShowDialog caller tell OK from Cancel; SelectedCTILine
            // is only meaningful after OK.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        void OnOK               (object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }

        void OnFindKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the find field runs the same search as the Find button.
            if (e.KeyCode == Keys.Enter)
            {
                this.OnFind();
            }
        }

        void OnDialogKeyDown(object sender, KeyEventArgs e)
        {
            // F5 starts rediscovery only when no run is in progress. Clearing the root drops every
            // server, including ones from settings or typed in, and only discovered servers come
            // back.
            if(e.KeyCode == Keys.F5 && m_browser_thread.IsBusy == false)
            {
                m_root.Nodes.Clear();
                this.Bonjour();
            }
        }
    }
}
