/*
 * Dialog form that edits one address-space entry (address, address type and cost) and, for SMTP
 * entries, lets the user assign that address as the fax, SMS or voice default domain kept in a
 * DefDomainCollection. A constructor fills the controls. When a collection is passed in, SetSRS
 * derives each check box's state from it through CheckSRSBox, and the m_srs_type CheckedChanged
 * handler reruns those checks. Only OnOK writes into the collection, so Cancel leaves it
 * unchanged. After the dialog closes, the caller reads Address, AddressType, Cost, EncodedSRS and
 * the SRS collection itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class AddrSpaceEdit : Form
    {
        /// <summary>
        /// Default-domain slots this dialog reads and, on OK, writes. With the four-argument
        /// constructor this is the caller's own object, so changes reach the caller through the
        /// same reference.
        /// </summary>
        private DefDomainCollection m_uis_collection;
        private IContainer components;
        private Button m_ok;
        private Button m_cancel;
        private Button m_help;
        private TabControl m_main_tab;
        private TabPage tabPage1;
        private PictureBox m_line;
        private NumericUpDown m_cost;
        private ComboBox m_addresstype;
        private TextBox m_headline;
        private PictureBox m_picture;
        private TextBox m_address;
        private Label m_label_addresstype;
        private Label m_label_address;
        private Label m_label_cost;
        private CheckBox m_srs_type;
        private CheckBox m_srs_voice;
        private CheckBox m_srs_sms;
        private CheckBox m_srs_fax;

        /// <summary>
        /// Standalone variant: it uses a fresh, empty collection, so there is nothing to match and
        /// the SRS boxes stay disabled. OK then only calls Remove on that empty collection, which
        /// changes nothing for a non-empty address.
        /// </summary>
        public AddrSpaceEdit(string Address, string AddressType, int Costs)
        {
            InitializeComponent();
            m_address.Text = Address;
            m_uis_collection = new DefDomainCollection();

            try
            {
                // an address type has been specified, we have to determine
                // whether it is provided by our combo box. If not, we take
                // it over as free text. We don't expect that an extra
                // address space type is provided without our snap-in running
                // anyway, so an exception doesn't seem to be the right way 
                // asking for it
                int index = m_addresstype.FindString(AddressType, 0);
                // FindString is a case-insensitive prefix search that returns -1 when nothing
                // matches. Setting -1 clears the selection, and the branch below then puts the raw
                // type into the editable text. A type that is a prefix of a listed item selects
                // that item.
                m_addresstype.SelectedIndex = index;
                if (index < 0)
                {
                    m_addresstype.Text = AddressType;
                }
            }
            catch
            {
                // no matching entry found!
                m_addresstype.Text = AddressType;
            }
            // The designer code limits m_cost to 1..99, and setting Value outside that range
            // throws ArgumentOutOfRangeException, which is not caught here, so Costs must lie in
            // that range.
            m_cost.Value = Costs;
            // The headline shows the type as passed in, upper-cased, not the text of the matched
            // combo item.
            m_headline.Text = AddressType.ToUpper();

            // we do not have any SRS-Infos available as we don't have any parent containers...
            m_srs_type.Enabled = false;
            m_srs_fax.Enabled = false;
            m_srs_sms.Enabled = false;
            m_srs_voice.Enabled = false;
        }

        /// <summary>
        /// Variant bound to the caller's collection, so the boxes reflect which defaults this
        /// address already holds.
        /// </summary>
        public AddrSpaceEdit(string Address, string AddressType, int Costs, DefDomainCollection DefSpace)
        {
            InitializeComponent();
            m_address.Text = Address;
            m_uis_collection = DefSpace;

            try
            {
                // an address type has been specified, we have to determine
                // whether it is provided by our combo box. If not, we take
                // it over as free text. We don't expect that an extra
                // address space type is provided without our snap-in running
                // anyway, so an exception doesn't seem to be the right way 
                // asking for it
                int index = m_addresstype.FindString(AddressType, 0);
                m_addresstype.SelectedIndex = index;
                if (index < 0)
                {
                    m_addresstype.Text = AddressType;
                }
            }
            catch
            {
                // no matching entry found!
                m_addresstype.Text = AddressType;
            }
            m_cost.Value = Costs;
            m_headline.Text = AddressType.ToUpper();

            // Must follow the combo fill above, because SetSRS decides by m_addresstype.Text
            // whether the type is SMTP.
            SetSRS();
        }

        /// <summary>
        /// Used when the entry may only be SMTP: it locks the type and hides the cost, while Cost
        /// still returns the value set by the constructor.
        /// </summary>
        public void SetSMTPOnly()
        {
            m_addresstype.Enabled = false;
            m_cost.Visible = false;
            m_label_cost.Visible = false;
        }


        /// <summary>
        /// Only an SMTP type, compared case-insensitively, enables the boxes. CheckSRSBox may set
        /// m_srs_type.Checked to true, which raises CheckedChanged and reruns all three checks
        /// through UpdateSRSChecks; the checks depend only on the collection and the address, so
        /// the repeat gives the same result.
        /// </summary>
        private void SetSRS()
        {
            // Our DefSpace is the Parent of the given ADDRESS-INFO we have
            // just to check whether one if ourself equals to Some of the 3 
            // SRS settings...If yes, we have to check these...
            // if a new entry is created, we have to register this Domain to match
            // one SRS or none or both or all 3....
            if (m_addresstype.Text.ToUpper() == "SMTP")
            {
                // we deal with an SMTP Domain...Everything is possible...
                m_srs_type.Enabled = true;
                // enable the items - should anybody thinks about this as well...
                CheckSRSBox(m_uis_collection.DefaultFaxDomain, m_srs_fax);
                CheckSRSBox(m_uis_collection.DefaultSMSDomain, m_srs_sms);
                CheckSRSBox(m_uis_collection.DefaultVoxDomain, m_srs_voice);
            }
            else
            {

                //disable every single action - as we don't want to do and cannot do it for X400
                m_srs_type.Enabled = false;
                m_srs_fax.Enabled = false;
                m_srs_sms.Enabled = false;
                m_srs_voice.Enabled = false;
            }

            // If no slot equals the address, m_srs_type stays unchecked, and this disables all
            // three boxes again, including any CheckSRSBox enabled for empty slots. They open up
            // once the user ticks m_srs_type.
            if (m_srs_type.Checked == false)
            {
                m_srs_fax.Enabled = false;
                m_srs_sms.Enabled = false;
                m_srs_voice.Enabled = false;
            }
        }

        /// <summary>
        /// Sets one box from one slot, comparing case-insensitively with the address text. A slot
        /// equal to the address gives enabled and checked, and also ticks m_srs_type. An empty slot
        /// gives enabled and unchecked, free to claim. Any other domain gives disabled and
        /// unchecked, so OnOK will not overwrite a default held by another domain. Domain must not
        /// be null.
        /// </summary>
        private void CheckSRSBox(string Domain, CheckBox Control)
        {
            // Checks the Checkboxes during the initial fill out

            // are the Textbox-Strings equal ?
            if (Domain.ToUpper() == m_address.Text.ToUpper())
            {
                // yes...everything is fine
                Control.Enabled = true;
                Control.Checked = true;
                // Changing this raises CheckedChanged, so UpdateSRSChecks can run from inside
                // CheckSRSBox.
                m_srs_type.Checked = true;
            }
            else
            {

                // no..there is something to do..
                if (Domain.ToUpper() == "")
                {
                    // the Parent-Domain Setting is "" but we should always have irgentwas..
                    // we probably face an error therefore
                    Control.Enabled = true;
                    Control.Checked = false;
                }
                else
                {
                    // we have a string ==> gray out, uncheck??
                    Control.Enabled = false;
                    Control.Checked = false;
                }
            }

        }

        /// <summary>
        /// Unticking m_srs_type only disables the boxes and keeps their check marks. Ticking it
        /// again recomputes all three from the collection, which OnOK has not changed yet, so
        /// earlier clicks on the boxes are discarded.
        /// </summary>
        private void UpdateSRSChecks()
        {
            // updates the check boxes on demand...

            if (m_srs_type.Checked == false)
            {
                m_srs_fax.Enabled = false;
                m_srs_sms.Enabled = false;
                m_srs_voice.Enabled = false;
            }
            else
            {
                CheckSRSBox(m_uis_collection.DefaultFaxDomain, m_srs_fax);
                CheckSRSBox(m_uis_collection.DefaultSMSDomain, m_srs_sms);
                CheckSRSBox(m_uis_collection.DefaultVoxDomain, m_srs_voice);
            }
        }

        /// <summary>
        /// Wired to m_srs_type.CheckedChanged in InitializeComponent.
        /// </summary>
        private void OnCheckSRSType(object sender, EventArgs e)
        {
            UpdateSRSChecks();
        }

        /// <summary>
        /// Looks up a string in the satellite resources first, then in the project resources, and
        /// returns "&lt;?&gt;" if both throw. The fallback runs only on an exception, such as a
        /// missing resource set; GetString returns null for a key missing from a found set, and
        /// that null is passed back as is.
        /// </summary>
        public string GetResourceString(string str)
        {
            ResourceManager mgr = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            ResourceManager mgr2 = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;            

            try
            {
                return mgr.GetString(str);
            }
            catch
            {
                try
                {
                    return mgr2.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        private void OnOK(object sender, EventArgs e)
        {
            // Type and address are both required. On failure an error box is shown and the dialog
            // stays open with nothing written.
            if ((m_addresstype.Text.Length == 0) || (m_address.Text.Length == 0))
            {
                string title = GetResourceString("ids_addr_space");
                string msg   = GetResourceString("ids_addr_space_3");
                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return; 
            }

            // Only enabled boxes are written, because a disabled box stands for a slot held by
            // another domain. An enabled but unchecked box clears its slot, releasing a default
            // this address held. Values are stored lower-cased. Otherwise, including every
            // non-SMTP type where m_srs_type is disabled, Remove clears any slot equal to the
            // address.
            if (m_srs_type.Checked == true)
            {
                // the following logic supports setting more than one SRS-Domain but prevents
                // deleting entries !
                if (m_srs_fax.Enabled == true)
                {
                    if (m_srs_fax.Checked == true)
                    {
                        m_uis_collection.DefaultFaxDomain = m_address.Text.ToLower();
                    }
                    else
                    {
                        m_uis_collection.DefaultFaxDomain = "";
                    }
                }
                if (m_srs_sms.Enabled == true)
                {
                    if (m_srs_sms.Checked == true)
                    {
                        m_uis_collection.DefaultSMSDomain = m_address.Text.ToLower();
                    }
                    else
                    {
                        m_uis_collection.DefaultSMSDomain = "";
                    }
                }
                if (m_srs_voice.Enabled == true)
                {
                    if (m_srs_voice.Checked == true)
                    {
                        m_uis_collection.DefaultVoxDomain = m_address.Text.ToLower();
                    }
                    else
                    {
                        m_uis_collection.DefaultVoxDomain = "";
                    }
                }
            }
            else
            {
                // uncheck all functions only
                m_uis_collection.Remove(m_address.Text.ToLower());
            }

            // Marks the edit as accepted for a ShowDialog caller, which then reads the properties
            // below.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnHelp(object sender, EventArgs e)
        {
        }

        public void SetEditMode()
        {
            // Disables the ComboBox as we cannot change the Address Type on an
            // existing Address-Space...
            m_addresstype.Enabled = false;
        }

        public string Address
        {
            get { return m_address.Text; }
        }

        public string AddressType
        {
            // Lower-cased, unlike Address, which is returned as typed.
            get { return m_addresstype.Text.ToLower(); }
        }

        public int Cost
        {
            get { return (int)m_cost.Value; }
        }

        /// <summary>
        /// Joins the three slots as fax;SMS;voice with "~E" in place of each empty slot. For
        /// example, only a fax slot set to d gives "d;~E;~E". This is the same format as
        /// DefDomainCollection.EncodedSRS.
        /// </summary>
        public string EncodedSRS
        {
            get
            {
                string tel = "~E";
                string sms = "~E";
                string vox = "~E";
                // Obtains all the SRS - code (3 strings)
                if (m_uis_collection.DefaultFaxDomain != "")
                {
                    tel = m_uis_collection.DefaultFaxDomain;
                }
                if (m_uis_collection.DefaultSMSDomain != "")
                {
                    sms = m_uis_collection.DefaultSMSDomain;
                }
                if (m_uis_collection.DefaultVoxDomain != "")
                {
                    vox = m_uis_collection.DefaultVoxDomain;
                }
                return (tel + ";" + sms + ";" + vox);
            }
        }

        // SRS-Property created manually to implement backlinking to Dom. Object
        // after calling MMC.NET - Dialogue - Nasty thing...
        public DefDomainCollection SRS
        {
            get
            {
                // Returns the object the dialog was built with, or its own new one, including any
                // changes made by OnOK.
                return m_uis_collection;
            }
        }


        private void OnKeyPressed(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // KeyChar 13 is Enter in the address box; it runs the same validation and write-back
            // as the OK button.
            if (e.KeyChar == 13) // RETURN FOUND!
            {
                OnOK(sender, new EventArgs());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddrSpaceEdit));
            this.m_ok = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_help = new System.Windows.Forms.Button();
            this.m_main_tab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.m_srs_voice = new System.Windows.Forms.CheckBox();
            this.m_srs_sms = new System.Windows.Forms.CheckBox();
            this.m_srs_fax = new System.Windows.Forms.CheckBox();
            this.m_srs_type = new System.Windows.Forms.CheckBox();
            this.m_line = new System.Windows.Forms.PictureBox();
            this.m_cost = new System.Windows.Forms.NumericUpDown();
            this.m_addresstype = new System.Windows.Forms.ComboBox();
            this.m_headline = new System.Windows.Forms.TextBox();
            this.m_picture = new System.Windows.Forms.PictureBox();
            this.m_address = new System.Windows.Forms.TextBox();
            this.m_label_addresstype = new System.Windows.Forms.Label();
            this.m_label_address = new System.Windows.Forms.Label();
            this.m_label_cost = new System.Windows.Forms.Label();
            this.m_main_tab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.OnOK);
            // 
            // m_cancel
            // 
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_help
            // 
            resources.ApplyResources(this.m_help, "m_help");
            this.m_help.Name = "m_help";
            this.m_help.UseVisualStyleBackColor = true;
            this.m_help.Click += new System.EventHandler(this.OnHelp);
            // 
            // m_main_tab
            // 
            this.m_main_tab.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.m_main_tab, "m_main_tab");
            this.m_main_tab.Name = "m_main_tab";
            this.m_main_tab.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.m_srs_voice);
            this.tabPage1.Controls.Add(this.m_srs_sms);
            this.tabPage1.Controls.Add(this.m_srs_fax);
            this.tabPage1.Controls.Add(this.m_srs_type);
            this.tabPage1.Controls.Add(this.m_line);
            this.tabPage1.Controls.Add(this.m_cost);
            this.tabPage1.Controls.Add(this.m_addresstype);
            this.tabPage1.Controls.Add(this.m_headline);
            this.tabPage1.Controls.Add(this.m_picture);
            this.tabPage1.Controls.Add(this.m_address);
            this.tabPage1.Controls.Add(this.m_label_addresstype);
            this.tabPage1.Controls.Add(this.m_label_address);
            this.tabPage1.Controls.Add(this.m_label_cost);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m_srs_voice
            // 
            resources.ApplyResources(this.m_srs_voice, "m_srs_voice");
            this.m_srs_voice.Name = "m_srs_voice";
            this.m_srs_voice.UseVisualStyleBackColor = true;
            // 
            // m_srs_sms
            // 
            resources.ApplyResources(this.m_srs_sms, "m_srs_sms");
            this.m_srs_sms.Name = "m_srs_sms";
            this.m_srs_sms.UseVisualStyleBackColor = true;
            // 
            // m_srs_fax
            // 
            resources.ApplyResources(this.m_srs_fax, "m_srs_fax");
            this.m_srs_fax.Name = "m_srs_fax";
            this.m_srs_fax.UseVisualStyleBackColor = true;
            // 
            // m_srs_type
            // 
            resources.ApplyResources(this.m_srs_type, "m_srs_type");
            this.m_srs_type.Name = "m_srs_type";
            this.m_srs_type.UseVisualStyleBackColor = true;
            this.m_srs_type.CheckedChanged += new System.EventHandler(this.OnCheckSRSType);
            // 
            // m_line
            // 
            resources.ApplyResources(this.m_line, "m_line");
            this.m_line.Name = "m_line";
            this.m_line.TabStop = false;
            // 
            // m_cost
            // 
            resources.ApplyResources(this.m_cost, "m_cost");
            this.m_cost.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.m_cost.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_cost.Name = "m_cost";
            this.m_cost.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // m_addresstype
            // 
            resources.ApplyResources(this.m_addresstype, "m_addresstype");
            this.m_addresstype.FormattingEnabled = true;
            this.m_addresstype.Items.AddRange(new object[] {
            resources.GetString("m_addresstype.Items"),
            resources.GetString("m_addresstype.Items1"),
            resources.GetString("m_addresstype.Items2"),
            resources.GetString("m_addresstype.Items3")});
            this.m_addresstype.Name = "m_addresstype";
            // 
            // m_headline
            // 
            this.m_headline.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.m_headline.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_headline, "m_headline");
            this.m_headline.Name = "m_headline";
            this.m_headline.ReadOnly = true;
            this.m_headline.TabStop = false;
            // 
            // m_picture
            // 
            this.m_picture.BackColor = System.Drawing.Color.Transparent;
            this.m_picture.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.address_edit;
            resources.ApplyResources(this.m_picture, "m_picture");
            this.m_picture.Name = "m_picture";
            this.m_picture.TabStop = false;
            // 
            // m_address
            // 
            this.m_address.AcceptsReturn = true;
            resources.ApplyResources(this.m_address, "m_address");
            this.m_address.Name = "m_address";
            this.m_address.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            // 
            // m_label_addresstype
            // 
            resources.ApplyResources(this.m_label_addresstype, "m_label_addresstype");
            this.m_label_addresstype.Name = "m_label_addresstype";
            // 
            // m_label_address
            // 
            resources.ApplyResources(this.m_label_address, "m_label_address");
            this.m_label_address.Name = "m_label_address";
            // 
            // m_label_cost
            // 
            resources.ApplyResources(this.m_label_cost, "m_label_cost");
            this.m_label_cost.Name = "m_label_cost";
            // 
            // AddrSpaceEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_main_tab);
            this.Controls.Add(this.m_help);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddrSpaceEdit";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.m_main_tab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picture)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
