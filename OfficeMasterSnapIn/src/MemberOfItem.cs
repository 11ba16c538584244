/*
 * Builds a list-view row for a directory object named by its distinguished name. The constructor
 * opens the object through Fadsi2, shows its cn as the row text and adds a subitem with the
 * canonical name minus its last segment. If opening fails the row reads "unknown" with an empty
 * subitem. The DN is kept for callers.
 */
using System;
using System.Windows.Forms;
using this_x = Microsoft.ManagementConsole.OfficeMaster;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Depreceated Class
    /// This Class should not be used to generate list items that
    /// refer To other ProxyClasses in this solution!
    /// </summary>
    class MemberOfItem : ListViewItem
    {

        private string m_displayname;
        private string m_dn;
        private string m_canonical_name;

        public MemberOfItem(string DN)
        {
            m_displayname = "unknown";
            m_canonical_name = "";
            m_dn = DN;


            Fadsi2 adsi = new Fadsi2();
            if (adsi.OpenObject(DN))
            {
                m_displayname = adsi.GetAttribute("cn");
                m_canonical_name = GetOU(adsi.GetAttributeRefreshed("canonicalName"));

                adsi.CloseObject();
            }

            ImageIndex = 0;
            this.Text = m_displayname;

            SubItems.Add(m_canonical_name);

        }

        public string DN { 
            get {
                return m_dn;
            }
            set
            {
                m_dn = value;
            }
        } //DN

        private string GetOU(string CanonicalName)
        {

            string ret_value = CanonicalName;

            // Drops the last slash-separated segment: "dom/Sales/Staff/Ann" becomes
            // "dom/Sales/Staff", a single segment such as "dom" comes back unchanged, and an empty
            // string stays empty.
            string[] arr = CanonicalName.Split(new string[] { @"/" }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length == 0)
            {
                return ret_value;
            }

            for (int i = 0; i < arr.Length - 1; i++)
            {
                if (i == 0)
                {
                    ret_value = arr[i];
                }
                else
                {
                    ret_value = ret_value + @"/" + arr[i];
                }
            }

            return ret_value;
        } //GetOU

    } //clss MemberOfItem
}
