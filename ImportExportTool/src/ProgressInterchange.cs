/*
 * Holds a progress number, a log text and a log type as one object that can be passed around and
 * read back. Each value is a plain read-write property; nothing here checks, limits or relates
 * them to each other.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Summary description for ProgressInterchange.
    /// </summary>
    internal class ProgressInterchange
    {
        /// <summary>
        /// Starts at 0 and accepts any int, since there is no range check.
        /// </summary>
        private int m_progress;
        private LogType m_logtype;
        private string m_logtext = "";
        
        public ProgressInterchange()
        {}

        public int ProgressValue
        {
            get
            {
                return m_progress;
            }
            set
            {
                m_progress = value;
            }
        }

        public string LogText
        {
            get
            {
                return m_logtext;
            }
            set
            {
                m_logtext = value;
            }
        }

        public LogType LogType
        {
            get
            {
                return m_logtype;
            }
            set
            {
                m_logtype = value;
            }
        }
    }
}
