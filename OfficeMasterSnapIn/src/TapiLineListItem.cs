/*
 * Provides list view rows for TAPI lines, including a placeholder row for when there are none. The
 * parameterless constructor builds that placeholder: localized "no line" text, image 4, empty Info
 * and Valid false. The string constructor shows the line name with image 3, a localized
 * description in Info and Valid true.
 */
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    internal class TapiLineListItem : ListViewItem
    {
        private string m_info;
        private bool m_valid;

        public TapiLineListItem()
        {
            Text = GetResourceString("ids_no_tapi_line");
            ImageIndex = 4;
            Info = "";
            m_valid = false;
        }

        public TapiLineListItem(string Line)
        {
            Text = Line;
            ImageIndex = 3;
            Info = GetResourceString("ids_tapi_line");
            m_valid = true;
        }

        /// <summary>
        /// Tries the satellite resource assembly, then the default Resources manager if that
        /// throws, and returns "&lt;?&gt;" if both throw.
        /// </summary>
        private string GetResourceString(string str)
        {
            ResourceManager IniRm = new ResourceManager("Microsoft.ManagementConsole.OfficeMaster.Satellite_Resources.Satellite-Assemblies",
            this.GetType().Assembly);
            ResourceManager IniRmHeader = Microsoft.ManagementConsole.OfficeMaster.Properties.Resources.ResourceManager;
            try
            {
                return IniRm.GetString(str);
            }
            catch
            {
                try
                {
                    return IniRmHeader.GetString(str);
                }
                catch
                {
                    return "<?>";
                }
            }
        }

        public string Info
        {
            get
            {
                return m_info;
            }
            set
            {
                m_info = value;
            }
        }

        /// <summary>
        /// Lets callers tell a real line from the placeholder row. The setter allows changing it
        /// after construction.
        /// </summary>
        public bool Valid
        {
            get
            {
                return m_valid;
            }
            set
            {
                m_valid = value;
            }
        }
    }
}
