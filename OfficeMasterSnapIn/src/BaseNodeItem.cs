/*
 * Holds one list view row that also carries a directory path, version, function text, common name,
 * a numeric type and a BasenodeType. Both constructors set the numeric type to zero. The
 * parameterless constructor sets every string to empty, so a default item never returns null from
 * those properties. ToString returns the common name, so anything that formats the item as text
 * shows that name.
 */
using System;
using System.Windows.Forms;
using System.DirectoryServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Baseclass for a item which is displayed in the BaseNode listview
    /// </summary>
    internal class BaseNodeItem : ListViewItem
    {
        string                     m_Path;
        string                     m_Version;
        string                     m_Function;
        string                     m_CommonName;
        int                        m_type = 0;
        /// <summary>
        /// Both constructors leave this at the enum's default value; only the BasenodeType setter
        /// changes it.
        /// </summary>
        BasenodeType                m_basenodetype;

        public BaseNodeItem()
        {
            m_Path = "";
            m_Version = "";
            m_Function = "";
            m_CommonName = "";
            m_type = 0;
        }

        /// <summary>
        /// Stores the four strings exactly as given, without null checks.
        /// </summary>
        public BaseNodeItem(string CommonName, string Function, string Version, string Path)
        {
            m_Path = Path;
            m_Version = Version;
            m_Function = Function;
            m_CommonName = CommonName;
            m_type = 0;
        }

        public string Path
        {
            set { m_Path = value; }
            get { return m_Path;  }
        }

        public int Type
        {
            set { m_type = value; }
            get { return m_type;  }
        }

        public BasenodeType BasenodeType
        {
            set { m_basenodetype = value; }
            get { return m_basenodetype; }
        }

        public string Version
        {
            set { m_Version = value; }
            get { return m_Version; }
        }

        public string CommonName
        {
            set { m_CommonName = value; }
            get { return m_CommonName; }
        }

        public string Function
        {
            set { m_Function = value; }
            get { return m_Function; }
        }

        #region Methods
        public override String ToString()
        {
            return m_CommonName;
        }

        #endregion
    }

}
