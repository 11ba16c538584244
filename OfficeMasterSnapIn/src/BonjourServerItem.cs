/*
 * Defines tree nodes for server and TAPI component entries and a comparer that orders nodes by
 * their text. Each node stores its kind in Tag as a TNodeType value and picks a fixed image index.
 * Server nodes can be built from a BonjourEntry, from a name with an optional embedded info
 * marker, or from an explicit name and info pair.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    internal class TapiServerItem : TreeNode
    {
        private string m_executable;

        public TapiServerItem(string Name, string Executable)
        {
            // Stored lower-cased, so ComponentName returns the lower-cased form, not the name as
            // given.
            Text = Name.ToLower();
            m_executable = Executable;
            Tag = TNodeType.NodeTypeTapiComponent;
            ImageIndex = 2;
            StateImageIndex = 2;
            SelectedImageIndex = 2;
        }
        public string ComponentName
        {
            get
            {
                return Text;
            }
        }

        public string ExecutableName
        {
            get
            {
                return m_executable;
            }
        }
    }
    internal class BonjourServerItem : TreeNode
    {
        private BonjourEntry m_entry;

        public BonjourServerItem(BonjourEntry Entry)
        {
            StateImageIndex = 0;
            ImageIndex = 0;
            SelectedImageIndex = 0;
            Tag = TNodeType.NodeTypeServer;
            m_entry = Entry;
            Text = m_entry.DNSName;
            // The tooltip prefers the entry's Info text and falls back to its FQDN when Info is
            // empty.
            if (m_entry.Info.Length > 0)
            {
                ToolTipText = m_entry.Info;
            }
            else
            {
                ToolTipText = m_entry.FQDN;
            }
        }

        public BonjourServerItem(string Servername)
        {
            StateImageIndex = 0;
            ImageIndex = 0;
            SelectedImageIndex = 0;
            Tag = TNodeType.NodeTypeServer;

            // For "srv1##_INFO_##Office", Text is "srv1" and the tooltip is "Office". For
            // "srv1##_INFO_##", RemoveEmptyEntries leaves one element, so all[1] throws and the
            // tooltip falls back to "srv1".
            if (Servername.Contains("##_INFO_##"))
            {
                string[] all = Servername.Split(new string[] { "##_INFO_##" }, StringSplitOptions.RemoveEmptyEntries);
                Text = all[0];
                try
                {
                    ToolTipText = all[1];
                }
                catch
                {
                    ToolTipText = all[0];
                }
            }
            else
            {
                Text = Servername;
                ToolTipText = Servername;
            }
        }
        public BonjourServerItem(string Servername, string InfoText)
        {
            ImageIndex = 0;
            StateImageIndex = 0;
            SelectedImageIndex = 0;
            Text = Servername;
            ToolTipText = InfoText;
            Tag = TNodeType.NodeTypeServer;
        }
        
        /// <summary>
        /// Only the BonjourEntry constructor sets this; nodes built from strings return null.
        /// </summary>
        public BonjourEntry Entry
        {
            get
            {
                return m_entry;
            }
        }
    }

    class ServerNodeSorter : System.Collections.IComparer
    {
        /// <summary>
        /// Uses the culture-sensitive, case-sensitive String.Compare on Text. Arguments that are
        /// not TreeNodes become null through the as casts.
        /// </summary>
        public int Compare(object x, object y)
        {
            TreeNode tx = x as TreeNode;
            TreeNode ty = y as TreeNode;
            return String.Compare(tx.Text, ty.Text);
        }
    }
}
