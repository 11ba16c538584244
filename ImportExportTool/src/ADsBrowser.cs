/*
 * A form that lets the user browse a directory tree from the global catalog root "GC:" and pick
 * one object, whose path and attributes the caller then reads. Call SetCredentials and set
 * Headline before InitBrowser; InitBrowser stores the search filter and builds the root node and
 * its first level. Deeper levels load only when a node is expanded, through a placeholder child.
 * Every directory access makes a new Fadsi2 and applies the stored credentials the same way. OK
 * stores the selected node's Address, which GetObjectPath returns and GetObjectAttribute opens
 * again.
 */
using System;
using System.Drawing;
using System.Resources;
using System.DirectoryServices;
using System.Windows.Forms;
using System.Security.Principal;

namespace Microsoft.ManagementConsole.OfficeMaster
{
	public class ADsBrowser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_label_selection;
		private System.Windows.Forms.TextBox m_information;
		private System.Windows.Forms.TextBox m_selection;
		private System.Windows.Forms.Button m_open;
		private System.Windows.Forms.Label m_label_information;
		private System.Windows.Forms.Button m_cancel;
		private System.Windows.Forms.ImageList m_imageList;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar m_progress;
		private System.Windows.Forms.TreeView m_tree;
		private System.Windows.Forms.TableLayoutPanel m_TablePanel;
		private System.Windows.Forms.Panel m_workPanel;
		private System.Windows.Forms.TabControl m_tabpages;
		private System.Windows.Forms.TabPage m_browse;
		private System.Windows.Forms.SplitContainer m_split_h;
		/// <summary>
		/// Replaces the window title when it is non-empty at the time LoadDialog runs.
		/// </summary>
		private string m_headline = "";
		/// <summary>
		/// Address given to the root node; InitBrowser sets it to "GC:".
		/// </summary>
		private string m_rootDN = "";
		/// <summary>
		/// The result: the chosen node's Address after OK, and empty after Cancel or after OK with
		/// no node selected.
		/// </summary>
		private string m_ObjectPath = "";
		/// <summary>
		/// Filter used in every one-level search made by SetNextLevel.
		/// </summary>
		private string m_filter = "";

		/// <summary>
		/// An empty username means no credentials; password and DC are applied only when a username
		/// is set, and the DC only when it is non-empty too.
		/// </summary>
		private string m_username = "";
		private string m_password = "";
		private string m_dc = "";

		/// <summary>
		/// The order of these Add calls sets the indexes used by ADTreeNode.SetImageAndInfo and
		/// LoadDialog (0 adm, 1 folder, 12 ad_domain, 19 public_folder), so inserting or reordering
		/// shifts every icon. White pixels are drawn transparent.
		/// </summary>
		public ADsBrowser()
		{
			this.m_imageList = new System.Windows.Forms.ImageList();
			this.m_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.m_imageList.TransparentColor = System.Drawing.Color.White;

			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.adm);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.folder);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.serversmallpic);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.conn_small);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.computer);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.priv);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.domain);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.group);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.org);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.rg);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.storegroup);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.pub);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ad_domain);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ou);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.user);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.recipient);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.mailbox);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.contact);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.distgroup);
			this.m_imageList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.public_folder);

			InitializeComponent();
		}

		/// <summary>
		/// Only stores the values; every later Fadsi2 reads them when it is created, so call this
		/// before InitBrowser for the first levels to load with them.
		/// </summary>
		public void SetCredentials(string Username, string Password, string DC)
		{
			m_username = Username;
			m_password = Password;
			m_dc = DC;
		}

		/// <summary>
		/// Unlike ADTreeNode's copy, it turns to the project resources only when the satellite
		/// lookup throws, not when that lookup finds no value.
		/// </summary>
		public string GetResourceString(string str)
		{
			ResourceManager RM = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);

			ResourceManager our_RM = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
			try
			{
				return (RM.GetString(str));
			}
			catch
			{
				try
				{
					return (our_RM.GetString(str));
				}
				catch
				{
					return "<?>";
				}
			}
		}

		/// <summary>
		/// The image list must be attached and the filter stored before LoadDialog, because the
		/// root and first-level nodes are built there with image indexes and the filter.
		/// </summary>
		public void InitBrowser(string Filter)
		{
			m_tree.ImageList = m_imageList;
			m_filter = Filter;
			m_rootDN = "GC:";
			LoadDialog();
		}

		/// <summary>
		/// Open stays disabled until a node is clicked. The root is built by hand, bold, with image
		/// 12, at m_rootDN, and its first level loads right away.
		/// </summary>
		private void LoadDialog()
		{
			//
			// initialize dialog
			//
			if (m_headline.Length > 0)
			{
				this.Text = m_headline;
			}

			m_open.Enabled = false;
			m_tree.ShowRootLines = false;
			m_tree.ShowPlusMinus = true;

			//
			// strings
			//
			m_label_information.Text = GetResourceString("ids_information") + ":";
			m_label_selection.Text = GetResourceString("ids_selection") + ":";
			m_cancel.Text = GetResourceString("ids_cancel");
			m_tabpages.TabPages[0].Text = GetResourceString("ids_browse_tab");

			//
			// create root of tree
			//

			ADTreeNode node = new ADTreeNode();
			// The root does not go through SetImageAndInfo, so its class, label and images are set
			// here directly.
			node.Text = GetTopLevelDomain();
			node.ObjectClass = "Domain";
			node.Information = "Top Level Domain";
			node.Address = m_rootDN;
			node.ImageIndex = 12;
			node.SelectedImageIndex = 12;
			Font boldfont = new Font(m_tree.Font.FontFamily, m_tree.Font.Size, FontStyle.Bold);
			node.NodeFont = boldfont;
			m_tree.Nodes.Add(node);

			//
			// populate one level down
			//
			SetNextLevel(node);
			// Level one is loaded directly instead of through a placeholder, then shown expanded.
			node.Expand();
		}

		/// <summary>
		/// Runs a base-scope search on "GC:" for objectClass=domainDNS. Only when there is exactly
		/// one result and it opens does it use that result's canonicalName with slashes removed, so
		/// "example.com/" becomes "example.com"; otherwise the fixed default label stays.
		/// </summary>
		private string GetTopLevelDomain()
		{
			string cn = "Organization / Top Level Domain";

			Fadsi2 _fadsi2 = new Fadsi2();

			// use credentials if provided
			if (m_username != "")
			{
				_fadsi2.SetCredentials(m_username, m_password);
				if (m_dc != "")
					_fadsi2.SetDomainControllers(m_dc);
			}

			string[] searchlist = _fadsi2.CreateSearchList("GC:", "objectClass=domainDNS", System.DirectoryServices.SearchScope.Base);

			if ((searchlist.Length == 1) && _fadsi2.OpenObject(searchlist[0]))
			{
				cn = _fadsi2.GetAttributeRefreshed("canonicalName").Replace("/", "");
				_fadsi2.CloseObject();
			}

			return cn;
		}

		/// <summary>
		/// Runs a one-level search under parent.Address with m_filter, then opens each result with
		/// its own Fadsi2 and adds a child node. The progress bar's maximum is the result count; it
		/// steps once per result, including results that fail to open and are skipped, and is reset
		/// to zero at the end.
		/// </summary>
		private void SetNextLevel(ADTreeNode parent)
		{
			Fadsi2 _fadsi2 = new Fadsi2();

			// use credentials if provided
			if (m_username != "")
			{
				_fadsi2.SetCredentials(m_username, m_password);
				if (m_dc != "")
					_fadsi2.SetDomainControllers(m_dc);
			}

			string[] searchlist = _fadsi2.CreateSearchList(parent.Address, m_filter, System.DirectoryServices.SearchScope.OneLevel);

			m_progress.Maximum = searchlist.Length;
			m_progress.Minimum = 0;

			foreach (string address in searchlist)
			{
				this.m_progress.Increment(1);

				Fadsi2 _fadsi3 = new Fadsi2();

				// use credentials if provided
				if (m_username != "")
				{
					_fadsi3.SetCredentials(m_username, m_password);
					if (m_dc != "")
						_fadsi3.SetDomainControllers(m_dc);
				}

				if (_fadsi3.OpenObject(address))
				{
					ADTreeNode node = new ADTreeNode();

					string[] classlist = _fadsi3.GetMultiValueAttributes("objectClass");
					string[] classes_can_create = _fadsi3.GetAllowedChildClasses();

					node.Address = address;
					// The last objectClass value is the class that decides the label and the icon.
					node.ObjectClass = classlist[classlist.Length - 1];
					// Domain objects show their canonical name without slashes; every other object
					// shows its name attribute.
					if (node.ObjectClass == "domainDNS")
					{
						node.Text = _fadsi3.GetAttributeRefreshed("canonicalName").Replace("/", "");
					}
					else
					{
						node.Text = _fadsi3.GetAttribute("name");
					}
					node.SetImageAndInfo();
					parent.Nodes.Add(node);

					// Add dummy node to indicate that there are child items
					ADTreeNode dummy = new ADTreeNode();
					dummy.Address = "";
					dummy.Dummy = true;
					dummy.SelectedImageIndex = 1;
					dummy.ImageIndex = 1;
					dummy.ObjectClass = "<dummy>";
					if (classes_can_create.Length > 2) // not only __Inherit
					{
						node.Nodes.Add(dummy);
					}
				}
			}
			m_progress.Value = 0;
		}

		/// <summary>
		/// Handles BeforeExpand. When the first child is the placeholder, it clears the children
		/// and loads the real level, so each level is fetched once; later expands find real
		/// children and keep them. The cast relies on this tree holding only ADTreeNode nodes.
		/// </summary>
		private void OnTreeItemExpanding(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			ADTreeNode parent = (ADTreeNode)(e.Node);
			// If the first child node is a dummy, fill in the list before expanding.
			if (parent != null)
			{
				if (((ADTreeNode)(parent.Nodes[0])).Dummy)
				{
					parent.Nodes.Clear();
					this.SetNextLevel(parent);
				}
			}
		}

		public string Headline
		{
			get
			{
				return m_headline;
			}
			set
			{
				m_headline = value;
			}
		}
		#region Events
		/// <summary>
		/// Setting DialogResult closes the form when it is shown modally; the caller then reads
		/// GetObjectPath.
		/// </summary>
		private void OnOK(object sender, System.EventArgs e)
		{
			this.m_ObjectPath = "";
			this.m_open.Enabled = false;
			// Get address of selected item
			ADTreeNode node = (ADTreeNode)m_tree.SelectedNode;
			if (node != null)
			{
				this.m_ObjectPath = node.Address;
			}
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Clears the path so GetObjectPath returns "" after Cancel.
		/// </summary>
		private void OnCancel(object sender, System.EventArgs e)
		{
			this.m_ObjectPath = "";
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// The TreeView Click event does not name a node, so the mouse position is hit-tested. A
		/// click on empty space changes nothing, and this is the only place Open is enabled.
		/// </summary>
		private void OnClickNodeItem(object sender, System.EventArgs e)
		{
			Point coordinate = this.m_tree.PointToClient(Control.MousePosition);
			ADTreeNode node = (ADTreeNode)this.m_tree.GetNodeAt(coordinate);
			if (node != null)
			{
				this.m_information.Text = node.Information;
				this.m_selection.Text = node.Text;
				this.m_open.Enabled = true;
			}
		}
		#endregion

		private string SimplifyDN(string Address)
		{
			string address = Address;

			if (address.Contains("LDAP://"))
			{
				int length = ("LDAP://").Length;
				address = address.Substring(length);
			}
			if (address.Contains("GC://"))
			{
				int length = ("GC://").Length;
				address = address.Substring(length);
			}
			string[] split = address.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
			return (split[0].Substring(3));
		}

		private string GetFqdn(string Address)
		{
			string address = Address;

			if (address.Contains("LDAP://"))
			{
				int length = ("LDAP://").Length;
				address = address.Substring(length);
			}
			if (address.Contains("GC://"))
			{
				int length = ("GC://").Length;
				address = address.Substring(length);
			}
			string[] split = address.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
			string result = "";

			foreach (string s in split)
			{
				string[] split_2 = s.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
				if (split_2.Length > 1)
				{
					if (result.Length > 0)
					{
						result = result + "." + split_2[1];
					}
					else
					{
						result = split_2[1];
					}
				}
			}

			return result;
		}

		public string GetObjectPath()
		{
			return m_ObjectPath;
		}

		/// <summary>
		/// Opens the stored path again with the stored credentials and reads one attribute; returns
		/// "" when the object cannot be opened.
		/// </summary>
		public string GetObjectAttribute(string Attribute)
		{

			Fadsi2 _fadsi2 = new Fadsi2();

			// use credentials if provided
			if (m_username != "")
			{
				_fadsi2.SetCredentials(m_username, m_password);
				if (m_dc != "")
					_fadsi2.SetDomainControllers(m_dc);
			}

			if (_fadsi2.OpenObject(m_ObjectPath))
				return _fadsi2.GetAttribute(Attribute);
			else
				return "";
		}

		private void OnCancel()
		{
		}

		private void OnOK()
		{
		}

		/// <summary>
		/// The tree uses OwnerDrawText, so this draws only the label. The background is the
		/// measured text width plus 3 pixels: highlight colour with white text for the selected
		/// node, ControlLightLight with black text otherwise. Text is drawn 2 pixels lower, and
		/// nodes without their own font, which is all but the bold root, use the tree's font.
		/// </summary>
		private void OnDrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			ADTreeNode node = (ADTreeNode)e.Node;
			Font nodeFont = node.NodeFont;
			Brush drawBrush = new SolidBrush(Color.Black);
			PointF point = new PointF(e.Bounds.Location.X, e.Bounds.Location.Y + 2);

			if (nodeFont == null)
				nodeFont = m_tree.Font;

			if ((node.IsSelected))
			{
				drawBrush = new SolidBrush(Color.White);
				SizeF rsize = e.Graphics.MeasureString(node.Text, nodeFont);
				e.Graphics.DrawRectangle(new Pen(SystemColors.Highlight), new Rectangle(e.Bounds.X, e.Bounds.Y, (int)rsize.Width + 3, e.Bounds.Height));
				e.Graphics.FillRectangle(new SolidBrush(SystemColors.Highlight), new Rectangle(e.Bounds.X, e.Bounds.Y, (int)rsize.Width + 3, e.Bounds.Height));
			}
			else
			{
				drawBrush = new SolidBrush(Color.Black);
				SizeF rsize = e.Graphics.MeasureString(node.Text, nodeFont);
				e.Graphics.DrawRectangle(new Pen(SystemColors.ControlLightLight), new Rectangle(e.Bounds.X, e.Bounds.Y, (int)rsize.Width + 3, e.Bounds.Height));
				e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlLightLight), new Rectangle(e.Bounds.X, e.Bounds.Y, (int)rsize.Width + 3, e.Bounds.Height));
			}

			e.Graphics.DrawString(node.Text, nodeFont, drawBrush, point);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADsBrowser));
			this.m_tree = new System.Windows.Forms.TreeView();
			this.m_TablePanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_workPanel = new System.Windows.Forms.Panel();
			this.m_label_information = new System.Windows.Forms.Label();
			this.m_label_selection = new System.Windows.Forms.Label();
			this.m_information = new System.Windows.Forms.TextBox();
			this.m_selection = new System.Windows.Forms.TextBox();
			this.m_cancel = new System.Windows.Forms.Button();
			this.m_open = new System.Windows.Forms.Button();
			this.m_progress = new System.Windows.Forms.ProgressBar();
			this.m_tabpages = new System.Windows.Forms.TabControl();
			this.m_browse = new System.Windows.Forms.TabPage();
			this.m_split_h = new System.Windows.Forms.SplitContainer();
			this.m_TablePanel.SuspendLayout();
			this.m_workPanel.SuspendLayout();
			this.m_tabpages.SuspendLayout();
			this.m_browse.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_split_h)).BeginInit();
			this.m_split_h.Panel1.SuspendLayout();
			this.m_split_h.Panel2.SuspendLayout();
			this.m_split_h.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tree
			// 
			this.m_tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tree.DrawMode = TreeViewDrawMode.OwnerDrawText;
			this.m_tree.HideSelection = false;
			this.m_tree.Location = new System.Drawing.Point(3, 3);
			this.m_tree.Name = "m_tree";
			this.m_tree.Size = new System.Drawing.Size(456, 210);
			this.m_tree.TabIndex = 0;
			this.m_tree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnTreeItemExpanding);
			this.m_tree.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.OnDrawNode);
			this.m_tree.Click += new System.EventHandler(this.OnClickNodeItem);
			// 
			// m_TablePanel
			// 
			this.m_TablePanel.ColumnCount = 1;
			this.m_TablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 462F));
			this.m_TablePanel.Controls.Add(this.m_tree, 0, 0);
			this.m_TablePanel.Controls.Add(this.m_workPanel, 0, 1);
			this.m_TablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TablePanel.Location = new System.Drawing.Point(3, 3);
			this.m_TablePanel.Name = "m_TablePanel";
			this.m_TablePanel.RowCount = 2;
			this.m_TablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 77.58007F));
			this.m_TablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.41993F));
			this.m_TablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_TablePanel.Size = new System.Drawing.Size(462, 279);
			this.m_TablePanel.TabIndex = 0;
			// 
			// m_workPanel
			// 
			this.m_workPanel.Controls.Add(this.m_label_information);
			this.m_workPanel.Controls.Add(this.m_label_selection);
			this.m_workPanel.Controls.Add(this.m_information);
			this.m_workPanel.Controls.Add(this.m_selection);
			this.m_workPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_workPanel.Location = new System.Drawing.Point(3, 219);
			this.m_workPanel.Name = "m_workPanel";
			this.m_workPanel.Size = new System.Drawing.Size(456, 57);
			this.m_workPanel.TabIndex = 1;
			// 
			// m_label_information
			// 
			this.m_label_information.AutoSize = true;
			this.m_label_information.Location = new System.Drawing.Point(3, 35);
			this.m_label_information.Name = "m_label_information";
			this.m_label_information.Size = new System.Drawing.Size(62, 13);
			this.m_label_information.TabIndex = 4;
			this.m_label_information.Text = "Information:";
			// 
			// m_label_selection
			// 
			this.m_label_selection.AutoSize = true;
			this.m_label_selection.Location = new System.Drawing.Point(3, 6);
			this.m_label_selection.Name = "m_label_selection";
			this.m_label_selection.Size = new System.Drawing.Size(54, 13);
			this.m_label_selection.TabIndex = 3;
			this.m_label_selection.Text = "Selection:";
			// 
			// m_information
			// 
			this.m_information.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_information.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.m_information.Location = new System.Drawing.Point(71, 31);
			this.m_information.Name = "m_information";
			this.m_information.ReadOnly = true;
			this.m_information.Size = new System.Drawing.Size(385, 20);
			this.m_information.TabIndex = 2;
			// 
			// m_selection
			// 
			this.m_selection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_selection.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.m_selection.Location = new System.Drawing.Point(71, 3);
			this.m_selection.Name = "m_selection";
			this.m_selection.ReadOnly = true;
			this.m_selection.Size = new System.Drawing.Size(385, 20);
			this.m_selection.TabIndex = 1;
			// 
			// m_cancel
			//			
			this.m_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
			this.m_cancel.Location = new System.Drawing.Point(258, 6);
			this.m_cancel.Name = "m_cancel";
			this.m_cancel.Size = new System.Drawing.Size(104, 23);
			this.m_cancel.TabIndex = 6;
			this.m_cancel.Text = "&Cancel";
			this.m_cancel.UseVisualStyleBackColor = true;
			this.m_cancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// m_open
			// 
			this.m_open.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
			this.m_open.Location = new System.Drawing.Point(368, 6);
			this.m_open.Name = "m_open";
			this.m_open.Size = new System.Drawing.Size(104, 23);
			this.m_open.TabIndex = 5;
			this.m_open.Text = "&OK";
			this.m_open.UseVisualStyleBackColor = true;
			this.m_open.Click += new System.EventHandler(this.OnOK);
			// 
			// m_progress
			// 
			this.m_progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_progress.Location = new System.Drawing.Point(0, 7);
			this.m_progress.Name = "m_progress";
			this.m_progress.Size = new System.Drawing.Size(252, 20);
			this.m_progress.TabIndex = 0;
			// 
			// m_tabpages
			// 
			this.m_tabpages.Controls.Add(this.m_browse);
			this.m_tabpages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabpages.Location = new System.Drawing.Point(0, 0);
			this.m_tabpages.Name = "m_tabpages";
			this.m_tabpages.SelectedIndex = 0;
			this.m_tabpages.Size = new System.Drawing.Size(476, 311);
			this.m_tabpages.TabIndex = 7;
			// 
			// m_browse
			// 
			this.m_browse.Controls.Add(this.m_TablePanel);
			this.m_browse.Location = new System.Drawing.Point(4, 22);
			this.m_browse.Name = "m_browse";
			this.m_browse.Padding = new System.Windows.Forms.Padding(3);
			this.m_browse.Size = new System.Drawing.Size(468, 285);
			this.m_browse.TabIndex = 0;
			this.m_browse.Text = "Browse";
			this.m_browse.UseVisualStyleBackColor = true;
			// 
			// m_split_h
			// 
			this.m_split_h.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_split_h.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.m_split_h.IsSplitterFixed = true;
			this.m_split_h.Location = new System.Drawing.Point(3, 3);
			this.m_split_h.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			this.m_split_h.Name = "m_split_h";
			this.m_split_h.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// m_split_h.Panel1
			// 
			this.m_split_h.Panel1.Controls.Add(this.m_tabpages);
			// 
			// m_split_h.Panel2
			// 
			this.m_split_h.Panel2.Controls.Add(this.m_cancel);
			this.m_split_h.Panel2.Controls.Add(this.m_open);
			this.m_split_h.Panel2.Controls.Add(this.m_progress);
			this.m_split_h.Size = new System.Drawing.Size(476, 350);
			this.m_split_h.SplitterDistance = 311;
			this.m_split_h.TabIndex = 8;
			// 
			// ADsBrowser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(482, 356);
			this.Controls.Add(this.m_split_h);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(490, 390);
			this.Name = "ADsBrowser";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Browse for Root Object";
			this.TopMost = true;
			this.m_TablePanel.ResumeLayout(false);
			this.m_workPanel.ResumeLayout(false);
			this.m_workPanel.PerformLayout();
			this.m_tabpages.ResumeLayout(false);
			this.m_browse.ResumeLayout(false);
			this.m_split_h.Panel1.ResumeLayout(false);
			this.m_split_h.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_split_h)).EndInit();
			this.m_split_h.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
