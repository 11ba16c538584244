namespace Microsoft.ManagementConsole.OfficeMaster
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;
    using System.DirectoryServices;

    /// <summary>
    /// One entry of the object list, built from the DN a search returned (the "LDAP://" prefix
    /// is dropped, so Path is the plain DN that the repair code prefixes with child names). The
    /// kind of object and its state are read from the directory when the item is built, and again
    /// on RefreshState.
    /// </summary>
    public class ADObjectItem : ListViewItem
    {
        private String m_path;
        private String m_name;
        private ADObjectType m_type;
        private Boolean m_settings_exist;
        private Boolean m_correspond_exist;
        private String[] m_values;
        private String[] m_addressspace;

        public ADObjectItem(String DN)
            : base()
        {
            if (DN.StartsWith("LDAP://"))
            {
                DN = DN.Substring(7);
            }

            m_path = DN;
            m_name = GetName(m_path);
            m_type = ReadType();

            RefreshState();

            this.Text = Displayname;
        }

        #region Properties

        public String Path
        {
            get { return m_path; }
        }

        /// <summary>
        /// The object's name. Base nodes all share one name, so theirs is followed by the name of
        /// the container that holds them.
        /// </summary>
        public String Displayname
        {
            get
            {
                if (m_type == ADObjectType.BaseNode)
                {
                    return m_name + " (" + GetName(GetParent(m_path)) + ")";
                }
                return m_name;
            }
        }

        public String TypeName
        {
            get
            {
                switch (m_type)
                {
                    case ADObjectType.BaseNode:
                        return "Base node";
                    case ADObjectType.GatewayNode:
                        return "Gateway node";
                    case ADObjectType.Connector:
                        return "Connector";
                    case ADObjectType.AddressType:
                        return "Address type";
                    case ADObjectType.DisplaySpecifier:
                        return "Display specifier";
                    case ADObjectType.Zombie:
                        return "Replication conflict object";
                    default:
                        return "Unknown object";
                }
            }
        }

        public ADObjectType ItemType
        {
            get { return m_type; }
        }

        /// <summary>
        /// Base node: both EnterpriseSettings and MSXEnterpriseSettings exist. Gateway node: its
        /// CN=Settings exists.
        /// </summary>
        public Boolean Settings_Exist
        {
            get { return m_settings_exist; }
        }

        /// <summary>
        /// Gateway node: a connector (mail gateway or SMTP routing connector) of the same name
        /// exists in the configuration partition.
        /// </summary>
        public Boolean CorrespondExist
        {
            get { return m_correspond_exist; }
        }

        /// <summary>
        /// The "KEY=value" entries of the settings object (MSXEnterpriseSettings for a base node,
        /// CN=Settings for a gateway node); null when there are none.
        /// </summary>
        public String[] Values
        {
            get { return m_values; }
        }

        /// <summary>
        /// A connector's routing list; null when it has none.
        /// </summary>
        public String[] AddressSpace
        {
            get { return m_addressspace; }
        }

        #endregion

        #region Directory state

        /// <summary>
        /// True when the object has a direct child of that name and object class.
        /// </summary>
        public Boolean ExistChildObject(String Name, String ObjectClass)
        {
            Fadsi2 fad;
            String[] tmp;

            fad = new Fadsi2();
            tmp = fad.CreateSearchList(m_path, "(&(objectClass=" + ObjectClass + ")(cn=" + EscapeFilter(Name) + "))", SearchScope.OneLevel);

            return Found(tmp);
        }

        /// <summary>
        /// Reads again what the info pane shows, after a repair or a rescan.
        /// </summary>
        public void RefreshState()
        {
            m_settings_exist = false;
            m_correspond_exist = false;
            m_values = null;
            m_addressspace = null;

            switch (m_type)
            {
                case ADObjectType.BaseNode:
                    m_settings_exist = ExistChildObject("MSXEnterpriseSettings", "serviceAdministrationPoint") &&
                                       ExistChildObject("EnterpriseSettings", "serviceAdministrationPoint");
                    if (m_settings_exist)
                    {
                        m_values = ReadSettings("CN=MSXEnterpriseSettings," + m_path);
                    }
                    break;

                case ADObjectType.GatewayNode:
                    m_settings_exist = ExistChildObject("Settings", "serviceAdministrationPoint");
                    if (m_settings_exist)
                    {
                        m_values = ReadSettings("CN=Settings," + m_path);
                    }
                    m_correspond_exist = ExistConnector(m_name);
                    break;

                case ADObjectType.Connector:
                    {
                        Fadsi2 fad;

                        fad = new Fadsi2();
                        if (fad.OpenObject(m_path))
                        {
                            String[] tmp;

                            tmp = fad.GetMultiValueAttributes("routingList");
                            if (!fad.IsListEmpty(tmp))
                            {
                                m_addressspace = tmp;
                            }
                            fad.CloseObject();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The Exchange server that holds the gateway node (its parent object); "" when the parent
        /// is not an Exchange server.
        /// </summary>
        public String RetrieveExchangeServer()
        {
            String parent;

            parent = GetParent(m_path);

            if (HasObjectClass(parent, "msExchExchangeServer"))
            {
                return GetName(parent);
            }
            return "";
        }

        /// <summary>
        /// The messaging server (LOC) that the other gateway nodes of the same Exchange server name
        /// in their settings; "" when none of them names one.
        /// </summary>
        public String RetrieveMessagingServer()
        {
            Fadsi2 fad;
            String parent;
            String[] tmp;

            parent = GetParent(m_path);

            if (!HasObjectClass(parent, "msExchExchangeServer"))
            {
                return "";
            }

            fad = new Fadsi2();
            tmp = fad.CreateSearchList(parent, "(&(objectClass=serviceAdministrationPoint)(cn=Settings))", SearchScope.Subtree);

            foreach (String str in tmp)
            {
                if (str.Length > 0)
                {
                    String[] values;

                    values = ReadSettings(str.Substring(7));

                    if (values != null)
                    {
                        foreach (String value in values)
                        {
                            if (value.StartsWith("LOC=") && value.Length > 4 && value.Substring(4) != "~E")
                            {
                                return value.Substring(4);
                            }
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// The name of the Exchange organisation that holds the object; "" when it has none.
        /// </summary>
        public String GetOrganizationName()
        {
            String dn;

            dn = GetParent(m_path);

            while (dn.Length > 0)
            {
                if (HasObjectClass(dn, "msExchOrganizationContainer"))
                {
                    return GetName(dn);
                }
                dn = GetParent(dn);
            }
            return "";
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The kind follows the object's class and name, as the searches in ToolDialog pick them;
        /// a replication conflict name ("CNF:") wins over the class.
        /// </summary>
        private ADObjectType ReadType()
        {
            Fadsi2 fad;
            String[] classes;

            if (m_name.Contains("CNF:"))
            {
                return ADObjectType.Zombie;
            }

            fad = new Fadsi2();

            if (!fad.OpenObject(m_path))
            {
                return ADObjectType.Unknown;
            }

            classes = fad.GetMultiValueAttributes("objectClass");
            fad.CloseObject();

            if (Contains(classes, "addrType")) return ADObjectType.AddressType;
            if (Contains(classes, "mailGateway")) return ADObjectType.Connector;
            if (Contains(classes, "msExchRoutingSMTPConnector")) return ADObjectType.Connector;
            if (Contains(classes, "displaySpecifier")) return ADObjectType.DisplaySpecifier;

            if (Contains(classes, "container"))
            {
                if (m_name == "Priroza electronic UMS") return ADObjectType.BaseNode;
                if (m_name.StartsWith("Connector for ")) return ADObjectType.GatewayNode;
            }

            return ADObjectType.Unknown;
        }

        private Boolean ExistConnector(String Name)
        {
            Fadsi2 fad;
            String[] tmp;

            fad = new Fadsi2();
            tmp = fad.CreateSearchList(fad.GetConfigurationContext(), "(&(|(objectClass=mailGateway)(objectClass=msExchRoutingSMTPConnector))(cn=" + EscapeFilter(Name) + "))", SearchScope.Subtree);

            return Found(tmp);
        }

        /// <summary>
        /// Splits every value of the object's serviceBindingInformation at "##".
        /// </summary>
        private String[] ReadSettings(String DN)
        {
            Fadsi2 fad;
            List<String> values;

            fad = new Fadsi2();

            if (!fad.OpenObject(DN))
            {
                return null;
            }

            values = new List<String>();

            foreach (String value in fad.GetMultiValueAttributes("serviceBindingInformation"))
            {
                if (value.Length > 0)
                {
                    values.AddRange(value.Split(new String[] { "##" }, StringSplitOptions.RemoveEmptyEntries));
                }
            }

            fad.CloseObject();

            if (values.Count == 0) return null;

            return values.ToArray();
        }

        private static Boolean HasObjectClass(String DN, String ObjectClass)
        {
            Fadsi2 fad;
            Boolean result;

            if (DN.Length == 0) return false;

            fad = new Fadsi2();

            if (!fad.OpenObject(DN))
            {
                return false;
            }

            result = Contains(fad.GetMultiValueAttributes("objectClass"), ObjectClass);
            fad.CloseObject();

            return result;
        }

        /// <summary>
        /// A search found something: it returned at least one non-empty DN (a failed search
        /// returns { "" }, one without results an empty list).
        /// </summary>
        private static Boolean Found(String[] List)
        {
            foreach (String str in List)
            {
                if (str.Length > 0) return true;
            }
            return false;
        }

        private static Boolean Contains(String[] List, String Value)
        {
            foreach (String str in List)
            {
                if (String.Compare(str, Value, StringComparison.OrdinalIgnoreCase) == 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Index of the comma that ends the first RDN, skipping escaped characters; -1 if none.
        /// </summary>
        private static int EndOfFirstRDN(String DN)
        {
            for (int i = 0; i < DN.Length; i++)
            {
                if (DN[i] == '\\')
                {
                    i++;
                }
                else if (DN[i] == ',')
                {
                    return i;
                }
            }
            return -1;
        }

        private static String GetParent(String DN)
        {
            int end;

            end = EndOfFirstRDN(DN);

            if (end < 0) return "";

            return DN.Substring(end + 1);
        }

        /// <summary>
        /// The value of the first RDN with the escaped special characters restored
        /// ("CN=a\,b,..." gives "a,b"); hex escapes such as the "\0A" of conflict names stay.
        /// </summary>
        private static String GetName(String DN)
        {
            String rdn;
            StringBuilder name;
            int equal;

            int end = EndOfFirstRDN(DN);
            rdn = end < 0 ? DN : DN.Substring(0, end);
            equal = rdn.IndexOf('=');
            rdn = rdn.Substring(equal + 1);

            name = new StringBuilder();

            for (int i = 0; i < rdn.Length; i++)
            {
                if (rdn[i] == '\\' && i + 1 < rdn.Length && ",+\"\\<>;=# ".IndexOf(rdn[i + 1]) >= 0)
                {
                    i++;
                }
                name.Append(rdn[i]);
            }

            return name.ToString();
        }

        private static String EscapeFilter(String Value)
        {
            return Value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29");
        }

        #endregion
    }
}
