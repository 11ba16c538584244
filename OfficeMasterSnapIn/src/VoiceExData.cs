/*
 * Holds six string settings as plain get/set properties, each starting as the marker ~M. VoiceEx
 * shows ~M, ~E and ~D as blank text. After OK, every value is either the typed text or ~E, so ~M
 * remains only when the dialog is cancelled or never shown.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class VoiceExData
    {
        private string m_cnr = "~M";
        private string m_cad = "~M";
        private string m_vip = "~M";
        private string m_cmp = "~M";
        private string m_cma = "~M";
        private string m_cli = "~M";

        /// <summary>
        /// Repeats the field initializers, so both set every value to ~M.
        /// </summary>
        public VoiceExData()
        {
            m_cnr = "~M";
            m_cad = "~M";
            m_vip = "~M";
            m_cmp = "~M";
            m_cma = "~M";
            m_cli = "~M";
        }

        public string CNR
        {
            get { return m_cnr; }
            set { m_cnr = value; }
        }
        public string CAD
        {
            get { return m_cad; }
            set { m_cad = value; }
        }
        public string VIP
        {
            get { return m_vip; }
            set { m_vip = value; }
        }
        public string CMP
        {
            get { return m_cmp; }
            set { m_cmp = value; }
        }
        public string CMA
        {
            get { return m_cma; }
            set { m_cma = value; }
        }
        public string CLI
        {
            get { return m_cli; }
            set { m_cli = value; }
        }
    }
}
