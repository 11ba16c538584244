/*
 * Lets the user pick a mailbox, public folder or distribution group from an Office 365
 * organization, or a registered component from a server. A Find click disables the inputs and
 * passes the search text and connection to a background worker. The worker runs an Exchange cmdlet
 * chosen by the scope given to the constructor and sends each result as a progress report; the
 * UI-thread progress handler adds the rows, and completion re-enables the inputs. OK turns on
 * after a selection, and OnOK stores the chosen item for SelectionInfo and Selection. The optional
 * second tab logs into a server with prompted or cached credentials and lists its components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Data;
using System.Windows.Forms;
using Microsoft.ManagementConsole.OfficeMaster;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public partial class MailboxBrowser : Form
    {
        private System.ComponentModel.IContainer components;
    /// <summary>
    /// Supplies the runspace that runs the searches and the organization name shown in the scope
    /// box and in each result; when null, the search tab stays disabled.
    /// </summary>
    private O365Connection                  m_interface;
    private TabControl                      m_main_tab;
    private TabPage tabPage1;
    private ListView                        m_result_list;
    private ColumnHeader                    m_col_name;
    private ColumnHeader m_col_description;
    private ColumnHeader m_col_location;
    private ComboBox                        m_scope;
    private Button                          m_find;
    private TextBox                         m_find_text;
    private Label                           label3;
    private Label                           label2;
    private Label                           m_description_label;
    /// <summary>
    /// Starts as an empty record, so SelectionInfo is non-null even when OnOK stored nothing; its
    /// fields then stay null.
    /// </summary>
    private O365ItemInfo                    m_selection = new O365ItemInfo();
    private ImageList                       m_imagelist = new ImageList();
    private ImageList                       m_compimages;
    private ProgressBar                     m_progress;
    /// <summary>
    /// DoWork runs off the UI thread, while ProgressChanged and RunWorkerCompleted come back on the
    /// thread that started the worker.
    /// </summary>
    private BackgroundWorker                m_worker;
    /// <summary>
    /// Set once in the constructor; it picks the headline texts and, in the worker, chooses between
    /// the mailbox cmdlets and the group cmdlet.
    /// </summary>
    private ScopeObject                     m_scopeobject;
    private Button m_cancel;
    private Button m_ok;
    private TabPage m_fmsrv_tab;
    private bool                            m_fmsrv_enable;
    private SplitContainer m_fmsrv_splitter;
    private Label label1;
    private CheckBox m_use_cached_credentials;
    private Button m_fmsrv_find;
    private TextBox m_servername;
    private Label m_label_servername;
    private ListView m_component_list;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader3;
    /// <summary>
    /// Server and credentials for the component tab: the username and decoded password come from
    /// settings at construction, the login dialog replaces them, and a failed login clears them.
    /// </summary>
    private string m_fmsrv_server = "";
    private string m_fmsrv_username = "";
    private string m_fmsrv_password = "";

  // Constructor
  public MailboxBrowser(O365Connection Interface, ScopeObject Scope, bool ComponentFinder = false, string LocationServer = "")
  {
    this.InitializeComponent();

    // Cache member variables
    m_interface = Interface;

    // Initialize image list
    m_imagelist.Images.Add(Properties.Resources.user);
    // This order fixes the indices that Office365Item.GetImageIndex returns: user 0, group 1,
    // public folder 2.
    m_imagelist.Images.Add(Properties.Resources.group);
    m_imagelist.Images.Add(Properties.Resources.public_folder);
    m_imagelist.Images.Add(Properties.Resources.mailbox);

    m_result_list.SmallImageList = m_imagelist;
    m_result_list.LargeImageList = m_imagelist;

    // Cache member variables
    m_scopeobject = Scope;

    // Initialize component image list
    m_compimages = new ImageList();
    // Pure lime pixels become transparent; the image order matches the indices 0 to 7 chosen in
    // OnComponentFind, with the first image as the fallback.
    m_compimages.ColorDepth = ColorDepth.Depth8Bit;
    m_compimages.TransparentColor = Color.Lime;
    m_compimages.Images.Add(Properties.Resources.rr);
    m_compimages.Images.Add(Properties.Resources.msx2kgate);
    m_compimages.Images.Add(Properties.Resources.msxbcsgate);
    m_compimages.Images.Add(Properties.Resources.filegw);
    m_compimages.Images.Add(Properties.Resources.clientgw);
    m_compimages.Images.Add(Properties.Resources.notescon);
    m_compimages.Images.Add(Properties.Resources.sapcon);
    m_compimages.Images.Add(Properties.Resources.printgw);
    m_component_list.SmallImageList = m_compimages;

    // Set headline and description of dialog
    if (Scope == ScopeObject.ScopeObjectMailbox)
    {
      // Any scope other than mailbox, including mailbox-and-public-folder, gets the group texts.
      Text = GetResourceString("ids_headline_mailbox");
      m_description_label.Text = GetResourceString("ids_description_mailbox");
    }
    else
    {
      Text = GetResourceString("ids_headline_group");
      m_description_label.Text = GetResourceString("ids_description_group");
    }

    // Without an authenticated connection the whole tab control and OK are disabled, so no search
    // can start.
    if (Interface == null || !Interface.IsAuthenticated())
    {
      m_main_tab.Enabled = false;
      m_ok.Enabled = false;
    }

    if (Interface != null)
    {
      // The scope box holds just the single organization name and is preselected so it shows it.
      m_scope.Items.Add(Interface.GetOrganizationName());
      m_scope.SelectedIndex = 0;
    }

    // Configure backgroundworker
    m_worker = new BackgroundWorker();
    m_worker.WorkerReportsProgress      = true;
    m_worker.WorkerSupportsCancellation = true;
    m_worker.RunWorkerCompleted         += new RunWorkerCompletedEventHandler(this.m_worker_RunWorkerCompleted);
    m_worker.ProgressChanged            += new ProgressChangedEventHandler(this.m_worker_ProgressChanged);
    m_worker.DoWork                     += new DoWorkEventHandler(this.m_worker_DoWork);

    // Is FMSRV Component Finder Enabled?
    m_fmsrv_enable = ComponentFinder;
    // Index 1 is the component tab; it is removed unless the caller asked for the component
    // finder.
    if (!m_fmsrv_enable) m_main_tab.TabPages.RemoveAt(1);

    try
    {
        // Any failure reading or decoding the stored credentials falls back to empty values, which
        // forces the login prompt on the first component search.
        CSVarCrypt Crypt = new CSVarCrypt();
        m_fmsrv_username = Properties.Settings.Default.FMSRV_Username;
        m_fmsrv_password = Crypt.Decode(Properties.Settings.Default.FMSRV_Password);
    }
    catch
    {
        m_fmsrv_username = "";
        m_fmsrv_password = "";
    }

    m_fmsrv_server = LocationServer;
    m_servername.Text = LocationServer;

    // A given server also sets the flag; the cached-credentials box is offered and ticked only
    // when a stored username was loaded.
    if (LocationServer != "")
    {
      m_fmsrv_enable = true;
      if (m_fmsrv_username != "")
      {
        m_use_cached_credentials.Checked = true;
        m_use_cached_credentials.Enabled = true;
        } else
        {
        m_use_cached_credentials.Checked = false;
        m_use_cached_credentials.Enabled = false;
        }
    }

    // Initialize OK-Button state and progress control
    m_ok.Enabled = false;
    // The worker reports 10, then 20, then up to 80 more, so the bar range must be 0 to 100.
    m_progress.Maximum = 100;
    m_progress.Minimum =   0;
    }

    // Lookup of resource strings
    private string GetResourceString(string str)
    {
        // The fallback to core resources, and then to the placeholder, happens only when GetString
        // throws, for example when a resource set is missing; a missing key in an existing set
        // returns null instead.
        ResourceManager resourceManager = new ResourceManager(@"OfficeMaster.Office365Install.Core.Satellite_Resources.Resources", this.GetType().Assembly);
        ResourceManager coreResourceManager = Properties.Resources.ResourceManager;

        try
        {
            // Return Migration-specific resources string
            return resourceManager.GetString(str);
        }
        catch
        {
            try
            {
                // Return Core resources string
                return coreResourceManager.GetString(str);
            }
            catch
            {
                return "<?>";
            }
        }
    }


    // Escape single quotes for use inside a quoted filter value
    private static string EscapeFilterValue(string value)
    {
      // Doubles each single quote so the text stays inside the quoted -like pattern: O'Brien
      // becomes O''Brien; null becomes an empty string, giving the pattern '**'.
      return (value ?? "").Replace("'", "''");
    }


    // Clicked search button
    private void OnFind(object sender, System.EventArgs e)
    {
      // Every input and OK are disabled while the worker runs, which stops a second RunWorkerAsync
      // while it is busy; OnSelchange reads m_find.Enabled to tell that a search is running.
      m_result_list.Enabled = m_find.Enabled = m_find_text.Enabled = m_scope.Enabled = m_ok.Enabled = false;
      m_result_list.Items.Clear();

      O365ThreadParam Param = new O365ThreadParam();
      Param.FindText  = m_find_text.Text;
      Param.Interface = m_interface;

      m_worker.RunWorkerAsync(Param);
    }



    // Perform actual search in the background
    private void m_worker_DoWork(object sender, DoWorkEventArgs e)
    {
      // Runs on a worker thread: results reach the UI only through ReportProgress, and the error
      // path uses Invoke for its message box.
      BackgroundWorker     BGWorker = (BackgroundWorker)sender;
      O365ThreadParam      Param    = (O365ThreadParam)e.Argument;
      int                  Progress = 0;
    
      try
      {
        // An unauthenticated connection ends the work quietly; RunWorkerCompleted still re-enables
        // the inputs.
        if (!Param.Interface.IsAuthenticated())
        {
          return;
        }

        // This object holds the search results returned from the connector
        Collection<PSObject> ObjCol = null;
        Pipeline pipeline = null;

        // Scope for "Search For Mailboxe..."
        if (m_scopeobject == ScopeObject.ScopeObjectMailbox ||
          m_scopeobject == ScopeObject.ScopeObjectMailboxAndPublicFolder)
        {
          // Search Exchange 2007 Mailboxes
          Progress = 10;
          BGWorker.ReportProgress(Progress, null);

          Command GetMailboxCommand = new Command("Get-Mailbox");
          // The filter wraps the escaped text in wildcards, so a search for ann matches any
          // display name containing ann.
          GetMailboxCommand.Parameters.Add("Filter", string.Format("DisplayName -like '*{0}*'", EscapeFilterValue(Param.FindText)));

          pipeline = Param.Interface.Runspace.CreatePipeline();
          pipeline.Commands.Add(GetMailboxCommand);

          ObjCol = pipeline.Invoke();

          // Search Exchange 2007 Public Folders
          if (m_scopeobject == ScopeObject.ScopeObjectMailboxAndPublicFolder)
          {
            // Public folders are optional: any failure of this cmdlet is swallowed and only the
            // mailbox results remain.
            try  // Don't show errors when not supported...
            {
              Command GetMailPublicFolderCommand = new Command("Get-MailPublicFolder");
              GetMailPublicFolderCommand.Parameters.Add("Filter", string.Format("DisplayName -like '*{0}*'", EscapeFilterValue(Param.FindText)));
              Collection<PSObject> ObjColPublic = null;
              Pipeline pipelinePublicfolder = Param.Interface.Runspace.CreatePipeline();
              pipelinePublicfolder.Commands.Add(GetMailPublicFolderCommand);
              ObjColPublic = pipelinePublicfolder.Invoke();
              if (ObjColPublic != null)
              {
                foreach (var item in ObjColPublic)
                {
                  // Public folder results are appended to the mailbox collection so the loop below
                  // handles both kinds.
                  ObjCol.Add(item);
                }
              }
            }
            catch (Exception)
            {

            }
          }
        }
        else
        {
          // Search Exchange 2007 Groups
          Progress = 10;
          BGWorker.ReportProgress(Progress, null);

          Command GetGroupsCommand = new Command("Get-DistributionGroup");
          GetGroupsCommand.Parameters.Add("Filter", string.Format("DisplayName -like '*{0}*'", EscapeFilterValue(Param.FindText)));

          pipeline = Param.Interface.Runspace.CreatePipeline();
          pipeline.Commands.Add(GetGroupsCommand);

          ObjCol = pipeline.Invoke();
        }

        // The first 20 percent covers the queries; the remaining 80 are shared out over the result
        // items.
        Progress = 20;
        BGWorker.ReportProgress(Progress, null);

        // Calculate the amount of progress we want to make per list item
        double StepSize = (double)(80.0 / ObjCol.Count);

        // Iterate through queried mailboxes
        foreach (PSObject queryObj in ObjCol)
        {
          if (queryObj != null)
          {
            // Extract basic properties for the result
            O365ItemInfo ObjectInfo = new O365ItemInfo();
            // A missing required property throws into the outer catch, which shows the error and
            // ends the loop, dropping the remaining results.
            ObjectInfo.DisplayName = queryObj.Members["DisplayName"].Value.ToString();
            ObjectInfo.MailAddress = queryObj.Members["WindowsEmailAddress"].Value.ToString();

            // Extract other information like the name an email address
            ObjectInfo.Name = queryObj.Members["Name"].Value.ToString();

            try
            {
                // This can't be done at once with ToString() - it would only return the value "System.Collections.ArrayList"
                PSObject x = (PSObject)queryObj.Members["EmailAddresses"].Value;
                List<string> emailAddresses = new List<string>();
                // EmailAddresses arrives wrapped in a PSObject whose base object is an ArrayList;
                // any other shape throws here and leaves the addresses null.
                foreach(object s in (ArrayList)x.BaseObject)
                {
                    emailAddresses.Add(s.ToString());
                }
                ObjectInfo.EmailAddresses = emailAddresses.ToArray();
            }
            catch
            {
            }

            // Every result, group or not, gets this fixed description; the list column uses the
            // class-based text from Office365Item instead.
            ObjectInfo.Description = "Mailbox";

            try
            {
              // This can't be done at once with ToString() - it would only return the value "System.Collections.ArrayList"
              PSObject x = (PSObject)queryObj.Members["objectClass"].Value;
              List<string> objectclass = new List<string>();
              foreach (var item in (ArrayList)x.BaseObject)
              {
                objectclass.Add(item.ToString());
              }
              // The last objectClass entry becomes the class, e.g. top, person, user gives user;
              // an empty list or a missing value throws and falls back to user.
              ObjectInfo.ObjectClass = objectclass[objectclass.Count-1];
            }
            catch
            {
              ObjectInfo.ObjectClass = "user";
            }

            if (m_scopeobject == ScopeObject.ScopeObjectMailbox ||
              m_scopeobject == ScopeObject.ScopeObjectMailboxAndPublicFolder)
            {
                // Obtain distinguished name
                ObjectInfo.DN = queryObj.Members["DistinguishedName"].Value.ToString();

                // legacyExchangeDN is necessary for the moverequest             
                ObjectInfo.LegacyExchangeDN = queryObj.Members["legacyExchangeDN"].Value.ToString();

                // Public folder results store an empty principal name instead of reading
                // UserPrincipalName, so only user results must carry that property.
                if (ObjectInfo.ObjectClass == "publicFolder")
                {
                  ObjectInfo.UserPrincipalName = "";
                }
                else
                {
                  ObjectInfo.UserPrincipalName = queryObj.Members["UserPrincipalName"].Value.ToString();
                }

                ObjectInfo.OrganizationName = Param.Interface.GetOrganizationName();
            }
            else
            {
                // Obtain distinguished name
                ObjectInfo.DN = queryObj.Members["DistinguishedName"].Value.ToString();

                // legacyExchangeDN is necessary for the moverequest             
                ObjectInfo.LegacyExchangeDN = queryObj.Members["legacyExchangeDN"].Value.ToString();

                // Group results fill the same fields as mailboxes except UserPrincipalName, which
                // stays null.
                ObjectInfo.OrganizationName = Param.Interface.GetOrganizationName();
            }

            Office365Item Item = new Office365Item(ObjectInfo);              

            // Add item to the ListView
            Progress += (int)StepSize;
            // Each item adds the truncated step: with 3 results the step is 26.67, so the bar goes
            // 46, 72, 98; with 200 results the step is 0.4, which truncates to 0 and leaves the
            // bar at 20.
            BGWorker.ReportProgress(Progress, Item);

          }
        }

        // Finalize pipeline
        pipeline.Stop();
        pipeline.Dispose();
      }
      catch (Exception ex)
      {
        // Invoke moves the message box onto the UI thread so the form can own it; the exception is
        // not rethrown, so completion still re-enables the inputs.
        Invoke((MethodInvoker)delegate { MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error); });
      }
    }



    // Process a change in the background-worker progress
    private void m_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // A report with no item only moves the bar, as for the 10 and 20 percent steps.
      if (e.UserState != null)
      {
        Office365Item Item = (Office365Item)e.UserState;
        m_result_list.Items.Add(Item);
      }
      m_progress.Value = e.ProgressPercentage;
    }



    // After the search was run in the background
    private void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // OK is not re-enabled here; it waits for a selection change handled by OnSelchange.
      m_result_list.Enabled = m_find.Enabled = m_find_text.Enabled = m_scope.Enabled = true;
      m_progress.Value = 0;
    }



    // For quick double-clicking of items in the displayed result
    private void OnResultDblClick(object sender, System.EventArgs e)
    {
      this.OnOK(sender, e);
    }



    // Check each key pressed while editing the textbox
    private void OnFindTextKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        this.OnFind(sender, e);
      }
    }



    // After changing the selection of a search result
    private void OnSelchange(object sender, System.EventArgs e)
    {
      m_ok.Enabled = false;

      // Enable the ok-button only if the search has completed and there is an active selection
      if (m_result_list.SelectedItems.Count   > 0 &&
          m_find.Enabled                      == true)
      {
        m_ok.Enabled     = true;
      }
    }



    // Pressed Cancel - return dialog result cancel
    private void OnCancel(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }



    // Pressed OK - return selection
    private void OnOK(object sender, System.EventArgs e)
    {
      try
      {
          if (m_main_tab.SelectedIndex == 0)
          {
            // With nothing selected, SelectedItems[0] throws; the empty catch then leaves
            // m_selection unchanged, but the dialog still closes with OK.
            Office365Item Item = (Office365Item)m_result_list.SelectedItems[0];
              m_selection = Item.ObjectInfo;
          } else if (m_main_tab.SelectedIndex == 1)
          {
              O365ItemInfo ObjectInfo = new O365ItemInfo();
              // A component has only its registered name, so that name fills display name, DN,
              // mail address and principal name alike.
              ObjectInfo.DisplayName = m_component_list.SelectedItems[0].Text;
              ObjectInfo.DN = m_component_list.SelectedItems[0].Text;
              ObjectInfo.MailAddress = m_component_list.SelectedItems[0].Text;
              ObjectInfo.UserPrincipalName = m_component_list.SelectedItems[0].Text;
              m_selection = ObjectInfo;
          }
      } catch { }

      DialogResult = DialogResult.OK;
      Close();
    }



    // Retrieve selection from the search result
    public O365ItemInfo SelectionInfo
    {
      get { return m_selection; }
    }



    // Retrieve selection from the search result
    public String Selection
    {
      // Returns only the mail address, which is null if nothing was ever selected.
      get { return m_selection.MailAddress; }
    }



    // Find registered connectors in directory
    private void OnComponentFind(object sender, EventArgs e)
    {
        // No cached credentials in use - request them
        if (m_fmsrv_username == "" || !m_use_cached_credentials.Checked)
        {
            // A prompt appears when no username is held or the user unticked cached credentials;
            // if the dialog is cancelled, the login below still runs with the values already held.
            WindowsLoginDialog loginInfo = new WindowsLoginDialog();
            loginInfo.Headline = GetResourceString("ids_fmsrv_login");
            loginInfo.Description = GetResourceString("ids_fmsrv_login_description");
            loginInfo.SaveCredentialsEnabled = true;

            if (loginInfo.ShowDialog(this) == DialogResult.OK)
            {
                m_fmsrv_username = loginInfo.Username;
                m_fmsrv_password = loginInfo.Password;

                // If the save option is still on after the dialog closes, the username and the
                // CSVarCrypt-encoded password are written to settings and the box is ticked, so
                // later searches skip the prompt.
                if (loginInfo.SaveCredentialsEnabled == true)
                {
                    CSVarCrypt Crypt = new CSVarCrypt();
                    Properties.Settings.Default.FMSRV_Username = m_fmsrv_username;
                    Properties.Settings.Default.FMSRV_Password = Crypt.Encode(m_fmsrv_password);
                    Properties.Settings.Default.Save();

                    m_use_cached_credentials.Enabled = true;
                    m_use_cached_credentials.Checked = true;
                }
            }
        }

        // Next step is checking the login...
        FmsrvConnection MyFmsrvConnection = new FmsrvConnection(m_fmsrv_server, m_fmsrv_username, m_fmsrv_password);
        FmsrvConnectionLoginMessage MyFmsrvConnectionLoginMessage = MyFmsrvConnection.Login();
        if (MyFmsrvConnectionLoginMessage.success == false)
        {
            // Clearing the held credentials forces a new prompt on the next click, because the
            // empty username fails the cache check.
            m_fmsrv_username = "";
            m_fmsrv_password = "";
            MessageBox.Show (this,
                             GetResourceString("ids_fmsrv_login_failed")+" ("+MyFmsrvConnectionLoginMessage.message+")",
                             GetResourceString("ids_fmsrv_login"),
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Error);
            return;
        }

        // Successfully logged into fmsrv - get all registered connectors...
        FmsrvConnectionRegCompMessage MyFmsrvConnectionRegCompMessage = MyFmsrvConnection.GetRegisteredComponents(new string[] { "InOut" });
        // Components are requested with the single filter value InOut; each row shows the
        // registered name, with the server in the second column.
        foreach (var item in MyFmsrvConnectionRegCompMessage.Response.RegListComp)
        {
            if (item.RegName != "CFGPROXY")     // Never display CFGPROXY, because this is not a real connector
            {
                ListViewItem newIt = m_component_list.Items.Add(item.RegName);
                newIt.SubItems.Add(m_fmsrv_server);
                int newImg = 0;
                // The first matching substring decides the icon, checked in this order: msx2kgate
                // gives 1 and notescon gives 5; a name matching none keeps image 0.
                if ( item.RegName.Contains("msx2k") ) newImg=1;
                else if ( item.RegName.Contains("msxbcs") ) newImg=2;
                else if ( item.RegName.Contains("filegw") ) newImg=3;
                else if ( item.RegName.Contains("clientgw") ) newImg=4;
                else if ( item.RegName.Contains("notes") ) newImg=5;
                else if ( item.RegName.Contains("sapc") ) newImg=6;
                else if ( item.RegName.Contains("printg") ) newImg=7;
                newIt.ImageIndex = newImg;
            }
        }
    }


    // Enable the OK button once a connector is selected
    private void OnComponentFinderClick(object sender, EventArgs e)
    {
        // SelectedItems[0] throws when nothing is selected, for example after a click on empty
        // space, so the count is checked instead.
        if (m_component_list.SelectedItems.Count > 0) m_ok.Enabled = true;
    }


    // Accept DblClick event of the list
    private void OnComponentFinderDblClick(object sender, EventArgs e)
    {
      OnOK(sender, e);
    }

  }
}
