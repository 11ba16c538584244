/*
 * Runs a dialog that picks a printer, plus an optional paper tray and media type, and packs them
 * into one string "name//tray//media" that GetPrinterPath builds and the GetCurrent* helpers split
 * apart again. The tray and media lists are filled by querying winspool's DeviceCapabilitiesA for
 * the printer name. Each list holds PrinterItemData entries, with id 0 as the default. When the
 * printer text box loses focus, the current choices are packed, stored in m_full_printerpath and
 * used to reload both lists. That reload keeps the old tray and media ids selected when the new
 * printer reports them.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using SHBrowseForPrinter;

    public class AdvPrinterBrowser : Form
    {
        /// <summary>
        /// Capability codes passed as the third argument of DeviceCapabilitiesA: one asks for the
        /// ids, the other for the names that go with them.
        /// </summary>
        private const ushort DC_BINS = 6;
        private const ushort DC_BINNAMES = 12;
        private const ushort DC_MEDIATYPES = 35;
        private const ushort DC_MEDIATYPENAMES = 34;
        /// <summary>
        /// Packed selection string shared by the GetCurrent* parsers and the Update* loaders, e.g.
        /// "Office//5//2" means printer "Office", tray 5, media 2.
        /// </summary>
        private string m_full_printerpath = "";
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_apply;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.TabControl m_main_tab;
        private System.Windows.Forms.TabPage m_tab_page;
        private System.Windows.Forms.Button m_browse;
        private System.Windows.Forms.TextBox m_printer_path;
        private Label m_label_media_type;
        private Label m_label_tray;
        private Label m_label_printerpath;
        private PictureBox pictureBox1;
        private ComboBox m_media_type;
        private ComboBox m_tray;

        /// <summary>
        /// Order matters here: m_full_printerpath must be set before UpdateMediaTypes and
        /// UpdateTrays, because both parse it. Those calls clear the plain-string default items
        /// added above and replace them with PrinterItemData, which GetPrinterPath later casts
        /// SelectedItem to.
        /// </summary>
        public AdvPrinterBrowser(string SelectedPrintername)
        {
            this.InitializeComponent();
            this.m_apply.Enabled = false;
            this.m_tray.Items.Add(GetString("ids_default"));
            this.m_tray.SelectedIndex = 0;
            this.m_media_type.Items.Add(GetString("ids_default"));
            this.m_media_type.SelectedIndex = 0;

            this.m_full_printerpath = SelectedPrintername;
            this.m_printer_path.Text = GetCurrentPrinterName();

            this.UpdateMediaTypes();
            this.UpdateTrays();

        }

        /// <summary>
        /// Looks the key up in the satellite resources first, then in the project resources, and
        /// returns "&lt;?&gt;" if both throw. The fallback runs only when a lookup throws, so a
        /// lookup that returns null hands null back.
        /// </summary>
        public string GetString(string str)
        {
            ResourceManager res1 = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            ResourceManager res2 = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

            try
            {
                return res1.GetString(str);
            }
            catch
            {
                try
                {
                    return res2.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        private void OnChangePrinterPath(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private string GetCurrentPrinterName()
        {
            // Splitting on "//" with empty entries removed makes "Office////3" give two segments,
            // not three. Any non-empty result yields its first segment; "" or "//" yields "".
            string[] Paths = this.m_full_printerpath.Split(new string[] { "//" }, StringSplitOptions.RemoveEmptyEntries);

            if (Paths.Length == 1)
            {
                return Paths[0];
            }
            if (Paths.Length == 2)
            {
                return Paths[0];
            }
            else if(Paths.Length == 3)
            {
                return Paths[0];
            }
            else if (Paths.Length > 3)
            {
                return Paths[0];
            }
            return "";
        }

        private int GetCurrentPrinterTray()
        {
            // The tray is the second segment when there are two or three segments; one segment or
            // more than three gives 0. A non-numeric segment makes Convert.ToInt16 throw
            // FormatException.
            string[] Paths = this.m_full_printerpath.Split(new string[] { "//" }, StringSplitOptions.RemoveEmptyEntries);

            if (Paths.Length == 1)
            {
                return 0;
            }
            else if (Paths.Length == 2)
            {
                return Convert.ToInt16(Paths[1]);
            }
            else if (Paths.Length == 3)
            {
                return Convert.ToInt16(Paths[1]);
            }

            return 0;
        }

        private int GetCurrentPrinterMedia()
        {
            // The media id is read only when there are exactly three segments, e.g. "Office//5//2"
            // gives 2; any other count gives 0.
            string[] Paths = this.m_full_printerpath.Split(new string[] { "//" }, StringSplitOptions.RemoveEmptyEntries);

            if (Paths.Length == 1)
            {
                return 0;
            }
            else if (Paths.Length == 2)
            {
                return 0;
            }
            else if (Paths.Length == 3)
            {
                return Convert.ToInt16(Paths[2]);
            }
            return 0;
        }

        private void UpdateTrays()
        {
            // The list is reset to the single default item (id 0) first, so the form still holds a
            // PrinterItemData selection when the printer query fails.
            this.m_tray.Items.Clear();
            this.m_tray.Items.Add(new PrinterItemData(GetString("ids_default"), 0));
            this.m_tray.SelectedIndex = 0;

            String Printer = this.GetCurrentPrinterName();

            // A null output buffer makes DeviceCapabilitiesA return the number of bin names, which
            // sizes both buffers below; -1 means the query failed and the list keeps only the
            // default.
            int n = DeviceCapabilitiesA(Printer, null, DC_BINNAMES, (byte[])null, IntPtr.Zero);
            Win32Exception r = new Win32Exception(Marshal.GetLastWin32Error());

            if (n > -1)
            {
                ushort[] bins = new ushort[n];
                // Each bin name takes a fixed 24-byte slot, so n names need n * 24 bytes.
                byte[] bin_names = new byte[n * 24];

                n = DeviceCapabilitiesA(Printer, "", DC_BINS, bins, IntPtr.Zero);
                if (n > -1)
                {
                    n = DeviceCapabilitiesA(this.GetCurrentPrinterName(), "", DC_BINNAMES, bin_names, IntPtr.Zero);
                    if (n > -1)
                    {
                        string bin_name = Encoding.ASCII.GetString(bin_names, 0, bin_names.Length);

                        // Runs of NULs are collapsed to one so that the padded fixed slots split
                        // into plain names, e.g. "Upper\0\0\0Manual\0\0" becomes ["Upper",
                        // "Manual"].
                        while (bin_name.IndexOf("\0\0") > -1)
                        {
                            bin_name = bin_name.Replace("\0\0", "\0");
                        }

                        string[] names = bin_name.Split(new String[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);

                        // Names are paired with ids by position; ids beyond the last name get the
                        // unnamed-tray label.
                        for (int i = 0; i < bins.Length; ++i)
                        {
                            if (i < names.Length)
                            {
                                PrinterItemData b = new PrinterItemData(names[i], bins[i]);
                                this.m_tray.Items.Add(b);
                            }
                            else
                            {
                                PrinterItemData b = new PrinterItemData(this.GetString("ids_unnamed_tray"), bins[i]);
                                this.m_tray.Items.Add(b);
                            }
                        }
                    }
                }

                // Reselects the tray id held in m_full_printerpath when this printer reports it;
                // otherwise the default at index 0 stays selected.
                if (this.GetCurrentPrinterTray() > 0)
                {
                    int tray = this.GetCurrentPrinterTray();
                    foreach (PrinterItemData item in this.m_tray.Items)
                    {
                        if (item.Data == tray)
                        {
                            this.m_tray.SelectedItem = item;
                            return;
                        }
                    }
                }
            }
        }

        private void UpdateMediaTypes()
        {
            this.m_media_type.Items.Clear();
            this.m_media_type.Items.Add(new PrinterItemData(this.GetString("ids_default"),0));
            this.m_media_type.SelectedIndex = 0;

            String Printer = this.GetCurrentPrinterName();

            // Same flow as UpdateTrays, but media ids are 32-bit and each name takes a fixed
            // 64-byte slot.
            int n = DeviceCapabilitiesA(Printer, null, DC_MEDIATYPENAMES, (byte[])null, IntPtr.Zero);
            Win32Exception r = new Win32Exception(Marshal.GetLastWin32Error());

            if (n > -1)
            {

                uint[] bins = new uint[n];
                byte[] bin_names = new byte[n*64];

                n = DeviceCapabilitiesA(Printer, "", DC_MEDIATYPES, bins, IntPtr.Zero);
                if (n > -1)
                {
                    n = DeviceCapabilitiesA(this.GetCurrentPrinterName(), "", DC_MEDIATYPENAMES, bin_names, IntPtr.Zero);
                    if (n > -1)
                    {
                        string bin_name = Encoding.ASCII.GetString(bin_names, 0, bin_names.Length);

                        while (bin_name.IndexOf("\0\0") > -1)
                        {
                            bin_name = bin_name.Replace("\0\0", "\0");
                        }

                        string[] names = bin_name.Split(new String[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);

                        for (int i = 0; i < bins.Length; ++i)
                        {
                            if (i < names.Length)
                            {
                                // The uint id is narrowed to ushort to fit PrinterItemData.Data,
                                // so ids above 65535 keep only their low 16 bits.
                                PrinterItemData b = new PrinterItemData(names[i], (ushort)bins[i]);
                                this.m_media_type.Items.Add(b);
                            }
                            else
                            {
                                PrinterItemData b = new PrinterItemData(this.GetString("ids_unnamed_tray"), (ushort)bins[i]);
                                this.m_media_type.Items.Add(b);
                            }
                        }

                    }

                }

                // Keeps the previous media choice if the reloaded list has the same id, compared
                // against the narrowed ushort value.
                if (this.GetCurrentPrinterMedia() > 0)
                {
                    int media_type = this.GetCurrentPrinterMedia();
                    foreach (PrinterItemData item in this.m_media_type.Items)
                    {
                        if (item.Data == media_type)
                        {
                            this.m_media_type.SelectedItem = item;
                            return;
                        }
                    }
                }
            }
        }

        #region Native Methods

        /// <summary>
        /// The four overloads differ only in the output buffer type, so the marshaler can pass a
        /// string builder, 16-bit, 32-bit or byte array. SetLastError lets
        /// Marshal.GetLastWin32Error read the failure code.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int DeviceCapabilitiesA([MarshalAs(UnmanagedType.LPStr)]string device, string port, ushort capability, StringBuilder outputBuffer, IntPtr deviceMode);

        [DllImport("winspool.drv", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int DeviceCapabilitiesA([MarshalAs(UnmanagedType.LPStr)]string device, string port, ushort capability, ushort[] outputBuffer, IntPtr deviceMode);

        [DllImport("winspool.drv", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int DeviceCapabilitiesA([MarshalAs(UnmanagedType.LPStr)]string device, string port, ushort capability, uint[] outputBuffer, IntPtr deviceMode);

        [DllImport("winspool.drv", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int DeviceCapabilitiesA([MarshalAs(UnmanagedType.LPStr)]string device, string port, ushort capability, byte[] outputBuffer, IntPtr deviceMode);

        #endregion Native Methods

        /// <summary>
        /// Writing the chosen path into the text box here does not reload trays or media. That
        /// happens only when the text box loses focus.
        /// </summary>
        private void OnBrowse(object sender, EventArgs e)
        {
            string strTitle = this.GetString("ids_get_pri");
            
            string selected_path = "";

            PrinterBrowser pb = new PrinterBrowser();
            pb.Description = strTitle;

            if(pb.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                selected_path = pb.SelectedPath;
                this.m_printer_path.Text = selected_path;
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

        /// <summary>
        /// GetPrinterPath reads the new printer name together with the still-selected old tray and
        /// media. For example, text "Lab" with tray 5 selected stores "Lab//5", and the reload then
        /// reselects tray 5 if "Lab" has it.
        /// </summary>
        private void OnLostPrinterpathFocus(object sender, EventArgs e)
        {
            this.m_full_printerpath = this.GetPrinterPath();
            this.UpdateTrays();
            this.UpdateMediaTypes();
        }

        private void OnCancel(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The caller is expected to read GetPrinterPath after an OK result.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Packs the current choices back into the "name//tray//media" form read by the GetCurrent*
        /// helpers. A media id forces all three segments even when the tray is 0 (e.g.
        /// "Office//0//2"). A tray alone gives "Office//5", and with both at 0 the result is just
        /// the name.
        /// </summary>
        public string GetPrinterPath()
        {
            string printer_path = "";

            string printer_name = this.m_printer_path.Text;
            ushort tray = ((PrinterItemData)this.m_tray.SelectedItem).Data;
            ushort media_type = ((PrinterItemData)this.m_media_type.SelectedItem).Data;

            if (media_type > 0)
            {
                printer_path = string.Format("{0}//{1}//{2}", printer_name, tray, media_type);
            }
            else if (tray > 0)
            {
                printer_path = string.Format("{0}//{1}", printer_name, tray);
            }
            else
            {
                printer_path = printer_name;
            }

            return printer_path;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AdvPrinterBrowser));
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
            this.pictureBox1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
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

    /// <summary>
    /// Combo box entry pairing a display name with a numeric tray or media id; id 0 is used by the
    /// form as the default entry.
    /// </summary>
    public class PrinterItemData
    {
        private ushort m_data;

        private string m_text = "";

        public PrinterItemData(string Text, ushort Data)
        {
            this.m_text = Text;
            this.m_data = Data;
        }

        public string Text
        {
            get
            {
                return this.m_text;
            }
        }

        public ushort Data
        {
            get
            {
                return this.m_data;
            }
        }

        /// <summary>
        /// The combo boxes display this text, e.g. "Upper (5)", so users see both the name and the
        /// id.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", this.m_text, this.m_data);
        }
    }
}
