/*
 * Builds an MMC form-view control that lists the tool snap-ins registered as namespace extensions
 * and lets the user launch one. When MMC initializes the control, LoadPlugins reads extension
 * GUIDs from the registry and builds a PluginItem from each GUID's SnapIns key. Each item goes
 * into a list group, and its icon is appended to the shared image list that the owner-draw handler
 * reads by ImageIndex. Clicking an item stores its assembly path in the open-tool action's Tag.
 * Double-click, the context menu and ToolNodeView.OnSelectionAction load that assembly by
 * reflection and call its static StartToolDialog.
 */
using System;
using System.Text;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public partial class ToolNodeDialog : UserControl, IFormViewControl
    {
        protected ToolNodeView m_view;
        protected int m_count;
        /// <summary>
        /// Index 0 holds the image added in the constructor, and LoadPlugins appends one icon per
        /// plugin. OnDrawPluginItem looks icons up again through each item's ImageIndex.
        /// </summary>
        protected ImageList m_iList;

        /// <summary>
        /// Reused for every selection: OnItemClick overwrites its Tag with the selected plugin's
        /// assembly path, which ToolNodeView.OnSelectionAction casts to a string and loads.
        /// </summary>
        private Action m_action_opentool;

        public ToolNodeDialog()
        {
            InitializeComponent();
            m_iList = new ImageList();
            // The drawing code offsets text by the image width, so with 32-pixel icons the name
            // starts 42 pixels right of the item's left edge.
            m_iList.ImageSize = new Size(32, 32);
            m_iList.Images.Add(Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Connector_FAX);
            m_plugin_list.SmallImageList = m_iList;
            m_plugin_list.LargeImageList = m_iList;

            // Display text and description use the same resource key, and 17 is the image index.
            // The initial "opentool" Tag is replaced on the first item click.
            m_action_opentool = new Action(GetString("ids_open_tool"), GetString("ids_open_tool"), 17, "opentool");

            this.Dock = DockStyle.Fill;
        }
        
        /// <summary>
        /// Looks the key up in the satellite resource set first and falls back to the project
        /// resources only when that lookup throws. If both lookups throw, it returns the marker
        /// string instead of failing.
        /// </summary>
        public string GetString(string str)
        {
           
            System.Resources.ResourceManager r = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager nr = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
                
                return r.GetString(str);
            }
            catch
            {
                try
                {
                    return nr.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }


            #region IFormViewControl Members

        /// <summary>
        /// MMC calls this after construction, so the three groups added here come after the single
        /// group InitializeComponent loaded from resources. LoadPlugins relies on that order when
        /// it indexes Groups.
        /// </summary>
        void IFormViewControl.Initialize(FormView parentSelectionFormView)
        {
            m_view = (ToolNodeView)parentSelectionFormView;
            m_plugin_list.Groups.Add("StandardPlugins", GetString("ids_tools_standard"));
            m_plugin_list.Groups.Add("AdvancedPlugins", GetString("ids_tools_advanced"));
            m_plugin_list.Groups.Add("SpecialPlugins", GetString("ids_tools_more_advanced"));
            // Create the DetailsPane
            LoadPlugins();

            // Add Actions
            m_view.ActionsPaneItems.Clear();
            m_view.ActionsPaneItems.Add(new Action(GetString("ids_refresh"), GetString("ids_refresh") + ".", 11, "refresh"));

            m_plugin_list.LostFocus += new EventHandler(OnLostFocus);
        }
        private void LoadPlugins()
        {
            string[] Guids = GetDLL_GUIDs("{4aef5690-da44-4466-886c-0108eadb8410}");
            if (Guids == null)
            {
                SetObjectCount(0);
                return;
            }
            SetObjectCount(Guids.Length);

            foreach (String Guid in Guids)
            {
                PluginItem item = new PluginItem(Guid);
                // ExtensionType plus one picks the group: "0" gives 1, the first group added in
                // Initialize, and "1" gives 2. Anything else is clamped to 0, the resource-loaded
                // group; for example "5" gives 6 and "-3" gives -2.
                int GroupId = Convert.ToInt16(item.ExtensionType) + 1;
                if (GroupId > 2)
                {
                    GroupId = 0;
                }
                if (GroupId < 0)
                {
                    GroupId = 0;
                }
                item.Group = m_plugin_list.Groups[GroupId];
                // Taking Count - 1 right after the add gives the new icon's index, so the first
                // plugin gets 1 because index 0 is already used.
                Icon ico = item.Icon;
                m_iList.Images.Add(ico);
                item.ImageIndex = m_iList.Images.Count - 1;
                m_plugin_list.Items.Add(item);
            }
        }
        private string[] GetDLL_GUIDs(string Node)
        {
            RegistryKey RegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\MMC\\NodeTypes\\" + Node + "\\Extensions\\Namespace");
            if (RegKey != null)
            {
                return RegKey.GetValueNames();
            }
            return null;
        }
        private void SetObjectCount(int Count)
        {
            // 0 shows ids_object_count_1 with no number. 1 gives "1 " followed by
            // ids_object_count_2, and 5 gives "5 " followed by ids_object_count_3.
            switch (Count)
            {
                case 0:
                    m_objectcount.Text = GetString("ids_object_count_1");
                    break;
                case 1:
                    m_objectcount.Text = Count.ToString() + " " + GetString("ids_object_count_2");
                    break;
                default:
                    m_objectcount.Text = Count.ToString() + " " + GetString("ids_object_count_3");
                    break;
            }
        }
       
        /// <summary>
        /// Also wired to m_menu_open_tool. Loads the selected item's assembly, finds
        /// OfficeMasterSnapIn by full name and invokes its static StartToolDialog. Any failure,
        /// such as an empty path, is swallowed.
        /// </summary>
        private void OnToolDoubleClick(object sender, EventArgs e)
        {
            if (m_plugin_list.SelectedItems.Count > 0)
            {
                try
                {
                    Assembly asm = Assembly.LoadFile(((PluginItem)m_plugin_list.SelectedItems[0]).Path);
                    Type type = asm.GetType("Microsoft.ManagementConsole.OfficeMaster.OfficeMasterSnapIn");
                    MethodInfo mi = type.GetMethod("StartToolDialog");
                    mi.Invoke(null, null);
                }
                catch
                {
                }
            }
        }

       
       
        /// <summary>
        /// The list is owner-drawn, so this paints a background to the right of the icon, then the
        /// icon, then the name with the description 15 pixels below it.
        /// </summary>
        private void OnDrawPluginItem(object sender, DrawListViewItemEventArgs e)
        {
            PluginItem item = (PluginItem)e.Item;
            Point loc = e.Bounds.Location;
            FontStyle f = FontStyle.Regular;
            SolidBrush b = (SolidBrush)System.Drawing.SystemBrushes.WindowText;
            SolidBrush b2 = new SolidBrush(Color.Gray);
            if ((e.State & ListViewItemStates.Hot) == ListViewItemStates.Hot)
            {
                f = FontStyle.Underline;
                b = (SolidBrush)System.Drawing.SystemBrushes.HotTrack;
                 b2 = new SolidBrush(Color.LightGray);
            }
            // The fill starts 5 pixels past the icon, so with a 32-pixel icon it covers from x +
            // 37 to the right edge.
            if (item.Selected || e.State == ListViewItemStates.Focused)
            {
                Rectangle r = e.Bounds;
                r.X += m_iList.Images[item.ImageIndex].Width + 5;
                r.Width -= m_iList.Images[item.ImageIndex].Width + 5;
                e.Graphics.FillRectangle(SystemBrushes.Highlight,r);
                b = new SolidBrush(Color.White);
                 b2 = new SolidBrush(Color.White);
            }
            else
            {
                Rectangle r = e.Bounds;
                r.X += m_iList.Images[item.ImageIndex].Width + 5;
                r.Width -= m_iList.Images[item.ImageIndex].Width + 5;
                e.Graphics.FillRectangle(new SolidBrush(Color.White), r);
            }
            Image img = m_iList.Images[item.ImageIndex];
            if (item.Selected || e.State == ListViewItemStates.Focused)
            {
                System.Drawing.Imaging.ImageAttributes orgAttributes = new System.Drawing.Imaging.ImageAttributes();
                // Scales red and green by 0.5 and blue by 0.55, then adds 0.2, 0.2 and 0.35,
                // leaving alpha unchanged. White (1,1,1) becomes (0.7,0.7,0.9) and black becomes
                // (0.2,0.2,0.35).
                System.Drawing.Imaging.ColorMatrix grayMatrix = new System.Drawing.Imaging.ColorMatrix(
                                                                          new float[][]{
                                                                                                new float[] {.5F, 0, 0, 0, 0},
                                                                                                new float[] {0, .5F, 0, 0, 0},
                                                                                                new float[] {0, 0, .55F, 0, 0},
                                                                                                new float[] {0, 0, 0, 1, 0},
                                                                               new float[] {0.2F, .2F, 0.35F, 0, 1.0F}});
                orgAttributes.SetColorMatrix(grayMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
                loc.X += m_iList.Images[item.ImageIndex].Width + 10;
                loc.Y += 2;
                Rectangle r = e.Bounds;
                r.Width = img.Width;
                e.Graphics.DrawImage(img, r, 0, 0, img.Width, img.Height, System.Drawing.GraphicsUnit.Pixel, orgAttributes);
            }
            else
            {
                loc.X += m_iList.Images[item.ImageIndex].Width + 10;
                loc.Y += 2;
                Rectangle r = e.Bounds;
                r.Width = img.Width;
                e.Graphics.DrawImage(m_iList.Images[item.ImageIndex], r.Location);
            }
            e.Graphics.DrawString(item.DisplayName, new Font("verdana", 8.5F, f), b, loc);
            loc.Y += 15;
            e.Graphics.DrawString(item.Description, new Font("verdana", 8.5F, FontStyle.Regular), b2, loc);

        }

      

        private void OnResize(object sender,EventArgs e)
        {
            // Keeps the single header-less column just inside the list, for example 390 pixels
            // wide for a 400-pixel list.
            m_plugin_list.Columns[0].Width = m_plugin_list.Width - 10;
        }

        /// <summary>
        /// SelectedItems[0] throws when nothing is selected, and the catch below swallows that
        /// exception.
        /// </summary>
        private void OnItemClick(object sender,EventArgs e)
        {
            try
            {
                PluginItem item = (PluginItem)m_plugin_list.SelectedItems[0];
                if (item != null)
                {
                    // Acts only while the view has no selection object. Update stores the GUID
                    // string as that object, then the open-tool action and a separator are added
                    // and the Tag is set to the assembly path.
                    if (m_view.SelectionData.SelectionObject == null)
                    {
                        m_view.SelectionData.Update(item.GUID, false, null, null);
                        m_view.SelectionData.DisplayName = item.DisplayName;
                        m_view.SelectionData.ActionsPaneItems.Add(m_action_opentool);
                        m_view.SelectionData.ActionsPaneItems.Add(new ActionSeparator());
                        m_action_opentool.Tag = item.Path;
                    }
                }
            }
            catch
            {
            }
        }
        private void OnMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Hit-tests at the cursor in list coordinates, so opening the menu over empty space
            // disables the open-tool item.
            PluginItem item = (PluginItem)m_plugin_list.GetItemAt(m_plugin_list.PointToClient(Control.MousePosition).X, m_plugin_list.PointToClient(Control.MousePosition).Y);
            if (item == null)
            {
                m_menu_open_tool.Enabled = false;
            }
            else
            {
                m_menu_open_tool.Enabled = true;
            }
        }
        private void OnLostFocus(object sender, EventArgs e)
        {
             
            if (m_plugin_menu.IsDropDown != false)
            {
                m_plugin_menu.Close(ToolStripDropDownCloseReason.AppFocusChange);
            }
        }
        #endregion

        
    }
    public class PluginItem : ListViewItem
    {
        protected Icon m_icon;
        protected string m_displayname = "";
        protected string m_path = "";
        protected string m_guid = "";
        protected string m_iconpath = "";
        protected string m_description = "";
        protected string m_ext_type = "";
        /// <summary>
        /// Reads values from HKLM\SOFTWARE\Microsoft\MMC\SnapIns\&lt;GUID&gt;. Each missing value
        /// defaults to empty, and ExtensionType defaults to "0".
        /// </summary>
        public PluginItem(string GUID) : base()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\MMC\\SnapIns\\" + GUID);
            if (key != null)
            {
                m_displayname = (string)key.GetValue("NameString", "");
                m_description = (string)key.GetValue("Description", "");
                m_iconpath = (string)key.GetValue("IconIndirect", "");
                m_path = (string)key.GetValue("ApplicationBase", "");
                m_ext_type = (string)key.GetValue("ExtensionType", "0");
                // The module name is appended only when ApplicationBase is set, so C:\Tools plus
                // Tool.dll gives C:\Tools\Tool.dll. Without a base the path stays empty.
                if (m_path.Length > 0)
                {
                    m_path += "\\";
                    m_path += (string)key.GetValue("ModuleName", "");
                }
                m_guid = GUID;
                key.Close();
                this.Text = m_displayname;
                this.ImageIndex = 0;
                m_icon = GetIcon();
            }
            else
            {
                // Without a registry key the item still appears, with placeholder text naming the
                // GUID, extension type "0" and the project's Error icon.
                m_displayname = "Unknown SnapIn";
                m_description = "The SnapIn " + GUID + " cannot be loaded.";
                m_iconpath = "";
                m_path = "";
                m_ext_type = "0";
                m_guid = GUID;
                this.Text = m_displayname;
                this.ImageIndex = 0;
                
                m_icon = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.Error;
            }
        }
        public string GUID
        {
            get { return m_guid; }
        }
        public string DisplayName
        {
            get { return m_displayname; }
        }
        public string Description
        {
            get { return m_description; }
        }
        public string Path
        {
            get { return m_path; }
        }
        public string IconPath
        {
            get { return m_iconpath; }
        }
        public string ExtensionType
        {
            get { return m_ext_type; }
        }
        public Icon Icon
        {
            get { return m_icon; }
        }

        /// <summary>
        /// Loads the assembly at m_path and invokes the static GetIcon of its OfficeMasterSnapIn
        /// type. Returns MailboxIcon when that call returns null or any step throws.
        /// </summary>
        private Icon GetIcon()
        {
            try
            {
                Assembly asm = Assembly.LoadFile(m_path);
                Type type = asm.GetType("Microsoft.ManagementConsole.OfficeMaster.OfficeMasterSnapIn");
                MethodInfo mi = type.GetMethod("GetIcon");
                Icon icon = (Icon)mi.Invoke(null, null);
                if (icon != null)
                {
                    return icon;
                }
                else
                {
                    return Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.MailboxIcon;
                }
            }
            catch
            {
                return Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.MailboxIcon;
            }

        }
    }


    [NodeType("4AEF5690-DA44-4466-886C-0108EADB8411",
            Description = "OfficeMaster Tools Node")]
    public class ToolsNode : ScopeNode
    {
        public ToolsNode()
            : base(true)
        {

            
            this.DisplayName = "Tools";
            SelectedImageIndex = 15;
            ImageIndex = 15;
            // MMC creates the named view and control types, and the control's
            // IFormViewControl.Initialize then receives the view and fills the list.
            FormViewDescription iipFormViewDescription = new FormViewDescription();
            iipFormViewDescription.DisplayName = "OfficeMaster Tools";
            iipFormViewDescription.ViewType = typeof(ToolNodeView);
            iipFormViewDescription.ControlType = typeof(ToolNodeDialog);
            ViewDescriptions.Add(iipFormViewDescription);
            ViewDescriptions.DefaultIndex = 0;
        }
    }
    public class ToolNodeView : FormView
    {
        ToolNodeDialog dialog;

        public ToolNodeView()
        {
        }
        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);
            dialog = (ToolNodeDialog)Control;
            Refresh();

        }
        protected void Refresh()
        {
        }
        protected override void OnSelectionAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
            base.OnSelectionAction(action, status);
            try
            {
                // Tag holds the path stored by ToolNodeDialog.OnItemClick. The load and the
                // StartToolDialog call match the dialog's double-click handler, and any exception
                // is swallowed.
                Assembly asm = Assembly.LoadFile((string)action.Tag);
                Type type = asm.GetType("Microsoft.ManagementConsole.OfficeMaster.OfficeMasterSnapIn");
                MethodInfo mi = type.GetMethod("StartToolDialog");
                mi.Invoke(null, null);
            }
            catch
            {
            }
        }
    }
}
