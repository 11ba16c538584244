/*
 * Builds one list-view row for a directory object. A constructor opens the object through Fadsi2
 * and reads its cn, objectClass, description, canonicalName and proxyAddresses. It turns these
 * into the item text, an image index and six subitems. Both path-taking constructors follow the
 * same steps, but the four-argument one can first pass credentials and a domain-controller list to
 * Fadsi2. NormalizePath and GetImage are helpers called during construction, and the read-only
 * properties expose what was stored; nothing is read again later, so a row shows the object as it
 * was when the item was created.
 */
using System;
using System.Collections.Specialized;
using System.DirectoryServices;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class ADFindAndConfigureItem : ListViewItem
    {
        private string m_DisplayText;
        private string m_FullPath;
        private string m_Path;
        private string m_ObjectClass;
        private int m_image;
        private bool m_gc;
        string m_username = "";
        string m_password = "";
        /// <summary>
        /// Replaced by the caller's collection in the four-argument constructor; otherwise stays
        /// empty.
        /// </summary>
        StringCollection m_dc_list = new StringCollection();
        /// <summary>
        /// Leaves every string empty and the image at 0; no directory lookup happens, so the item
        /// has no subitems.
        /// </summary>
        public ADFindAndConfigureItem()
        {
            m_DisplayText = "";
            m_FullPath = "";
            m_Path = "";
            m_ObjectClass = "";
            m_image = 0;
            m_gc = false;
        }
        public ADFindAndConfigureItem(string FullPath,string Username,string Password,System.Collections.Specialized.StringCollection DCList)
        {
            m_DisplayText = "";
            m_FullPath = "";
            m_Path = "";
            m_ObjectClass = "";
            m_image = 0;
            m_gc = false;
            m_username = Username;
            m_password = Password;
            m_dc_list = DCList;
            Fadsi2 adsi = new Fadsi2();
            // Credentials and the controller list go to Fadsi2 only when a user name was given; an
            // empty name leaves both unset.
            if (m_username != "")
            {
                adsi.SetCredentials(m_username, m_password);
                adsi.SetDomainControllers(m_dc_list);
            }
            m_FullPath = FullPath;
            if (FullPath.Contains("GC://"))
            {
                m_gc = true;
            }
            // When the open fails, the item keeps empty text, image 0 and no subitems.
            if (adsi.OpenObject(m_FullPath))
            {
                string[] proxies = adsi.GetMultiValueAttributes("proxyAddresses");
                string[] classes = adsi.GetMultiValueAttributes("objectClass");
                string canonical = adsi.GetAttributeRefreshed("canonicalName");
                string description = adsi.GetAttributeRefreshed("description");
                m_DisplayText = adsi.GetAttribute("cn");
                // objectClass lists classes from the most general to the most specific, so the
                // last entry is taken: top, person, organizationalPerson, user gives user and
                // image 14. A null or empty array leaves the class empty, and GetImage then
                // returns 1.
                if (classes != null)
                {
                    if (classes.Length > 0)
                    {
                        m_ObjectClass = classes[classes.Length - 1];
                    }
                }
                m_Path = NormalizePath(FullPath);
                m_image = GetImage(m_ObjectClass);
                ImageIndex = m_image;
                Text = m_DisplayText;
                // Subitem order is fixed as description, canonicalName, fax, SMS, voice, primary
                // SMTP, so columns 1 to 6 of the owning list view must follow it.
                SubItems.Add(description);
                SubItems.Add(canonical);
                string fax = "";
                string sms = "";
                string vox = "";
                string primary_smtp = "";
                // Each proxy address is split on its type prefix, and a later entry of the same
                // type overwrites an earlier one. The match is case-sensitive, so only the
                // uppercase SMTP: entry (the primary address) is kept and lowercase smtp: entries
                // are passed over. If proxies is null, or an entry is shorter than the prefix
                // being tested, an exception ends the scan; the empty catch keeps what was found
                // so far, and the four subitems are still added.
                try
                {
                    foreach (string p in proxies)
                    {
                        if (p.Substring(0, 4) == "FAX:")
                        {
                            fax = p.Substring(4);
                            continue;
                        }
                        if (p.Substring(0, 4) == "SMS:")
                        {
                            sms = p.Substring(4);
                            continue;
                        }
                        if (p.Substring(0, 4) == "VOX:")
                        {
                            vox = p.Substring(4);
                            continue;
                        }
                        if (p.Substring(0, 5) == "SMTP:")
                        {
                            primary_smtp = p.Substring(5);
                            continue;
                        }
                    }
                }
                catch { }
                SubItems.Add(fax);
                SubItems.Add(sms);
                SubItems.Add(vox);
                SubItems.Add(primary_smtp);
            }
        }
        /// <summary>
        /// Same steps as the four-argument constructor, but m_username is still empty from its
        /// initializer, so no credentials or controller list are passed. Without the string
        /// defaults, a failed open leaves the display text, path and class null.
        /// </summary>
        public ADFindAndConfigureItem(string FullPath)
        {
            Fadsi2 adsi = new Fadsi2();
            if (m_username != "")
            {
                adsi.SetCredentials(m_username, m_password);
                adsi.SetDomainControllers(m_dc_list);
            }
            
            m_FullPath = FullPath;
            if (FullPath.Contains("GC://"))
            {
                m_gc = true;
            }
            if (adsi.OpenObject(m_FullPath))
            {
                string[] proxies = adsi.GetMultiValueAttributes("proxyAddresses");
                string[] classes = adsi.GetMultiValueAttributes("objectClass");
                string canonical = adsi.GetAttributeRefreshed("canonicalName");
                string description = adsi.GetAttributeRefreshed("description");
                m_DisplayText = adsi.GetAttribute("cn");
                if (classes != null)
                {
                    if (classes.Length > 0)
                    {
                        m_ObjectClass = classes[classes.Length - 1];
                    }
                }
                m_Path = NormalizePath(FullPath);
                m_image = GetImage(m_ObjectClass);
                ImageIndex = m_image;
                Text = m_DisplayText;
                SubItems.Add(description);
                SubItems.Add(canonical);
                string fax = "";
                string sms = "";
                string vox = "";
                string primary_smtp = "";
                try
                {
                    foreach (string p in proxies)
                    {
                        if (p.Substring(0, 4) == "FAX:")
                        {
                            fax = p.Substring(4);
                            continue;
                        }
                        if (p.Substring(0, 4) == "SMS:")
                        {
                            sms = p.Substring(4);
                            continue;
                        }
                        if (p.Substring(0, 4) == "VOX:")
                        {
                            vox = p.Substring(4);
                            continue;
                        }
                        if (p.Substring(0, 5) == "SMTP:")
                        {
                            primary_smtp = p.Substring(5);
                            continue;
                        }
                    }
                }
                catch { }
                SubItems.Add(fax);
                SubItems.Add(sms);
                SubItems.Add(vox);
                SubItems.Add(primary_smtp);
            }
        }
        private string NormalizePath(string DN)
        {
            string path = DN;
            if (DN.Contains("LDAP://"))
            {
                path = DN.Substring(7);
            }
            else if (DN.Contains("GC://"))
            {
                path = DN.Substring(5);
            }
            return path;
        }
        /// <summary>
        /// Maps the objectClass chosen in the constructor to an index in the image list of the list
        /// view showing the item. Several classes share an index: the container classes and
        /// serviceAdministrationPoint use 1, connectors and mailGateway use 3, and publicFolder and
        /// msExchPublicMDB use 11. Any other class, including empty or null, gets 1.
        /// </summary>
        private int GetImage(string ObjectClass)
        {
            if (ObjectClass == "group")
            {
                return 7;
            }
            else if (ObjectClass == "organizationalUnit")
            {
                return 13;
            }
            else if (ObjectClass == "computer")
            {
                return 4;
            }
            else if (ObjectClass == "user")
            {
                return 14;
            }
            else if (ObjectClass == "contact")
            {
                return 17;
            }
            else if (ObjectClass == "msExchRoutingGroupContainer")
            {
                return 1;
            }
            else if (ObjectClass == "msExchConnectors")
            {
                return 3;
            }
            else if (ObjectClass == "msExchRoutingGroup")
            {
                return 9;
            }
            else if (ObjectClass == "msExchAdminGroup")
            {
                return 0;
            }
            else if (ObjectClass == "mailGateway")
            {
                return 3;
            }
            else if (ObjectClass == "publicFolder")
            {
                return 11;
            }
            else if (ObjectClass == "msExchServersContainer")
            {
                return 1;
            }
            else if (ObjectClass == "msExchExchangeServer")
            {
                return 2;
            }
            else if (ObjectClass == "container")
            {
                return 1;
            }
            else if (ObjectClass == "serviceAdministrationPoint")
            {
                return 1;
            }
            else if (ObjectClass == "msExchStorageGroup")
            {
                return 10;
            }
            else if (ObjectClass == "msExchPublicMDB")
            {
                return 11;
            }
            else if (ObjectClass == "msExchPrivateMDB")
            {
                return 5;
            }
            else if (ObjectClass == "domain")
            {
                return 12;
            }
            return 1;
        }
        public string DisplayText
        {
            get
            {
                return m_DisplayText;
            }
            set
            {
                m_DisplayText = value;
            }
        }
        public string FullPath
        {
            get
            {
                return m_FullPath;
            }
        }
        public string Path
        {
            get
            {
                return m_Path;
            }
        }
        public string ObjectClass
        {
            get
            {
                return m_ObjectClass;
            }
        }
        public bool GC
        {
            get
            {
                return m_gc;
            }
        }
        /// <summary>
        /// Returns the cn, so a control that calls ToString shows the same name as Text; setting
        /// DisplayText changes this value but not Text.
        /// </summary>
        public override string ToString()
        {
            return m_DisplayText;
        }
    }
}
