/*
 * A Windows Forms dialog that searches the directory configuration partition for gateway-related
 * objects, lists them by group, shows a diagnosis for the selected one, and lets the user recreate
 * missing settings objects or delete an object tree. OnRefresh runs the Get methods, which fill
 * m_objects with ADObjectItem entries. A click or refresh passes the selected item to SetInfo,
 * which fills m_info through SetInfoRow and GetValue and decides whether Repair is enabled.
 * OnRepair and OnRemove act on that same selection through Fadsi2 and then redraw the info list.
 * Each step is reported to m_log by AddLogText, and Save Log writes that list to a text file.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Forms;
    using System.Data;
    using System.Text;
    using System.IO;
    using System.Resources;
    using System.DirectoryServices;

    /// <summary>
    /// Every handler works on the single selection of m_objects, which MultiSelect = false keeps to
    /// at most one item.
    /// </summary>
    public class ToolDialog : Form
    {
        /// <summary>
        /// Shared by the log, info and object lists, so an image index means the same picture in
        /// all three; LogType casts, the Get methods and SaveLogFile all rely on its positions.
        /// </summary>
        private ImageList m_ilist;
        private IContainer components;
        private ListView m_log;
        private ColumnHeader m_col1;
        private Button m_ok;
        private TextBox textBox2;
        private ListView m_objects;
        private ColumnHeader m_object_col;
        private ListView m_info;
        private ColumnHeader m_info_col;
        private Button m_repair;
        private Button m_remove;
        private Button m_refresh;
        private Button m_save_log;
        private Button m_clear_log;
        private ColumnHeader m_info_col_2;
        private TableLayoutPanel m_main_table;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private SplitContainer m_main_splitcontainer;

        #region Initialisation

        /// <summary>
        /// InitializeComponent must run first because it creates the list views that the image list
        /// is attached to below.
        /// </summary>
        public ToolDialog()
        {
            InitializeComponent();

            // Prepare image list for log, info and object lists

            m_ilist = new ImageList();

            // Images are shown at 17x17 with 32-bit colour, and white pixels are drawn
            // transparent.
            m_ilist.ImageSize = new Size(17, 17);
            m_ilist.ColorDepth = ColorDepth.Depth32Bit;
            m_ilist.TransparentColor = Color.White;

            // Order is significant: positions 0 to 2 are the icons selected by casting LogType, 3
            // to 7 are the icons the Get methods give each object group, and 10 is the blank image
            // SetInfoRow uses for continuation rows. Append new images rather than inserting them.
            m_ilist.Images.Add(Properties.Resources.info);
            m_ilist.Images.Add(Properties.Resources.warning);
            m_ilist.Images.Add(Properties.Resources.error);
            m_ilist.Images.Add(Properties.Resources.conn_small);
            m_ilist.Images.Add(Properties.Resources.Connector_INFO_sm);
            m_ilist.Images.Add(Properties.Resources.conn_small);
            m_ilist.Images.Add(Properties.Resources.org);
            m_ilist.Images.Add(Properties.Resources.error);
            m_ilist.Images.Add(Properties.Resources.conn_small);
            m_ilist.Images.Add(Properties.Resources.conn_small);
            m_ilist.Images.Add(Properties.Resources.Dummy);


            m_log.SmallImageList = m_ilist;
            m_info.SmallImageList = m_ilist;
            m_objects.SmallImageList = m_ilist;

            // Application started

            AddLogText(LogType.LogTypeInfo, "Program started.");

            // Runs the first directory scan and selects the first object before the form is shown,
            // so the dialog opens already filled.
            OnRefresh(null, null);
        }

        #endregion

        #region Language support

        /// <summary>
        /// Looks a key up in the satellite resources first and falls back to the project resources;
        /// "&lt;?&gt;" is returned only when both lookups throw.
        /// </summary>
        public string GetString(string str)
        {
            ResourceManager tmp_resource;
            ResourceManager lib_resource;

            // Both managers are created on every call, so each lookup pays that setup cost.
            tmp_resource = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", GetType().Assembly);
            lib_resource = Properties.Resources.ResourceManager;

            try
            {
                return tmp_resource.GetString(str);
            }
            catch
            {
                try
                {
                    return lib_resource.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }
        #endregion

        #region Log management

        /// <summary>
        /// Appends one row whose icon is the LogType value used as an image index, then scrolls to
        /// it; SaveLogFile later turns that index back into a text prefix.
        /// </summary>
        private void AddLogText(LogType Type, String Text)
        {
            ListViewItem item;

            item = this.m_log.Items.Add(Text, (int)Type);
            try
            {
                // Errors from scrolling are ignored so that logging can never interrupt the
                // caller.
                item.EnsureVisible();
            }
            catch
            {
            }
        }
        #endregion

        #region Fetch object list from AD
        /// <summary>
        /// Each Get method below follows the same pattern. It runs one LDAP filter over the
        /// configuration context with subtree scope, skips empty result strings, and adds one
        /// ADObjectItem per path to a fixed list group with a fixed icon.
        /// </summary>
        private void GetBaseNodes()
        {
            String filter;
            String[] tmp;
            Fadsi2 fad;
            ADObjectItem item;

            filter = "(&(objectClass=container)(cn=Priroza electronic UMS))";
            fad = new Fadsi2();
            // The returned array holds one entry per match; empty entries are skipped below rather
            // than turned into items.
            tmp = fad.CreateSearchList(fad.GetConfigurationContext(), filter, SearchScope.Subtree);

            foreach (String str in tmp)
            {
                if (str.Length > 0)
                {
                    item = new ADObjectItem(str);
                    item.Group = this.m_objects.Groups["m_group_basenode"];
                    // Icon 4 marks base nodes in the object list.
                    item.ImageIndex = 4;
                    m_objects.Items.Add(item);
                }
            }
        }

        private void GetConnectors()
        {
            String filter;
            String[] tmp;
            Fadsi2 fad;
            ADObjectItem item;


            // \28 and \29 are the LDAP escapes for literal parentheses, so a match needs a cn such
            // as "Connector for SMS (x)" with any text between the brackets. SMTP routing
            // connectors are matched only for UMS, mail gateways for FAX, SMS and Voice.
            filter = @"(|(&(objectClass=msExchRoutingSMTPConnector)(cn=Connector for UMS \28*\29))(&(objectClass=mailgateway)(|(cn=Connector for FAX \28*\29)(cn=Connector for SMS \28*\29)(cn=Connector for Voice \28*\29))))";
            fad = new Fadsi2();
            tmp = fad.CreateSearchList(fad.GetConfigurationContext(), filter, SearchScope.Subtree);

            foreach (String str in tmp)
            {
                if (str.Length > 0)
                {
                    item = new ADObjectItem(str);
                    item.Group = this.m_objects.Groups["m_group_connector"];
                    // Icon 3 marks connectors.
                    item.ImageIndex = 3;
                    m_objects.Items.Add(item);
                }
            }
        }

        private void GetGatewayNodes()
        {
            String filter;
            String[] tmp;
            Fadsi2 fad;
            ADObjectItem item;

            // Matches containers with the same connector-style names as GetConnectors, so a
            // connector and its gateway node can both appear, in separate groups.
            filter = @"(&(objectClass=container)(|(cn=Connector for UMS \28*\29)(cn=Connector for FAX \28*\29)(cn=Connector for SMS \28*\29)(cn=Connector for Voice \28*\29)))";
            fad = new Fadsi2();
            tmp = fad.CreateSearchList(fad.GetConfigurationContext(), filter, SearchScope.Subtree);

            foreach (String str in tmp)
            {
                if (str.Length > 0)
                {
                    item = new ADObjectItem(str);
                    item.Group = this.m_objects.Groups["m_group_gatewaynode"];
                    // Icon 5 marks gateway nodes.
                    item.ImageIndex = 5;
                    m_objects.Items.Add(item);
                }
            }
        }

        private void GetAddressTypes()
        {
            String filter;
            String[] tmp;
            Fadsi2 fad;
            ADObjectItem item;

            // Address types are matched by cn prefix: "FAX:" and "SMS:" with a colon, and "VOX"
            // without one.
            filter = "(&(objectClass=addrType)(|(cn=FAX:*)(cn=SMS:*)(cn=VOX*)))";
            fad = new Fadsi2();
            tmp = fad.CreateSearchList(fad.GetConfigurationContext(), filter, SearchScope.Subtree);

            foreach (String str in tmp)
            {
                if (str.Length > 0)
                {
                    item = new ADObjectItem(str);
                    item.Group = this.m_objects.Groups["m_group_addresstypes"];
                    // Icon 6 marks address types.
                    item.ImageIndex = 6;
                    m_objects.Items.Add(item);
                }
            }
        }

        private void GetDisplaySpecifier()
        {
        }

        private void GetZombies()
        {
            String filter;
            String[] tmp;
            Fadsi2 fad;
            ADObjectItem item;

            // Matches any of five object classes whose cn contains "CNF:", the marker the
            // directory gives objects whose names collided during replication. Such an object is
            // therefore listed in this group as well as in any class-specific group whose filter
            // it matches.
            filter = @"(&(|(objectClass=addrType)(objectClass=mailGateway)(objectClass=container)(objectClass=msExchRoutingSMTPConnector)(objectClass=msExchSmtpReceiveConnector))(cn=*CNF:*))";
            fad = new Fadsi2();
            tmp = fad.CreateSearchList(fad.GetConfigurationContext(), filter, SearchScope.Subtree);

            foreach (String str in tmp)
            {
                if (str.Length > 0)
                {
                    item = new ADObjectItem(str);
                    item.Group = this.m_objects.Groups["m_group_zombie"];
                    // Icon 7 marks these objects.
                    item.ImageIndex = 7;
                    m_objects.Items.Add(item);
                }
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// Rebuilds the whole object list and then tries to reselect the previously selected
        /// position. The selection is kept by index, not by object, so after the directory changes
        /// the same index can point to a different object.
        /// </summary>
        private void OnRefresh(Object sender, EventArgs e)
        {
            int currObj;


            // Read before Clear, because clearing drops the selection.
            currObj = GetSelectedObjectIndex();

            // BeginUpdate/EndUpdate suppress repainting while five searches add items one at a
            // time.
            m_objects.BeginUpdate();
            m_objects.Items.Clear();

            GetBaseNodes();
            GetConnectors();
            GetGatewayNodes();
            GetAddressTypes();
            GetDisplaySpecifier();
            GetZombies();
            m_objects.EndUpdate();

            // Restore selection in object list

            try
            {
                // With nothing selected, the first item is chosen. If the new list is empty, or
                // shorter than the old index, the indexer throws and the catch below leaves the
                // info area as it was.
                if (currObj == -1)
                {
                    m_objects.Items[0].Selected = true;
                    SetInfo((ADObjectItem)m_objects.Items[0]);
                }
                else
                {
                    m_objects.Items[currObj].Selected = true;
                    SetInfo((ADObjectItem)m_objects.Items[currObj]);
                    m_objects.Items[currObj].EnsureVisible();
                }

            }

            catch
            {
            }

            // Logged even when searches returned nothing, since the Get methods do not report
            // failure here.
            AddLogText(LogType.LogTypeInfo, "Active Directory scan complete.");

            // Refreshes the info area again from whatever ended up selected.
            OnItemClick(null, null);
        }

        #endregion

        #region Information Area

        /// <summary>
        /// Returns the single selected index, or -1 when the selection is empty and indexing
        /// SelectedIndices throws.
        /// </summary>
        private int GetSelectedObjectIndex()
        {
            try
            {
                return m_objects.SelectedIndices[0];
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Handles clicks on the object list and refreshes after a scan. An empty selection makes
        /// SelectedItems[0] throw, which is swallowed, so the info area keeps its old contents.
        /// </summary>
        private void OnItemClick(Object sender, EventArgs e)
        {
            try
            {
                ADObjectItem item;

                item = (ADObjectItem)m_objects.SelectedItems[0];

                if (item != null) SetInfo(item);

            }
            catch
            {
            }

        }

        /// <summary>
        /// Rebuilds the info list for one object. Repair starts disabled and is re-enabled only in
        /// the two cases below where missing settings can be recreated.
        /// </summary>
        private void SetInfo(ADObjectItem Item)
        {
            this.m_info.Items.Clear();
            this.m_repair.Enabled = false;

            // The first two rows are the same for every object type: its display name and its type
            // name.
            SetInfoRow(LogType.LogTypeInfo, GetString("ids_object"), Item.Displayname);
            SetInfoRow(LogType.LogTypeInfo, GetString("ids_description_"), Item.TypeName);

            switch (Item.ItemType)
            {
                case ADObjectType.BaseNode:
                    // Get Base Node specific information

                    if (Item.Settings_Exist)
                    {
                        // GetValue pulls the DIR entry out of the item's stored settings values.
                        SetInfoRow(LogType.LogTypeInfo, GetString("ids_base_directory"), GetValue(Item.Values, "DIR"));
                    }
                    else
                    {
                        SetInfoRow(LogType.LogTypeInfo, GetString("ids_information_"), GetString("ids_settings_error"));
                        SetInfoRow(LogType.LogTypeWarning, GetString("ids_recommend"), GetString("ids_repair"));
                        // A base node without settings is always repairable, because
                        // RepairBaseNode needs nothing beyond the node's own path.
                        this.m_repair.Enabled = true;

                    }
                    break;

                case ADObjectType.GatewayNode:

                    // Four outcomes from two flags. With settings and a correspondent, the server
                    // values are shown. With settings but no correspondent, removal is suggested.
                    // Without settings but with a correspondent, repair is offered. With neither,
                    // both problems are shown as errors and removal is suggested.
                    if (Item.Settings_Exist)
                    {
                        if (Item.CorrespondExist)
                        {
                            SetInfoRow(LogType.LogTypeInfo, "Exchange Server:", GetValue(Item.Values, "MSX"));
                            SetInfoRow(LogType.LogTypeInfo, "Messaging Server:", GetValue(Item.Values, "LOC"));
                        }
                        else
                        {
                            SetInfoRow(LogType.LogTypeInfo, GetString("ids_error_"), GetString("ids_correspond_error"));
                            SetInfoRow(LogType.LogTypeWarning, GetString("ids_recommend"), GetString("ids_remove"));
                        }
                    }
                    else
                    {
                        if (Item.CorrespondExist)
                        {
                            SetInfoRow(LogType.LogTypeInfo, GetString("ids_information_"), GetString("ids_settings_error"));
                            SetInfoRow(LogType.LogTypeWarning, GetString("ids_recommend"), GetString("ids_repair"));
                            // Repair is offered only when the correspondent exists, since
                            // RepairGatewayNode needs server and organization names taken from the
                            // object.
                            this.m_repair.Enabled = true;
                        }
                        else
                        {
                            SetInfoRow(LogType.LogTypeInfo, GetString("ids_information_"), GetString("ids_settings_error"));
                            SetInfoRow(LogType.LogTypeError, GetString("ids_error_"), GetString("ids_correspond_error"));
                            SetInfoRow(LogType.LogTypeError, GetString("ids_recommend"), GetString("ids_remove"));
                        }
                    }
                    break;

                case ADObjectType.Connector:

                    // A connector with no address spaces shows only the two common rows.
                    if (Item.AddressSpace != null)
                    {
                        int no;

                        no = 1;

                        foreach (String str in Item.AddressSpace)
                        {
                            // Only the first address space gets the label. Later rows pass an
                            // empty label, which SetInfoRow draws as a continuation row with the
                            // blank icon.
                            if (no == 1)
                            {
                                SetInfoRow(LogType.LogTypeInfo, GetString("ids_address_spaces"), str);
                            }
                            else
                            {
                                SetInfoRow(LogType.LogTypeInfo, "", str);
                            }

                            no++;

                        }
                    }

                    break;

                case ADObjectType.Zombie:
                    SetInfoRow(LogType.LogTypeInfo, GetString("ids_information_"), GetString("ids_repl_error"));
                    // The second value is a link, so SetInfoRow styles it as one and
                    // OnDoubleClickInfoItem can open it.
                    SetInfoRow(LogType.LogTypeInfo, GetString("ids_information_"), "http://technet.microsoft.com/en-us/library/bb727059.aspx#EAAA");
                    SetInfoRow(LogType.LogTypeError, GetString("ids_recommend"), GetString("ids_remove"));
                    break;

                case ADObjectType.AddressType:
                case ADObjectType.DisplaySpecifier:
                    break;
            }
        }

        /// <summary>
        /// Finds the first entry that contains "Attribute=" and returns its text from index 4 on.
        /// That is the value part for a three-letter key at the start, for example "DIR=C:\x" gives
        /// "C:\x". The stored markers ~E and ~D are shown as localized "empty" and "default"
        /// labels.
        /// </summary>
        private String GetValue(String[] Source, String Attribute)
        {
            // Null or empty arrays give an empty string, while an array without the key gives the
            // "attribute error" text below.
            if (Source == null) return "";
            if (Source.Length == 0) return "";

            foreach (String value in Source)
            {
                // Contains, not StartsWith, so the key may also match inside another entry's text;
                // the first hit in array order wins.
                if (value.Contains(Attribute + "="))
                {
                    if (value.Substring(4) == "~E")
                    {
                        return GetString("ids_empty_val");
                    }

                    if (value.Substring(4) == "~D")
                    {
                        return GetString("ids_default_val");
                    }

                    return value.Substring(4);
                }
            }

            return GetString("ids_attr_error");
        }

        private void SetInfoRow(LogType Type, String Information, String Value)
        {
            if (Information.Length > 0)
            {
                ListViewItem item;
                ListViewItem.ListViewSubItem subitem;

                item = m_info.Items.Add(Information, (int)Type);
                subitem = item.SubItems.Add(Value);

                if (Value.Contains("http://"))
                {
                    Font font;

                    // Without turning off UseItemStyleForSubItems, the subitem font and colour set
                    // below would be overridden by the row style.
                    item.UseItemStyleForSubItems = false;
                    font = new Font(subitem.Font.FontFamily, subitem.Font.SizeInPoints, FontStyle.Underline);
                    subitem.Font = font;
                    subitem.ForeColor = Color.Blue;
                    // The format string from ids_technical_information receives the URL as {0},
                    // and the "open link" hint follows on a second line.
                    item.ToolTipText = String.Format(GetString("ids_technical_information"), Value) + "\n" + this.GetString("ids_openlink");

                }
            }
            else
            {
                this.m_info.Items.Add(Information, 10).SubItems.Add(Value);
            }
        }


        private void OnDoubleClickInfoItem(Object sender, EventArgs e)
        {
            try
            {
                String url;

                url = this.m_info.SelectedItems[0].SubItems[1].Text;

                if (url.Contains("http://"))
                {
                    Process.Start("iexplore.exe", url);
                }

            }
            catch
            {
            }


        }
        #endregion

        #region Repair / Remove

        /// <summary>
        /// Returns the selected ADObjectItem, or null when nothing is selected.
        /// </summary>
        private ADObjectItem GetSelectedObject()
        {
            int index;

            index = GetSelectedObjectIndex();

            if (index != -1)
            {
                return (ADObjectItem)this.m_objects.Items[index];
            }
            else return null;
        }


        /// <summary>
        /// Only base nodes and gateway nodes can be repaired. After a repair, SetInfo redraws the
        /// diagnosis from the item's refreshed state, so the Repair button disables itself once the
        /// settings exist.
        /// </summary>
        private void OnRepair(Object sender, EventArgs e)
        {
            ADObjectItem item;

            item = this.GetSelectedObject();

            if (item != null)
            {
                switch (item.ItemType)
                {
                    case ADObjectType.BaseNode:
                        this.RepairBaseNode(item);
                        SetInfo(item);
                        break;

                    case ADObjectType.GatewayNode:
                        this.RepairGatewayNode(item);
                        SetInfo(item);
                        break;

                    // Reachable only through the button, which SetInfo enables just for the two
                    // handled types.
                    default:
                        this.AddLogText(LogType.LogTypeError, "This object repair is not implemented.");
                        break;

                }
            }

        }

        /// <summary>
        /// Deletes the selected object and everything below it, after a Yes/No confirmation. Each
        /// stage is logged, and the last error text from Fadsi2 is logged on failure.
        /// </summary>
        private void OnRemove(Object sender, EventArgs e)
        {
            ADObjectItem Item;

            Item = GetSelectedObject();

            AddLogText(LogType.LogTypeInfo, "Remove Object request.");

            if (Item != null)
            {
                AddLogText(LogType.LogTypeInfo, "Object: " + Item.Path);
                AddLogText(LogType.LogTypeInfo, "Asking for removal.");

                if (MessageBox.Show(GetString("ids_question_removal"), GetString("ids_object_removal"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Fadsi2 fad;

                    AddLogText(LogType.LogTypeInfo, "Removal confirmed by user.");

                    fad = new Fadsi2();

                    // The object must be opened before DeleteRecursive can act on it.
                    if (fad.OpenObject(Item.Path))
                    {
                        try
                        {
                            // Exceptions from the delete are swallowed, leaving the list unchanged
                            // and nothing logged about the failure.
                            if (fad.DeleteRecursive())
                            {
                                AddLogText(LogType.LogTypeInfo, "Object successfully removed.");

                                // Delete object from view, and select previous item
                                try
                                {
                                    int index;

                                    // The previous position is computed before Remove, because a
                                    // removed ListViewItem no longer reports its old index.
                                    index = Item.Index - 1;
                                    m_objects.Items.Remove(Item);

                                    // After removing the first item (index -1), nothing is left to
                                    // select, so the info area is emptied and Repair disabled.
                                    if (index >= 0)
                                    {
                                        m_objects.Items[index].Selected = true;
                                        SetInfo((ADObjectItem)m_objects.Items[index]);
                                    }
                                    else
                                    {
                                        this.m_info.Items.Clear();
                                        this.m_repair.Enabled = false;
                                    }

                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                AddLogText(LogType.LogTypeError, "Object removal failed.");
                                AddLogText(LogType.LogTypeError, fad.GetLastErrorMessage());
                            }
                        }
                        catch
                        {
                        }


                    }
                    else
                    {
                        AddLogText(LogType.LogTypeError, "Object cannot be opened.");
                        AddLogText(LogType.LogTypeError, fad.GetLastErrorMessage());
                    }

                }
                else
                {
                    AddLogText(LogType.LogTypeInfo, "Removal rejected by user.");
                }

            }
        }
        #endregion

        #region Save Log

        /// <summary>
        /// Save Log button handler; it always saves the main log list.
        /// </summary>
        private void OnSaveLog(Object sender, EventArgs e)
        {
            SaveLogFile(this.m_log);
        }


        /// <summary>
        /// Writes each log row as one text line with a prefix chosen from its icon. Any failure in
        /// creating or writing the file is logged, shown in a message box, and leaves the log
        /// intact.
        /// </summary>
        private void SaveLogFile(ListView log)
        {
            SaveFileDialog saveFileDialog;


            saveFileDialog = new SaveFileDialog();

            // The filter string comes from resources, and the first filter entry is preselected.
            saveFileDialog.Filter = GetString("ids_log_filter");
            saveFileDialog.FilterIndex = 1;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    StreamWriter fileWriter;


                    fileWriter = File.CreateText(saveFileDialog.FileName);

                    foreach (ListViewItem item in log.Items)
                    {
                        String text;

                        text = item.Text;

                        // Empty rows are written as blank lines without a prefix.
                        if (text.Length > 0)
                        {
                            // Image 1 maps to "Warning", 2 to "!!!Error!!!", and anything else to
                            // "Information", matching the icons AddLogText set from LogType.
                            switch (item.ImageIndex)
                            {
                                case 1:
                                    text = "Warning:     " + text;
                                    break;
                                case 2:
                                    text = "!!!Error!!!: " + text;
                                    break;
                                default:
                                    text = "Information: " + text;
                                    break;
                            }
                        }

                        fileWriter.WriteLine(text);
                        // Flushing after each line keeps what was written on disk even if a later
                        // line fails.
                        fileWriter.Flush();
                    }

                    fileWriter.Close();

                }
                catch (Exception ex)
                {
                    AddLogText(LogType.LogTypeError, "Log file cannot be saved.");
                    AddLogText(LogType.LogTypeError, ex.Message);
                    MessageBox.Show(ex.Message, "Save Log", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        #endregion

        #region Repair logic

        /// <summary>
        /// Creates whichever of the two settings objects is missing under the base node, then
        /// refreshes the item's state so SetInfo can re-evaluate it.
        /// </summary>
        private void RepairBaseNode(ADObjectItem Item)
        {
            // MSXEnterpriseSettings is created first, so the object named in EnterpriseSettings'
            // third value already exists when that value is written.
            if (!Item.ExistChildObject("MSXEnterpriseSettings", "serviceAdministrationPoint"))
            {
                CreateMSXEnterpriseSettings(Item);
            }
            if (!Item.ExistChildObject("EnterpriseSettings", "serviceAdministrationPoint"))
            {
                CreateEnterpriseSettings(Item);
            }

            Item.RefreshState();
        }

        /// <summary>
        /// Creates EnterpriseSettings under the node, then reopens it by its DN and writes three
        /// separate entries into the multi-valued serviceBindingInformation. If the first open
        /// fails nothing is logged there; the second open then reports the problem.
        /// </summary>
        private void CreateEnterpriseSettings(ADObjectItem Item)
        {
            Fadsi2 fad;
            String settingsdn;
            String msxenterprisesettingsdn;


            fad = new Fadsi2();

            // Create Upper Settings container object

            if (fad.OpenObject(Item.Path))
            {
                if (fad.CreateSimpleObject("serviceAdministrationPoint", "CN=EnterpriseSettings"))
                {
                    AddLogText(LogType.LogTypeInfo, "Enterprise Settings created.");
                }
                else
                {
                    AddLogText(LogType.LogTypeError, "Enterprise Settings creation error occured.");
                    AddLogText(LogType.LogTypeError, fad.GetLastErrorMessage());
                }
                // The Fadsi2 instance is closed and reused for the child object.
                fad.CloseObject();
            }

            // write initial attributes

            settingsdn = "CN=EnterpriseSettings," + Item.Path;
            msxenterprisesettingsdn = "CN=MSXEnterpriseSettings," + Item.Path;

            if (fad.OpenObject(settingsdn))
            {
                String[] values = new String[3];

                values[0] = "Version=1";
                values[1] = "UserAttributeType=0##extensionAttribute15";
                // Entries use "##" to separate their fields. This entry points at the sibling
                // MSXEnterpriseSettings DN and its serviceBindingInformation attribute.
                values[2] = "MSXSystemAttributeType=5##" + msxenterprisesettingsdn + "##serviceBindingInformation";

                if (fad.SetMultiValueAttributes("serviceBindingInformation", values))
                {
                    AddLogText(LogType.LogTypeInfo, "Enterprise Settings set.");
                }
                else
                {
                    AddLogText(LogType.LogTypeError, "Enterprise Settings configure error occured.");
                    AddLogText(LogType.LogTypeError, fad.GetLastErrorMessage());
                }

                fad.CloseObject();
            }
            else
            {
                AddLogText(LogType.LogTypeError, "Enterprise Settings cannot be opened.");
                AddLogText(LogType.LogTypeError, fad.GetLastErrorMessage());
            }

        }

        /// <summary>
        /// Creates MSXEnterpriseSettings under the node and writes one default settings string into
        /// serviceBindingInformation. It uses the same open, create, close, reopen and write
        /// sequence as CreateEnterpriseSettings.
        /// </summary>
        private void CreateMSXEnterpriseSettings(ADObjectItem Item)
        {
            Fadsi2 fad;
            String msxenterprisesettingsdn;

            fad = new Fadsi2();

            // Create Upper Settings container object

            if (fad.OpenObject(Item.Path))
            {
                if (fad.CreateSimpleObject("serviceAdministrationPoint", "CN=MSXEnterpriseSettings"))
                {
                    AddLogText(LogType.LogTypeInfo, "MSXEnterprise Settings created.");
                }
                else
                {
                    AddLogText(LogType.LogTypeError, "MSXEnterprise Settings creation error occured.");
                    AddLogText(LogType.LogTypeError, fad.GetLastErrorMessage());
                }
                fad.CloseObject();
            }

            // write initial attributes

            msxenterprisesettingsdn = "CN=MSXEnterpriseSettings," + Item.Path;

            if (fad.OpenObject(msxenterprisesettingsdn))
            {
                // A single value of "##"-separated KEY=VALUE pairs; ~E entries are shown by
                // GetValue as empty. DIR is left as ~E here, so the base node's directory row
                // shows the empty label after repair.
                String tmp = "SOY=9999##SOM=1##SOA=1##DFO=0##RBS=0##RBM=1##LOT=0##DPR=~E##" +
                             "PRI=~E##PRO=~E##TKD=~E##QPL=5##VIP=~E##VLG=0##VPC=~E##" +
                             "VPR=ProjectVOX##VAS=de##VPN=0000##VA1=~E##VA2=~E##VA3=~E##" +
                             "MWI=2##SVA=0##URI=YYYYYYYYYYYYYYYYYYYYYYY##DBL=~E##SML=10##" +
                             "DIR=~E##" +
                             "POM=~E##DRM=4##HTM=2##UVC=1##UAR=1##UAP=1##PFS=0##APF=0##U3C=1##" +
                             "UEC=1##FAR=1##EFS=0##DFI=7##CPM=1##PTL=--:--##PTN=--:--##PTF=--:--##" +
                             "PLF=0##PNF=0##PFF=0##LAN=0##SID=~E##STX=~E##CVT=~E##SIT=~E##BCO=~E##" +
                             "ATL=~E##ALO=0##CPL=~E##CLO=0##SFM=0##OCR=0##TBF=0##HTL=~E##MSC=20";

                if (fad.SetAttribute("serviceBindingInformation", tmp))
                {
                    AddLogText(LogType.LogTypeInfo, "MSX Enterprise Settings set.");
                }
                else
                {
                    AddLogText(LogType.LogTypeError, "MSX Enterprise Settings configure error occured.");
                    AddLogText(LogType.LogTypeError, fad.GetLastErrorMessage());
                }

                fad.CloseObject();
            }
            else
            {
                AddLogText(LogType.LogTypeError, "Error: MSX Enterprise Settings cannot be opened.");
                AddLogText(LogType.LogTypeError, fad.GetLastErrorMessage());
            }

        }

        /// <summary>
        /// Repair runs only when the exchange server, organization and messaging server names can
        /// all be derived from the item. They are checked in that order, and the first missing one
        /// is logged.
        /// </summary>
        private void RepairGatewayNode(ADObjectItem Item)
        {
            String exchangeserver;
            String messagingserver;
            String organization;

            exchangeserver = Item.RetrieveExchangeServer();
            messagingserver = Item.RetrieveMessagingServer();
            organization = Item.GetOrganizationName();

            // The state is refreshed on every path so SetInfo, which runs next in OnRepair,
            // reflects the directory as it now is.
            if (exchangeserver.Length > 0)
            {
                if (organization.Length > 0)
                {
                    if (messagingserver.Length > 0)
                    {
                        CreateGatewaySettings(Item, exchangeserver, messagingserver, organization);
                        Item.RefreshState();
                    }
                    else
                    {
                        // no messaging server
                        AddLogText(LogType.LogTypeError, "Too few information to repair.");
                        AddLogText(LogType.LogTypeError, "Messaging Server Name cannot be calculated.");
                        Item.RefreshState();
                    }
                }
                else
                {
                    // organisation not found
                    AddLogText(LogType.LogTypeError, "Too few information to repair.");
                    AddLogText(LogType.LogTypeError, "Organization Name cannot be read.");
                    Item.RefreshState();
                }
            }
            else
            {
                // no exchange server
                AddLogText(LogType.LogTypeError, "Too few information to repair.");
                AddLogText(LogType.LogTypeError, "Exchange Server Name cannot be read.");
                Item.RefreshState();
            }
        }

        /// <summary>
        /// Creates a Settings object under the gateway node and writes its default "##"-separated
        /// KEY=VALUE string. The three supplied names are filled into the value, and everything
        /// else is defaults.
        /// </summary>
        private void CreateGatewaySettings(ADObjectItem Item, String ExchangeServer, String MessagingServer, String Organization)
        {
            Fadsi2 fad;
            String settingsdn;
            String tmp;


            fad = new Fadsi2();

            // Create Upper Settings container object

            if (fad.OpenObject(Item.Path))
            {
                // If creation fails, for example because Settings already exists, the method still
                // goes on to open and write the object.
                if (fad.CreateSimpleObject("serviceAdministrationPoint", "CN=Settings"))
                {
                    AddLogText(LogType.LogTypeInfo, "Settings created.");
                }
                else
                {
                    AddLogText(LogType.LogTypeError, "Settings creation error occured.");
                    AddLogText(LogType.LogTypeError, fad.GetLastErrorMessage());
                }
                fad.CloseObject();
            }

            settingsdn = "CN=Settings," + Item.Path;

            if (fad.OpenObject(settingsdn))
            {
                tmp = "REF=0##UCC=1##URC=1##UER=0";
                tmp += "##MCI=IPM.Note;IPM.Note;IPM.Note.FFVoice##";
                tmp += "MCO=IPM.Note;IPM.Note;IPM.Note.FFVoice##IDC=~E##";
                tmp += "IDG=~E##ODC=~E##ODG=~E##MAR=~E##MAL=~E##MAT=~E##MAB=~E##";
                tmp += "DEL=20##NBS=0##LBM=0##LBD=~E##IMB=0##GAM=10##CNC=0##";
                // Share paths are built from the messaging server name, for example "SRV1" gives
                // DIR=\\SRV1\FFACCESS\ and WDR=\\SRV1\FFACCESS\QUEUEV\.
                tmp += @"OMG=~E##DIR=\\" + MessagingServer + @"\FFACCESS\##";
                tmp += @"UDR=\\" + MessagingServer + @"\FFACCESS\##";
                tmp += @"WDR=\\" + MessagingServer + @"\FFACCESS\QUEUEV\##";
                // LOC and MSX are the keys SetInfo later shows as the messaging server and
                // exchange server rows.
                tmp += "LOC=" + MessagingServer + "##";
                tmp += "MSX=" + ExchangeServer + "##";
                // The organization name fills both ORG and PMD.
                tmp += "ORG=" + Organization + "##PMD=" + Organization + "##VER=7100##AEM=0##";
                tmp += "FSN=" + MessagingServer + "##FUN=FFEXCON##FUP=~E##NPS=1##DPR=~E##STP=~E##";
                tmp += "COC=+49##COU=DE##CRD=~E=##NLM=0##PRT=25##UMC=M1:00:00##UMP=Metacache.mcss##";
                tmp += "MCA=0##MCP=0##PFS=~E##SFD=~E##SFA=~E##SSA=~E##BAG=~E##PRI=~E##PRO=~E##CFI=~E##";
                tmp += "CFO=~E##AUR=~E##AUS=~E##CUT=0.06##CUS=€##POM=~E##UIR=1##SHD=~E##EIP=~E##";
                tmp += "TDM=~E##UIS=0##USD=~E##UGC=0##CHD=~E##UTS=0";

                if (fad.SetAttribute("serviceBindingInformation", tmp))
                {
                    AddLogText(LogType.LogTypeInfo, "Settings default values set.");
                    // These entries are written only as defaults, so the log tells the user which
                    // values still need setting by hand.
                    AddLogText(LogType.LogTypeInfo, "Set 'Postmaster' manually!");
                    AddLogText(LogType.LogTypeInfo, "Set 'NTLM Authentication' manually if required!");
                    AddLogText(LogType.LogTypeInfo, "Set 'SMTP Port' manually if required!");
                }
                else
                {
                    AddLogText(LogType.LogTypeError, "Settings configuration error occured.");
                    AddLogText(LogType.LogTypeError, fad.GetLastErrorMessage());
                }

                fad.CloseObject();
            }
            else
            {
                AddLogText(LogType.LogTypeError, "Error: Settings cannot be opened.");
                AddLogText(LogType.LogTypeError, fad.GetLastErrorMessage());
            }

        }

        #endregion

        #region Toolbar buttons

        /// <summary>
        /// Wired to both the form and the object list. F5 rescans, and Delete starts the same
        /// confirmed removal as the Remove button.
        /// </summary>
        private void OnKeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                OnRefresh(null, null);
            }

            if (e.KeyCode == Keys.Delete)
            {
                OnRemove(null, null);
            }
        }

        /// <summary>
        /// Empties the on-screen log; entries already saved to a file are unaffected.
        /// </summary>
        private void OnClearLog(Object sender, EventArgs e)
        {
            try
            {
                this.m_log.Items.Clear();
            }
            catch
            {
            }

        }

        /// <summary>
        /// Closes the dialog with DialogResult.OK.
        /// </summary>
        private void OnQuit(Object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region "Figuring Code" --> WinForms logic

        /// <summary>
        /// Disposes the designer component container when called with disposing = true, then lets
        /// the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Für Windows Forms-Designer erforderliche Methode - Ändern Sie diese
        /// nicht mit dem Quelltext-Editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources;
            resources = new ComponentResourceManager(typeof(ToolDialog));

            this.m_main_splitcontainer = new SplitContainer();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.m_main_table = new TableLayoutPanel();
            this.m_objects = new ListView();
            this.m_object_col = new ColumnHeader();
            this.m_clear_log = new Button();
            this.m_save_log = new Button();
            this.m_remove = new Button();
            this.m_refresh = new Button();
            this.m_info = new ListView();
            this.m_info_col = new ColumnHeader();
            this.m_info_col_2 = new ColumnHeader();
            this.m_log = new ListView();
            this.m_col1 = new ColumnHeader();
            this.m_repair = new Button();
            this.textBox2 = new TextBox();
            this.m_ok = new Button();
            this.m_main_splitcontainer.Panel1.SuspendLayout();
            this.m_main_splitcontainer.Panel2.SuspendLayout();
            this.m_main_splitcontainer.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.m_main_table.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_main_splitcontainer
            // 
            resources.ApplyResources(this.m_main_splitcontainer, "m_main_splitcontainer");
            this.m_main_splitcontainer.FixedPanel = FixedPanel.Panel2;
            this.m_main_splitcontainer.Name = "m_main_splitcontainer";
            // 
            // m_main_splitcontainer.Panel1
            // 
            resources.ApplyResources(this.m_main_splitcontainer.Panel1, "m_main_splitcontainer.Panel1");
            this.m_main_splitcontainer.Panel1.Controls.Add(this.tabControl1);
            // 
            // m_main_splitcontainer.Panel2
            // 
            resources.ApplyResources(this.m_main_splitcontainer.Panel2, "m_main_splitcontainer.Panel2");
            this.m_main_splitcontainer.Panel2.Controls.Add(this.textBox2);
            this.m_main_splitcontainer.Panel2.Controls.Add(this.m_ok);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.m_main_table);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m_main_table
            // 
            resources.ApplyResources(this.m_main_table, "m_main_table");
            this.m_main_table.Controls.Add(this.m_objects, 0, 0);
            this.m_main_table.Controls.Add(this.m_clear_log, 4, 2);
            this.m_main_table.Controls.Add(this.m_save_log, 3, 2);
            this.m_main_table.Controls.Add(this.m_remove, 2, 2);
            this.m_main_table.Controls.Add(this.m_refresh, 0, 2);
            this.m_main_table.Controls.Add(this.m_info, 3, 0);
            this.m_main_table.Controls.Add(this.m_log, 3, 1);
            this.m_main_table.Controls.Add(this.m_repair, 1, 2);
            this.m_main_table.Name = "m_main_table";
            // 
            // m_objects
            // 
            resources.ApplyResources(this.m_objects, "m_objects");
            this.m_objects.Columns.AddRange(new ColumnHeader[] {
            this.m_object_col});
            this.m_main_table.SetColumnSpan(this.m_objects, 3);
            this.m_objects.Groups.AddRange(new ListViewGroup[] {
                                (ListViewGroup)resources.GetObject("m_objects.Groups"),
                                (ListViewGroup)resources.GetObject("m_objects.Groups1"),
                                (ListViewGroup)resources.GetObject("m_objects.Groups2"),
                                (ListViewGroup)resources.GetObject("m_objects.Groups3"),
                                (ListViewGroup)resources.GetObject("m_objects.Groups4"),
                                (ListViewGroup)resources.GetObject("m_objects.Groups5")});
            this.m_objects.HideSelection = false;
            this.m_objects.MultiSelect = false;
            this.m_objects.Name = "m_objects";
            this.m_main_table.SetRowSpan(this.m_objects, 2);
            this.m_objects.UseCompatibleStateImageBehavior = false;
            this.m_objects.View = View.Details;
            this.m_objects.Click += new EventHandler(this.OnItemClick);
            this.m_objects.KeyDown += new KeyEventHandler(this.OnKeyDown);
            // 
            // m_object_col
            // 
            resources.ApplyResources(this.m_object_col, "m_object_col");
            // 
            // m_clear_log
            // 
            resources.ApplyResources(this.m_clear_log, "m_clear_log");
            this.m_clear_log.Name = "m_clear_log";
            this.m_clear_log.UseVisualStyleBackColor = true;
            this.m_clear_log.Click += new EventHandler(this.OnClearLog);
            // 
            // m_save_log
            // 
            resources.ApplyResources(this.m_save_log, "m_save_log");
            this.m_save_log.Name = "m_save_log";
            this.m_save_log.UseVisualStyleBackColor = true;
            this.m_save_log.Click += new EventHandler(this.OnSaveLog);
            // 
            // m_remove
            // 
            resources.ApplyResources(this.m_remove, "m_remove");
            this.m_remove.Name = "m_remove";
            this.m_remove.UseVisualStyleBackColor = true;
            this.m_remove.Click += new EventHandler(this.OnRemove);
            // 
            // m_refresh
            // 
            resources.ApplyResources(this.m_refresh, "m_refresh");
            this.m_refresh.Name = "m_refresh";
            this.m_refresh.UseVisualStyleBackColor = true;
            this.m_refresh.Click += new EventHandler(this.OnRefresh);
            // 
            // m_info
            // 
            resources.ApplyResources(this.m_info, "m_info");
            this.m_info.Columns.AddRange(new ColumnHeader[] {
            this.m_info_col,
            this.m_info_col_2});
            this.m_main_table.SetColumnSpan(this.m_info, 2);
            this.m_info.FullRowSelect = true;
            this.m_info.HideSelection = false;
            this.m_info.Name = "m_info";
            this.m_info.ShowItemToolTips = true;
            this.m_info.UseCompatibleStateImageBehavior = false;
            this.m_info.View = View.Details;
            this.m_info.DoubleClick += new EventHandler(this.OnDoubleClickInfoItem);
            // 
            // m_info_col
            // 
            resources.ApplyResources(this.m_info_col, "m_info_col");
            // 
            // m_info_col_2
            // 
            resources.ApplyResources(this.m_info_col_2, "m_info_col_2");
            // 
            // m_log
            // 
            resources.ApplyResources(this.m_log, "m_log");
            this.m_log.Columns.AddRange(new ColumnHeader[] {
            this.m_col1});
            this.m_main_table.SetColumnSpan(this.m_log, 2);
            this.m_log.FullRowSelect = true;
            this.m_log.HideSelection = false;
            this.m_log.MultiSelect = false;
            this.m_log.Name = "m_log";
            this.m_log.ShowGroups = false;
            this.m_log.ShowItemToolTips = true;
            this.m_log.UseCompatibleStateImageBehavior = false;
            this.m_log.View = View.Details;
            // 
            // m_col1
            // 
            resources.ApplyResources(this.m_col1, "m_col1");
            // 
            // m_repair
            // 
            resources.ApplyResources(this.m_repair, "m_repair");
            this.m_repair.Name = "m_repair";
            this.m_repair.UseVisualStyleBackColor = true;
            this.m_repair.Click += new EventHandler(this.OnRepair);
            // 
            // textBox2
            // 
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new EventHandler(this.OnQuit);
            // 
            // ToolDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_main_splitcontainer);
            this.Name = "ToolDialog";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.KeyDown += new KeyEventHandler(OnKeyDown);
            this.m_main_splitcontainer.Panel1.ResumeLayout(false);
            this.m_main_splitcontainer.Panel2.ResumeLayout(false);
            this.m_main_splitcontainer.Panel2.PerformLayout();
            this.m_main_splitcontainer.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.m_main_table.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion "Figuring Code"

    }

}
