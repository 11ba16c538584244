/*
 * A list row for one domain entry. It shows the FQDN, puts a localized availability text in the
 * second column, and chooses image 0 for available or 1 for unavailable, which matches the order
 * in which ADDomainSettings adds its icons.
 */
using System.Resources;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class ADDomainSettingsListItem : ListViewItem
    {
        private DomainListItem m_domain_item;

        public ADDomainSettingsListItem(DomainListItem Domain)
        {
            this.m_domain_item = Domain;
            this.Text = Domain.FQDN;
            this.SubItems.Add(GetStatusString(Domain.Available));
            if (Domain.Available)
            {
                this.ImageIndex = 0;
            }
            else
            {
                this.ImageIndex = 1;
            }
        }

        private string GetStatusString(bool available)
        {
            if (available)
            {
                return GetResourceString("ids_domain_available");
            }
            return GetResourceString("ids_domain_not_available");
        }

        /// <summary>
        /// Looks the key up in the satellite resources first. If that throws, it falls back to the
        /// project resources, and if both throw it returns "&lt;?&gt;". Both managers are created
        /// again on every call.
        /// </summary>
        private string GetResourceString(string str)
        {
            ResourceManager ressatman =
                new ResourceManager(@"Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies", base.GetType().Assembly);
            ResourceManager resman = Properties.Resources.ResourceManager;

            try
            {
                return ressatman.GetString(str);
            }
            catch
            {
                try
                {
                    return resman.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }
    }
}
