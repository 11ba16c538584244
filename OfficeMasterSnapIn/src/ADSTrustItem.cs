/*
 * A tree node for the trust browser that carries a type, a display name and a DN. Its three
 * constructors make the root, a domain or a trusted-domain node and set the image index; indices
 * 0, 1 and 2 match the order in which the browser adds its three images. GetString loads the root
 * caption from resources.
 */
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class ADSTrustItem : TreeNode
    {
        ADSTrustItemType m_type;
        string m_displayname="";
        string m_dn="";
        public ADSTrustItem()
        {
            m_type = ADSTrustItemType.ADSTrustItemRoot;
            m_displayname = GetString("ids_trustroot");
            Text = m_displayname;
            // Chained assignment gives the normal, selected and state images the same index, so
            // the icon stays the same when the node is selected.
            int image_index =  ImageIndex = SelectedImageIndex =  StateImageIndex = 0;
        }

        /// <summary>
        /// Path goes into the DN field and FQDN becomes the visible text.
        /// </summary>
        public ADSTrustItem(string Path,string FQDN)
        {
            m_type = ADSTrustItemType.ADSTrustItemDomain;
            m_dn = Path;
            m_displayname = FQDN;
            Text = m_displayname;
            int image_index = ImageIndex = SelectedImageIndex = StateImageIndex = 1;
        }
        public ADSTrustItem(string Path, string FQDN, bool trust)
        {
            m_dn = Path;
            m_displayname = FQDN;
            Text = m_displayname;
            int image_index;
            // True picks image 2 and the trust type; false gives the same result as the
            // two-argument constructor.
            if (trust)
            {
                image_index = ImageIndex = SelectedImageIndex = StateImageIndex = 2;
                m_type = ADSTrustItemType.ADSTrustItemTrust;
                return;
            }
            image_index = ImageIndex = SelectedImageIndex = StateImageIndex = 1;
            m_type = ADSTrustItemType.ADSTrustItemDomain;
        }
        #region geters/setters
        public string Displayname
        {
            get
            {
                return m_displayname;
            }
            set
            {
                m_displayname = value;
            }
        }
        public string DN
        {
            get
            {
                return m_dn;
            }
            set
            {
                m_dn = value;
            }
        }
        public ADSTrustItemType Type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
        #endregion geters/setters
        #region MMC String Loader Function
        /// <summary>
        /// Looks the key up in the satellite resource set first, and falls back to the project
        /// resources only if that lookup throws. A key missing from a resource set that does exist
        /// returns null without trying the fallback. If both lookups throw, the caption is
        /// &lt;?&gt;.
        /// </summary>
        public string GetString(string str)
        {
            string __satErrors = "Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies";
            ResourceManager rm = new ResourceManager(__satErrors, this.GetType().Assembly);
            ResourceManager rm_backup = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
                return rm.GetString(str);
            }
            catch
            {
                try
                {
                    return rm_backup.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }
#endregion
    }
}
