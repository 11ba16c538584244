/*
 * Two ListViewItem subclasses wrap an MMCUserListItem as a three-column row. A directory row shows
 * the display name, the item's ADS_DC entries joined with ", " and ADS_Username. A cloud row shows
 * the display name, O365_uri and O365_Username. Each row keeps its wrapped item and rewrites its
 * columns when ItemData is set. BaseOfficeMasterView is an MMC form view that, on initialize,
 * casts its hosted control to BaseOfficeMasterDialog and calls Refresh.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.Remoting;
using System.Security;
using Microsoft.Win32;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Advanced;
namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class ADSTennantListItem : ListViewItem
    {
        private Microsoft.ManagementConsole.OfficeMaster.Core.MMCUserListItem m_item=null;

        public ADSTennantListItem(Microsoft.ManagementConsole.OfficeMaster.Core.MMCUserListItem item)
        {
            // Index 0 picks the first image in the owning ListView's image list for directory
            // rows, while cloud rows use index 1.
            this.ImageIndex = 0;
            string strADs="";
            this.Text = item.DisplayName;
            m_item = item;
            // The separator goes only between entries, so {"corp","local"} gives "corp, local" and
            // an empty list leaves the column "".
            foreach (string DC in item.ADS_DC)
            {
                if (strADs.Length > 0) strADs=strADs+", ";
                strADs=strADs+DC;
            }
            this.SubItems.Add(strADs);
            this.SubItems.Add(item.ADS_Username);
        }

        public Microsoft.ManagementConsole.OfficeMaster.Core.MMCUserListItem ItemData
        {
            get
            {
                return m_item;
            }
            set
            {
                m_item = value;
                this.Text = value.DisplayName;
                string strADs="";
                foreach (string DC in m_item.ADS_DC)
                {
                    if (strADs.Length > 0) strADs=strADs+", ";
                    strADs=strADs+DC;
                }
                // This writes SubItems[1] and [2] in place and relies on the constructor having
                // added both; SubItems[0] is the Text column.
                this.SubItems[1].Text = strADs;
                this.SubItems[2].Text = value.ADS_Username;
            }
        }
    }
    public class CloudTennantListItem : ListViewItem
    {
        private Microsoft.ManagementConsole.OfficeMaster.Core.MMCUserListItem m_item = null;

        public CloudTennantListItem(Microsoft.ManagementConsole.OfficeMaster.Core.MMCUserListItem item)
        {
            this.ImageIndex = 1;
            this.Text = item.DisplayName;
            m_item = item;
            this.SubItems.Add(item.O365_uri);
            this.SubItems.Add(item.O365_Username);
        }

        public Microsoft.ManagementConsole.OfficeMaster.Core.MMCUserListItem ItemData
        {
            get
            {
                return m_item;
            }
            set
            {
                m_item = value;
                this.Text = value.DisplayName;
                this.SubItems[1].Text = value.O365_uri;
                this.SubItems[2].Text = value.O365_Username;
            }
        }
    }
    public class BaseOfficeMasterView : Microsoft.ManagementConsole.FormView
    {
        BaseOfficeMasterDialog dialog;

        public BaseOfficeMasterView()
        {
        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);
            // The cast throws InvalidCastException if the hosted control is not a
            // BaseOfficeMasterDialog.
            dialog = (BaseOfficeMasterDialog)this.Control;
            Refresh();
        }

        protected void Refresh()
        {
        }
        protected override void OnSelectionAction(Action action, AsyncStatus status)
        {
        }
    }
}
