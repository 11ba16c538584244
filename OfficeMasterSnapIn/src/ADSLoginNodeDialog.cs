/*
 * A login panel for a console scope node that tests directory credentials and passes them on when
 * they work. Initialize takes the node's unique id, loads the stored tenant with that id, and
 * pre-fills the user name and password. The authenticate button reloads that tenant and hands the
 * typed credentials, with the tenant's port, domain controllers and global catalog servers, to a
 * catalog object for a connection test. The test result sets m_ad_ok, the error text and the ok or
 * error icon. On success the credentials and the tenant's O365 URI go to the node's snap-in
 * interface, which is reached through loginview, so Initialize must run before any authentication.
 */
using Microsoft.ManagementConsole.OfficeMaster.Core;
using Microsoft.ManagementConsole.OfficeMaster.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Panel hosted in an MMC form view; the console calls Initialize with the owning view before
    /// the panel is used.
    /// </summary>
    public class ADSLoginNodeDialog : System.Windows.Forms.UserControl, Microsoft.ManagementConsole.IFormViewControl
    {
        /// <summary>
        /// Set by Initialize; AuthenticationSecceeded reads its scope node again to reach the
        /// snap-in interface for the handoff.
        /// </summary>
        protected ADSLoginView loginview;

        /// <summary>
        /// Result of the most recent connection test; it picks the icon in UpdateADErrorPic and
        /// decides whether the handoff runs.
        /// </summary>
        protected bool m_ad_ok;
        protected bool m_o365_ok;
        /// <summary>
        /// Empty until Initialize copies the scope node's id; every tenant lookup in this class is
        /// keyed on it.
        /// </summary>
        private string m_uniqueid = "";

        #region Designer code

        /// <summary>
        /// Dispose releases this container only when it is non-null.
        /// </summary>
        private IContainer components;
        private SplitContainer m_mastersplitter;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox pictureBox1;
        private Label m_HeadlineLabel;
        private TabControl m_tab;
        private TabPage tabPage1;
        private PictureBox m_line_1;
        private PictureBox m_pic_1;
        private Label m_headline_ad;
        private CheckBox m_save_ad;
        private TextBox m_password_ad;
        private TextBox m_username_ad;
        private Label m_label_password_ad;
        private Label m_label_user_ad;
        private PictureBox m_line_4;
        private Button m_authenticate;
        private PictureBox m_error_icon_ad;
        private Panel m_o365_panel;
        private Label m_ad_error_text;

        #endregion Designer code

        public ADSLoginNodeDialog()
        {
            InitializeComponent();
            // Fills the form view's area so the splitter layout stretches with the console pane.
            this.Dock = DockStyle.Fill;

            // Ensure that the tab has focus when loading this view; this ensures that
            //  keydown events do not fire to the view class but rather to the tab class
            m_tab.Focus();
            // The password box takes focus last, so the caret starts there when stored values are
            // pre-filled.
            m_password_ad.Focus();
        }

        /// <summary>
        /// Both resource managers are created again on every call, and the satellite result is
        /// returned even when it is null. "&lt;?&gt;" comes back only when both lookups throw.
        /// </summary>
        public String GetString(String str)
        {
            // Satellite resources are tried first; the default resources are used only if that
            // lookup throws, not when it merely finds no entry.
            System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager resDefaultManager = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

            try
            {
                return resManager.GetString(str);
            }
            catch
            {
                try
                {
                    return resDefaultManager.GetString(str);
                }
                catch { return "<?>"; }
            }

           
        }
        void IFormViewControl.Initialize(FormView parentSelectionFormView)
        {
            // Both casts throw unless the view is an ADSLoginView on an ADSLoginScopeNode.
            loginview = (ADSLoginView)parentSelectionFormView;
            ADSLoginScopeNode parentnode = (ADSLoginScopeNode)loginview.ScopeNode;

            // Must be set before GetTennantData, which looks the tenant up by this id.
            m_uniqueid = parentnode.UniqueId;

            // With no stored tenant the fields stay empty.
            MMCUserListItem user = GetTennantData();
            if (user != null)
            {
                m_username_ad.Text = user.ADS_Username;
                m_password_ad.Text = user.ADS_Password;
            }

            // The icon is hidden and the error text cleared, so no result shows until the first
            // test runs.
            m_error_icon_ad.Visible = false;
            m_ad_error_text.Text = "";
            ReorganizePanels();
        }

        private void ReorganizePanels()
        {
           
        }


        /// <summary>
        /// Gets tennant for m_uniqueid
        /// </summary>
        private MMCUserListItem GetTennantData()
        {
            // Configuration is reloaded on every call, so each lookup sees the current stored
            // tenants; callers treat null as no tenant.
            Configuration config = new Configuration();
            // The stored tenants must be loaded before the lookup, or the id would be searched in
            // an empty configuration.
            config.Load();
            return config.GetItemByUniqueId(m_uniqueid);
        }

        /// <summary>
        /// Just refreshes
        /// </summary>
        private void RefreshView()
        {
            this.Refresh();
        }

        #region Eventhandler
        private void OnTextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The icon is made visible here for the first time since Initialize, and its image follows
        /// m_ad_ok, so m_ad_ok must be set before this is called.
        /// </summary>
        private void UpdateADErrorPic()
        {
            m_error_icon_ad.Visible = true;
            if (m_ad_ok)
            {
                m_error_icon_ad.Image = Resources.ok;
            }
            else
            {
                m_error_icon_ad.Image = Resources.error;
            } 
        }

        /// <summary>
        /// With no stored tenant for m_uniqueid, no test runs and only the button and cursor are
        /// restored; m_ad_ok, the icon and the text keep their earlier state.
        /// </summary>
        private void OnAuthenticate(object sender, EventArgs e)
        {
            MMCUserListItem user = GetTennantData();

            // The test below runs on the UI thread and blocks it, so the button is disabled and a
            // wait cursor shown first.
            m_authenticate.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            
            if (user != null)
            {
                
                Fadsi2 catalog = new Fadsi2();
                // The values typed in the boxes are tested, not the stored ones, while the tenant
                // supplies the connection targets.
                catalog.SetCredentials(m_username_ad.Text, m_password_ad.Text);
                catalog.SetPort(user.ADS_Port);
                catalog.SetDomainControllers(user.ADS_DC);
                catalog.SetGlobalCatalogServers(user.ADS_GC);


                // On failure the catalog's last error message becomes the red error text, and on
                // success the text is cleared.
                m_ad_ok = catalog.TestConnection();

                if (!m_ad_ok) 
                {
                    m_ad_error_text.Text = catalog.GetLastErrorMessage();
                }
                else
                {
                    m_ad_error_text.Text = "";
                }
                
                // Closed only after the error message has been read from it.
                catalog.CloseObject();
                UpdateADErrorPic();
                ReorganizePanels();
                
                // The button and cursor are restored before the handoff, so they are already back
                // to normal during the pause in AuthenticationSecceeded.
                m_authenticate.Enabled = true;
                this.Cursor = Cursors.Default;

                if (m_ad_ok)
                    AuthenticationSecceeded();
            }
            else
            {
                m_authenticate.Enabled = true;
                this.Cursor = Cursors.Default;
            }
            
        }

        private void AuthenticationSecceeded()
        {
            try
            {
                // Pumps messages twice with 200 ms pauses, about 400 ms in all, so the result icon
                // and text repaint before the handoff.
                for (int i = 0; i < 2; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(200);
                }
                // Any exception thrown from here to the handoff, or during the pause, ends the
                // method without a message.
                ADSLoginScopeNode parentnode = (ADSLoginScopeNode)loginview.ScopeNode;

                MMCUserListItem user = GetTennantData();
                SnapInLogonCredentials credentials = new SnapInLogonCredentials();
                
                // Only directory credentials are entered here, so the O365 name and password are
                // passed empty.
                credentials.O365Username = "";
                credentials.O365Password = "";
                credentials.ADSUsername = m_username_ad.Text;
                credentials.ADSPassword = m_password_ad.Text;
                // Because the tenant is looked up again, the URI comes from the configuration as
                // stored at this moment.
                credentials.O365ServerUri = user.O365_uri;

                // The snap-in receives the node's unique id together with the credentials that
                // just passed the test.
                parentnode.ParentSnapInInterface.ADSAuthenticated(m_uniqueid, credentials);
            }
            catch { }

        }
        #endregion

        /// <summary>
        /// The designer controls are children of this control, so base.Dispose disposes them along
        /// with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, size and position come from the resource file through ApplyResources. The left
        /// splitter panel holds the header at a fixed size. Both text boxes raise OnTextChanged,
        /// the button raises OnAuthenticate, and the password box masks its input.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADSLoginNodeDialog));
            this.m_mastersplitter = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_HeadlineLabel = new System.Windows.Forms.Label();
            this.m_tab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.m_o365_panel = new System.Windows.Forms.Panel();
            this.m_authenticate = new System.Windows.Forms.Button();
            this.m_ad_error_text = new System.Windows.Forms.Label();
            this.m_line_4 = new System.Windows.Forms.PictureBox();
            this.m_pic_1 = new System.Windows.Forms.PictureBox();
            this.m_headline_ad = new System.Windows.Forms.Label();
            this.m_error_icon_ad = new System.Windows.Forms.PictureBox();
            this.m_line_1 = new System.Windows.Forms.PictureBox();
            this.m_username_ad = new System.Windows.Forms.TextBox();
            this.m_save_ad = new System.Windows.Forms.CheckBox();
            this.m_label_user_ad = new System.Windows.Forms.Label();
            this.m_password_ad = new System.Windows.Forms.TextBox();
            this.m_label_password_ad = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_mastersplitter)).BeginInit();
            this.m_mastersplitter.Panel1.SuspendLayout();
            this.m_mastersplitter.Panel2.SuspendLayout();
            this.m_mastersplitter.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.m_tab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.m_o365_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_error_icon_ad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_mastersplitter
            // 
            resources.ApplyResources(this.m_mastersplitter, "m_mastersplitter");
            this.m_mastersplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_mastersplitter.Name = "m_mastersplitter";
            // 
            // m_mastersplitter.Panel1
            // 
            this.m_mastersplitter.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // m_mastersplitter.Panel2
            // 
            this.m_mastersplitter.Panel2.Controls.Add(this.m_tab);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_HeadlineLabel, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.component;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // m_HeadlineLabel
            // 
            resources.ApplyResources(this.m_HeadlineLabel, "m_HeadlineLabel");
            this.m_HeadlineLabel.ForeColor = System.Drawing.Color.White;
            this.m_HeadlineLabel.Name = "m_HeadlineLabel";
            // 
            // m_tab
            // 
            this.m_tab.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.m_tab, "m_tab");
            this.m_tab.Name = "m_tab";
            this.m_tab.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.m_o365_panel);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m_o365_panel
            // 
            resources.ApplyResources(this.m_o365_panel, "m_o365_panel");
            this.m_o365_panel.Controls.Add(this.m_authenticate);
            this.m_o365_panel.Controls.Add(this.m_ad_error_text);
            this.m_o365_panel.Controls.Add(this.m_line_4);
            this.m_o365_panel.Controls.Add(this.m_pic_1);
            this.m_o365_panel.Controls.Add(this.m_headline_ad);
            this.m_o365_panel.Controls.Add(this.m_error_icon_ad);
            this.m_o365_panel.Controls.Add(this.m_line_1);
            this.m_o365_panel.Controls.Add(this.m_username_ad);
            this.m_o365_panel.Controls.Add(this.m_save_ad);
            this.m_o365_panel.Controls.Add(this.m_label_user_ad);
            this.m_o365_panel.Controls.Add(this.m_password_ad);
            this.m_o365_panel.Controls.Add(this.m_label_password_ad);
            this.m_o365_panel.Name = "m_o365_panel";
            // 
            // m_authenticate
            // 
            resources.ApplyResources(this.m_authenticate, "m_authenticate");
            this.m_authenticate.Name = "m_authenticate";
            this.m_authenticate.UseVisualStyleBackColor = true;
            this.m_authenticate.Click += new System.EventHandler(this.OnAuthenticate);
            // 
            // m_ad_error_text
            // 
            resources.ApplyResources(this.m_ad_error_text, "m_ad_error_text");
            this.m_ad_error_text.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_ad_error_text.Name = "m_ad_error_text";
            // 
            // m_line_4
            // 
            resources.ApplyResources(this.m_line_4, "m_line_4");
            this.m_line_4.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line_4.Name = "m_line_4";
            this.m_line_4.TabStop = false;
            // 
            // m_pic_1
            // 
            this.m_pic_1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.adsSquare_48;
            resources.ApplyResources(this.m_pic_1, "m_pic_1");
            this.m_pic_1.Name = "m_pic_1";
            this.m_pic_1.TabStop = false;
            // 
            // m_headline_ad
            // 
            resources.ApplyResources(this.m_headline_ad, "m_headline_ad");
            this.m_headline_ad.Name = "m_headline_ad";
            // 
            // m_error_icon_ad
            // 
            resources.ApplyResources(this.m_error_icon_ad, "m_error_icon_ad");
            this.m_error_icon_ad.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.error;
            this.m_error_icon_ad.Name = "m_error_icon_ad";
            this.m_error_icon_ad.TabStop = false;
            // 
            // m_line_1
            // 
            resources.ApplyResources(this.m_line_1, "m_line_1");
            this.m_line_1.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.line;
            this.m_line_1.Name = "m_line_1";
            this.m_line_1.TabStop = false;
            // 
            // m_username_ad
            // 
            resources.ApplyResources(this.m_username_ad, "m_username_ad");
            this.m_username_ad.Name = "m_username_ad";
            this.m_username_ad.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // m_save_ad
            // 
            resources.ApplyResources(this.m_save_ad, "m_save_ad");
            this.m_save_ad.Name = "m_save_ad";
            this.m_save_ad.UseVisualStyleBackColor = true;
            // 
            // m_label_user_ad
            // 
            resources.ApplyResources(this.m_label_user_ad, "m_label_user_ad");
            this.m_label_user_ad.Name = "m_label_user_ad";
            // 
            // m_password_ad
            // 
            resources.ApplyResources(this.m_password_ad, "m_password_ad");
            this.m_password_ad.Name = "m_password_ad";
            this.m_password_ad.UseSystemPasswordChar = true;
            this.m_password_ad.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // m_label_password_ad
            // 
            resources.ApplyResources(this.m_label_password_ad, "m_label_password_ad");
            this.m_label_password_ad.Name = "m_label_password_ad";
            // 
            // ADSLoginNodeDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_mastersplitter);
            this.Name = "ADSLoginNodeDialog";
            this.m_mastersplitter.Panel1.ResumeLayout(false);
            this.m_mastersplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_mastersplitter)).EndInit();
            this.m_mastersplitter.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.m_tab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.m_o365_panel.ResumeLayout(false);
            this.m_o365_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_error_icon_ad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_line_1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
