/*
 * Lets the user choose a printer and, through the winspool DeviceCapabilities call, one of its
 * paper trays and media types, and returns the choice as one string of the form
 * printer//tray//media. The incoming string is kept in m_full_printerpath, and the
 * GetCurrentPrinter helpers split it. UpdateTrays and UpdateMediaTypes rebuild each combo box from
 * the IDs and names the printer reports, then reselect the stored value, so that field must be set
 * before either update runs. SelectedPath rebuilds the string from the controls. PrinterItemData
 * holds the combo entries, and _dnsDomainNameQuery separately builds a DNS query packet.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SHBrowseForPrinter;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /////////////////////////////////////////////////////////
    //
    //  Show an advanded printer browse dialog
    //
    /////////////////////////////////////////////////////////
    public class AdvPrinterBrowser : Form
    {
        /// <summary>
        /// DeviceCapabilities query codes: bin IDs, bin names, media type IDs and media type names.
        /// </summary>
        const ushort DC_BINS = 6;
        const ushort DC_BINNAMES = 12;
        const ushort DC_MEDIATYPES = 35;
        const ushort DC_MEDIATYPENAMES = 34;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_apply;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.TabControl m_main_tab;
        private System.Windows.Forms.TabPage m_tab_page;
        private System.Windows.Forms.Button m_browse;
        private System.Windows.Forms.TextBox m_printer_path;
        private System.Windows.Forms.Label m_label_media_type;
        private System.Windows.Forms.Label m_label_tray;
        private System.Windows.Forms.Label m_label_printerpath;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Both combo boxes hold only PrinterItemData entries; GetPrinterPath casts SelectedItem to
        /// that type, so adding any other item type would make it throw.
        /// </summary>
        private System.Windows.Forms.ComboBox m_media_type;
        private System.Windows.Forms.ComboBox m_tray;

        /// <summary>
        /// Four overloads of the same ANSI export let one entry point fill a null, ushort[],
        /// uint[] or byte[] output buffer.
        /// </summary>
        [DllImport("winspool.drv", CharSet=CharSet.Ansi, SetLastError=true)]
        private static extern
            int DeviceCapabilitiesA(string device, string port, ushort capability, StringBuilder outputBuffer, IntPtr deviceMode);

        /// <summary>
        /// The ushort[] overload receives DC_BINS, where each bin ID fills one 16-bit slot.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern
            int DeviceCapabilitiesA(string device, string port, ushort capability, ushort[] outputBuffer, IntPtr deviceMode);

        /// <summary>
        /// The uint[] overload receives DC_MEDIATYPES, where each media type ID fills a 32-bit
        /// slot.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern
            int DeviceCapabilitiesA(string device, string port, ushort capability, uint[] outputBuffer, IntPtr deviceMode);

        /// <summary>
        /// The byte[] overload receives the fixed-width name slots, which UpdateTrays and
        /// UpdateMediaTypes decode as ASCII.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern
            int DeviceCapabilitiesA(string device, string port, ushort capability, byte[] outputBuffer, IntPtr deviceMode);

        /// <summary>
        /// This is the string the GetCurrentPrinter helpers parse; the text box shows only its
        /// printer segment.
        /// </summary>
        private String m_full_printerpath = "";
        /// <summary>
        /// Empty means OnBrowse uses the resource prompt ids_get_printer.
        /// </summary>
        private String m_description = "";

        /// <summary>
        /// The given path may carry a tray and a media type after "//" separators. Both combo boxes
        /// start with a Default entry of value 0, and that entry is rebuilt on every refresh.
        /// </summary>
        public AdvPrinterBrowser(String SelectedPrintername)
        {
            InitializeComponent();
            m_apply.Enabled = false;
            m_tray.Items.Add( new PrinterItemData(GetString("ids_default"), (ushort) 0));
            m_tray.SelectedIndex = 0;
            m_media_type.Items.Add(new PrinterItemData(GetString("ids_default"), (ushort) 0));
            m_media_type.SelectedIndex = 0;
            
            // Assigned before the text box and both lists are filled, because
            // GetCurrentPrinterName and the two update methods parse this field; a null argument
            // throws at the first Split.
            m_full_printerpath = SelectedPrintername;

            // set texts
            m_printer_path.Text = this.GetCurrentPrinterName();

            // Each update reads only m_full_printerpath and its own combo box, so the two calls do
            // not depend on each other's order.
            UpdateMediaTypes();
            UpdateTrays();
        }
        
        /// <summary>
        /// Tries the satellite resources, then the project resources. ResourceManager.GetString
        /// returns null for a missing key, so the second manager is reached only when the first
        /// throws, for example MissingManifestResourceException; a null result is returned as it
        /// is.
        /// </summary>
        public String GetString(String str)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies",this.GetType().Assembly);
            System.Resources.ResourceManager def_rm = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

            try
            {
                return rm.GetString(str);
            }
            catch
            {
                try
                {
                    return def_rm.GetString(str);
                }
                catch
                {
                    // Reached only when both managers throw.
                    return "<?>";
                }
            }
        }

        /// <summary>
        /// Set this before the user clicks Browse; OnBrowse reads it each time the printer dialog
        /// opens.
        /// </summary>
        public string Description
        {
            get {return m_description;}
            set {m_description = value;}
        }

        private void OnChangePrinterPath(object sender, EventArgs e)
        {
        }

        private void OnLostPrinterpathFocus(object sender, EventArgs e)
        {
            // If the box still holds the printer segment of the stored path, the stored tray and
            // media segments are kept and the lists stay as they are.
            if (m_printer_path.Text == GetCurrentPrinterName())
            {
                return;
            }
            // Any other text replaces the whole stored path, so earlier tray and media segments
            // are dropped unless they are typed again: typing "p2//3" gives printer p2 with tray 3
            // preselected.
            m_full_printerpath = m_printer_path.Text;
            UpdateTrays();
            UpdateMediaTypes();        
        }

        /// <summary>
        /// Path format: printer//tray//mediatype. The printer name is always the first segment,
        /// whatever the number of segments.
        /// </summary>
        private String GetCurrentPrinterName()
        {
            // unc.printer.com//<tray>//<meditatype>

            String[] parts = m_full_printerpath.Split(new String[] { "//" }, StringSplitOptions.RemoveEmptyEntries);
            // Empty segments are discarded, so "srv////3" splits into srv and 3, the same as
            // "srv//3". Backslashes in a UNC name are not separators here.
            if (parts.Length == 1)
            {
                return parts[0];
            }
            else
                if (parts.Length == 2)
                {
                    return parts[0];
                }
                else
                    if (parts.Length == 3)
                    {
                        return parts[0];
                    }
                    else
                        if (parts.Length > 3)
                        {
                            return parts[0];
                        }

            // Reached only when the path is empty or made up only of "//"; the update methods then
            // query DeviceCapabilities with an empty device name.
            return "";
        }


        /// <summary>
        /// Tray is the second segment when there are two or three segments, otherwise 0. A segment
        /// that is not a number throws here.
        /// </summary>
        private int GetCurrentPrinterTray()
        {
            // unc.printer.com//<tray>//<mediatype>
            String[] parts = m_full_printerpath.Split(new String[] { "//" }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 1)
            {
                return 0;
            }
            else
                if (parts.Length == 2)
                {
                    // Convert.ToInt16 accepts -32768 to 32767; "70000" throws OverflowException,
                    // and a negative value such as "-3" is parsed but never reselected, because
                    // UpdateTrays only searches for values above 0.
                    return System.Convert.ToInt16(parts[1]);
                }
                else
                    if (parts.Length == 3)
                    {
                        return System.Convert.ToInt16(parts[1]);
                    }

            // Four or more segments also give 0, so no tray is reselected for such a path.
            return 0;
        }

        /// <summary>
        /// Media type is only read from a path with three segments. A path with only a tray yields
        /// 0, the default.
        /// </summary>
        private int GetCurrentPrinterMedia()
        {
            // unc.printer.com//<tray>//<mediatype>
            String[] parts = m_full_printerpath.Split(new String[] { "//" }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 1)
            {
                return 0;
            }
            else
                if (parts.Length == 2)
                {
                    return 0;
                }
                else
                    if (parts.Length == 3)
                    {
                        // For "p//0//5" this gives 5 while the tray reads as 0, which is why
                        // GetPrinterPath writes the 0.
                        return System.Convert.ToInt16(parts[2]);
                    }

            // Four or more segments give 0 here as well.
            return 0;
        }

        /// <summary>
        /// Refills the tray list for the current printer. The Default entry always stays first at
        /// value 0. If DeviceCapabilities fails, it returns -1 and only Default remains.
        /// </summary>
        private void UpdateTrays()
        {
            m_tray.Items.Clear();
            m_tray.Items.Add(new PrinterItemData(GetString("ids_default"), (ushort) 0));
            m_tray.SelectedIndex = 0;
            String printer = this.GetCurrentPrinterName();

            // Getting the size.            
            int size = DeviceCapabilitiesA(printer, null, DC_BINNAMES, (byte[])null, IntPtr.Zero);
            
            Win32Exception exc = new Win32Exception(Marshal.GetLastWin32Error());

            // With a null output buffer the call returns the number of bin names, or -1 on
            // failure. That one count sizes both arrays below; a count of 0 leaves empty arrays,
            // so only Default is listed.
            if (size > -1)
            {
                ushort[] tabBins = new ushort[size];
                // Each bin name occupies a fixed 24-byte slot, so 3 bins need 72 bytes.
                byte[] tabNames = new byte[size * 24];


                // Getting the trays
                size = DeviceCapabilitiesA(printer, "", DC_BINS, tabBins, System.IntPtr.Zero);

                // If this second or the third call fails, no trays are added, but the reselection
                // below still runs against the Default entry alone and finds no match.
                if (size > -1)
                {
                    // Getting the Name of the trays
                    size = DeviceCapabilitiesA(printer, "", DC_BINNAMES, tabNames, System.IntPtr.Zero);
                    
                    if (size > -1)
                    {
                        // Bytes above 127 decode as '?', so non-ASCII tray names show with
                        // question marks.
                        string sNames = System.Text.Encoding.ASCII.GetString(tabNames, 0, tabNames.Length);
                        
                        // Collapses the null padding inside the fixed slots so that Split yields
                        // one name per slot. Names that exist are matched to IDs by position. If a
                        // name is empty, later names shift onto the wrong ID.
                        while (sNames.IndexOf("\0\0") > -1)
                        {
                            // Each pass halves every run of nulls, so the loop repeats until no
                            // pair remains; "Upper\0\0\0Lower\0\0" becomes "Upper\0Lower\0" and
                            // then splits into Upper and Lower.
                            sNames = sNames.Replace("\0\0", "\0");
                        }

                        String[] Names = sNames.Split(new String[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);
                    
                        // Now adding all tray data
                        for (int i = 0; i < tabBins.Length; i++)
                        {
                            // Bins without a matching name get a generic label but keep their ID.
                            if (i >= Names.Length)
                            {
                                PrinterItemData PID = new PrinterItemData(GetString("ids_unnamed_tray"), tabBins[i]);
                                m_tray.Items.Add(PID);
                            }
                            else
                            {
                                PrinterItemData PID = new PrinterItemData(Names[i], tabBins[i]);
                                m_tray.Items.Add(PID);
                            }
                        }
                    }
                }

                // Reselects the tray stored in the path, if the printer offers it. Otherwise
                // Default stays selected.
                if (GetCurrentPrinterTray() > 0)
                {
                    // Parsed a second time from m_full_printerpath; the Default entry has Data 0,
                    // so it cannot match a tray above 0.
                    int tray = GetCurrentPrinterTray();
                    foreach (PrinterItemData PID in m_tray.Items)
                    {
                        if (PID.Data == tray)
                        {
                            // If the stored ID is not among the reported bins, the loop ends
                            // without a match and Default stays selected.
                            m_tray.SelectedItem = PID;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as the tray list, but media type names use fixed 64-byte slots. For example,
        /// 2 types need 128 bytes.
        /// </summary>
        private void UpdateMediaTypes()
        {
            m_media_type.Items.Clear();
            m_media_type.Items.Add(new PrinterItemData(GetString("ids_default"), (ushort)0));
            m_media_type.SelectedIndex = 0;

            String printer = this.GetCurrentPrinterName();

            // Getting the size.            
            int size = DeviceCapabilitiesA(printer, null, DC_MEDIATYPENAMES, (byte[])null, IntPtr.Zero);

            Win32Exception exc = new Win32Exception(Marshal.GetLastWin32Error());

            if (size > -1)
            {
                // Sized from the media type name count, the same way tabBins is sized in
                // UpdateTrays.
                uint[] tabTypes = new uint[size];
                byte[] tabNames = new byte[size * 64];


                // Getting the media types
                size = DeviceCapabilitiesA(printer, "", DC_MEDIATYPES, tabTypes, System.IntPtr.Zero);

                if (size > -1)
                {
                    // Getting the Name of the media types
                    size = DeviceCapabilitiesA(printer, "", DC_MEDIATYPENAMES, tabNames, System.IntPtr.Zero);

                    if (size > -1)
                    {
                        string sNames = System.Text.Encoding.ASCII.GetString(tabNames, 0, tabNames.Length);

                        // Collapses the null padding in the 64-byte slots, as in UpdateTrays, so
                        // names are again matched to IDs only by position.
                        while (sNames.IndexOf("\0\0") > -1)
                        {
                            sNames = sNames.Replace("\0\0", "\0");
                        }

                        String[] Names = sNames.Split(new String[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);

                        // Now adding all media type data
                        for (int i = 0; i < tabTypes.Length; i++)
                        {
                            if (i >= Names.Length)
                            {
                                // The unnamed label reuses the tray resource string for media
                                // types as well.
                                PrinterItemData PID = new PrinterItemData(GetString("ids_unnamed_tray"), (ushort)tabTypes[i]);
                                m_media_type.Items.Add(PID);
                            }
                            else
                            {
                                // The 32-bit media ID is narrowed to ushort for PrinterItemData,
                                // which keeps only the low 16 bits; GetPrinterPath writes that
                                // narrowed value into the path.
                                PrinterItemData PID = new PrinterItemData(Names[i], (ushort)tabTypes[i]);
                                m_media_type.Items.Add(PID);
                            }
                        }
                    }
                }

                // Reselects the media type stored in the path, if the printer offers it.
                if (GetCurrentPrinterMedia() > 0)
                {
                    // Only a three-segment path yields a media type above 0 here, so a path with
                    // just a tray leaves Default selected.
                    int media = GetCurrentPrinterMedia();
                    foreach (PrinterItemData PID in m_media_type.Items)
                    {
                        if (PID.Data == media)
                        {
                            m_media_type.SelectedItem = PID;
                            break;
                        }
                    }
                }
            }
        }

        private void OnBrowse(object sender, EventArgs e)
        {
            // A caller-set Description replaces the default prompt.
            String Description = GetString("ids_get_printer");
            // text der angezeigt wird
            if (m_description.Length > 0)
            {
                Description = m_description;
            }

            String new_printer_path = "";
            SHBrowseForPrinter.PrinterBrowser pb = new SHBrowseForPrinter.PrinterBrowser();
            
            pb.Description = Description;

            // On Cancel nothing changes; on OK the chosen path replaces both the box text and the
            // stored path, which discards any earlier tray and media segments before the lists are
            // rebuilt.
            if (pb.ShowDialog(this) == DialogResult.OK)
            {
                new_printer_path = pb.SelectedPath;
                m_printer_path.Text = new_printer_path;
                m_full_printerpath = new_printer_path;
                UpdateTrays();
                UpdateMediaTypes();
            }
        }

        private void OnTrayChanged(object sender, EventArgs e)
        {
        }

        private void OnMediaTypeChanged(object sender, EventArgs e)
        {
        }

        private void OnApply(object sender, EventArgs e)
        {
        }

        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnOK(object sender, EventArgs e)
        {
            // The caller reads SelectedPath after ShowDialog returns OK; the controls still hold
            // their values after Close.
            DialogResult = DialogResult.OK;
            Close();
        }

        public String SelectedPath
        {
            get
            {
                // Rebuilt from the current controls on every read, not from m_full_printerpath, so
                // text typed in the box counts even before the box loses focus.
                return this.GetPrinterPath();
            }
        }

        /// <summary>
        /// Builds printer//tray//media. Zero values are omitted from the end. A media type forces
        /// the tray into the path even at 0, for example "p//0//5", so the segment positions stay
        /// fixed.
        /// </summary>
        public String GetPrinterPath()
        {
            String Path = "";
            // The box text is used as it stands, whatever the user typed into it.
            String UnC = m_printer_path.Text;
            // Each refresh re-adds Default and selects index 0, so SelectedItem is non-null here
            // once the constructor has run.
            UInt16 Tray = ((PrinterItemData)m_tray.SelectedItem).Data;
            UInt16 Media = ((PrinterItemData)m_media_type.SelectedItem).Data;

            if (Media > 0)
            {
                Path = String.Format("{0}//{1}//{2}", UnC, Tray, Media);
            }
            else
            {
                // A tray without a media type gives, for example, "p//2", which
                // GetCurrentPrinterTray reads back as tray 2 and GetCurrentPrinterMedia as 0.
                if (Tray > 0)
                {
                    Path = String.Format("{0}//{1}", UnC, Tray);
                }
                else
                {
                    // Both values at 0 give just the printer name, which parses back to Default
                    // for both lists.
                    Path = UnC;
                }
            }
            return Path;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and texts come from the form's resources, keyed by control name through
        /// ApplyResources. Browse opens the printer dialog, and leaving the path box calls
        /// OnLostPrinterpathFocus to refresh both lists.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvPrinterBrowser));
            this.m_apply = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_main_tab = new System.Windows.Forms.TabControl();
            this.m_tab_page = new System.Windows.Forms.TabPage();
            this.m_media_type = new System.Windows.Forms.ComboBox();
            this.m_tray = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_browse = new System.Windows.Forms.Button();
            this.m_printer_path = new System.Windows.Forms.TextBox();
            this.m_label_media_type = new System.Windows.Forms.Label();
            this.m_label_tray = new System.Windows.Forms.Label();
            this.m_label_printerpath = new System.Windows.Forms.Label();
            this.m_main_tab.SuspendLayout();
            this.m_tab_page.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_apply
            // 
            resources.ApplyResources(this.m_apply, "m_apply");
            this.m_apply.Name = "m_apply";
            this.m_apply.UseVisualStyleBackColor = true;
            this.m_apply.Click += new System.EventHandler(this.OnApply);
            // 
            // m_cancel
            // 
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // m_main_tab
            // 
            this.m_main_tab.Controls.Add(this.m_tab_page);
            resources.ApplyResources(this.m_main_tab, "m_main_tab");
            this.m_main_tab.Name = "m_main_tab";
            this.m_main_tab.SelectedIndex = 0;
            // 
            // m_tab_page
            // 
            this.m_tab_page.Controls.Add(this.m_media_type);
            this.m_tab_page.Controls.Add(this.m_tray);
            this.m_tab_page.Controls.Add(this.pictureBox1);
            this.m_tab_page.Controls.Add(this.m_browse);
            this.m_tab_page.Controls.Add(this.m_printer_path);
            this.m_tab_page.Controls.Add(this.m_label_media_type);
            this.m_tab_page.Controls.Add(this.m_label_tray);
            this.m_tab_page.Controls.Add(this.m_label_printerpath);
            resources.ApplyResources(this.m_tab_page, "m_tab_page");
            this.m_tab_page.Name = "m_tab_page";
            this.m_tab_page.UseVisualStyleBackColor = true;
            // 
            // m_media_type
            // 
            this.m_media_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_media_type.FormattingEnabled = true;
            resources.ApplyResources(this.m_media_type, "m_media_type");
            this.m_media_type.Name = "m_media_type";
            this.m_media_type.SelectedValueChanged += new System.EventHandler(this.OnMediaTypeChanged);
            // 
            // m_tray
            // 
            this.m_tray.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tray.FormattingEnabled = true;
            resources.ApplyResources(this.m_tray, "m_tray");
            this.m_tray.Name = "m_tray";
            this.m_tray.SelectedValueChanged += new System.EventHandler(this.OnTrayChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // m_browse
            // 
            resources.ApplyResources(this.m_browse, "m_browse");
            this.m_browse.Name = "m_browse";
            this.m_browse.UseVisualStyleBackColor = true;
            this.m_browse.Click += new System.EventHandler(this.OnBrowse);
            // 
            // m_printer_path
            // 
            resources.ApplyResources(this.m_printer_path, "m_printer_path");
            this.m_printer_path.Name = "m_printer_path";
            this.m_printer_path.TextChanged += new System.EventHandler(this.OnChangePrinterPath);
            this.m_printer_path.Leave += new System.EventHandler(this.OnLostPrinterpathFocus);
            // 
            // m_label_media_type
            // 
            resources.ApplyResources(this.m_label_media_type, "m_label_media_type");
            this.m_label_media_type.Name = "m_label_media_type";
            // 
            // m_label_tray
            // 
            resources.ApplyResources(this.m_label_tray, "m_label_tray");
            this.m_label_tray.Name = "m_label_tray";
            // 
            // m_label_printerpath
            // 
            resources.ApplyResources(this.m_label_printerpath, "m_label_printerpath");
            this.m_label_printerpath.Name = "m_label_printerpath";
            // 
            // AdvPrinterBrowser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_main_tab);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_apply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AdvPrinterBrowser";
            this.m_main_tab.ResumeLayout(false);
            this.m_tab_page.ResumeLayout(false);
            this.m_tab_page.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /////////////////////////////////////////////////////////
    //
    //  Helper class for printer combo box
    //
    /////////////////////////////////////////////////////////
    public class PrinterItemData
    {
        private UInt16 m_data = 0;
        private String m_text = "";

        public PrinterItemData(String Text, UInt16 Data)
        {
            m_text = Text;
            // Data is the DeviceCapabilities ID, or 0 for the Default entry. UpdateTrays and
            // UpdateMediaTypes compare it with the parsed path, and GetPrinterPath writes it back
            // into the path.
            m_data = Data;
        }

        public String Text
        {
            get { return m_text; }
        }

        public UInt16 Data
        {
            get { return m_data; }
        }

        public override String ToString()
        {
            // A ComboBox with no DisplayMember shows items through ToString, so entries read like
            // "Upper (1)"; a null text shows as " (1)".
            return String.Format("{0} ({1})", m_text, m_data);
        }
    }
    /////////////////////////////////////////////////////////
    //
    //  _dnsDomainNameQuery
    //
    //  Creates a DNS Domain Name Query Packet stream.
    //
    /////////////////////////////////////////////////////////
    internal class _dnsDomainNameQuery
    {
        /// <summary>
        /// The domain's labels in order, set by SetDomainName; each label becomes one
        /// length-prefixed block in the query.
        /// </summary>
        private String[] m_domain_parts;
        /// <summary>
        /// Stays false until GetData runs; after that it reflects only the most recent call.
        /// </summary>
        private bool m_parser_error = false;

        /////////////////////////////////////////////////////////
        //
        //  Constructor takes the domain name as argument.
        //
        /////////////////////////////////////////////////////////
        public _dnsDomainNameQuery(String DomainName)
        {
            SetDomainName(DomainName);
        }

        /////////////////////////////////////////////////////////
        //
        //  Splits the domain name into its parts and adds to
        //  m_domain_parts;
        //
        /////////////////////////////////////////////////////////
        public void SetDomainName(String DomainName)
        {
            // Empty labels are dropped, so "a..b." gives the labels a and b.
            m_domain_parts = DomainName.Split(new String[] { "." }, StringSplitOptions.RemoveEmptyEntries);
        }

        /////////////////////////////////////////////////////////
        //
        //  Gets the data.
        //
        /////////////////////////////////////////////////////////
        public Byte[] GetData()
        {
            // Maybe we have a parsing error already?
            if (m_domain_parts == null)
            {
                m_parser_error = true;
                return null;
            }

            // No domain parts?
            if (m_domain_parts.Length == 0)
            {
                // A name made only of dots, such as "...", leaves no labels, so no packet is
                // built.
                m_parser_error = true;
                return null;
            }

            // Now create the base query data
            int DomainQueryLength = GetDomainPartLength();
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            Byte[] domainquery_data = null;

            // Fixed DNS header: ID 0, flags 0, one question, no answer, authority or additional
            // records.
            Byte[] dns_query = new Byte[] {0x00, 0x00, 
                                           0x00, 0x00, 
                                           0x00, 0x01,
                                           0x00, 0x00,
                                           0x00, 0x00,
                                           0x00, 0x00};

            // Query type 12 (PTR) in class 1 (IN), as used for reverse lookups.
            Byte[] querytype = new Byte[] {0x00, 0x0c, //PTR
                                           0x00, 0x01}; //IN

            // Sized by GetDomainPartLength, which encodes each label separately with the same
            // method, so the copy loop below fills the buffer exactly.
            Byte[] domain_parts = new Byte[DomainQueryLength];

            int pos = 0;
            foreach (String domainpart in m_domain_parts)
            {
                Byte[] domainpart_data = GetDomainPartAsUTF8Byte(domainpart);
                Array.Copy(domainpart_data, 0, domain_parts, pos, domainpart_data.Length);
                pos += domainpart_data.Length;
            }

            // Header, labels, root byte and question trailer: for "example.com" the labels take
            // 1+7 plus 1+3 = 12 bytes, so the packet is 12 + 12 + 1 + 4 = 29 bytes.
            domainquery_data = new Byte[dns_query.Length + domain_parts.Length + querytype.Length + 1];

            pos = 0;
            Array.Copy(dns_query, 0, domainquery_data, pos, dns_query.Length);
            pos += dns_query.Length;
            Array.Copy(domain_parts, 0, domainquery_data, pos, domain_parts.Length);
            // The extra byte skipped here stays 0 and serves as the root label that ends the name.
            pos += (domain_parts.Length + 1);
            // The query type and class follow the root byte, which closes the name.
            Array.Copy(querytype, 0, domainquery_data, pos, querytype.Length);
            pos += querytype.Length;

            m_parser_error = false;

            return domainquery_data;
        }

        /////////////////////////////////////////////////////////
        //
        //  Converts a single domain part into a UTF8.
        //
        /////////////////////////////////////////////////////////
        private Byte[] GetDomainPartAsUTF8Byte(String DomainPart)
        {
            // Prefixes the label with its UTF-8 byte count. The cast to byte wraps counts above
            // 255.
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            Byte[] utf8part_ = encoding.GetBytes(DomainPart);

            // One byte for the length prefix plus the label's UTF-8 bytes; a character outside
            // ASCII adds more than one byte to the count.
            int iLenght = 1 + utf8part_.Length;
            Byte[] utf8_data = new Byte[iLenght];

            utf8_data[0] = (byte) (iLenght-1);
            Array.Copy(utf8part_, 0, utf8_data, 1, utf8part_.Length);

            return utf8_data;
        }

        /////////////////////////////////////////////////////////
        //
        //  Gets the domain part length.
        //
        /////////////////////////////////////////////////////////
        private int GetDomainPartLength()
        {
            int length = 0;
            foreach (String domainpart in m_domain_parts)
            {
                Byte[] utf8part = GetDomainPartAsUTF8Byte(domainpart);
                // Sums the same blocks that GetData copies, so "a.bc" totals 2 + 3 = 5 bytes.
                length += utf8part.Length;
            }

            return length;
        }

        /////////////////////////////////////////////////////////
        //
        //  Returns true if the parser had a parsing error.
        //
        /////////////////////////////////////////////////////////
        public bool ParserError
        {
            // Reading this before GetData returns false, even for a name with no labels.
            get {return m_parser_error;}
        }
    }
}
