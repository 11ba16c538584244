/*
 * Lets a user sign in to one tenant from a form view. Initialize looks up the tenant's stored
 * settings by the scope node's unique id, fills in the fields, and hides or stacks the directory
 * panel. OnAuthenticate tests the directory credentials and signs in to the service. Each step
 * that needs tenant settings reloads the configuration through GetTennantData. ReorganizePanels
 * recomputes panel heights and positions after every result, and when all required checks pass,
 * AuthenticationSucceeded hands the credentials and connection to the parent snap-in.
 */
using System;

using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster.Core;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Win Form Dialog for the o365 login.
    /// </summary>
    public partial class O365LoginNodeDialog : UserControl, IFormViewControl
    {
        public O365LoginNodeDialog()
        {
            this.InitializeComponent();
            // Fill makes the control take the whole area of the hosting form view.
            this.Dock = DockStyle.Fill;
            
            this.m_tab.Focus();
        }
        
        public String GetString(String str)
        {
            // Looks up str in the satellite resources first. It falls back to the project
            // resources only if that lookup throws, and returns "<?>" if both throw. A key missing
            // from a resource set that was found returns null rather than throwing, so that case
            // never reaches the fallback.
            System.Resources.ResourceManager T = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager M = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;

            try
            {
                return T.GetString(str);
            }
            catch
            {
                try
                {
                    return M.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }
        
        void IFormViewControl.Initialize(FormView parentSelectionFormView)
        {
            // The casts assume the view is an O365LoginView on an O365LoginScopeNode. m_uniqueid
            // must be set before GetTennantData runs, because that lookup searches by it.
            this.loginview = (O365LoginView)parentSelectionFormView;
            O365LoginScopeNode r = (O365LoginScopeNode)this.loginview.ScopeNode;
            m_uniqueid = r.UniqueId;
            MMCUserListItem item = this.GetTennantData();
            if (item != null)
            {
                m_username_ad.Text = item.ADS_Username;
                m_username_o365.Text = item.O365_Username;
                m_password_ad.Text = item.ADS_Password;
                // The directory panel is hidden when the tenant uses neither the base node nor the
                // user configuration, uses the local ADS, or is not hybrid. The auth panel then
                // moves up into the directory panel's place.
                if (( item.O365_UseADSBasenode == false && item.O365_UseADSUserConfiguration == false ) || item.O365_UseLocalADS || item.O365_Hybrid == false)
                {
                    m_ad_panel.Visible = false;
                    m_auth_panel.Location = m_ad_panel.Location;
                }

                // The overwrite checkbox stays usable only when the tenant uses the ADS user
                // configuration or the local ADS.
                if (item.O365_UseADSUserConfiguration == false && item.O365_UseLocalADS == false)
                {
                    m_overwrite_auth.Enabled = false;
                }
            }
            m_error_icon_ad.Visible = m_error_icon_o365.Visible = false;
            m_ad_error_text.Text = "";
            m_o365_error_text.Text = "";
            // Restores the saved proxy mode. The stored index must lie in -1..4, the range the
            // five combo items allow, or the assignment throws.
            m_proxy_access_type.SelectedIndex = Properties.Settings.Default.ProxyAccessType;

            // Layout runs after both error texts are cleared, so both panels start collapsed.
            this.ReorganizePanels();
            this.m_proxy_access_type.Enabled = !this.m_overwrite_auth.Checked;
            this.m_username_o365.Enabled = !this.m_overwrite_auth.Checked;
        }

        /// <summary>
        /// An empty error text collapses its panel to end just above the text. Otherwise the panel
        /// is extended by 80 px for the service error box or 25 px for the directory label. The
        /// panels are then stacked: with the service panel at Y=0 and its error text at Y=120, an
        /// empty text gives height 120, so the next panel goes to Y=120.
        /// </summary>
        private void ReorganizePanels()
        {
            if (this.m_o365_error_text.Text == "")
            {
                this.m_o365_panel.Height = this.m_o365_error_text.Location.Y;
            }
            else
            {
                this.m_o365_panel.Height = this.m_o365_error_text.Location.Y + 80;
            }
            if (this.m_ad_error_text.Text == "")
            {
                this.m_ad_panel.Height = this.m_ad_error_text.Location.Y;
            }
            else
            {
                this.m_ad_panel.Height = this.m_ad_error_text.Location.Y + 25;
            }

            MMCUserListItem item = this.GetTennantData();
            if (item != null)
            {
                // This is the same condition OnAuthenticate uses to decide whether to run the
                // directory test, so the directory panel is placed only when that test applies.
                if ((item.O365_UseADSBasenode || item.O365_UseADSUserConfiguration) && item.O365_UseLocalADS == false)
                {
                    System.Drawing.Point p = this.m_ad_panel.Location;
                    p.Y = this.m_o365_panel.Location.Y + this.m_o365_panel.Height;
                    this.m_ad_panel.Location = p;

                    p = this.m_ad_panel.Location;
                    p.Y = this.m_ad_panel.Location.Y + this.m_ad_panel.Height;
                    this.m_auth_panel.Location = p;
                }
                else
                {
                    System.Drawing.Point p = this.m_auth_panel.Location;
                    p.Y = this.m_o365_panel.Location.Y + this.m_o365_panel.Height;
                    this.m_auth_panel.Location = p;
                }
            }
        }

        /// <summary>
        /// Reloads the configuration on every call and returns null when no tenant matches
        /// m_uniqueid; callers check for null.
        /// </summary>
        private MMCUserListItem GetTennantData()
        {
            Configuration cfg = new Configuration();
            cfg.Load();
            return cfg.GetItemByUniqueId(m_uniqueid);
        }

        private void RefreshView()
        {
            this.Refresh();
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The icon becomes visible only once a result exists, since Initialize hides it.
        /// </summary>
        private void UpdateADErrorPic()
        {
            m_error_icon_ad.Visible = true;

            if (m_ad_ok)
            {
                m_error_icon_ad.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ok;
            }
            else
            {
                m_error_icon_ad.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.error;
            }
        }

        private void UpdateO365ErrorPic()
        {
            m_error_icon_o365.Visible = true;

            if (m_o365_ok)
            {
                m_error_icon_o365.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ok;
            }
            else
            {
                m_error_icon_o365.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.error;
            }
        }

        private void  SetO365ErrorText(String Error)
        {
            m_o365_error_text.Text = Error;
            m_o365_panel.Height += m_o365_error_text.Height;

        }

        /// <summary>
        /// Only the proxy combo follows the checkbox here; the username box keeps the enabled state
        /// Initialize gave it.
        /// </summary>
        private void OnAuthChanged(object sender, EventArgs e)
        {
            this.m_proxy_access_type.Enabled = !this.m_overwrite_auth.Checked;
        }

        private void OnProxyServerChanged(object sender, EventArgs e)
        {
            Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.ProxyAccessType = this.m_proxy_access_type.SelectedIndex;
            Microsoft.ManagementConsole.OfficeMaster.Properties.Settings.Default.Save();
        }

		/// <summary>
		/// Tests the directory credentials only when the panel is in use. Then it signs in to the
		/// tenant, or treats the tenant as signed in when m_overwrite_auth is checked.
		/// </summary>
		private void OnAuthenticate(object sender, EventArgs e)
		{
            MMCUserListItem item = this.GetTennantData();
            O365Connection currentConnection = null;
            // The button is disabled and a wait cursor shown while the blocking checks run on the
            // UI thread. Both are restored on every path.
            m_authenticate.Enabled = false;

            this.Cursor = Cursors.WaitCursor;
            // status becomes true only when the directory test actually runs, so the final check
            // can ignore m_ad_ok otherwise.
            bool status = false;
            if (item != null)
            {
                if ((item.O365_UseADSBasenode || item.O365_UseADSUserConfiguration) && item.O365_UseLocalADS == false)
                {
                    Fadsi2 ads = new Fadsi2();
                    status = true;
                    ads.SetCredentials(m_username_ad.Text, m_password_ad.Text);
                    ads.SetPort(item.ADS_Port);
                    ads.SetDomainControllers(item.ADS_DC);
                    ads.SetGlobalCatalogServers(item.ADS_GC);
                    m_ad_ok = ads.TestConnection();
                    if (!m_ad_ok)
                    {
                        m_ad_error_text.Text = ads.GetLastErrorMessage();
                    }
                    else
                    {
                        m_ad_error_text.Text = "";
                    }
                    // The object is closed only after its error message has been read.
                    ads.CloseObject();

                    this.UpdateADErrorPic();
                    this.ReorganizePanels(); 
                }
                else
                {
                    // We want do use the local AD already existing within O365.
                    m_username_ad.Enabled = m_label_user_ad.Enabled = m_label_password_ad.Enabled = m_password_ad.Enabled = m_headline_ad.Enabled = false;
                }

                // When checked, no service sign-in happens: m_o365_ok is forced true and a null
                // connection is passed on.
                if (this.m_overwrite_auth.Checked )
                {
                    currentConnection = null;
                    m_o365_ok = true;
                    m_o365_error_text.Text = "";
                    this.UpdateO365ErrorPic();
                    this.ReorganizePanels();
                }
                else if (item.O365_uri.Contains("office365")){
                    currentConnection = new O365Connection();
                    currentConnection.InitSession();
                    string cert = "";
                    // Signs in with an empty certificate, passing the proxy mode as the combo's
                    // selected index.
                    m_o365_ok = currentConnection.Authenticate(m_username_o365.Text, cert, this.m_proxy_access_type.SelectedIndex);
                    if (!m_o365_ok)
                    {
                        m_o365_error_text.Text = currentConnection.GetLastErrorText();
                    }
                    else
                    {
                        m_o365_error_text.Text = "";
                    }
                    this.UpdateO365ErrorPic();
                    this.ReorganizePanels();
                }
                else
                {
                    currentConnection = new O365Connection();
                    currentConnection.SetServerURI(item.O365_uri);
                    currentConnection.InitSession();
                    string cert = "";
                    m_o365_ok = currentConnection.Authenticate(m_username_o365.Text, cert, this.m_proxy_access_type.SelectedIndex);
                    if (!m_o365_ok)
                    {
                        m_o365_error_text.Text = currentConnection.GetLastErrorText();
                    }
                    else
                    {
                        m_o365_error_text.Text = "";
                    }
                    this.UpdateO365ErrorPic();
                    this.ReorganizePanels();
                }
                m_authenticate.Enabled = true;
                this.Cursor = Cursors.Default;

                // If the directory test ran and failed (status true, m_ad_ok false), success is
                // blocked even when the service sign-in worked. When the test was skipped,
                // m_o365_ok alone decides.
                if (m_o365_ok && (m_ad_ok || !status))
                {
                    this.AuthenticationSucceeded(currentConnection);
                }
            }
            else
            {
                // No tenant matched, so nothing is tested and only the UI state is restored.
                m_authenticate.Enabled = true;
                this.Cursor = Cursors.Default;
            }
		}

		/// <summary>
		/// Pumps messages four times with 200 ms pauses (about 800 ms in total) so the result icons
		/// repaint. It then builds the credentials with an empty service password and the tenant's
		/// DC list, and passes them with the unique id to the parent snap-in. Any exception is
		/// swallowed, leaving the dialog as it is.
		/// </summary>
		private void AuthenticationSucceeded(O365Connection currentConnection)
		{
            try
            {
                // Give the UI a little time to get some order in the chaos.
                for (int i = 0; i < 4; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(200);
                }

                // Return to base object.
                O365LoginScopeNode selectionNode = ((O365LoginScopeNode)((ScopeNode)this.loginview.ScopeNode));

                MMCUserListItem item = this.GetTennantData();

                SnapInLogonCredentials loginCredentials = new SnapInLogonCredentials();
                loginCredentials.O365Username = m_username_o365.Text;
                loginCredentials.O365Password = "";

                loginCredentials.ADSUsername = m_username_ad.Text;
                loginCredentials.ADSPassword = m_password_ad.Text;
                loginCredentials.O365ServerUri = item.O365_uri;
                loginCredentials.O365ServerConnection = currentConnection;

                foreach (String s in item.ADS_DC)
                {
                    loginCredentials.ADSDCList.Add(s);
                }

                selectionNode.ParentSnapInInterface.SnapInAuthenticated(this.m_uniqueid, loginCredentials);

            }
            catch { }
		}
	}
}
