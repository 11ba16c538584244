/*
 * Exports directory objects to a delimited text file on a BackgroundWorker while reporting
 * progress and log lines to the calling dialog. A constructor fixes the output file, search root
 * and option bit mask, and the caller wires the log, enable, pending and progress-bar hooks before
 * calling Export, which starts the worker. ThreadExport resolves the root, asks Fadsi2 for a list
 * of paths, writes a header from GetHeadline, then builds one row per object from column helpers
 * gated by the same option flags. Header and rows therefore depend on both sides testing flags in
 * the same order. Worker messages travel through ReportProgress to OnThreadProgressChanged, which
 * logs them and polls the pending callback for a cancel request.
 */
using System;
using System.DirectoryServices;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Resources;
using System.ComponentModel;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Holds the settings for one export run and owns the BackgroundWorker that performs it.
    /// </summary>
    class ADExport
    {
        /// <summary>
        /// Bit mask of ExporterOption flags, read through IsFlagSet to choose both the search
        /// filter and the exported column groups.
        /// </summary>
        private int m_options;
        /// <summary>
        /// Optional bar. Every progress helper checks it for null, so an export can run without
        /// one.
        /// </summary>
        private ProgressBar m_progress;
        /// <summary>
        /// When true, CheckDel prefixes values that start with 0 or + with an apostrophe.
        /// </summary>
        private bool m_excel;
        /// <summary>
        /// Created in each constructor. Export attaches the handlers to it, and SetThreadLog and
        /// CheckPendingAbortFlag report through it.
        /// </summary>
        private BackgroundWorker m_thread;
        /// <summary>
        /// Called with false when Export starts and with true in ThreadCompleted. Null means
        /// nothing is toggled.
        /// </summary>
        private EnableDialogType m_enable_dialog;
        private AddLogTextType m_log;
        /// <summary>
        /// Polled on every worker message. A false return cancels the worker.
        /// </summary>
        private GetPendingType m_pending_func;
        #region "Default Values"
        /// <summary>
        /// "RootDomain" is mapped to "GC:" and an empty value to the current domain when the export
        /// starts.
        /// </summary>
        private string m_root = "";
        private string m_ldap = "";
        private string m_file = "";
        private string m_lasterror = "";
        /// <summary>
        /// Column separator used for every row. GetHeadline writes its own semicolons as literal
        /// text, so the header does not follow this field.
        /// </summary>
        private string m_separator = ";";
        /// <summary>
        /// Quote placed around a value that contains the separator.
        /// </summary>
        private string m_delimiter = "\"";
        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, so by default the file is written as UTF-16.
        /// </summary>
        private Encoding m_encoding = Encoding.Unicode;
        /// <summary>
        /// Credentials are passed to a Fadsi2 instance only when the user name is not empty. The
        /// domain controller is applied in the same step.
        /// </summary>
        private string m_username = "";
        private string m_password = "";
        private string m_dc = "";
        #endregion
        #region "Constructors / Destructors"
        /// <summary>
        /// Uses the given LDAP filter as it stands. Options still controls which column groups are
        /// written.
        /// </summary>
        public ADExport(string Filename, string RootDN, string LDAP, int Options)
        {
            m_file = Filename;
            m_root = RootDN;
            m_ldap = LDAP;
            m_options = Options;
            m_thread = new BackgroundWorker();
        }
        /// <summary>
        /// Builds the filter from Options. m_options is assigned first because GetSearchString
        /// reads the field through IsFlagSet and does not read its parameter.
        /// </summary>
        public ADExport(string Filename,string RootDN, int Options)
        {
            m_file = Filename;
            m_root = RootDN;
            m_options = Options;
            m_ldap = GetSearchString(Options);
            m_thread = new BackgroundWorker();
        }
        #endregion
        #region "Credential handling"
        /// <summary>
        /// Stores values only. They take effect in each Fadsi2 instance created later in
        /// ThreadExport, GetPrimarySMTPAddress and GetUserAttribute.
        /// </summary>
        public void SetCredentials(string Username, string Password, string DomainController)
        {
            m_username = Username;
            m_password = Password;
            m_dc = DomainController;
        }
        #endregion
        #region "Default Values"
        /// <summary>
        /// Looks the key up in the satellite resources first and falls back to the project
        /// resources only if that lookup throws. A key that is merely missing makes
        /// ResourceManager.GetString return null rather than throw, so that case does not reach the
        /// fallback. "&lt;?&gt;" is returned when both lookups throw.
        /// </summary>
        private string GetString(string str)
        {
            // Read UI strings from satellite library.
            ResourceManager rm = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            ResourceManager frm = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
               return (rm.GetString(str));
            }
            catch
            {
                try
                {
                    return(frm.GetString(str));
                }
                catch
                {
                    return("<?>");
                }
            }
        }
        /// <summary>
        /// Builds an AND of an OR of the selected object classes with a NOT on computers. With the
        /// groups flag set and the public folder flag clear, the result is
        /// (&amp;(|(objectClass=user)(objectClass=group))(!(objectClass=computer))).
        /// </summary>
        private string GetSearchString(int Options)
        {
            string q = "";

            q = "(&(|";
            q = q + "(objectClass=user)";

            if (IsFlagSet(ExporterOption.OptionUseGroups))
            {
                q = q + "(objectClass=group)";
            }
            if (IsFlagSet(ExporterOption.OptionUsePF))
            {
                q = q + "(objectClass=publicFolder)";
            }
            // The computer exclusion is needed because computer objects also carry the user object
            // class.
            q = q + ")"; // closes |
            q = q + "(!(objectClass=computer))";
            q = q + ")";
            return q;
        }
        /// <summary>
        /// True only when every bit of OptionFlag is set. For example, with m_options = 5 a flag of
        /// 4 gives 5 &amp; 4 = 4, so it is set, while a flag of 2 gives 0, so it is not.
        /// </summary>
        private bool IsFlagSet(ExporterOption OptionFlag)
        {
            if ((m_options & (int)OptionFlag) == (int)OptionFlag)
            {
                return true;
            }
            return false;
        }
        #endregion
        #region "Properties"
        public string Filename
        {
            get { return m_file; }
            set { m_file = value; }
        }
        public EnableDialogType EnableCallBack
        {
            get { return m_enable_dialog; }
            set { m_enable_dialog = value; }
        }
        public GetPendingType IsPending
        {
            get { return m_pending_func; }
            set { m_pending_func = value; }
        }
        public bool Excel
        {
            get { return m_excel; }
            set { m_excel = value; }
        }
        public Encoding FileEncoding
        {
            get { return m_encoding; }
            set { m_encoding = value; }
        }
        public string LDAP
        {
            get { return m_ldap; }
            set { m_ldap = value; }
        }
        public string RootDN
        {
            get { return m_root; }
            set { m_root = value; }
        }
        public int Options
        {
            get { return m_options; }
            set { m_options = value; }
        }
        public AddLogTextType Log
        {
            get { return m_log;}
            set { m_log = value;}
        }
        public ProgressBar ProgressBar
        {
            get { return m_progress; }
            set { m_progress = value; }
        }
        /// <summary>
        /// Export calls this with 101, giving a range of 1 to 101 so that percentages from 1 to 100
        /// fit.
        /// </summary>
        private void SetProgressBar(int Max)
        {
            if (m_progress != null)
            {
                m_progress.Step = 1;
                m_progress.Minimum = 1;
                m_progress.Maximum = Max;
            }
        }
        /// <summary>
        /// Clamps values below 1 up to 1 and ignores values at or above Maximum. With Maximum 101,
        /// a report of 100 is shown and 101 is dropped. Exceptions from the control are swallowed,
        /// so a bad value never stops the export.
        /// </summary>
        private void SetProgress(int Position)
        {
            try
            {
                if (m_progress != null)
                {
                    if (Position < 1)
                    {
                        Position = 1;
                    }
                    if (Position < m_progress.Maximum)
                    {
                        m_progress.Value = Position;
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Steps by one only while Value is at least two below Maximum, so the bar never reaches
        /// the end through this overload.
        /// </summary>
        private void SetProgress()
        {
            try
            {
                if (m_progress != null)
                {
                    if (m_progress.Value < m_progress.Maximum - 1)
                    {
                        m_progress.Increment(1);
                    }
                }
            }
            catch
            {
                
            }
        }
        #endregion
        #region "Export"
        /// <summary>
        /// Each flag check here must stay in the same order as the matching check in ThreadExport,
        /// or values land under the wrong column names. The five base columns are always present.
        /// </summary>
        private string GetHeadline()
        {
            string s;
            s = "DistinguishedName;DisplayName;ObjClass;ObjAddress;AccountName";

            if (IsFlagSet(ExporterOption.OptionUseNames))
            {
                s = s + ";AD_SURNAME;AD_GIVENNAME";
            }
            if (IsFlagSet(ExporterOption.OptionUseSMTP))
            {
                s = s + ";SMTP1;SMTP2;SMTP3";
            }
            if (IsFlagSet(ExporterOption.OptionUseEUM))
            {
                s = s + ";EUM1;EUM2;EUM3";
            }
            if (IsFlagSet(ExporterOption.OptionUseFAX))
            {
                s = s + ";FAX1;FAX2;FAX3";
            }
            if (IsFlagSet(ExporterOption.OptionUseVOX))
            {
                s = s + ";VOX1;VOX2;VOX3";
            }
            if (IsFlagSet(ExporterOption.OptionUseSMS))
            {
                s = s + ";SMS1;SMS2;SMS3";
            }

            // Support OfficeMaster
            if (IsFlagSet(ExporterOption.OptionUseOMProps))
            {
                s = s + ";FF_PROFILE;FF_CSID;FF_CTID;FF_PRINTER_IN;FF_PRINTER_OUT;FF_SIGNATURE;FF_COVERPAGE;FF_DIALPREFIX;FF_BILLINGCODE;FF_LANGUAGE;FF_COPYFOLDER_IN;FF_COPYFOLDER_OUT;FF_LETTER_MAIL;FF_LETTER_MAIL_MODE;FF_LETTER_ATTACH;FF_LETTER_ATTACH_MODE;FF_FEEDBACK_MODE;FF_HTML_MODE;FF_HTL_TEMPLATE;FF_FILEFORMAT";
            }
            if (IsFlagSet(ExporterOption.OptionUseOMProps))
            {
                s = s + ";FF_VOX_PIN;FF_VOX_AUTH1;FF_VOX_AUTH2;FF_VOX_AUTH3;FF_VOICETREE;FF_VOX_LOGCALLS;FF_VOX_AUDIOSELECT;FF_VOX_MWI;FF_MWI_NUMBER;FF_VOX_ATTACHMENT;FF_VPICTURE";
            }

            if (IsFlagSet(ExporterOption.OptionUseNumbers))
            {
                s = s + ";AD_TELEPHONE;AD_PHONE;AD_PAGER;AD_MOBIL;AD_FAX;AD_IP";
            }
            return s;
        }
        #region "Thread"
        /// <summary>
        /// Runs after every kind of finish: a completed export, an early return, a user abort or a
        /// caught error. It re-enables the dialog and resets the bar to the start.
        /// </summary>
        private void ThreadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (m_enable_dialog != null)
            {
                m_enable_dialog(true);
            }
            SetProgress(1);
        }
        /// <summary>
        /// SetThreadLog reports -1, so those messages only log and never move the bar. Percentage
        /// reports from the loop carry no UserState, so they only move the bar. When Export is
        /// started from the UI thread, BackgroundWorker raises this event there, which lets it
        /// touch the ProgressBar and callbacks directly.
        /// </summary>
        private void OnThreadProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage != -1)
            {
                SetProgress(e.ProgressPercentage);
            }
            if (e.UserState != null)
            {
                ProgressInterchange MsgData = (ProgressInterchange)e.UserState;
                 AddLogText(MsgData.LogType, MsgData.LogText);
                 CheckPendingAbortFlag();
            }
        }
        /// <summary>
        /// Cancellation is cooperative. CancelAsync only sets CancellationPending, which the export
        /// loop reads after each object. The check runs only when a log message arrives.
        /// </summary>
        private void CheckPendingAbortFlag()
        {
            if (m_pending_func != null)
            {
                if (m_pending_func(true) == false)
                {
                    m_thread.CancelAsync();
                }
            }
        }
        private void AddLogText(LogType LogType, string LogText)
        {
            if (m_log != null)
            {
                m_log(LogType, LogText);
            }
        }
        /// <summary>
        /// Packs a log line into a ProgressInterchange and sends it through the worker with
        /// percentage -1. This marks it as text only, and the log callback then runs through the
        /// progress event rather than on the worker thread.
        /// </summary>
        private void SetThreadLog(LogType LogType, string LogText)
        {
            ProgressInterchange MsgData = new ProgressInterchange();

            MsgData.LogType = LogType;
            MsgData.LogText = LogText;
            MsgData.ProgressValue = 0;
            m_thread.ReportProgress(-1, MsgData);
        }
        /// <summary>
        /// Produces day.month.year hour:minute with zero padding. The format string has no
        /// placeholder for the seconds argument, so seconds do not appear.
        /// </summary>
        private string GetTimeString()
        {
            DateTime date;
            date = DateTime.Now.ToLocalTime();
            return (string.Format("{0:D2}.{1:D2}.{2:D4} {3:D2}:{4:D2}", date.Day, date.Month, date.Year, date.Hour, date.Minute, date.Second));
        }
        /// <summary>
        /// Worker body. It resolves the root, collects the paths, writes the header, then opens,
        /// formats, writes and closes each object in turn. Any exception inside the writing block
        /// is caught and logged as an abort, so the worker itself completes normally.
        /// </summary>
        private void ThreadExport(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            Fadsi2 fadsi = new Fadsi2();

            // Fadsi2 gets credentials and a domain controller only when a user name was given.
            if (m_username != "")
            {                            
                fadsi.SetCredentials(m_username,m_password);
                fadsi.SetDomainControllers(m_dc);
            }
            // "RootDomain" is replaced with "GC:" before the empty check. The log line below maps
            // it back so the user sees the name they chose.
            if (m_root == "RootDomain")
            {
                m_root = "GC:";
            }
            if (m_root == "")
            {
                m_root = fadsi.GetCurrentDomain();
            }
            string[] dns = fadsi.CreateSearchList(m_root, m_ldap, SearchScope.Subtree);

            SetThreadLog(LogType.LogTypeInfo, "Beginning Export " + GetTimeString());
            SetThreadLog(LogType.LogTypeInfo, "Active Directory Exporter Engine");
            SetThreadLog(LogType.LogTypeInfo, "(C)2009-2021 Priroza electronic AG");

            if (m_root == "GC:")
            {
                SetThreadLog(LogType.LogTypeInfo, "Root: RootDomain");
            }
            else
            {
                SetThreadLog(LogType.LogTypeInfo, "Root: " + m_root);            
            }
            
            // The search list is null on failure. The export stops before the output file is
            // created, so an earlier file stays untouched.
            if (dns == null)
            {
                m_lasterror = fadsi.GetLastErrorMessage();
                SetThreadLog(LogType.LogTypeError, m_lasterror);
                SetThreadLog(LogType.LogTypeError, "Export aborted.");
                return;
            }
            SetThreadLog(LogType.LogTypeInfo, string.Format("Exporting {0} objects.", dns.Length));
                
            try
            {
                string sString;
                int iCount = 1;

                sString = GetHeadline();
                // The false argument overwrites any existing file.
                StreamWriter sw = new StreamWriter(m_file, false, m_encoding);

                sw.WriteLine(sString);
                
                foreach (string dn in dns)
                {
                    // Post-increment sends the percentage of the item being started. With 4 paths
                    // the reports are 25, 50, 75 and 100.
                    worker.ReportProgress(Convert.ToInt32((((float)iCount++) / ((float)dns.Length) * 100)));
                    // When an object cannot be opened, no row is written for it, so the file can
                    // hold fewer rows than the logged object count.
                    if (fadsi.OpenObject(dn))
                    {
                        SetThreadLog(LogType.LogTypeInfo, "");
                        SetThreadLog(LogType.LogTypeInfo, string.Format("Object: '{0}' opened.", fadsi.GetAttribute("cn")));

                        // GetBaseData starts with no separator and every later helper starts with
                        // one, which keeps the columns aligned.
                        sString = GetBaseData(ref fadsi);

                        if (IsFlagSet(ExporterOption.OptionUseNames))
                        {
                            sString = sString + GetNameData(ref fadsi);
                        }
                        if (IsFlagSet(ExporterOption.OptionUseSMTP))
                        {
                            sString = sString + GetProxyAddresses(ref fadsi, "SMTP");
                        }
                        if (IsFlagSet(ExporterOption.OptionUseEUM))
                        {
                            sString = sString + GetProxyAddresses(ref fadsi, "EUM");
                        }
                        if (IsFlagSet(ExporterOption.OptionUseFAX))
                        {
                            sString = sString + GetProxyAddresses(ref fadsi, "FAX");
                        }
                        if (IsFlagSet(ExporterOption.OptionUseVOX))
                        {
                            sString = sString + GetProxyAddresses(ref fadsi, "VOX");
                        }
                        if (IsFlagSet(ExporterOption.OptionUseSMS))
                        {
                            sString = sString + GetProxyAddresses(ref fadsi, "SMS");
                        }
                        // Support OfficeMaster
                        if (IsFlagSet(ExporterOption.OptionUseOMProps))
                        {
                            sString = sString + GetOMData(ref fadsi);
                        }
                        if (IsFlagSet(ExporterOption.OptionUseNumbers))
                        {
                            sString = sString + GetNumberData(ref fadsi);
                        }
                        sw.WriteLine(sString);
                        // Flushing after each row keeps the rows already written in the file if a
                        // later object throws.
                        sw.Flush();
                        
                        SetThreadLog(LogType.LogTypeInfo, string.Format("Object: '{0}' exported.", fadsi.GetAttribute("cn")));
                        fadsi.CloseObject();
                    }
                    else
                    {
                        m_lasterror = fadsi.GetLastErrorMessage();
                        SetThreadLog(LogType.LogTypeError, string.Format("{0} cannot be opened.", dn));
                        SetThreadLog(LogType.LogTypeError, m_lasterror);
                    }
                    // Checked after the object is finished, so a cancel always lets the current
                    // row complete. With 4 paths and a cancel after the second, iCount is 3 and
                    // the message reads 50% (Item 2/4).
                    if (worker.CancellationPending)
                    {
                        SetThreadLog(LogType.LogTypeInfo, string.Format("Export aborted by user at {0:D}% of work.(Item {1}/{2})", (iCount - 1) * 100 / dns.Length, iCount - 1, dns.Length));
                        break;
                    }
                }
                SetThreadLog(LogType.LogTypeInfo, "Export closed " + GetTimeString());
                sw.Close();
            }
            catch
            {
                SetThreadLog(LogType.LogTypeError, "Unexpected error occurred!");
                SetThreadLog(LogType.LogTypeError, "Export aborted.");
            }
        }
        /// <summary>
        /// Returns true as soon as the worker starts. Results arrive only through the callbacks.
        /// Each call subscribes the handlers again, and RunWorkerAsync throws if the worker is
        /// still busy, so one instance serves a single run.
        /// </summary>
        public bool Export()
        {
            if (m_enable_dialog != null)
            {
                m_enable_dialog(false);
            }
            // 101 is chosen so that SetProgress, which accepts only values below Maximum, can
            // display 100%.
            SetProgressBar(101);
            AddLogText(LogType.LogTypeInfo, "Initializing. Please wait...");
            m_thread.WorkerReportsProgress = true;
            m_thread.WorkerSupportsCancellation = true;
            m_thread.ProgressChanged += new ProgressChangedEventHandler(OnThreadProgressChanged);
            m_thread.DoWork += new DoWorkEventHandler(ThreadExport);
            m_thread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ThreadCompleted);
            m_thread.RunWorkerAsync();
            return true;
        }
        #endregion
        #region "Helper"
        /// <summary>
        /// Quotes the value when it contains the separator. In Excel mode it then prepends an
        /// apostrophe when the raw value starts with 0 or +, so "+49 1;2" becomes '"+49 1;2". The
        /// checks read the raw Value, so the quote added first does not hide the leading character.
        /// </summary>
        private string CheckDel(string Value)
        {
            string s = Value;
            if (Value.Contains(m_separator))
            {
                s = m_delimiter + Value + m_delimiter;
            }
            if (m_excel)
            {
                if (Value.StartsWith("0"))
                {
                    s = "'" + s;
                }
                if (Value.StartsWith("+"))
                {
                    s = "'" + s;
                }
            }
            return s;
        }
        /// <summary>
        /// Returns the separator repeated times times. For example, Sep(5) gives ";;;;;", and zero
        /// or a negative count gives an empty string.
        /// </summary>
        private string Sep(int times)
        {
            string s = "";
            for (int z = 0; z< times; z++)
            {
                s = s + m_separator;
            }
            return s;
        }
        /// <summary>
        /// Emits separator plus AdditionalValue times times. For example, Sep(2, "x") gives ";x;x".
        /// </summary>
        private string Sep(int times, string AdditionalValue)
        {
            string s = "";
            for (int z = 0; z < times; z++)
            {
                s = s + m_separator + AdditionalValue;
            }
            return s;
        }
        #endregion
        #region "Export Core"
        /// <summary>
        /// Produces the five base columns: DN, display name, lowercased main object class,
        /// canonical name as the address, and account name. A one-element result from GetAttributes
        /// is treated as a read failure and yields the marker plus four separators, keeping five
        /// columns.
        /// </summary>
        private string GetBaseData(ref Fadsi2 fadsi)
        {
            string s;
            string[] baseData;
            string oc = fadsi.GetMainObjectClass();
            string []cols = new string[] {"DistinguishedName", "Displayname", "CanonicalName", "samAccountName"};

            baseData = fadsi.GetAttributes(cols);
            if (baseData.Length == 1)
            {
                return ("READ_ERROR_OCCURRED" + m_separator + m_separator + m_separator + m_separator);
            }

            s = "";
            s = s + CheckDel(baseData[0]) + m_separator;
            s = s + CheckDel(baseData[1]) + m_separator;
            // ToLower runs after CheckDel, so any added delimiter is included in the lowercasing.
            s = s + CheckDel(oc).ToLower() + m_separator;
            s = s + CheckDel(baseData[2]) + m_separator;
            s = s + CheckDel(baseData[3]);

            SetThreadLog(LogType.LogTypeInfo, "Location: " + baseData[2]);
            SetThreadLog(LogType.LogTypeInfo, "User Logon Name: " + baseData[3]);

            return s;
        }
        /// <summary>
        /// Adds surname then given name, each with a leading separator. On a read failure it adds
        /// two empty columns.
        /// </summary>
        private string GetNameData(ref Fadsi2 fadsi)
        {
            string s;
            string[] baseData;
            string[] cols = new string[] { "sn", "givenName" };
            baseData = fadsi.GetAttributes(cols);
            if (baseData.Length == 1)
            {
                return (m_separator + m_separator);
            }
            s = "";
            s = s + m_separator + CheckDel(baseData[0]);  // AD surname
            s = s + m_separator + CheckDel(baseData[1]);  // AD givenName
            return s;
        }
        /// <summary>
        /// Six phone columns in the order of the AD_ header names, each prefixed with the
        /// separator. A one-element result from GetAttributes is again taken as a read failure.
        /// </summary>
        private string GetNumberData(ref Fadsi2 fadsi)
        {
            string s;
            string[] baseData;
            string[] cols = new string[] { "telephoneNumber", "homePhone", "pager", "mobile", "facsimileTelephoneNumber", "ipPhone" };
            baseData = fadsi.GetAttributes(cols);
            if (baseData.Length == 1)
            {
                return (Sep(5));
            }

            s = "";
            s = s + m_separator +CheckDel(baseData[0]); //telephoneNumber
            s = s + m_separator +CheckDel(baseData[1]); //homePhone
            s = s + m_separator +CheckDel(baseData[2]); //pager
            s = s + m_separator +CheckDel(baseData[3]); //mobile
            s = s + m_separator +CheckDel(baseData[4]); //fax
            s = s + m_separator +CheckDel(baseData[5]); //IPPhone
            return s;
        }
        /// <summary>
        /// Always emits three columns. The first is the entry whose prefix is the uppercase type,
        /// and the next two are the first two entries with the lowercase prefix. For proxyAddresses
        /// {smtp:a, SMTP:b, smtp:c, smtp:d} and Type "SMTP", this writes b, a, c and drops d.
        /// </summary>
        private string GetProxyAddresses(ref Fadsi2 fadsi, string Type)
        {
            string firstMatch = "";
            string secondMatch = "";
            string thirdMatch = "";
            string[] ad_ProxyAddresses = fadsi.GetMultiValueAttributes("proxyAddresses"); ;
            string s = "";

            foreach (string Address in ad_ProxyAddresses)
            {
                // StartsWith here is case-sensitive, which is what separates the uppercase entry
                // from the lowercase ones.
                if (Address.StartsWith(Type.ToUpper()+":") == true)
               {
                    // Type.Length + 1 strips the type and its colon. For example, "SMTP:b@x"
                    // becomes "b@x".
                    firstMatch = Address.Substring((Type.Length + 1));
                    break;
               }
            }
            foreach (string Address in ad_ProxyAddresses)
            {
                if (Address.StartsWith(Type.ToLower()+":") == true)
                {
                    if (secondMatch == "")
                    {
                         secondMatch = Address.Substring((Type.Length + 1));
                    }
                    else if (thirdMatch == "")
                    {
                        thirdMatch = Address.Substring((Type.Length + 1));
                        break;
                    }
                }
            }

            s = s + m_separator + CheckDel(firstMatch);
            s = s + m_separator + CheckDel(secondMatch);
            s = s + m_separator + CheckDel(thirdMatch);
            
            // Only the first match is logged. SMTP addresses appear without a prefix and other
            // types keep theirs.
            if (firstMatch.Length > 0)
            {
                if (Type.ToLower()!= "smtp")
                {
                    SetThreadLog(LogType.LogTypeInfo, "Address: " + Type.ToUpper() + ":" + firstMatch);
                }
                else
                {
                    SetThreadLog(LogType.LogTypeInfo, "Address: " + firstMatch);

                }
            }

            return s;
        }        
        #endregion
        #region "Helper"

        /// <summary>
        /// Finds the first entry whose first three characters equal Attribute and returns it from
        /// the fifth character on, skipping one character after the code. For example, an entry
        /// "LAN" plus one character plus "1" returns "1". With no match it returns "~D". An entry
        /// shorter than three characters makes Substring throw.
        /// </summary>
        private string GetCachedValue(string Attribute, string []CachedData)
        {
            string s = "~D"; // Default value => use default configuration

            foreach (string Data in CachedData)
            {
                if (Data.Substring(0,3)== Attribute)
                {
                   return(Data.Substring(4));
                }
            }
            return s;
        }
        /// <summary>
        /// Opens the object at Path with a fresh Fadsi2 carrying the same credentials and returns
        /// the entry with the uppercase "SMTP:" prefix, stripped of the prefix. It returns an empty
        /// string when the object cannot be opened or has no such entry.
        /// </summary>
        private string GetPrimarySMTPAddress(string Path) 
        {
            string s="";
            Fadsi2 fadsi = new Fadsi2();

            if (m_username != "")
            {
                fadsi.SetCredentials(m_username,m_password);
                fadsi.SetDomainControllers(m_dc);
            }

            if (fadsi.OpenObject(Path) == true)
            {
            
            string[] ad_ProxyAddresses = fadsi.GetMultiValueAttributes("proxyAddresses");;
                foreach (string Address in ad_ProxyAddresses)
                {
                    if (Address.StartsWith("SMTP:") == true)
                    {
                        return(Address.Substring(5));
                    }
                }
            }
            return s;
        }
        
        /// <summary>
        /// Turns one cached setting, looked up by its three-letter code in Value, into export text.
        /// Codes without their own case fall to the default section, which passes the raw text
        /// through, with "~D" becoming DEFAULT and "~E" becoming empty. The special cases map
        /// numeric codes to names. Any number they do not list stays DEFAULT.
        /// </summary>
        private string InterpretOMValue(string Attribute, string Value, string []CachedData)
        {
            string s = GetCachedValue(Value, CachedData);
            string sdefault = "DEFAULT";

            // The listed codes before default share the default section, so placing default in the
            // middle of the switch does not change which section each code reaches.
            switch (Value)
            {
                case "SID":// string - Sender's ID  
                case "STX":// string - Sender's TX ID  
                case "PRI":// DWORD: High 16 Bits: Recipient Priority - Low 16 Bits: Sender Priority 
                case "PRO":// string - Header Profile  
                case "SIT":// string - Std Internet TO string  (obsoleted 3.0)
                case "CVT":// string - Cover Path  
                case "TKD":// string - 10/3: Department string  443/3/4: Tracking Device Number 
                case "BCO": //DWORD: High 16 Bits: Client DD Open Code- Low 16 Bits: Server DD Open Code 
                case "CPL":// string - Cover Page String  
                case "ATL":// string - 10/3: Attention Line  443/3/4: Recipient Job Title 
                case "VA1":// string - Voice Authentication Value #1  
                case "VA2":// string - Voice Authentication Value #2  
                case "VA3":// string - Voice Authentication Value #3  
                case "VPR":// string - Voice Profile Path  
                case "VAS":// DWORD - Voice Announce TO String (obsoleted 3.0) 
                case "VIP":// DWORD - Voice Open for Caller 
                case "VPC":// string - Voice Phone Company  
                case "HTL": //string - HTL  
                case "VPN":// DWORD - Voice PIN Number 
                default:
                         sdefault = s;
                         if (s == "~D")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "~E")
                         {
                             sdefault = "";
                         }
                         break;
                // Only a value starting with "~A" is exported, with those two characters removed.
                // For example, "~Auser@x" becomes "user@x". Every other value gives DEFAULT.
                case "USP"://string - SMTP address of the proxy to receive all feedback messages  
                         s = GetCachedValue(Value, CachedData);
                         sdefault = "DEFAULT";
                         if (s == "~D")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "~E")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s.StartsWith("~A"))
                         {
                             sdefault = s.Substring(2);
                         }
                         break;
                // A value longer than three characters is taken as an object path and replaced by
                // that object's primary SMTP address, which costs one extra directory open per
                // value. The two-character markers stay DEFAULT.
                case "CFI":
                case "CFO":
                         s = GetCachedValue(Value, CachedData);
                         sdefault = "DEFAULT";
                         if (s == "~D")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "~E")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s.Length > 3)
                         {
                             sdefault = GetPrimarySMTPAddress(s);
                         }
                         break;
                // Maps 0 to 7 to the fax file format names. "~E" is treated like 0.
                case "DFI":// DWORD - Fax Date & Time 
                         s = GetCachedValue(Value, CachedData);
                         sdefault = "DEFAULT";
                         if (s == "~D")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "~E")
                         {
                             sdefault = "DCX";
                         }
                         if (s == "0")
                         {
                             sdefault = "DCX";
                         }
                         if (s == "1")
                         {
                             sdefault = "TIF_HUFFMAN";
                         }
                         if (s == "2")
                         {
                             sdefault = "TIF_G4";
                         }
                         if (s == "3")
                         {
                             sdefault = "TIF_G3";
                         }
                         if (s == "4")
                         {
                             sdefault = "TIF_G3_2D";
                         }
                         if (s == "5")
                         {
                             sdefault = "TIF_PACKED";
                         }
                         if (s == "6")
                         {
                             sdefault = "TIF_UNCOMP";
                         }
                         if (s == "7")
                         {
                             sdefault = "PDF";
                         }
                    break;
                // Maps 0 to 3 to the HTML layout names. "~E" is treated like 0.
                case "HTM":// DWORD - OM HTM Flag 
                         s = GetCachedValue(Value, CachedData);
                         sdefault = "DEFAULT";
                         if (s == "~D")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "~E")
                         {
                             sdefault = "PLAIN_TEXT";
                         }
                         if (s == "0")
                         {
                             sdefault = "PLAIN_TEXT";
                         }
                         if (s == "1")
                         {
                             sdefault = "LAYOUT_NEUTRAL";
                         }
                         if (s == "2")
                         {
                             sdefault = "LAYOUT_OM";
                         }
                         if (s == "3")
                         {
                             sdefault = "LAYOUT_OUTLOOK";
                         }
                         break;
                // Maps 0, 1 and 2 to GERMAN, ENGLISH and FRENCH. "~E" is treated like 0.
                case "LAN":// enum - Language Extension 
                         s = GetCachedValue(Value, CachedData);
                         sdefault = "DEFAULT";
                         if (s == "~D")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "~E")
                         {
                             sdefault = "GERMAN";
                         }
                         if (s == "0")
                         {
                             sdefault = "GERMAN";
                         }
                         if (s == "1")
                         {
                             sdefault = "ENGLISH";
                         }
                         if (s == "2")
                         {
                             sdefault = "FRENCH";
                         }
                        break;
                // Maps 0 to 6 to the feedback mode names. "~E" is treated like 0.
                case "DRM":// enum - Delivery and Read report modes 
                         s = GetCachedValue(Value, CachedData);
                         sdefault = "DEFAULT";
                         if (s == "~D")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "~E")
                         {
                             sdefault = "FEEDBACK_MAIL_MAIL";
                         }
                         if (s == "0")
                         {
                             sdefault = "FEEDBACK_MAIL_MAIL";
                         }
                         if (s == "1")
                         {
                             sdefault = "FEEDBACK_MAIL_NDR";
                         }
                         if (s == "2")
                         {
                             sdefault = "FEEDBACK_NONE_MAIL";
                         }
                         if (s == "3")
                         {
                             sdefault = "FEEDBACK_NONE_NDR";
                         }
                         if (s == "4")
                         {
                             sdefault = "FEEDBACK_ATTMAIL_ATTMAIL";
                         }
                         if (s == "5")
                         {
                             sdefault = "FEEDBACK_ATTMAIL_NDR";
                         }
                         if (s == "6")
                         {
                             sdefault = "FEEDBACK_NONE_ATTMAIL";
                         }
                        break;
                // Both printing codes share one mapping. Both 0 and "~E" give an empty column.
                case "CLO":// enum - Cover Page Printing 
                case "ALO": // 		enum - Attachment Printing  
                         s = GetCachedValue(Value, CachedData);
                         sdefault = "DEFAULT";
                         if (s == "~D")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "~E")
                         {
                             sdefault = "";
                         }
                         if (s == "0")
                         {
                             sdefault = "";
                         }
                         if (s == "1")
                         {
                             sdefault = "NORMAL";
                         }
                         if (s == "2")
                         {
                             sdefault = "ONLY_FIRST_PAGE";
                         }
                         if (s == "3")
                         {
                             sdefault = "REPEAT_LAST_PAGE";
                         }
                         if (s == "4")
                         {
                             sdefault = "REPEAT_FIRST_PAGE";
                         }
                        break;
                // Maps 0 to 3 to the message-waiting modes. "~E" is treated like 0.
                case "MWI":// enum - MWI Flag 
                         s = GetCachedValue(Value, CachedData);
                         sdefault = "DEFAULT";
                         if (s == "~D")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "~E")
                         {
                             sdefault = "NO_MWI";
                         }
                         if (s == "0")
                         {
                             sdefault = "NO_MWI";
                         }
                         if (s == "1")
                         {
                             sdefault = "MWI_OFF_CONFIGURATION";
                         }
                         if (s == "2")
                         {
                             sdefault = "MWI_OFF_ONE_MESSAGE";
                         }
                         if (s == "3")
                         {
                             sdefault = "MWI_OFF_ALL_MESSAGES";
                         }
                         break;
                case "SVA":// enum - Show Voice Options 
                         s = GetCachedValue(Value, CachedData);
                         sdefault = "DEFAULT";
                         if (s == "~D")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "~E")
                         {
                             sdefault = "SHOW";
                         }
                         if (s == "0")
                         {
                             sdefault = "SHOW";
                         }
                         if (s == "1")
                         {
                             sdefault = "SUPPRESS";
                         }
                         break;
                // Accepts both the numeric form and Y or N. Y and 1 give ALL, while N, 0 and "~E"
                // give VOICE.
                case "VLG":// 		enum - Voice Logging 
                         s = GetCachedValue(Value, CachedData);
                         sdefault = "DEFAULT";
                         if (s == "~D")
                         {
                             sdefault = "DEFAULT";
                         }
                         if (s == "~E")
                         {
                             sdefault = "VOICE";
                         }
                         if (s == "0")
                         {
                             sdefault = "VOICE";
                         }
                         if (s == "1")
                         {
                             sdefault = "ALL";
                         }
                         // OM 433 Supports Y/N
                         if (s == "Y")
                         {
                             sdefault = "ALL";
                         }
                         if (s == "N")
                         {
                             sdefault = "VOICE";
                         }
                         break;
            }
            return (sdefault);
        }
        /// <summary>
        /// Reads the attribute named by GetUserAttribute fresh from the open object and splits it
        /// on "##", dropping empty pieces. It then writes one column per mapping-table entry in
        /// table order. GetHeadline writes the FF_ names as fixed text, so the table order and the
        /// header must be kept in step.
        /// </summary>
        private string GetOMData(ref Fadsi2 fadsi)
        {
            string s = "";

            ExportMappingTable map = new ExportMappingTable();
            string ad_AttributeNumeric;

            ad_AttributeNumeric = GetUserAttribute();
            string []CachedData = fadsi.GetAttributeRefreshed(ad_AttributeNumeric).Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);

            // Each value passes through CheckDel, so codes resolved to addresses or paths
            // containing the separator are quoted too.
            for (int i = 0; i<map.GetListCount(); i++)
            {
                s = s + m_separator + CheckDel(InterpretOMValue(map.GetName(i), map.GetValue(i), CachedData));
            }
            return s;
        }
        /// <summary>
        /// Opens the system object with its own Fadsi2 and reads UserAttributeType, dropping its
        /// first three characters to get the attribute name. It returns an empty string when the
        /// object cannot be opened or the value is empty. This runs once per exported object,
        /// because GetOMData calls it for every row.
        /// </summary>
        private string GetUserAttribute()
        {
            string Ret = "";
            Fadsi2 fadsi = new Fadsi2();

            if (m_username != "")
            {
                fadsi.SetCredentials(m_username, m_password);
                fadsi.SetDomainControllers(m_dc);
            }

            if (fadsi.OpenPrirozaSystemObject() == true)
            {
                string ad_AttributeType = fadsi.GetPrirozaSystemAttribute("UserAttributeType");
                if (ad_AttributeType.Length > 0)
                {
                    return (ad_AttributeType.Substring(3));
                }
            }
            return (Ret);
        }
        #endregion

        #endregion         
    }
}
