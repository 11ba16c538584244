/*
 * Builds list-view rows that describe one Active Directory access rule each, showing the trustee's
 * display name, an icon for its kind, and a summary of its rights. The ADSecItem constructor
 * resolves the rule's identity to a SID, then either looks it up in WellKnownSID's table of
 * built-in SIDs or searches the forest root's global catalog by account name to find a display
 * name and object class. The rights text is chosen by combining the rights of every rule held in
 * the item's ActiveDirectoryAccessRules collection. Directory and resource lookups swallow their
 * errors and fall back to empty strings, null or placeholder text, so a failed lookup still yields
 * a row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.DirectoryServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    //////////////////////////////////////////////////////////////////////////
    //
    //  Extends default list view item with other information
    //
    //
    //////////////////////////////////////////////////////////////////////////
    public class ADSecItem : ListViewItem
    {
        /// <summary>
        /// True only when the trustee's SID appears in WellKnownSID's table; exposed through
        /// SystemObject.
        /// </summary>
        private Boolean m_system = false;
        /// <summary>
        /// Starts with just the rule passed to the constructor, but AceItems hands out this same
        /// collection, so rules added later also count in GetSecurityDescription.
        /// </summary>
        private ActiveDirectoryAccessRules m_Ace = null;
        private String m_Trustee = "";
        private String m_SecurityType = "";
        /// <summary>
        /// Set from the account name parsed out of the trustee whenever one is found, even if the
        /// directory search then fails.
        /// </summary>
        private String m_SamAccountName = "";
        private String m_sid_identifier = "";
        /// <summary>
        /// Stays empty unless a built-in SID resource or a directory lookup supplies a name, in
        /// which case the row's Text is empty too.
        /// </summary>
        private String m_DisplayName = "";

        /// <summary>
        /// Defaults to true and is read or changed only through BoolTag; nothing in this class acts
        /// on it.
        /// </summary>
        private bool m_TempBoolTag = true;

        /// <summary>
        /// User, Group and Computer take the values 0, 1 and 2, matching the image indexes the
        /// constructor assigns; Unknown maps to image 3.
        /// </summary>
        private enum ADSType
        {
            Unknown = -1,
            User,
            Group,
            Computer
        } ;

        public ADSecItem(ActiveDirectoryAccessRule Ace)
        {
            m_Trustee = Ace.IdentityReference.Value;
            // Translate throws if the identity cannot be mapped to a SID, and that exception is
            // not caught here, so construction fails.
            m_sid_identifier = Ace.IdentityReference.Translate(typeof(System.Security.Principal.SecurityIdentifier)).Value;
            m_Ace = new ActiveDirectoryAccessRules();
            m_Ace.Add(Ace);

            ADSType trusteType = ADSType.Unknown;

            // An empty result means the SID is not a built-in one; a non-empty result is a
            // resource key, and for those the directory search is skipped and the Group icon is
            // used.
            String res_id = WellKnownSID.GetResourceID(m_sid_identifier);
            if (res_id != "")
            {
                trusteType = ADSType.Group;
            }
            else
            {
                // Also fills m_SamAccountName and m_DisplayName as a side effect when the account
                // is found.
                trusteType = GetAdsType();
            }

            switch (trusteType)
            {
                case ADSType.User:
                    ImageIndex = 0;
                    break;
                case ADSType.Group:
                    ImageIndex = 1;
                    break;
                case ADSType.Computer:
                    ImageIndex = 2;
                    break;
                default:
                    ImageIndex = 3;
                    break;
            }

            if (res_id != "")
            {
                // this is a built in SID. Use given string values.
                m_DisplayName = this.GetResourceString(res_id);
                // Runs after GetAdsType would have set a name, but the two paths never both run,
                // so the resource name is the only source for built-in SIDs.
                m_system = true;
            }

            // set display name
            Text = m_DisplayName;

            // set security type
            m_SecurityType = GetSecurityDescription();
            // Adds the rights text as the second column, after the display name in Text.
            SubItems.Add(m_SecurityType);
        }

        public bool BoolTag
        {
            get { return m_TempBoolTag; }
            set { m_TempBoolTag = value; }
        }

        public Boolean SystemObject
        {
            get { return m_system; }
        }

        /// <summary>
        /// Combines the rights of all held rules with OR, then applies checks in order so later
        /// matches override earlier ones. For example, ReadProperty|WriteProperty gives ids_admin,
        /// and adding Delete gives ids_admin_full; with none of these bits the starting readonly
        /// text stays.
        /// </summary>
        private String GetSecurityDescription()
        {
            String rights = GetResourceString("ids_admin_readonly");
            ActiveDirectoryRights acadrights = (ActiveDirectoryRights)0;
            foreach( ActiveDirectoryAccessRule ad_rule in m_Ace)
            {
                acadrights |= ad_rule.ActiveDirectoryRights;
            }
                
            if ( (acadrights & ActiveDirectoryRights.ReadProperty)== ActiveDirectoryRights.ReadProperty)
            {
                rights = GetResourceString("ids_admin_readonly");
            }

            if ((acadrights & ActiveDirectoryRights.WriteProperty) == ActiveDirectoryRights.WriteProperty)
            {
                rights = GetResourceString("ids_admin");
            }

            if ((acadrights & ActiveDirectoryRights.WriteProperty) == ActiveDirectoryRights.WriteProperty &&
                (acadrights & ActiveDirectoryRights.Delete) == ActiveDirectoryRights.Delete)
            {
                rights = GetResourceString("ids_admin_full");
            }

            return rights;
        }

        /// <summary>
        /// A new satellite ResourceManager is built on every call. The default Properties resources
        /// are tried only if the satellite lookup throws, and "&lt;?&gt;" is returned if that
        /// throws too.
        /// </summary>
        private string GetResourceString(string str)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", this.GetType().Assembly);
            System.Resources.ResourceManager def_rm = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
                return rm.GetString(str);
            }
            catch
            {
                try
                {
                    return def_rm.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        public String Trustee
        {
            get { return m_Trustee; }
        }

        public String SecurityType
        {
            get { return m_SecurityType; }
        }

        /// <summary>
        /// Gets the SID
        /// </summary>
        public String SID
        {
            get { return m_sid_identifier; }
        }

        /// <summary>
        /// Splits the trustee into an account name: "name@domain" gives the part before the @ and
        /// "DOMAIN\name" gives the part after the backslash. Any other shape, or one that does not
        /// split into exactly two parts, leaves the name empty and yields Unknown without a search.
        /// </summary>
        private ADSType GetAdsType()
        {
            String s_Domain = "";
            String s_SamAccountName = "";

            if (m_Trustee.Contains("@"))
            {
                // new style name is domain\samAccountName or samAccountName@domain
                String[] arr = m_Trustee.Split(new String[] { "@" }, StringSplitOptions.RemoveEmptyEntries);
                if (arr.Length == 2)
                {
                    s_Domain = arr[1];
                    s_SamAccountName = arr[0];
                }
            }
            else
            {
                {
                    // old style name is domain\samAccountName or samAccountName@domain
                    String[] arr = m_Trustee.Split(new String[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                    if (arr.Length == 2)
                    {
                        s_Domain = arr[0];
                        s_SamAccountName = arr[1];
                    }
                }
            }

            if (s_SamAccountName.Length > 0)
            {
                // no domain, scegliamo root.
                DirectoryEntry obj = this.GetObject(s_SamAccountName);
                m_SamAccountName = s_SamAccountName;

                if (obj != null)
                {
                    String[] objectClass = this.GetObjectClass(obj);
                    // Falls back from cn to name to SamAccountName, because GetAttribute returns
                    // "" for any attribute it cannot read.
                    String name = this.GetAttribute(obj, "cn");
                    if ( name == "" )
                    {
                        name = this.GetAttribute(obj, "name");
                    }
                    if ( name== "" )
                    {
                        name = this.GetAttribute(obj, "SamAccountName");
                    }

                    m_DisplayName = name;

                    if (objectClass != null && objectClass.Length > 0)
                    {
                        // Uses the last objectClass value, e.g. top, person, organizationalPerson,
                        // user gives "user"; a case-insensitive match is made by lowercasing
                        // first.
                        switch (objectClass[objectClass.Length - 1].ToLower())
                        {
                            case "group": return ADSType.Group;
                            case "user": return ADSType.User;
                            case "computer": return ADSType.Computer;
                            default: return ADSType.Unknown;
                        }
                    }
                }
            }

            return ADSType.Unknown;
        }

        /// <summary>
        /// Returns null when the root domain is unknown, nothing matches or any directory call
        /// throws.
        /// </summary>
        private DirectoryEntry GetObject(String SamAccountName)
        {
            String root_domain = this.GetRootDomain();
            if (root_domain == "")
            {
                return null;
            }

            try
            {
                DirectoryEntry direntry_root = new DirectoryEntry("GC://" + root_domain);
                // Adds sealing (encryption) to whatever authentication flags the entry already
                // has, both for the search and for the returned entry.
                direntry_root.AuthenticationType |= AuthenticationTypes.Sealing;

                DirectorySearcher searcher = new DirectorySearcher(direntry_root);
                // The account name is escaped first so characters such as * or ( are matched
                // literally instead of changing the filter.
                String sfilter = String.Format("(&(|(objectClass=group)(objectClass=user))(samAccountName={0}))", EscapeLdapFilterValue(SamAccountName));
                searcher.SearchScope = System.DirectoryServices.SearchScope.Subtree;
                searcher.Filter = sfilter;
                // Only the first match is wanted; with a size limit of 1 at most one result comes
                // back.
                searcher.SizeLimit = 1;
                SearchResultCollection result = searcher.FindAll();
                if (result.Count > 0)
                {
                    String path = result[0].Path;
                    if (path.Contains("LDAP://"))
                    {
                        path = path.Substring(7);
                    }
                    if (path.Contains("GC://"))
                    {
                        path = path.Substring(5);
                    }

                    DirectoryEntry direntry = new DirectoryEntry("LDAP://" + path);
                    direntry.AuthenticationType |= AuthenticationTypes.Sealing;
                    return direntry;

                }
            }
            catch // in caso di error, ritorna null
            {
            }

            return null;
        }

        /// <summary>
        /// Replaces backslash, asterisk, parentheses and NUL with a backslash and two hex digits,
        /// e.g. "a*b" becomes "a\2ab"; all other characters pass through unchanged.
        /// </summary>
        private static String EscapeLdapFilterValue(String Value)
        {
            System.Text.StringBuilder escaped = new System.Text.StringBuilder();
            foreach (char ch in Value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(ch); break;
                }
            }

            return escaped.ToString();
        }


        /// <summary>
        /// Reads rootDomainNamingContext from rootDSE; any failure, including a missing property,
        /// returns "", which GetObject treats as no domain.
        /// </summary>
        private String GetRootDomain()
        {
            try
            {
                DirectoryEntry ldapRoot = new DirectoryEntry();
                ldapRoot.Path = "LDAP://rootDSE";
                ldapRoot.RefreshCache();

                return ldapRoot.Properties["rootDomainNamingContext"].Value.ToString();
            }
            catch
            {
            }

            return "";
        }


        /// <summary>
        /// Loads only the requested attribute; if it is absent, reading its Value throws, and the
        /// catch turns that into "".
        /// </summary>
        private String GetAttribute(DirectoryEntry Object, String Attribute)
        {
            try
            {
                Object.RefreshCache(new String[] { Attribute });
                String s_object = Object.Properties[Attribute].Value.ToString();

                if (s_object == null) return "";

                return s_object;

            }
            catch
            {
            }

            return "";
        }

        /// <summary>
        /// Copies every objectClass value in directory order into an array; returns null when there
        /// are none or the read fails, which GetAdsType treats as Unknown.
        /// </summary>
        private String[] GetObjectClass(DirectoryEntry Object)
        {
            try
            {
                Object.RefreshCache(new String[] { "objectClass" });

                if (Object.Properties["objectClass"].Count > 0)
                {
                    String[] tab = new String[Object.Properties["objectClass"].Count];
                    int cpt = 0;
                    foreach (Object prop in Object.Properties["objectClass"])
                    {
                        tab[cpt] = prop.ToString();
                        cpt++;
                    }

                    return tab;
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Gets the access rules of this item
        /// </summary>
        public ActiveDirectoryAccessRules AceItems
        {
            get { return m_Ace; }
        }
    }   



    //////////////////////////////////////////////////////////////////////////
    //
    //  Collection of SID objects
    //
    //
    //////////////////////////////////////////////////////////////////////////

    public class ActiveDirectoryAccessRules : System.Collections.CollectionBase // must be derived from CollectionBase
    {
        /// <summary>
        /// A typed wrapper over CollectionBase's untyped List; the getter casts each element back
        /// to ActiveDirectoryAccessRule.
        /// </summary>
        public ActiveDirectoryAccessRule this[int index]
        {
            get { return ((ActiveDirectoryAccessRule)List[index]); }
            set { List[index] = value; }
        }

        public int Add(ActiveDirectoryAccessRule item)
        {
            // Returns the index at which the rule was placed.
            return List.Add(item);
        }
        public int IndexOf(ActiveDirectoryAccessRule item)
        {
            return List.IndexOf(item);
        }
        public void Insert(int index, ActiveDirectoryAccessRule item)
        {
            List.Insert(index, item);
        }
        public void Remove(ActiveDirectoryAccessRule item)
        {
            List.Remove(item);
        }
        public Boolean Contains(ActiveDirectoryAccessRule item)
        {
            return List.Contains(item);
        }
    }

    //////////////////////////////////////////////////////////////////////////
    //
    //  Well known SID Class
    //
    //  Provides the Resource ID for a given built in SID.
    //
    //////////////////////////////////////////////////////////////////////////

    public class WellKnownSID
    {

        /// <summary>
        /// Maps a SID string to the resource key of its localized name; any SID not listed gives
        /// "", which callers use to mean not built-in.
        /// </summary>
        public static String GetResourceID(String SID)
        {
            String res = "";

            switch (SID)
            {
                case "S-1-5-7": res = "ids_wsid_anonymous"; break;
                case "S-1-5-11": res = "ids_wsid_auth_user"; break;
                case "S-1-5-3": res = "ids_wsid_batch"; break;
                case "S-1-3-1": res = "ids_wsid_creatorgroup"; break;
                case "S-1-3-0": res = "ids_wsid_creatorowner"; break;
                case "S-1-5-1": res = "ids_wsid_dialup"; break;
                case "S-1-5-64-21": res = "ids_wsid_digest"; break;
                case "S-1-5-9": res = "ids_wsid_domaincontroller"; break;
                case "S-1-1-0": res = "ids_wsid_everyone"; break;
                case "S-1-5-4": res = "ids_wsid_interactive"; break;
                case "S-1-5-19": res = "ids_wsid_localservice"; break;
                case "S-1-5-18": res = "ids_wsid_localsystem"; break;
                case "S-1-5-2": res = "ids_wsid_network"; break;
                case "S-1-5-20": res = "ids_wsid_networkservice"; break;
                case "S-1-5-64-10": res = "ids_wsid_ntlm"; break;
                case "S-1-5-1000": res = "ids_wsid_otherorg"; break;
                case "S-1-5-10": res = "ids_wsid_self"; break;
                case "S-1-5-8": res = "ids_wsid_proxy"; break;
                case "S-1-5-14": res = "ids_wsid_interactivelogon"; break;
                case "S-1-5-12": res = "ids_wsid_rescode"; break;
                case "S-1-5-64-14": res = "ids_wsid_schannel"; break;
                case "S-1-5-6": res = "ids_wsid_service"; break;
                case "S-1-5-13": res = "ids_wsid_termservuser"; break;
                case "S-1-5-15": res = "ids_wsid_organization"; break;
                default: res = ""; break;
            }

            return res;
        }
    }
}
