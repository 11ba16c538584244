/*
 * Sends an mDNS query for a service name out of each multicast-capable network interface and
 * collects the answers into BonjourEntries. For each interface that has a unicast address,
 * StartBrowserMulticast starts the listener worker and waits until that worker has reported once.
 * It then sends the query from a socket bound to the same local port, closes the socket and stops
 * the worker before moving to the next interface. The listener passes each received datagram to
 * ProgressChanged, which parses it, keeps valid entries and forwards a percentage to the caller's
 * worker.
 */
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.ComponentModel;
using System;

namespace Microsoft.ManagementConsole.OfficeMaster;

/// <summary>
/// Carries the caller's worker and query string as the argument passed to RunWorkerAsync when the
/// listener starts.
/// </summary>
internal class ReceiveState
{
    private BackgroundWorker m_worker = null;
    private string m_query = "";

    public ReceiveState()
    {
        this.m_worker = null;
        this.m_query = "";
    }

    public ReceiveState(BackgroundWorker ExternalThread,
        string Query)
    {
        this.m_worker = ExternalThread;
        this.m_query = Query;
    }

    public BackgroundWorker ExternalThread
    {
        get => this.m_worker;
        set => this.m_worker = value;
    }

    public string Query
    {
        get => this.m_query;
        set => this.m_query = value;
    }
}

internal class BonjourBrowser
{
    const string PRIROZA_CAST = "_fmsctrl_priroza._tcp.local";
    const string IP_CAST_ADDR = "224.0.0.251";
    const int BONJOUR_PORT = 5353;
    /// <summary>
    /// Port chosen once per instance in the constructor. The sending and listening sockets both
    /// bind to it, so answers sent back to the query's source port reach the listener.
    /// </summary>
    int LOCAL_PORT;
    const int REC_MAX_ITERATOR = 25; // defines how often we will try to receive a Multicast datagramm
    int m_percentage = 0;
    /// <summary>
    /// Expected number of progress events for one browse, REC_MAX_ITERATOR per multicast-capable
    /// interface, used as the divisor for the caller's percentage.
    /// </summary>
    int m_percentage_max = 0;
    BonjourEntries m_entries;
    private BackgroundWorker m_listen_thread;
    private BackgroundWorker m_external_thread;
    /// <summary>
    /// Set by the first ProgressChanged event of a listener run and cleared by StopMulticastListen;
    /// the send loop waits on it.
    /// </summary>
    private bool m_listen_ready = false;
    private string m_query = "";

    public BonjourBrowser()
    {
        m_entries = new BonjourEntries();
        
        // Binding to port 0 lets the OS assign an unused port, which is read back and reused for
        // the UDP sockets.
        TcpListener list = new TcpListener(System.Net.IPAddress.Loopback, 0);
        list.Start();
        LOCAL_PORT = ((System.Net.IPEndPoint)list.LocalEndpoint).Port;
        list.Stop();

        m_listen_thread = new BackgroundWorker();
        m_listen_thread.WorkerReportsProgress = true;
        m_listen_thread.WorkerSupportsCancellation = true;
        m_listen_thread.ProgressChanged += new ProgressChangedEventHandler(m_listen_thread_ProgressChanged);
        m_listen_thread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_listen_thread_RunWorkerCompleted);
        m_listen_thread.DoWork += new DoWorkEventHandler(m_listen_thread_DoWork);
    }

    public void StartPrirozaBrowserMulticast(BackgroundWorker WorkerThread)
    {
        StartBrowserMulticast(PRIROZA_CAST, WorkerThread);
    }

    // The multicast is issued on all interfaces that support it.
    public void StartBrowserMulticast(string Query, BackgroundWorker WorkerThread)
    {
        NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
        m_percentage = 0;
        var nr = 0;

        m_query = Query;
        m_external_thread = WorkerThread;

        // With three multicast-capable adapters, m_percentage_max ends at 75, even if some of them
        // are later skipped for lacking a unicast address.
        foreach (NetworkInterface adapter in adapters)
        {
            if (adapter.SupportsMulticast)
            {
                nr++;
                m_percentage_max = nr * REC_MAX_ITERATOR;
            }
        }

        foreach (NetworkInterface adapter in adapters)
        {
            if (adapter.SupportsMulticast)
            {
                IPInterfaceProperties properties = adapter.GetIPProperties();
                // The sender binds to the interface's first unicast address, so an interface
                // without one gets no query.
                if (properties.UnicastAddresses.Count == 0)
                    continue;
                var client = new UdpClient();
                client.ExclusiveAddressUse = false;

                try
                {
                    IPAddress localIpAddress = properties.UnicastAddresses[0].Address;
                    StartMulticastListen();

                    IPEndPoint ipMulti = new IPEndPoint(IPAddress.Parse(IP_CAST_ADDR), BONJOUR_PORT);
                    IPEndPoint ipLocal = new IPEndPoint(localIpAddress, LOCAL_PORT);

                    // ReuseAddress on both sockets lets the sender and the listener bind the same
                    // port at once.
                    client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    client.ExclusiveAddressUse = false;
                    client.Client.Bind(ipLocal);
                    client.JoinMulticastGroup(IPAddress.Parse(IP_CAST_ADDR), 32);
                    client.Connect(ipMulti);

                    _dnsDomainNameQuery Query2 = new _dnsDomainNameQuery(Query);
                    var queryData = Query2.GetData();

                    // ProgressChanged is raised through the creating thread's synchronization
                    // context, so DoEvents pumps messages to let the ready flag be set. The loop
                    // also ends if the listener has already finished.
                    while (this.MulticastListenerReady != true && m_listen_thread.IsBusy)
                    {
                        System.Threading.Thread.Sleep(25); // give some time for Listen Thread to start
                        System.Windows.Forms.Application.DoEvents();
                    }
                    client.Send(queryData, queryData.Length);
                }
                catch (SocketException se)
                {
                    CsLog.Log("Multicast Bonjour Error: " + se.Message);
                }

                try { client.Close(); }
                catch { }
                // The same worker is reused for the next interface, and RunWorkerAsync cannot
                // start a worker that is still busy, so this waits for it to end.
                StopMulticastListen();
            }
        }
    }

    private void StartMulticastListen()
    {
        ReceiveState state = new ReceiveState(m_external_thread, m_query);
        m_listen_thread.RunWorkerAsync(state);
    }

    private bool MulticastListenerReady => m_listen_ready;

    /// <summary>
    /// Gives the listener half a second to collect answers, then requests cancellation and blocks
    /// until the worker has stopped.
    /// </summary>
    private void StopMulticastListen()
    {
        System.Threading.Thread.Sleep(500); // give thread some time until closing
        m_listen_thread.CancelAsync();
        while (m_listen_thread.IsBusy)
        {
            Thread.Sleep(100);
        }
        m_listen_ready = false;
    }

    /// <summary>
    /// Runs on the worker thread: it joins the mDNS group on LOCAL_PORT and tries up to
    /// REC_MAX_ITERATOR receives, reporting each datagram as progress. Errors while opening the
    /// socket are logged and end the run.
    /// </summary>
    private void m_listen_thread_DoWork(object sender, DoWorkEventArgs e)
    {
        BackgroundWorker b = (BackgroundWorker)sender;

        try
        {
            var ListenClient = new UdpClient();

            ListenClient.ExclusiveAddressUse = false;

            IPEndPoint ipMulti = new IPEndPoint(IPAddress.Any, BONJOUR_PORT);
            IPEndPoint ipLocal = new IPEndPoint(IPAddress.Any, LOCAL_PORT);

            ListenClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            ListenClient.ExclusiveAddressUse = false;
            ListenClient.Client.Bind(ipLocal);
            ListenClient.JoinMulticastGroup(IPAddress.Parse(IP_CAST_ADDR), 32);

            ListenClient.Client.ReceiveBufferSize = 8192;
            ListenClient.Client.DontFragment = true;
            // With a 10 ms timeout, cancellation is checked often. Twenty-five attempts that all
            // time out take about a quarter second.
            ListenClient.Client.ReceiveTimeout = 10;
            ListenClient.Client.Ttl = 32;

            CsLog.Log("Listen Thread: Listening socket opened.");

            int err = 0;
            for (var i = 0; i < REC_MAX_ITERATOR; i++)
            {
                // This data-less report marks the listener ready; it comes only after the first
                // receive attempt has run.
                if (i == 1)
                {
                    b.ReportProgress(0);
                }

                try
                {
                    // The loop stops on cancellation or after four errors that are not timeouts.
                    if (b.CancellationPending || err > 3)
                    {
                        break;
                    }

                    var bytes = new byte[1024];
                    bytes = ListenClient.Receive(ref ipMulti);

                    b.ReportProgress(1, bytes);

                }
                catch (Exception ex)
                {
                    // Timeouts are expected when nothing arrives and are only logged; other
                    // exceptions count toward the error limit.
                    if (!(ex is SocketException se && se.SocketErrorCode == SocketError.TimedOut))
                        err++;
                    CsLog.Log(ex.Message);
                }
            }
            ListenClient.Close();
            CsLog.Log("Listen Thread: Listening socket closed.");
        }
        catch (Exception ex)
        {
            CsLog.Log("Listen Thread: Closed after exception.");
            CsLog.Log(ex.Message);
        }
    }

    private void m_listen_thread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
    }

    /// <summary>
    /// Handles both the readiness report (UserState null) and each datagram, incrementing the
    /// progress count either way. A datagram is parsed into records and kept only if it yields a
    /// valid entry.
    /// </summary>
    private void m_listen_thread_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        var bytes = (byte[])e.UserState;
        m_listen_ready = true;
        m_percentage++;

        if (bytes != null)
        {
            _dNSService dns = new _dNSService(bytes);
            // Entries are filtered by the fixed service name, not by the query passed to
            // StartBrowserMulticast.
            BonjourEntry b = new BonjourEntry(dns.Records, PRIROZA_CAST);

            if (b.IsValid)
                m_entries.Add(b);
        }
        try
        {
            if (m_external_thread != null)
            {
                // Example: with two multicast interfaces the maximum is 50, so after 10 events the
                // caller sees 20. Exceptions from the caller's worker are logged and ignored.
                m_external_thread.ReportProgress((100 * m_percentage) / m_percentage_max);
            }
        }
        catch (Exception ex)
        {
            CsLog.Log("ReceiveBrowserCastThread: " + ex.Message);
        }
    }

    private byte[] StringToByteArray(string str)
    {
        return new System.Text.ASCIIEncoding().GetBytes(str);
    }

    public BonjourEntries Entries => m_entries;
}
