/*
 * Imports rows from a delimited text file into directory objects that already exist, doing the
 * work on a BackgroundWorker. Import disables the caller's dialog, attaches the worker events and
 * starts ThreadImport. ThreadImport reads the whole file and builds a column index from the header
 * line. For each later row it opens the object named in the DistinguishedName column, stages the
 * attribute groups selected by the option flags in a cache, and writes them in one call. Log lines
 * and progress pass from the worker through ReportProgress to OnThreadProgressChanged, which also
 * polls the pending callback to request cancellation, and ThreadCompleted re-enables the dialog.
 * Credentials from SetCredentials are applied to every connection object the class creates, so
 * they must be set before Import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.DirectoryServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// import Class
    /// </summary>
    class ADImport
    {
        /// <summary>
        /// Bit mask of ExporterOption values, tested by IsFlagSet. It decides which object classes
        /// are accepted and which attribute groups each row writes.
        /// </summary>
        int m_options;
        private ProgressBar m_progress;
        /// <summary>
        /// Created in the constructor, but its handlers are attached only in Import.
        /// CheckPendingAbortFlag requests cancellation through it, and ThreadImport reads that
        /// request before each row.
        /// </summary>
        private BackgroundWorker m_thread;
        private EnableDialogType m_enable_dialog;
        private AddLogTextType m_log;
        private GetPendingType m_pending_func;
        /// <summary>
        /// Encoding used by ReadFileToBuffer; the default is UTF-16 little endian unless the caller
        /// sets FileEncoding before Import.
        /// </summary>
        Encoding m_encoding = Encoding.Unicode;
        string m_file = "";
        /// <summary>
        /// An empty username means no credentials are applied. Every place that creates a new
        /// connection object checks this field, and m_password and m_dc are ignored in that case.
        /// </summary>
        string m_username = "";
        string m_password = "";
        string m_dc = "";

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="Filename"></param>
        /// <param name="Options"></param>
        public ADImport(string Filename, int Options)
        {
            m_file = Filename;
            m_options = Options;
            // Only the worker object exists at this point; nothing runs until Import wires the
            // events and calls RunWorkerAsync.
            m_thread = new BackgroundWorker();
        }

        /// <summary>
        /// Get a specific string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string GetString(string str)
        {
            // The satellite resources are tried first, then the project resources, and "<?>" is
            // returned only when both lookups throw. ResourceManager.GetString returns null for a
            // missing key rather than throwing, so a missing key alone does not reach the
            // fallback.
            System.Resources.ResourceManager localization_manager = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", GetType().Assembly);
            System.Resources.ResourceManager data_manager = Properties.Resources.ResourceManager;

            try
            {
                return localization_manager.GetString(str);
            }
            catch
            {
                try
                {
                    return data_manager.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        /// <summary>
        /// set credentials
        /// </summary>
        /// <param name="Username"></param>
        /// <param name="Password"></param>
        /// <param name="DomainController"></param>
        public void SetCredentials(string Username, string Password, string DomainController)
        {
            m_username = Username;
            m_password = Password;
            m_dc = DomainController;
        }

        /// <summary>
        /// Get AD is seatch strink
        /// </summary>
        /// <param name="Options"></param>
        /// <returns></returns>
        private string GetSearchString(int Options)
        {
            // The flags are read from m_options through IsFlagSet. With groups and public folders
            // both enabled, the result is
            // "(&(|(objectClass=user)(objectClass=group)(objectClass=publicFolder))(!(objectClass=computer)))".
            // Computer objects are excluded because in Active Directory the computer class derives
            // from user, so they would otherwise match objectClass=user.
            String m_sb = "";
            m_sb = ("(&(|");
            m_sb += ("(objectClass=user)");
            if (IsFlagSet(ExporterOption.OptionUseGroups))
            {
                m_sb += ("(objectClass=group)");
            }
            if (IsFlagSet(ExporterOption.OptionUsePF))
            {
                m_sb += ("(objectClass=publicFolder)");
            }
            m_sb += (")");
            m_sb += ("(!(objectClass=computer))");
            m_sb += (")");
            return m_sb;
        }

        /// <summary>
        /// Is option flag set
        /// </summary>
        /// <param name="OptionFlag"></param>
        /// <returns></returns>
        private bool IsFlagSet(ExporterOption OptionFlag)
        {
            //Compare option flags
            if ((m_options & (int)OptionFlag) == (int)OptionFlag)
            {
                // Every bit of the flag must be present. With m_options = 6 (binary 110), a flag
                // of 2 gives true; a two-bit flag of 3 gives false because bit 1 is missing.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set csv file encoding
        /// </summary>
        public Encoding FileEncoding
        {
            get
            {
                return m_encoding;
            }
            set
            {
                m_encoding = value;
            }
        }
        /// <summary>
        /// Set csv filename
        /// </summary>
        public string Filename
        {
            get
            {
                return m_file;
            }
            set
            {
                m_file = value;
            }
        }
        /// <summary>
        /// Set enable dialog callback
        /// </summary>
        public EnableDialogType EnableCallBack
        {
            get
            {
                return m_enable_dialog;
            }
            set
            {
                m_enable_dialog = value;
            }
        }
        /// <summary>
        /// Set callback to get pending flag
        /// </summary>
        public GetPendingType IsPending
        {
            get
            {
                return m_pending_func;
            }
            set
            {
                m_pending_func = value;
            }
        }
        /// <summary>
        /// Set options
        /// </summary>
        public int Options
        {
            get
            {
                return m_options;
            }
            set
            {
                m_options = value;
            }
        }
        /// <summary>
        /// Set addlog callback
        /// </summary>
        public AddLogTextType Log
        {
            get
            {
                return m_log;
            }
            set
            {
                m_log = value;
            }
        }
        /// <summary>
        /// Set progress control
        /// </summary>
        public ProgressBar ProgressBar
        {
            get
            {
                return m_progress;
            }
            set
            {
                m_progress = value;
            }
        }
        /// <summary>
        /// Set progress bar max
        /// </summary>
        /// <param name="Max"></param>
        private void SetProgressBar(int Max)
        {
            // A null bar means no progress display, and every progress method checks for it. The
            // minimum is 1, so later values are kept in the range 1 to Max.
            if (m_progress != null)
            {
                m_progress.Step = 1;
                m_progress.Minimum = 1;
                m_progress.Maximum = Max;
            }
        }
        /// <summary>
        /// Set progress bar value
        /// </summary>
        /// <param name="Position"></param>
        private void SetProgress(int Position)
        {
            try
            {
                if (m_progress != null)
                {
                    // Out-of-range values are clamped because assigning a Value outside
                    // Minimum..Maximum makes ProgressBar throw. For example, with Maximum 101, a
                    // position of 0 becomes 1 and a position of 150 becomes 101. Any other
                    // exception is swallowed.
                    if (Position < 1)
                    {
                        Position = 1;
                    }
                    if (Position > m_progress.Maximum)
                    {
                        Position = m_progress.Maximum;
                    }
                    m_progress.Value = Position;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Increase progress bar value
        /// </summary>
        private void SetProgress()
        {
            try
            {
                if (m_progress != null)
                {
                    // The bar is advanced only while it is at least two below Maximum, so this
                    // method never fills the last step.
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
        /// <summary>
        /// Abort thread
        /// </summary>
        private void CheckPendingAbortFlag()
        {
            // The callback is passed false, and a false return is taken as the stop signal.
            // CancelAsync only sets CancellationPending; ThreadImport sees it at the start of the
            // next row, so the current row is finished first. This check runs only when a report
            // carries a log message.
            if (m_pending_func != null)
            {
                if (m_pending_func(false) == false)
                {
                    m_thread.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Add progress log to ui
        /// </summary>
        /// <param name="LogType"></param>
        /// <param name="LogText"></param>
        private void AddLogText(LogType LogType, string LogText)
        {
            // Without a log callback, messages are dropped silently.
            if (m_log != null)
            {
                //forward data to caller
                m_log(LogType, LogText);
            }
        }
        /// <summary>
        /// Update thread progress meter and log
        /// </summary>
        /// <param name="LogType"></param>
        /// <param name="LogText"></param>
        private void SetThreadLog(LogType LogType, string LogText)
        {
            // A percentage of -1 marks a log-only report, so OnThreadProgressChanged leaves the
            // bar alone and only forwards the text. ReportProgress requires WorkerReportsProgress,
            // which Import sets before starting the worker.
            ProgressInterchange ThreadValue = new ProgressInterchange();
            ThreadValue.LogType = LogType;
            ThreadValue.LogText = LogText;
            ThreadValue.ProgressValue = 0;
            m_thread.ReportProgress(-1, ThreadValue);
        }
        /// <summary>
        /// Get time string
        /// </summary>
        /// <returns></returns>
        private string GetTimeString()
        {
            // Formats the time as day.month.year hour:minute; for example, 14:07 on 5 March 2021
            // gives "05.03.2021 14:07".
            DateTime LocalTime = DateTime.Now.ToLocalTime();
            return string.Format("{0:D2}.{1:D2}.{2:D4} {3:D2}:{4:D2}", LocalTime.Day, LocalTime.Month, LocalTime.Year, LocalTime.Hour, LocalTime.Minute, LocalTime.Second);
        }

        /// <summary>
        /// Export thread completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThreadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted fires after a normal end, a cancellation or an exception in
            // ThreadImport, so the dialog is re-enabled in every case and the bar is reset to its
            // minimum.
            if (m_enable_dialog != null)
            {
                m_enable_dialog(true);
            }
            SetProgress(1);
        }

        /// <summary>
        /// Forward thread progress and log to ui
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnThreadProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Percentage reports from the row loop move the bar, while the -1 reports from
            // SetThreadLog only carry text.
            if (e.ProgressPercentage != -1)
            {
                SetProgress(e.ProgressPercentage);
            }
            if (e.UserState != null)
            {
                // Only SetThreadLog attaches a state object, and it is always a
                // ProgressInterchange, so this cast matches every report this class sends with a
                // state. The pending check piggybacks on each log message.
                ProgressInterchange Progress = (ProgressInterchange)e.UserState;
                AddLogText(Progress.LogType, Progress.LogText);
                CheckPendingAbortFlag();
            }

        }
        /// <summary>
        /// Import thread
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThreadImport(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so it never touches controls directly; all output goes
            // through ReportProgress.
            BackgroundWorker aWorker = (BackgroundWorker)sender;

            SetThreadLog(LogType.LogTypeInfo, "Beginning Import " + GetTimeString());
            SetThreadLog(LogType.LogTypeInfo, "Active Directory Importer Engine");
            SetThreadLog(LogType.LogTypeInfo, "(C)2009-2021 Priroza electronic AG");

            // The whole file is held in memory. Element 0 is the header, so the record count
            // logged below is Length - 1.
            string[] DataLines = ReadFileToBuffer();
            string m_Quote = ("\"");
            string m_Separator = (";");

            ParserHelper Parser = new ParserHelper(m_Separator, m_Quote);
            // The separator is taken from the header line, so files using a different delimiter
            // still split. The header index below is built with the same separator.
            Parser.Separator = Parser.RetrieveSeparator(DataLines[0]);

            // Maps header aliases to column positions. Every Set and Get helper below looks up its
            // columns here, and the row arrays from Split are indexed with these positions.
            HeadLineIndex FieldIndex = new HeadLineIndex(DataLines[0], Parser.Separator);

            SetThreadLog(LogType.LogTypeInfo, string.Format("Importing {0} objects.", DataLines.Length - 1));

            // The cancellation request is honoured before each row, so a stop never leaves a row
            // half written.
            for (int i = 1; i < DataLines.Length; i++)
            {
                if (aWorker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                string[] Data = Parser.Split(DataLines[i], true);
                //Open next object
                Fadsi2 fadsi = new Fadsi2();
                // Each row gets a fresh connection object, with the stored credentials and domain
                // controller applied only when a username was set.
                if (m_username != "")
                {
                    fadsi.SetCredentials(m_username, m_password);
                    fadsi.SetDomainControllers(m_dc);
                }
                // The percentage is taken from the row position against the total line count. For
                // 250 lines, row 125 gives 125/250*100 = 50; row 249 gives 99.6, which
                // Convert.ToInt32 rounds to 100.
                aWorker.ReportProgress(Convert.ToInt32(((float)i / (float)DataLines.Length) * 100));
                // A false result has already been logged by OpenObject, so the row is skipped
                // without further output.
                if (OpenObject(ref fadsi, FieldIndex, Data))
                {
                    //Insert data fields
                    SetThreadLog(LogType.LogTypeInfo, "");
                    SetThreadLog(LogType.LogTypeInfo, string.Format("Object: '{0}' opened.", fadsi.GetAttribute("cn")));

                    // Each option flag independently adds one group of attributes to the cache.
                    // Nothing reaches the directory until WriteCacheToAD below, so a row is
                    // written in one call.
                    if (IsFlagSet(ExporterOption.OptionUseDisplayname))
                    {
                        SetDisplayName(ref fadsi, FieldIndex, Data);
                    }
                    if (IsFlagSet(ExporterOption.OptionUseNames))
                    {
                        SetNameData(ref fadsi, FieldIndex, Data);
                    }
                    if (IsFlagSet(ExporterOption.OptionUseSMTP))
                    {
                        SetProxyAddresses(ref fadsi, "SMTP", FieldIndex, Data);
                    }
                    if (IsFlagSet(ExporterOption.OptionUseEUM))
                    {
                        SetProxyAddresses(ref fadsi, "EUM", FieldIndex, Data);
                    }
                    if (IsFlagSet(ExporterOption.OptionUseFAX))
                    {
                        SetProxyAddresses(ref fadsi, "FAX", FieldIndex, Data);
                    }
                    if (IsFlagSet(ExporterOption.OptionUseVOX))
                    {
                        SetProxyAddresses(ref fadsi, "VOX", FieldIndex, Data);
                    }
                    if (IsFlagSet(ExporterOption.OptionUseSMS))
                    {
                        SetProxyAddresses(ref fadsi, "SMS", FieldIndex, Data);
                    }
                    if (IsFlagSet(ExporterOption.OptionUseOMProps))
                    {
                        SetOMData(ref fadsi, FieldIndex, Data);
                    }
                    if (IsFlagSet(ExporterOption.OptionUseNumbers))
                    {
                        SetNumberData(ref fadsi, FieldIndex, Data);
                    }
                    // A failed write is logged with the last error message, but the loop goes on
                    // with the next row.
                    if (fadsi.WriteCacheToAD() == false)
                    {
                        SetThreadLog(LogType.LogTypeError, "Object cannot be written to AD.");
                        SetThreadLog(LogType.LogTypeError, fadsi.GetLastErrorMessage());
                    }
                    //Close open object
                    fadsi.CloseObject();
                    // The object is closed whether or not the write succeeded.
                    SetThreadLog(LogType.LogTypeInfo, "Object closed.");
                }
            }
            SetThreadLog(LogType.LogTypeInfo, "");
            SetThreadLog(LogType.LogTypeInfo, "Import closed " + GetTimeString());
        }

        /// <summary>
        /// Open an AD Object per given data and fields
        /// </summary>
        /// <param name="fadsi"></param>
        /// <param name="indexlist"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private bool OpenObject(ref Fadsi2 fadsi, HeadLineIndex indexlist, string[] Data)
        {
            try
            {
                // The DistinguishedName column is required. If the header lacks it, every row
                // fails here with the same error, and no object is created for any row.
                int itempos = indexlist.GetIndexByAlias("DistinguishedName");
                if (itempos != -1)
                {
                    // The cell is passed to the connection object's OpenObject, and success or
                    // failure is judged only by its return value.
                    if (fadsi.OpenObject(Data[itempos]))
                    {
                        string classtype = fadsi.GetMainObjectClass();
                        // Public folders and groups are skipped unless their option bits are set.
                        // The object is closed before returning false, because ThreadImport closes
                        // objects only after a true result.
                        if (classtype.ToLower() == "publicfolder" && IsFlagSet(ExporterOption.OptionUsePF) == false)
                        {
                            SetThreadLog(LogType.LogTypeInfo, "");
                            SetThreadLog(LogType.LogTypeInfo, string.Format("Public folder '{0}' will be ignored.", fadsi.GetAttribute("cn")));
                            fadsi.CloseObject();
                            return false;
                        }
                        if (classtype.ToLower() == "group" && IsFlagSet(ExporterOption.OptionUseGroups) == false)
                        {
                            SetThreadLog(LogType.LogTypeInfo, "");
                            SetThreadLog(LogType.LogTypeInfo, string.Format("Group '{0}' will be ignored.", fadsi.GetAttribute("cn")));
                            fadsi.CloseObject();
                            return false;
                        }
                        return true;
                    }
                    else
                    {
                        SetThreadLog(LogType.LogTypeInfo, "");
                        // GetSimpleAddrName shortens the distinguished name to its first part so
                        // the log line stays readable.
                        SetThreadLog(LogType.LogTypeError, string.Format("Object '{0}' cannot be opened.", GetSimpleAddrName(Data[itempos])));
                        SetThreadLog(LogType.LogTypeError, fadsi.GetLastErrorMessage());
                        return false;
                    }
                }
                else
                {
                    SetThreadLog(LogType.LogTypeInfo, "");
                    SetThreadLog(LogType.LogTypeError, "Headline 'DistinguishedName' cannot be found.");
                    return false;
                }
            }
            catch
            {
                // Reached, for example, when a row has fewer columns than the header position
                // being read.
                SetThreadLog(LogType.LogTypeInfo, "");
                SetThreadLog(LogType.LogTypeError, "Object cannot be opened. Invalid data.");
                return false;
            }
        }

        /// <summary>
        /// Set displayname
        /// </summary>
        /// <param name="fadsi"></param>
        /// <param name="indexlist"></param>
        /// <param name="Data"></param>
        private void SetDisplayName(ref Fadsi2 fadsi, HeadLineIndex indexlist, string[] Data)
        {
            try
            {
                // A missing DisplayName column is skipped without a message; only an exception,
                // such as a short row, is logged.
                int itempos = indexlist.GetIndexByAlias("DisplayName");
                if (itempos != -1)
                {
                    fadsi.SetAttributeCache("DisplayName", Data[itempos]);
                }
            }
            catch
            {
                SetThreadLog(LogType.LogTypeError, "Displayname cannot be set. Invalid data.");
            }
        }
        /// <summary>
        /// Get SMTP, EUM, FAX, VOX, SMS... from given data and fields
        /// </summary>
        /// <param name="fadsi"></param>
        /// <param name="Type"></param>
        /// <param name="Index"></param>
        /// <param name="indexlist"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private string GetAddress(ref Fadsi2 fadsi, string Type, int Index, HeadLineIndex indexlist, string[] Data)
        {
            string address = "";

            // Only indexes 0 to 3 are accepted; SetProxyAddresses asks for 1, 2 and 3.
            if (Index > 3)
            {//unsupported Index
                return "";
            }
            if (Index < 0)
            {//unsupported Index
                return "";
            }

            // The column alias is the type in upper case plus the index; for example, "smtp" with
            // 2 gives "SMTP2".
            string keyname = Type.ToUpper() + Index.ToString();
            try
            {
                int itempos = indexlist.GetIndexByAlias(keyname);
                // If the column is absent, itempos is -1 and reading Data at -1 throws. That path
                // ends in the catch, which logs the field as unknown and returns an empty string.
                if (Index != -1)
                {
                    address = Data[itempos];
                }
            }
            catch
            {
                SetThreadLog(LogType.LogTypeWarning, "Field '" + keyname + "' is unknown.");
                return "";
            }
            return address;
        }
        /// <summary>
        /// Set SMTP, EUM, FAX, VOX, SMS... from given data and fields
        /// </summary>
        /// <param name="fadsi"></param>
        /// <param name="Type"></param>
        /// <param name="indexlist"></param>
        /// <param name="Data"></param>
        private void SetProxyAddresses(ref Fadsi2 fadsi, string Type, HeadLineIndex indexlist, string[] Data)
        {
            // The current proxyAddresses values are the starting point. A null result means
            // nothing is changed for this type.
            string[] my_proxy_addrs = fadsi.GetMultiValueAttributes("proxyAddresses", false);
            if (my_proxy_addrs != null)
            {
                // In append mode the TYPE1 to TYPE3 columns are added alongside the existing
                // addresses. Otherwise only TYPE1 replaces the existing upper-case entry of the
                // type.
                if (IsFlagSet(ExporterOption.OptionAddressAppend))
                {
                    //multivalue insert
                    string Value1 = GetAddress(ref fadsi, Type, 1, indexlist, Data);
                    string Value2 = GetAddress(ref fadsi, Type, 2, indexlist, Data);
                    string Value3 = GetAddress(ref fadsi, Type, 3, indexlist, Data);

                    // mmm grows with each accepted value. Each value is first checked against
                    // other objects; a conflict is logged and only that value is dropped, while
                    // the others are still appended.
                    string[] mmm = my_proxy_addrs;
                    if (AddressAlreadyExistsOnAnotherObject(fadsi, Type.ToLower() + ":" + Value1))
                    {
                        SetThreadLog(LogType.LogTypeError, string.Format("'{0}' cannot be set.", Type.ToUpper() + ":" + Value1));
                        SetThreadLog(LogType.LogTypeError, string.Format("The address exists already on another object."));
                    }
                    else
                    {
                        mmm = AppendProxyAddress(mmm, Type, Value1);
                    }
                    if (AddressAlreadyExistsOnAnotherObject(fadsi, Type.ToLower() + ":" + Value2))
                    {
                        SetThreadLog(LogType.LogTypeError, string.Format("'{0}' cannot be set.", Type.ToUpper() + ":" + Value2));
                        SetThreadLog(LogType.LogTypeError, string.Format("The address exists already on another object."));
                    }
                    else
                    {
                        mmm = AppendProxyAddress(mmm, Type, Value2);
                    }
                    if (AddressAlreadyExistsOnAnotherObject(fadsi, Type.ToLower() + ":" + Value3))
                    {
                        SetThreadLog(LogType.LogTypeError, string.Format("'{0}' cannot be set.", Type.ToUpper() + ":" + Value3));
                        SetThreadLog(LogType.LogTypeError, string.Format("The address exists already on another object."));
                    }
                    else
                    {
                        mmm = AppendProxyAddress(mmm, Type, Value3);
                    }
                    // The merged list is only staged here; ThreadImport writes it with
                    // WriteCacheToAD.
                    fadsi.SetMultiValueAttributesToCache("proxyAddresses", mmm);
                }
                else
                {
                    //value replace at 1st pos SMTP1, EUM1
                    string address = "";
                    // Replace mode reads only the first column of the type, for example "SMTP1".
                    string keyname = Type.ToUpper() + "1";
                    try
                    {
                        int itempos = indexlist.GetIndexByAlias(keyname);
                        if (itempos != -1)
                        {
                            address = Data[itempos];
                        }
                    }
                    catch
                    {
                        SetThreadLog(LogType.LogTypeWarning, "Field '" + keyname + "' is unknown.");
                        return;
                    }
                    // An empty or missing cell leaves the existing addresses unchanged.
                    if (address != "")
                    {
                        if (AddressAlreadyExistsOnAnotherObject(fadsi, Type + ":" + address))
                        {
                            SetThreadLog(LogType.LogTypeError, string.Format("'{0}' cannot be set.", Type.ToUpper() + ":" + address));
                            SetThreadLog(LogType.LogTypeError, string.Format("The address exists already on another object."));
                            return;
                        }
                        // The upper-case entry of this type is overwritten, or the address is
                        // appended if there is none; the result is then staged.
                        string[] retva = ReplaceBaseProxyAddress(my_proxy_addrs, Type, address);
                        fadsi.SetMultiValueAttributesToCache("proxyAddresses", retva);
                    }
                }
            }
        }

        /// <summary>
        /// Check if Given Address is already present
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Type"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        private bool AddressAlreadyInserted(string[] Source, string Type, string Value)
        {
            foreach (string s in Source)
            {
                if (s.ToLower() == Type.ToLower() + ":" + Value.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if Type present
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        private bool TypePresent(string[] Source, string Type)
        {
            // True if any entry starts with the type and a colon, compared case-insensitively, so
            // both upper- and lower-case prefixes count.
            foreach (string s in Source)
            {
                if (s.ToLower().StartsWith(Type.ToLower() + ":"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Add an address to the ad objects proxy address list
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Type"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        private string[] AppendProxyAddress(string[] Source, string Type, string Value)
        {
            // An empty value or an address already in the list returns the same array, which keeps
            // duplicates out.
            if (Value == "")
            {
                return Source;
            }
            if (AddressAlreadyInserted(Source, Type, Value))
            {
                return Source;
            }
            string InsertAddress = Type.ToUpper() + ":" + Value;
            //if type like SMTP, EUM, VOX: is present, the address ist inserted as low:
            if (TypePresent(Source, Type))
            {
                InsertAddress = Type.ToLower() + ":" + Value;
            }
            // A new array one element longer is built, and the source array is not modified.
            string[] List = new string[Source.Length + 1];
            Source.CopyTo(List, 0);
            List[Source.Length] = InsertAddress;
            return List;
        }

        /// <summary>
        /// Replace an address to the ad objects proxy address list
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Type"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        private string[] ReplaceBaseProxyAddress(string[] Source, string Type, string Value)
        {
            // An empty value or an address already present returns the list unchanged.
            if (Value == "")
            {
                return Source;
            }
            bool AddressInserted = false;

            if (AddressAlreadyInserted(Source, Type, Value))
            {
                return Source;
            }

            for (int i = 0; i < Source.Length; i++)
            {
                if (Source[i].StartsWith(Type.ToUpper() + ":"))
                {
                    Source[i] = Type.ToUpper() + ":" + Value;
                    AddressInserted = true;
                    break;
                }
            }
            if (AddressInserted)
            {
                return Source;
            }
            else
            {
                // When there is no upper-case entry of the type, the address is appended with an
                // upper-case prefix in a new, longer array.
                string[] List = new string[Source.Length + 1];
                Source.CopyTo(List, 0);
                List[Source.Length] = Type.ToUpper() + ":" + Value;
                return List;
            }
        }

        /// <summary>
        /// Escape a value for use in an ldap search filter
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static string EscapeFilterValue(string Value)
        {
            // A null value becomes an empty string, so filters built from it stay well formed.
            if (Value == null)
            {
                return "";
            }
            // Backslash, asterisk, both parentheses and NUL are replaced by a backslash and their
            // two hex digits, as LDAP filter syntax requires; for example, "a*(b)" becomes
            // "a\2a\28b\29". All other characters pass through unchanged.
            StringBuilder Escaped = new StringBuilder();
            foreach (char ch in Value)
            {
                switch (ch)
                {
                    case '\\':
                        Escaped.Append(@"\5c");
                        break;
                    case '*':
                        Escaped.Append(@"\2a");
                        break;
                    case '(':
                        Escaped.Append(@"\28");
                        break;
                    case ')':
                        Escaped.Append(@"\29");
                        break;
                    case '\0':
                        Escaped.Append(@"\00");
                        break;
                    default:
                        Escaped.Append(ch);
                        break;
                }
            }
            return Escaped.ToString();
        }

        /// <summary>
        /// Check if AD Objects contain the given address
        /// </summary>
        /// <param name="Address"></param>
        /// <returns></returns>
        private bool AddressAlreadyExistsOnAnotherObject(Fadsi2 fadsi, string Address)
        {
            // A separate connection object is used, so the object open in fadsi is left untouched.
            Fadsi2 myfadsi = new Fadsi2();
            if (m_username != "")
            {
                myfadsi.SetCredentials(m_username, m_password);
                myfadsi.SetDomainControllers(m_dc);
            }
            string mydn = fadsi.GetAttribute("DistinguishedName");
            // Matches any object whose proxyAddresses equals the address and whose distinguished
            // name differs from the current object's. The current object's own address therefore
            // never counts as a conflict.
            string filter = @"(&(objectClass=*)(!(DistinguishedName=" + EscapeFilterValue(mydn) + "))(proxyAddresses=" + EscapeFilterValue(Address) + "))";
            // The search runs from the GC: root with subtree scope.
            string[] objectlist = myfadsi.CreateSearchList("GC:", filter, SearchScope.Subtree);
            // A null result, an empty list or a single empty string all count as no conflict; any
            // other result blocks the address.
            if (objectlist != null)
            {
                if (objectlist.Length == 0)
                {
                    return false;
                }
                if (objectlist.Length == 1 && objectlist[0].Length == 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set telephone numbers from given data and fields
        /// </summary>
        /// <param name="fadsi"></param>
        /// <param name="indexlist"></param>
        /// <param name="Data"></param>
        private void SetNumberData(ref Fadsi2 fadsi, HeadLineIndex indexlist, string[] Data)
        {
            // Each alias is resolved through the header index. A missing column produces a warning
            // and does not stop the remaining numbers.
            SetAttribute(ref fadsi, "AD_TELEPHONE", indexlist, Data);
            SetAttribute(ref fadsi, "AD_PHONE", indexlist, Data);
            SetAttribute(ref fadsi, "AD_PAGER", indexlist, Data);
            SetAttribute(ref fadsi, "AD_MOBIL", indexlist, Data);
            SetAttribute(ref fadsi, "AD_FAX", indexlist, Data);
            SetAttribute(ref fadsi, "AD_IP", indexlist, Data);
        }

        /// <summary>
        /// Set surname/givenname from given data and fields
        /// </summary>
        /// <param name="fadsi"></param>
        /// <param name="indexlist"></param>
        /// <param name="Data"></param>
        private void SetNameData(ref Fadsi2 fadsi, HeadLineIndex indexlist, string[] Data)
        {
            // Both name fields go through SetAttribute, so a missing column only logs a warning.
            SetAttribute(ref fadsi, "AD_SURNAME", indexlist, Data);
            SetAttribute(ref fadsi, "AD_GIVENNAME", indexlist, Data);
        }

        /// <summary>
        /// Set a data cach attribute from given data and fields
        /// </summary>
        /// <param name="fadsi"></param>
        /// <param name="Alias"></param>
        /// <param name="indexlist"></param>
        /// <param name="Data"></param>
        private void SetAttribute(ref Fadsi2 fadsi, string Alias, HeadLineIndex indexlist, string[] Data)
        {
            // Messages use AliasOut, which keeps the alias exactly as passed.
            String AliasOut = Alias;
            try
            {
                // The index item supplies the column position and FadsiCode, the attribute name
                // that is written to the cache.
                HeadLineIndexItem itempos = indexlist.GetItemByAlias(Alias);
                if (itempos != null)
                {
                    Alias = itempos.DisplayName;
                    if (itempos.Index != -1)
                    {
                        // A row shorter than the column position throws here, and the catch logs
                        // the alias as invalid data.
                        fadsi.SetAttributeCache(itempos.FadsiCode, Data[itempos.Index]);
                    }
                }
                else
                {
                    SetThreadLog(LogType.LogTypeWarning, "Field '" + AliasOut + "' is unknown.");
                }
            }
            catch
            {
                SetThreadLog(LogType.LogTypeError, AliasOut + " cannot be set. Invalid data.");
            }
        }

        /// <summary>
        /// Get user attriutes from given data and fields
        /// </summary>
        /// <param name="Alias"></param>
        /// <param name="indexlist"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        private OMValue GetOMValue(string Alias, HeadLineIndex indexlist, string[] Data)
        {
            // The result is Success with the cell text when the column exists. It is not Success,
            // with a note, when the cell says "ignore" in any case or when the alias is unknown.
            OMValue Retval = new OMValue();
            try
            {
                HeadLineIndexItem itempos = indexlist.GetItemByAlias(Alias);
                if (itempos != null)
                {
                    Alias = itempos.DisplayName;
                    if (itempos.Index != -1)
                    {
                        Retval.Success = true;
                        Retval.Value = Data[itempos.Index];
                        Retval.ErrorText = "";
                        // Only the word "ignore" skips a field. An empty cell still succeeds, so
                        // it overwrites the stored part with an empty value.
                        if (Data[itempos.Index].ToLower() == "ignore")
                        {
                            Retval.Success = false;
                            Retval.Value = "";
                            Retval.ErrorText = "Field '" + Alias + "' will be ignored.";
                        }
                    }
                }
                else
                {
                    Retval.Success = false;
                    Retval.Value = "";
                    Retval.ErrorText = "Field '" + Alias + "' is unknown.";
                }
            }
            catch
            {
                Retval.Success = false;
                Retval.Value = "";
                Retval.ErrorText = "Field '" + Alias + "' is unknown.";
            }
            return Retval;
        }
        /// <summary>
        /// Get Simpel AD Address Name
        /// </summary>
        /// <param name="DN"></param>
        /// <returns></returns>
        private string GetSimpleAddrName(string DN)
        {
            String Retva = "";
            Retva = DN.Replace("LDAP://", "");
            Retva = Retva.Replace("GC://", "");

            string[] arr = Retva.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length > 0)
            {
                Retva = arr[0] + "...";
            }
            else
            {
                Retva = Retva.Substring(0, 10) + "...";
            }
            return Retva;
        }
        /// <summary>
        /// Is special attribute like ff_profile, ff_copyfolder_in/out
        /// 0: not special
        /// 1: cpoyfolder
        /// 2: profile
        /// </summary>
        /// <param name="Alias"></param>
        /// <returns></returns>
        private int IsSpecialAttribute(string Alias)
        {
            // The comparison is case-insensitive. Both copy-folder aliases map to 1, both profile
            // aliases map to 2, and everything else maps to 0.
            switch (Alias.ToUpper())
            {
                case "FF_COPYFOLDER_IN":
                case "CFI":
                case "FF_COPYFOLDER_OUT":
                case "CFO":
                    return 1;
                case "FF_PROFILE":
                case "USP":
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Patch SMTP address to Distinguishedname address string
        /// </summary>
        /// <param name="SMTPAddress"></param>
        /// <param name="USP"></param>
        /// <returns></returns>
        private string GetDistName(string SMTPAddress, bool USP)
        {
            // The markers "~E" and "~D" are returned as given, and an empty value becomes "~E".
            // With USP set, any other value gets "~A" in front without a search, so the directory
            // lookup below runs only when USP is false.
            switch (SMTPAddress.ToUpper())
            {
                case "~E":
                case "~D":
                    return SMTPAddress;
                case "":
                    return "~E";
                default:
                    if (USP)
                    {
                        return "~A" + SMTPAddress; //not searching for ~A user, its automatically ~A
                    }
                    break;
            }
            Fadsi2 myfadsi = new Fadsi2();
            if (m_username != "")
            {
                myfadsi.SetCredentials(m_username, m_password);
                myfadsi.SetDomainControllers(m_dc);
            }
            // Looks for objects whose proxyaddresses equals the escaped input, searching the whole
            // GC: tree.
            string[] objectlist = myfadsi.CreateSearchList("GC:", "(&(objectClass=*)(proxyaddresses=" + EscapeFilterValue(SMTPAddress) + "))", SearchScope.Subtree);


            // A null result, no match, more than one match or a single empty entry all return
            // "~E", each with a log line; only a unique match goes on.
            if (objectlist == null)
            {
                SetThreadLog(LogType.LogTypeError, string.Format("'{0}' cannot be found.", SMTPAddress));
                return "~E"; //none dn
            }
            if (objectlist.Length == 0)
            {
                SetThreadLog(LogType.LogTypeError, string.Format("'{0}' cannot be found.", SMTPAddress));
                return "~E"; //none dn
            }
            if (objectlist.Length > 1)
            {
                SetThreadLog(LogType.LogTypeWarning, string.Format("'{0}' is not unique!", SMTPAddress));
                return "~E"; //not unique
            }
            if (objectlist[0] == "")
            {
                SetThreadLog(LogType.LogTypeError, string.Format("'{0}' cannot be found.", SMTPAddress));
                return "~E"; //none dn
            }

            //GroupObject ADSI Entry found
            string subname = objectlist[0];
            if (subname.Contains("LDAP://"))
            {
                subname = subname.Substring("LDAP://".Length);
            }
            if (subname.Contains("GC://"))
            {
                subname = subname.Substring("GC://".Length);
            }
            if (myfadsi.OpenObject(objectlist[0]))
            {
                subname = myfadsi.GetAttribute("distinguishedName");
                myfadsi.CloseObject();
            }
            if (USP)
            {
                return "~A" + subname;
            }
            else
            {
                return subname;
            }

        }

        /// <summary>
        /// Set OM Properties from given data and fields
        /// </summary>
        /// <param name="fadsi"></param>
        /// <param name="indexlist"></param>
        /// <param name="Data"></param>
        private void SetOMData(ref Fadsi2 fadsi, HeadLineIndex indexlist, string[] Data)
        {
            // The mapping table pairs a column alias (GetName) with the key used inside the
            // composite attribute string (GetValue).
            ExportMappingTable MappingTable = new ExportMappingTable();

            //find correct user attribute
            string myuserattr = GetUserAttribute();
            //read complete extension attribute data
            string Alldata = fadsi.GetAttributeRefreshed(myuserattr);
            //replace all data in ad            
            for (int i = 0; i < MappingTable.GetListCount(); i++)
            {
                // Entries that are unknown or marked "ignore" are skipped silently; their
                // ErrorText is not logged.
                OMValue Data_Value = GetOMValue(MappingTable.GetName(i), indexlist, Data);
                if (Data_Value.Success)
                {
                    // Copy-folder fields are turned into distinguished names first. Profile fields
                    // become "~E" for groups and a "~A"-prefixed value otherwise. All other fields
                    // are stored as read.
                    if (IsSpecialAttribute(MappingTable.GetName(i)) == 1)
                    {
                        Alldata = SetPrirozaAttribute(Alldata, MappingTable.GetValue(i), GetDistName(Data_Value.Value, false)); //patch copyfolderin
                    }
                    else
                        if (IsSpecialAttribute(MappingTable.GetName(i)) == 2)
                        {
                            if (fadsi.GetMainObjectClass() == "group")
                            {
                                Alldata = SetPrirozaAttribute(Alldata, MappingTable.GetValue(i), "~E"); //patch profile for groups
                            }
                            else
                            {
                                Alldata = SetPrirozaAttribute(Alldata, MappingTable.GetValue(i), GetDistName(Data_Value.Value, true)); //patch profile
                            }
                        }
                        else
                        {
                            Alldata = SetPrirozaAttribute(Alldata, MappingTable.GetValue(i), Data_Value.Value);
                        }
                }
            }
            //write changed omatrribute to cache
            fadsi.SetAttributeCache(myuserattr, Alldata);
        }

        /// <summary>
        /// Change one part of a Priroza composite extension attribute string
        /// </summary>
        /// <param name="RawValue"></param>
        /// <param name="AttributeName"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        private string SetPrirozaAttribute(string RawValue, string AttributeName, string Value)
        {
            // The value is a list of key=value parts joined by "##". For example, "A=1##B=2" with
            // B and 9 gives "A=1##B=9"; with C and 9 it gives "A=1##B=2##C=9"; and an empty value
            // with C gives "C=9". Keys are found with Contains, so a part whose key merely ends
            // with the name also matches.
            if (RawValue.Length > 0)
            {
                // RemoveEmptyEntries drops empty parts, so a rebuilt string has no doubled
                // separators.
                string[] SubParts = RawValue.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
                if (RawValue.Contains(AttributeName + "="))
                {
                    RawValue = "";
                    foreach (string s in SubParts)
                    {
                        if (s.Contains(AttributeName + "="))
                        {
                            if (RawValue.Length > 0)
                            {
                                RawValue += ("##" + AttributeName + "=" + Value);
                            }
                            else
                            {
                                RawValue += (AttributeName + "=" + Value);
                            }
                        }
                        else
                        {
                            if (RawValue.Length > 0)
                            {
                                RawValue += ("##" + s);
                            }
                            else
                            {
                                RawValue += (s);
                            }
                        }
                    }
                }
                else
                {
                    RawValue += ("##" + AttributeName + "=" + Value);
                }
            }
            else
            {
                RawValue += (AttributeName + "=" + Value);
            }
            return RawValue;
        }


        /// <summary>
        /// Read an csv file into string member
        /// </summary>
        /// <returns></returns>
        private string[] ReadFileToBuffer()
        {
            // Every line is read with m_encoding. The array returned by GetContent becomes
            // DataLines in ThreadImport, whose first element is treated as the header.
            StreamReader file = new StreamReader(m_file, m_encoding);
            ImportFileContent data = new ImportFileContent();
            bool run = true;
            while (run)
            {
                String line = file.ReadLine();
                if (line != null)
                {
                    data.AddLine(line);
                }
                else
                {
                    run = false;
                }
            }
            // The reader is closed only after the last line is read; an exception during reading
            // skips this call.
            file.Close();
            return data.GetContent();
        }

        /// <summary>
        /// Get user attribute for extension data from ad
        /// </summary>
        /// <returns></returns>
        private string GetUserAttribute()
        {
            // Reads the name of the attribute that holds the composite data from the system
            // object, dropping its first three characters. If the object cannot be opened or the
            // value is empty, the result is an empty string.
            Fadsi2 fadsi = new Fadsi2();
            if (m_username != "")
            {
                fadsi.SetCredentials(m_username, m_password);
                fadsi.SetDomainControllers(m_dc);
            }
            if (fadsi.OpenPrirozaSystemObject())
            {
                String st = fadsi.GetPrirozaSystemAttribute("UserAttributeType");
                if (st.Length > 0)
                {
                    return st.Substring(3);
                }
            }
            return "";
        }

        /// <summary>
        /// trigger background import
        /// </summary>
        /// <returns></returns>
        public bool Import()
        {
            // The caller's dialog stays disabled until ThreadCompleted runs. The bar range 1 to
            // 101 holds the 0 to 100 percentages after clamping.
            if (m_enable_dialog != null)
            {
                m_enable_dialog(false);
            }
            //setup progressbar
            SetProgressBar(101);
            //call background thread
            m_thread.WorkerReportsProgress = true;
            // ProgressChanged and RunWorkerCompleted are raised on the thread that called
            // RunWorkerAsync when it has a synchronization context, as a WinForms UI thread does,
            // so those handlers may touch controls.
            m_thread.ProgressChanged += new ProgressChangedEventHandler(OnThreadProgressChanged);
            m_thread.DoWork += new DoWorkEventHandler(ThreadImport);
            m_thread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ThreadCompleted);
            m_thread.WorkerSupportsCancellation = true;
            // Returns at once; the end of the import is signalled only through ThreadCompleted.
            // RunWorkerAsync throws InvalidOperationException if the worker is still busy.
            m_thread.RunWorkerAsync();
            
            return true;
        }
}
}
