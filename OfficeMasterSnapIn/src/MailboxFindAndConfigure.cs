/*
 * Implements a search dialog that finds Exchange recipients whose display name contains the typed
 * text, lists them, and opens a properties window for the chosen one. OnFind disables the search
 * controls and starts a BackgroundWorker with an O365ThreadParam holding the text and the
 * connection. DoWork runs the mailbox, contact, public folder and group searches in that order,
 * each through one cmdlet on the connection's runspace. Each found object returns as the UserState
 * of a progress report, so ProgressChanged adds it to the list on the UI thread.
 * RunWorkerCompleted re-enables the controls, and double-click or the context menu opens a
 * properties window that receives the credentials, path and DC list set through the public
 * properties.
 */
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Collections;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	public class MailboxFindAndConfigure : Form
	{
		/// <summary>
		/// Returned by SelectionInfo and Selection; starts as an empty O365ItemInfo.
		/// </summary>
		private O365ItemInfo m_selection = new O365ItemInfo();
		/// <summary>
		/// Connection whose Runspace runs every search cmdlet and whose organization name is
		/// stamped on each result; it may be null, which disables the search tab.
		/// </summary>
		private O365Connection m_interface;
		private ImageList m_imagelist = new ImageList();
		private BackgroundWorker m_worker;
		/// <summary>
		/// Each Find method issues its cmdlet only when this equals ScopeObject.All_Objects.
		/// </summary>
		private ScopeObject m_scopeobject;
		private string m_localpath = "";
		private bool m_domainnode;
		/// <summary>
		/// Last point recorded over the result list; OnProperties and OnMenuOpening hit-test with
		/// it when no item is selected.
		/// </summary>
		private Point m_current_mouseProsition = Control.MousePosition;

		/// <summary>
		/// The DC list and the two credential objects are not used by the search itself;
		/// OnProperties passes them on to the properties windows.
		/// </summary>
		private StringCollection m_dc = new StringCollection();

		private SnapInLogonCredentials m_o365cred = new SnapInLogonCredentials();
		private EWSCredentials m_ewscred = new EWSCredentials();

		/// <summary>
		/// Requires a connection for searching: with a null or unauthenticated connection the tab
		/// and OK button stay disabled, but the form can still be shown.
		/// </summary>
		public MailboxFindAndConfigure(O365Connection Interface)
		{
			InitializeComponent();
			this.m_interface = Interface;

			// The order of these four images sets image list indexes 0 to 3, so reordering changes
			// which icon a result index points to.
			m_imagelist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user);
			m_imagelist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
			m_imagelist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.public_folder);
			m_imagelist.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.mailbox);

			m_result_list.SmallImageList = m_imagelist;
			m_result_list.LargeImageList = m_imagelist;

			this.Text = GetResourceString("ids_headline_findmailbox");

			m_description_label.Text = GetResourceString("ids_description_mailbox");

			// Disables the whole tab page, so no search can start without an authenticated
			// connection.
			if (Interface == null || !Interface.IsAuthenticated())
			{
				m_main_tab.Enabled = false;
				m_ok.Enabled = false;
			}

			if (Interface != null)
			{
				// The scope combo only ever holds the organization name, selected at index 0.
				m_scope.Items.Add(Interface.GetOrganizationName());
				m_scope.SelectedIndex = 0;
			}

			// Reporting is enabled because results travel through ReportProgress; the handlers run
			// on the UI thread that started the worker.
			m_worker = new BackgroundWorker();
			m_worker.WorkerReportsProgress = true;
			m_worker.WorkerSupportsCancellation = true;
			m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_worker_RunWorkerCompleted);
			m_worker.ProgressChanged += new ProgressChangedEventHandler(m_worker_ProgressChanged);
			m_worker.DoWork += new DoWorkEventHandler(m_worker_DoWork);

			// OK stays disabled until OnSelchange sees a selected result.
			m_ok.Enabled = false;

			// Matches the 0 to 100 percentages that DoWork's four search bands report.
			m_progress.Maximum = 100;
			m_progress.Minimum = 0;


		}

		/// <summary>
		/// Looks a key up first in the satellite resource set and, if that lookup throws, in the
		/// project's Properties resources; if both throw it returns "&lt;?&gt;".
		/// </summary>
		private string GetResourceString(string str)
		{
			ResourceManager r_str = new ResourceManager("OfficeMaster.Office365Install.Core.Satellite_Resources.Resources", this.GetType().Assembly);
			ResourceManager rm_str = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
			try
			{
				return r_str.GetString(str);
			}
			catch
			{
				try
				{
					return rm_str.GetString(str);
				}
				catch
				{
					return "<?>";
				}
			}
		}

		/// <summary>
		/// Doubles single quotes so the search text stays inside the quoted -like literal; for
		/// example O'Brien becomes O''Brien, giving DisplayName -like '*O''Brien*'. Null yields an
		/// empty string, which matches every display name.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		#region GUI Events

		#region Designer Variables
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl m_main_tab;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.ListView m_result_list;
		private System.Windows.Forms.ColumnHeader m_col_name;
		private System.Windows.Forms.ColumnHeader m_col_description;
		private System.Windows.Forms.ColumnHeader m_col_location;
		private System.Windows.Forms.ComboBox m_scope;
		private System.Windows.Forms.Button m_find;
		private System.Windows.Forms.TextBox m_find_text;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label m_description_label;
		private System.Windows.Forms.ProgressBar m_progress;
		private System.Windows.Forms.Button m_ok;
		private ContextMenuStrip m_properties_menu;
		private ToolStripMenuItem m_menu_groupadmin;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem m_menu_prop;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripMenuItem m_menu_help;
		#endregion

		#region Find
		/// <summary>
		/// Clears old results and disables the list, OK, scope, text box and button before starting
		/// the worker. This stops a second click or Return press from calling RunWorkerAsync while
		/// a search is still running.
		/// </summary>
		private void OnFind(object sender, System.EventArgs e)
		{
			Button butt_find = m_find;
			TextBox text_find = m_find_text;
			ComboBox combo_scope = m_scope;

			m_result_list.Enabled = m_ok.Enabled = combo_scope.Enabled = text_find.Enabled = butt_find.Enabled = false;
			m_result_list.Items.Clear();
			O365ThreadParam threadparam = new O365ThreadParam();
			threadparam.FindText = m_find_text.Text; ;
			threadparam.Interface = m_interface;

			m_worker.RunWorkerAsync(threadparam);
		}

		/// <summary>
		/// Runs Get-Mailbox with a DisplayName filter on the worker thread and reports each result
		/// as an Office365Item. Progress is kept within the PercentageMinimum to PercentageMaximum
		/// band passed by DoWork.
		/// </summary>
		private void FindMailboxes(int PercentageMinimum, int PercentageMaximum, BackgroundWorker worker, O365ThreadParam param)
		{
			try
			{

				Collection<PSObject> objectset = null;
				Pipeline pipeline = null;
				double pos = 0;


				if (m_scopeobject == ScopeObject.All_Objects)
				{

					double range = (PercentageMaximum - PercentageMinimum) / 100;

					// Reports the start of this method's band before the cmdlet runs.
					pos = 0 + PercentageMinimum;
					worker.ReportProgress(Convert.ToInt32(pos));


					Command getmbx = new Command("Get-Mailbox");
					getmbx.Parameters.Add("Filter", String.Format("DisplayName -like '*{0}*'", EscapeFilterValue(param.FindText)));

					// The pipeline is created on the shared connection's runspace, and the
					// searches run one after another, so only one pipeline is active at a time.
					pipeline = param.Interface.Runspace.CreatePipeline();
					pipeline.Commands.Add(getmbx);
					objectset = pipeline.Invoke();



				}
				pos = ((PercentageMaximum - PercentageMinimum) / 100 * 20) + PercentageMinimum;
				worker.ReportProgress(Convert.ToInt32(pos));


				// Splits the last 80 percent of the band across the results; with 10 results in
				// the 0 to 25 band, 80 / 10 = 8, times 25 = 200, divided by 100 gives 2 per item.
				double prog = 80d / objectset.Count * (PercentageMaximum - PercentageMinimum) / 100d;

				foreach (PSObject info in objectset)
				{
					if (info != null)
					{
						O365ItemInfo oinfo = new O365ItemInfo();


						// A missing property throws here, which jumps to the outer catch and ends
						// this search type with an error box; the results already reported stay in
						// the list.
						oinfo.DisplayName = info.Members["DisplayName"].Value.ToString();
						oinfo.MailAddress = info.Members["WindowsEmailAddress"].Value.ToString();
						oinfo.Name = info.Members["Name"].Value.ToString();
						// EmailAddresses is read as an ArrayList wrapped in a PSObject; any
						// failure leaves EmailAddresses at its default and the item is still
						// listed.
						try
						{
							PSObject PObj2 = (PSObject)info.Members["EmailAddresses"].Value;
							List<string> li = new List<string>();

							foreach (object obj in (ArrayList)PObj2.BaseObject)
							{
								li.Add(obj.ToString());
							}

							oinfo.EmailAddresses = li.ToArray();
						}
						catch { }
						oinfo.Description = "Mailbox";
						try
						{
							// Takes the last objectClass entry as the class. If reading it fails,
							// the fallback "user" is used, and OnProperties lowercases the class
							// before switching on it.
							PSObject PObj = (PSObject)info.Members["objectClass"].Value;
							List<string> l = new List<string>();

							foreach (object obj in (ArrayList)PObj.BaseObject)
							{
								l.Add(obj.ToString());
							}
							oinfo.ObjectClass = l[l.Count - 1];
						}
						catch
						{
							oinfo.ObjectClass = "user";
						}


						oinfo.DN = info.Members["DistinguishedName"].Value.ToString();
						oinfo.LegacyExchangeDN = info.Members["legacyExchangeDN"].Value.ToString();
						oinfo.UserPrincipalName = info.Members["UserPrincipalName"].Value.ToString();


						oinfo.OrganizationName = param.Interface.GetOrganizationName();

						Office365Item item = new Office365Item(oinfo);



						// The cast truncates each step, so a step of 2.7 advances pos by 2.
						pos += (int)prog;
						// Passing the item as UserState hands it to ProgressChanged on the UI
						// thread, so the list is never touched from the worker thread.
						worker.ReportProgress(Convert.ToInt32(pos), item);

					}

				}

				// Stops and disposes the pipeline once all results have been turned into items.
				pipeline.Stop();
				pipeline.Dispose();
			}
			catch (Exception ex)
			{
				// This runs on the worker thread, so the message box is marshalled to the UI
				// thread with Invoke and owned by the form.
				Invoke((MethodInvoker)delegate { MessageBox.Show(this, ex.Message, "Get-Mailbox", MessageBoxButtons.OK, MessageBoxIcon.Error); });
			}
		}
		/// <summary>
		/// Same steps as FindMailboxes, but runs Get-DistributionGroup, labels items "Distribution
		/// Group" and does not read UserPrincipalName.
		/// </summary>
		private void FindGroups(int PercentageMinimum, int PercentageMaximum, BackgroundWorker worker, O365ThreadParam param)
		{
			try
			{


				Collection<PSObject> objectset = null;
				Pipeline pipeline = null;
				double pos = 0;


				if (m_scopeobject == ScopeObject.All_Objects)
				{

					double range = (PercentageMaximum - PercentageMinimum) / 100;

					pos = 0 + PercentageMinimum;
					worker.ReportProgress(Convert.ToInt32(pos));


					Command getmbx = new Command("Get-DistributionGroup");
					getmbx.Parameters.Add("Filter", String.Format("DisplayName -like '*{0}*'", EscapeFilterValue(param.FindText)));

					pipeline = param.Interface.Runspace.CreatePipeline();
					pipeline.Commands.Add(getmbx);
					objectset = pipeline.Invoke();



				}
				pos = ((PercentageMaximum - PercentageMinimum) / 100 * 20) + PercentageMinimum;
				worker.ReportProgress(Convert.ToInt32(pos));


				double prog = 80d / objectset.Count * (PercentageMaximum - PercentageMinimum) / 100d;

				foreach (PSObject info in objectset)
				{
					if (info != null)
					{
						O365ItemInfo oinfo = new O365ItemInfo();


						oinfo.DisplayName = info.Members["DisplayName"].Value.ToString();
						oinfo.MailAddress = info.Members["WindowsEmailAddress"].Value.ToString();
						oinfo.Name = info.Members["Name"].Value.ToString();

						try
						{
							PSObject PObj2 = (PSObject)info.Members["EmailAddresses"].Value;
							List<string> li = new List<string>();

							foreach (object obj in (ArrayList)PObj2.BaseObject)
							{
								li.Add(obj.ToString());
							}

							oinfo.EmailAddresses = li.ToArray();
						}
						catch { }
						oinfo.Description = "Distribution Group";
						try
						{
							PSObject PObj = (PSObject)info.Members["objectClass"].Value;
							List<string> l = new List<string>();

							foreach (object obj in (ArrayList)PObj.BaseObject)
							{
								l.Add(obj.ToString());
							}
							oinfo.ObjectClass = l[l.Count - 1];
						}
						catch
						{
							// The fallback "Group" lowercases to the "group" case in OnProperties.
							oinfo.ObjectClass = "Group";
						}



						oinfo.DN = info.Members["DistinguishedName"].Value.ToString();
						oinfo.LegacyExchangeDN = info.Members["legacyExchangeDN"].Value.ToString();

						oinfo.OrganizationName = param.Interface.GetOrganizationName();

						Office365Item item = new Office365Item(oinfo);



						pos += (int)prog;
						worker.ReportProgress(Convert.ToInt32(pos), item);

					}

				}

				pipeline.Stop();
				pipeline.Dispose();

			}
			catch (Exception ex)
			{
				Invoke((MethodInvoker)delegate { MessageBox.Show(this, ex.Message, "Get-DistributionGroup", MessageBoxButtons.OK, MessageBoxIcon.Error); });
			}
		}
		/// <summary>
		/// Same steps as FindMailboxes for Get-MailContact, labelling items "Mail Contact" with a
		/// fallback class of "Contact".
		/// </summary>
		private void FindContacts(int PercentageMinimum, int PercentageMaximum, BackgroundWorker worker, O365ThreadParam param)
		{
			try
			{

				Collection<PSObject> objectset = null;
				Pipeline pipeline = null;
				double pos = 0;


				if (m_scopeobject == ScopeObject.All_Objects)
				{

					double range = (PercentageMaximum - PercentageMinimum) / 100;

					pos = 0 + PercentageMinimum;
					worker.ReportProgress(Convert.ToInt32(pos));


					Command getmbx = new Command("Get-MailContact");
					getmbx.Parameters.Add("Filter", String.Format("DisplayName -like '*{0}*'", EscapeFilterValue(param.FindText)));

					pipeline = param.Interface.Runspace.CreatePipeline();
					pipeline.Commands.Add(getmbx);
					objectset = pipeline.Invoke();



				}
				pos = ((PercentageMaximum - PercentageMinimum) / 100 * 20) + PercentageMinimum;
				worker.ReportProgress(Convert.ToInt32(pos));


				double prog = 80d / objectset.Count * (PercentageMaximum - PercentageMinimum) / 100d;

				foreach (PSObject info in objectset)
				{
					if (info != null)
					{
						O365ItemInfo oinfo = new O365ItemInfo();


						oinfo.DisplayName = info.Members["DisplayName"].Value.ToString();
						oinfo.MailAddress = info.Members["WindowsEmailAddress"].Value.ToString();
						oinfo.Name = info.Members["Name"].Value.ToString();
						try
						{
							PSObject PObj2 = (PSObject)info.Members["EmailAddresses"].Value;
							List<string> li = new List<string>();

							foreach (object obj in (ArrayList)PObj2.BaseObject)
							{
								li.Add(obj.ToString());
							}

							oinfo.EmailAddresses = li.ToArray();
						}
						catch { }
						oinfo.Description = "Mail Contact";
						try
						{
							PSObject PObj = (PSObject)info.Members["objectClass"].Value;
							List<string> l = new List<string>();

							foreach (object obj in (ArrayList)PObj.BaseObject)
							{
								l.Add(obj.ToString());
							}
							oinfo.ObjectClass = l[l.Count - 1];
						}
						catch
						{
							oinfo.ObjectClass = "Contact";
						}


						oinfo.DN = info.Members["DistinguishedName"].Value.ToString();
						oinfo.LegacyExchangeDN = info.Members["legacyExchangeDN"].Value.ToString();

						oinfo.OrganizationName = param.Interface.GetOrganizationName();

						Office365Item item = new Office365Item(oinfo);



						pos += (int)prog;
						worker.ReportProgress(Convert.ToInt32(pos), item);

					}

				}

				pipeline.Stop();
				pipeline.Dispose();
			}
			catch (Exception ex)
			{
				Invoke((MethodInvoker)delegate { MessageBox.Show(this, ex.Message, "Get-MailContact", MessageBoxButtons.OK, MessageBoxIcon.Error); });
			}
		}
		/// <summary>
		/// Same steps as FindMailboxes for Get-MailPublicFolder, labelling items "Public Folder"
		/// with a fallback class of "PublicFolder".
		/// </summary>
		private void FindPublicFolders(int PercentageMinimum, int PercentageMaximum, BackgroundWorker worker, O365ThreadParam param)
		{
			try
			{


				Collection<PSObject> objectset = null;
				Pipeline pipeline = null;
				double pos = 0;

				if (m_scopeobject == ScopeObject.All_Objects)
				{

					double range = (PercentageMaximum - PercentageMinimum) / 100;

					pos = 0 + PercentageMinimum;
					worker.ReportProgress(Convert.ToInt32(pos));


					Command getmbx = new Command("Get-MailPublicFolder");
					getmbx.Parameters.Add("Filter", String.Format("DisplayName -like '*{0}*'", EscapeFilterValue(param.FindText)));

					pipeline = param.Interface.Runspace.CreatePipeline();
					pipeline.Commands.Add(getmbx);
					objectset = pipeline.Invoke();



				}
				pos = ((PercentageMaximum - PercentageMinimum) / 100 * 20) + PercentageMinimum;
				worker.ReportProgress(Convert.ToInt32(pos));


				double prog = 80d / objectset.Count * (PercentageMaximum - PercentageMinimum) / 100d;

				foreach (PSObject info in objectset)
				{
					if (info != null)
					{
						O365ItemInfo oinfo = new O365ItemInfo();


						oinfo.DisplayName = info.Members["DisplayName"].Value.ToString();
						oinfo.MailAddress = info.Members["WindowsEmailAddress"].Value.ToString();
						oinfo.Name = info.Members["Name"].Value.ToString();
						try
						{
							PSObject PObj2 = (PSObject)info.Members["EmailAddresses"].Value;
							List<string> li = new List<string>();

							foreach (object obj in (ArrayList)PObj2.BaseObject)
							{
								li.Add(obj.ToString());
							}

							oinfo.EmailAddresses = li.ToArray();
						}
						catch { }
						oinfo.Description = "Public Folder";

						try
						{
							PSObject PObj = (PSObject)info.Members["objectClass"].Value;
							List<string> l = new List<string>();

							foreach (object obj in (ArrayList)PObj.BaseObject)
							{
								l.Add(obj.ToString());
							}
							oinfo.ObjectClass = l[l.Count - 1];
						}
						catch
						{
							oinfo.ObjectClass = "PublicFolder";
						}


						oinfo.DN = info.Members["DistinguishedName"].Value.ToString();
						oinfo.LegacyExchangeDN = info.Members["legacyExchangeDN"].Value.ToString();

						oinfo.OrganizationName = param.Interface.GetOrganizationName();

						Office365Item item = new Office365Item(oinfo);

						pos += (int)prog;
						worker.ReportProgress(Convert.ToInt32(pos), item);

					}

				}

				pipeline.Stop();
				pipeline.Dispose();
			}
			catch (Exception ex)
			{
				Invoke((MethodInvoker)delegate { MessageBox.Show(this, ex.Message, "Get-MailPublicFolder", MessageBoxButtons.OK, MessageBoxIcon.Error); });
			}
		}


		#endregion

		#region Background Worker
		/// <summary>
		/// Runs the four searches in sequence with bands 0–25, 26–50, 51–75 and 76–95. Each Find
		/// method catches its own errors, so a failure in one search type still lets the rest run.
		/// If the connection is no longer authenticated it returns at once, and RunWorkerCompleted
		/// still re-enables the controls.
		/// </summary>
		private void m_worker_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = (BackgroundWorker)sender;
			O365ThreadParam param = (O365ThreadParam)e.Argument;

			try
			{
				if (!param.Interface.IsAuthenticated()) return;

				FindMailboxes(0, 25, worker, param);
				FindContacts(26, 50, worker, param);
				FindPublicFolders(51, 75, worker, param);
				FindGroups(76, 95, worker, param);
			}
			catch
			{ }

		}
		/// <summary>
		/// Only reports carrying an Office365Item add a row; bare percentage reports only move the
		/// progress bar.
		/// </summary>
		private void m_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.UserState != null)
			{
				Office365Item item = (Office365Item)e.UserState;
				m_result_list.Items.Add(item);
			}
			m_progress.Value = e.ProgressPercentage;


		}
		/// <summary>
		/// Restores the controls disabled by OnFind and resets the bar. OK is not re-enabled here
		/// and waits for a selection.
		/// </summary>
		private void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{


			Button butt_find = m_find;
			TextBox text_find = m_find_text;

			m_scope.Enabled = m_result_list.Enabled = text_find.Enabled = butt_find.Enabled = true;
			m_progress.Value = 0;
		}
		#endregion


		/// <summary>
		/// Records the click point for OnProperties and OnMenuOpening, which use it when nothing is
		/// selected.
		/// </summary>
		private void OnListMouseClick(object sender, MouseEventArgs e)
		{
			m_current_mouseProsition = new Point(e.X, e.Y);
		}
		private void OnResultDblClick(object sender, System.EventArgs e)
		{
			OnProperties(sender, e);
		}
		/// <summary>
		/// Return in the text box starts the same search as the Find button.
		/// </summary>
		private void OnFindTextKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				OnFind(sender, e);
			}
		}
		private void OnSelchange(object sender, System.EventArgs e)
		{
			m_ok.Enabled = m_result_list.SelectedItems.Count > 0;

		}
		/// <summary>
		/// Closes with DialogResult.OK so a caller using ShowDialog can then read SelectionInfo or
		/// Selection.
		/// </summary>
		private void OnOK(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Handed unchanged to each properties window opened by OnProperties.
		/// </summary>
		public StringCollection DC
		{
			get { return m_dc; }
			set { m_dc = value; }
		}

		/// <summary>
		/// Passed to the user, public folder and contact windows, but not to GroupProperties.
		/// </summary>
		public EWSCredentials EwsCredentials
		{
			get { return m_ewscred; }
			set { m_ewscred = value; }
		}


		public SnapInLogonCredentials O365Credentials
		{
			get { return m_o365cred; }
			set { m_o365cred = value; }
		}



		public string LocalConfigPath
		{
			get { return m_localpath; }
			set { m_localpath = value; }
		}



		public bool DomainNodeConfiguration
		{
			get { return m_domainnode; }
			set { m_domainnode = value; }
		}

		/// <summary>
		/// Overrides the description text set from resources in the constructor.
		/// </summary>
		public string Headline
		{
			get { return m_description_label.Text; }
			set { m_description_label.Text = value; }
		}

		public O365ItemInfo SelectionInfo
		{
			get
			{
				return m_selection;
			}
		}

		/// <summary>
		/// Shortcut for the mail address of SelectionInfo.
		/// </summary>
		public string Selection
		{
			get
			{
				return m_selection.MailAddress;
			}

		}


		#endregion

		#region Context Menus

		/// <summary>
		/// Uses the first selected item, or else the item under the recorded mouse point. It opens
		/// a modeless properties window chosen by the lowercased object class; any class other than
		/// user, publicfolder, group or contact does nothing.
		/// </summary>
		private void OnProperties(object sender, EventArgs e)
		{

			Office365Item oitem = null;
			if (m_result_list.SelectedItems.Count > 0) oitem = (Office365Item)m_result_list.SelectedItems[0];
			else oitem = (Office365Item)m_result_list.GetItemAt(m_result_list.PointToClient(m_current_mouseProsition).X, m_result_list.PointToClient(m_current_mouseProsition).Y);

			if (oitem != null)
			{
				switch (oitem.ObjectInfo.ObjectClass.ToLower())
				{
					case "user":
						{
							// The wait cursor covers building the window and is reset once Show
							// returns.
							this.Cursor = Cursors.WaitCursor;
							UserProperties prop = new UserProperties(oitem.Text, oitem.ObjectInfo.MailAddress, O365ListItemType.O365ListItemTypeUser, this.LocalConfigPath, this.DomainNodeConfiguration, this.O365Credentials, this.EwsCredentials, this.DC);
							prop.Show();
							this.Cursor = Cursors.Default;
							return;
						}
					case "publicfolder":
						{
							this.Cursor = Cursors.WaitCursor;
							UserProperties prop = new UserProperties(oitem.Text, oitem.ObjectInfo.MailAddress, O365ListItemType.O365ListItemTypePublicFolder, this.LocalConfigPath, this.DomainNodeConfiguration, this.O365Credentials, this.EwsCredentials, this.DC);
							prop.Show();
							this.Cursor = Cursors.Default;
							return;

						}
					case "group":
						{
							this.Cursor = Cursors.WaitCursor;
							// GroupProperties takes no item type or EWS credentials, unlike the
							// UserProperties calls.
							GroupProperties prop = new GroupProperties(oitem.Text, oitem.ObjectInfo.MailAddress, this.LocalConfigPath, this.DomainNodeConfiguration, this.O365Credentials, this.DC);
							prop.Show();
							this.Cursor = Cursors.Default;
						}
						break;
					case "contact":
						{

							this.Cursor = Cursors.WaitCursor;
							UserProperties prop = new UserProperties(oitem.Text, oitem.ObjectInfo.MailAddress, O365ListItemType.O365ListItemTypeContact, this.LocalConfigPath, this.DomainNodeConfiguration, this.O365Credentials, this.EwsCredentials, this.DC);
							prop.Show();
							this.Cursor = Cursors.Default;
							return;
						}
				}
			}

		}
		/// <summary>
		/// Enables Properties only when OnProperties would find an item, using the same
		/// selection-or-mouse-point lookup.
		/// </summary>
		private void OnMenuOpening(object sender, System.EventArgs e)
		{
			Point current_pos = Control.MousePosition;

			Office365Item oitem = null;
			if (m_result_list.SelectedItems.Count > 0) oitem = (Office365Item)m_result_list.SelectedItems[0];
			else oitem = (Office365Item)m_result_list.GetItemAt(m_result_list.PointToClient(m_current_mouseProsition).X, m_result_list.PointToClient(m_current_mouseProsition).Y);

			if (oitem == null)
			{
				m_menu_prop.Enabled = false;
				return;
			}
			m_menu_prop.Enabled = true;
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only components created by the designer are disposed here.
			if (disposing && (components != null))
			{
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailboxFindAndConfigure));
			this.m_main_tab = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.m_result_list = new System.Windows.Forms.ListView();
			this.m_col_name = new System.Windows.Forms.ColumnHeader();
			this.m_col_description = new System.Windows.Forms.ColumnHeader();
			this.m_col_location = new System.Windows.Forms.ColumnHeader();
			this.m_scope = new System.Windows.Forms.ComboBox();
			this.m_find = new System.Windows.Forms.Button();
			this.m_find_text = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.m_description_label = new System.Windows.Forms.Label();
			this.m_progress = new System.Windows.Forms.ProgressBar();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_properties_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_menu_groupadmin = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menu_prop = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menu_help = new System.Windows.Forms.ToolStripMenuItem();
			this.m_main_tab.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.m_properties_menu.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_main_tab
			// 
			resources.ApplyResources(this.m_main_tab, "m_main_tab");
			this.m_main_tab.Controls.Add(this.tabPage1);
			this.m_main_tab.Name = "m_main_tab";
			this.m_main_tab.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.m_result_list);
			this.tabPage1.Controls.Add(this.m_scope);
			this.tabPage1.Controls.Add(this.m_find);
			this.tabPage1.Controls.Add(this.m_find_text);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.m_description_label);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// m_result_list
			// 
			resources.ApplyResources(this.m_result_list, "m_result_list");
			this.m_result_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_col_name,
            this.m_col_description,
            this.m_col_location});
			this.m_result_list.ContextMenuStrip = this.m_properties_menu;
			this.m_result_list.FullRowSelect = true;
			this.m_result_list.HideSelection = false;
			this.m_result_list.MultiSelect = false;
			this.m_result_list.Name = "m_result_list";
			this.m_result_list.UseCompatibleStateImageBehavior = false;
			this.m_result_list.View = System.Windows.Forms.View.Details;
			this.m_result_list.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnListMouseClick);
			this.m_result_list.SelectedIndexChanged += new System.EventHandler(this.OnSelchange);
			this.m_result_list.DoubleClick += new System.EventHandler(this.OnResultDblClick);
			// 
			// m_col_name
			// 
			resources.ApplyResources(this.m_col_name, "m_col_name");
			// 
			// m_col_description
			// 
			resources.ApplyResources(this.m_col_description, "m_col_description");
			// 
			// m_col_location
			// 
			resources.ApplyResources(this.m_col_location, "m_col_location");
			// 
			// m_scope
			// 
			resources.ApplyResources(this.m_scope, "m_scope");
			this.m_scope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_scope.FormattingEnabled = true;
			this.m_scope.Name = "m_scope";
			// 
			// m_find
			// 
			resources.ApplyResources(this.m_find, "m_find");
			this.m_find.Name = "m_find";
			this.m_find.UseVisualStyleBackColor = true;
			this.m_find.Click += new System.EventHandler(this.OnFind);
			// 
			// m_find_text
			// 
			resources.ApplyResources(this.m_find_text, "m_find_text");
			this.m_find_text.Name = "m_find_text";
			this.m_find_text.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFindTextKeyDown);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// m_description_label
			// 
			resources.ApplyResources(this.m_description_label, "m_description_label");
			this.m_description_label.Name = "m_description_label";
			// 
			// m_progress
			// 
			resources.ApplyResources(this.m_progress, "m_progress");
			this.m_progress.Name = "m_progress";
			// 
			// m_ok
			// 
			resources.ApplyResources(this.m_ok, "m_ok");
			this.m_ok.Name = "m_ok";
			this.m_ok.UseVisualStyleBackColor = true;
			this.m_ok.Click += new System.EventHandler(this.OnOK);
			// 
			// m_properties_menu
			// 
			this.m_properties_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menu_groupadmin,
            this.toolStripSeparator1,
            this.m_menu_prop,
            this.toolStripMenuItem2,
            this.m_menu_help});
			this.m_properties_menu.Name = "m_properties_menu";
			resources.ApplyResources(this.m_properties_menu, "m_properties_menu");
			// 
			// m_menu_groupadmin
			// 
			resources.ApplyResources(this.m_menu_groupadmin, "m_menu_groupadmin");
			this.m_menu_groupadmin.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.wizard;
			this.m_menu_groupadmin.Name = "m_menu_groupadmin";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// m_menu_prop
			// 
			this.m_menu_prop.Image = global::Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.properties;
			resources.ApplyResources(this.m_menu_prop, "m_menu_prop");
			this.m_menu_prop.Name = "m_menu_prop";
			this.m_menu_prop.DropDownOpening += new System.EventHandler(this.OnMenuOpening);
			this.m_menu_prop.Click += new System.EventHandler(this.OnProperties);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			// 
			// m_menu_help
			// 
			this.m_menu_help.Name = "m_menu_help";
			resources.ApplyResources(this.m_menu_help, "m_menu_help");
			// 
			// MailboxFindAndConfigure
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_progress);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_main_tab);
			this.Name = "MailboxFindAndConfigure";
			this.m_main_tab.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.m_properties_menu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
