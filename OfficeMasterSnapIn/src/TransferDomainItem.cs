/*
 * A list-view row showing a fixed "SMTP" label beside an address, with the Address setter keeping
 * the shown column and stored field in step.
 */
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    internal class TransferDomainItem : ListViewItem
    {
        private string m_Address;
        public TransferDomainItem(string Entry)
        {
            m_Address = Entry;
            // Creates the second column so SubItems[1] exists before the address is written.
            this.SubItems.Add("");
            this.Text = "SMTP";
            this.SubItems[1].Text = m_Address;
        }

        public string Address
        {
            get { return m_Address; }
            set
            {
                m_Address = value;
                this.SubItems[1].Text = value;
            }
        }

        public string AddressType
        {
            get { return "SMTP"; }
        }

    }
}
