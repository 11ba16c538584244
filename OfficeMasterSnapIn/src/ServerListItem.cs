using System;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// A list row for one mail server. Text holds the server name and SubItems[1] holds the receive
    /// connector name; ReceiveConnectorName writes to index 1, so every constructor adds that
    /// subitem first.
    /// </summary>
    internal class ServerListItem : ListViewItem
    {
        private string m_ServerName;
        private string m_ServerPath;
        private string m_ReceiveConnectorName;
        private string m_ReceiveConnectorPath;
        private string m_CommonName;
        private bool m_ReceiveConnectorPossible;

        private String m_username = "";
        private String m_password = "";
        private StringCollection m_dclist;
        private ushort m_port;

        /// <summary>
        /// Necessary for Listview Item inheritance
        /// </summary>
        public ServerListItem()
        {
            m_ServerName = "";
            m_ReceiveConnectorName = "";
            m_ServerPath = "";
            m_ReceiveConnectorPath = "";
            m_CommonName = "";
            m_ReceiveConnectorPossible = true;


            // Must come before anything that sets ReceiveConnectorName, or SubItems[1] is out of
            // range.
            SubItems.Add(m_ReceiveConnectorName);
            //add an empty Subitem for ReceiveConnectorName
            //Image
            ImageIndex = 0;
        }

        /// <summary>
        /// Constructor with enhanced parameters
        /// </summary>
        public ServerListItem(string Username, string Password, StringCollection DCList, ushort Port)
        {
            m_ServerName = "";
            m_ReceiveConnectorName = "";
            m_ServerPath = "";
            m_ReceiveConnectorPath = "";
            m_CommonName = "";
            m_ReceiveConnectorPossible = true;


            SubItems.Add(m_ReceiveConnectorName);
            //add an empty Subitem for ReceiveConnectorName
            //Image
            ImageIndex = 0;

            //set connection parameters
            m_username = Username;
            // Credentials are stored but no directory lookup is done here; they take effect the
            // next time ServerName is set.
            m_password = Password;
            m_dclist = DCList;
            m_port = Port;


        }

        /// <summary>
        /// This Contructor is especially for inheritance of ListViewItems because by default those Items are created with an empty objects.
        /// This Constructor was extended by the parameter for the CommonName because it was necessary when at least one listviewitem
        /// already existing. In the other ListViewItems Receive Connectors are searched with the help of the CommonName.
        /// </summary>
        public ServerListItem(string ServerPath, string CommonName)
        {
            m_ServerName = "";
            m_ReceiveConnectorName = "";
            m_ServerPath = ServerPath;
            m_ReceiveConnectorPath = "";
            m_CommonName = CommonName;

            SubItems.Add(m_ReceiveConnectorName);
            //add an empty Subitem for ReceiveConnectorName
            //Image
            ImageIndex = 0;

            //now set the Value for servername
            //before set connection parameters if neccessary

            Fadsi2 FADSI = new Fadsi2();
            // Field initialisers run before this body and this constructor never sets m_username,
            // so this test is always false and the default binding is used.
            if (m_username != "")
            {
                FADSI.SetCredentials(m_username, m_password);
                FADSI.SetDomainControllers(m_dclist);
                FADSI.SetPort(m_port);
            }
            FADSI.OpenObject(m_ServerPath);
            // The setter also searches the configuration context by cn, rewrites m_ServerPath and
            // may already look up the connector.
            ServerName = FADSI.GetAttribute("cn");

            // This repeats the version check and lookup, so a valid server is queried twice.
            m_ReceiveConnectorPossible = CheckReceiveConnectorPossibility();
            if (m_ReceiveConnectorPossible == true)
            {
                //class variable m_ReceiveConnectorName set in this function if possible
                RetrieveReceiveConnector();
            }


        }

        public ServerListItem(string ServerName)
        {
            m_ServerName = "";
            m_ReceiveConnectorName = "";
            // The ServerPath property returns m_ServerPath, which is still null at this point, so
            // the path ends up null.
            m_ServerPath = ServerPath;
            m_ReceiveConnectorPath = "";
            m_CommonName = "";


            SubItems.Add(m_ReceiveConnectorName);
            //add an empty Subitem for ReceiveConnectorName
            //Image
            ImageIndex = 0;

            //now set the Value for servername
            this.ServerName = ServerName;
            // Set after the ServerName setter so it overrides any result the setter's lookup
            // produced.
            m_ReceiveConnectorPossible = false;
        }



        /// <summary>
        /// Constructor with enhanced parameters
        /// </summary>
        public ServerListItem(string ServerPath, string CommonName, string Username, string Password, StringCollection DCList, ushort Port)
        {
            m_ServerName = "";
            m_ReceiveConnectorName = "";
            m_ServerPath = ServerPath;
            m_ReceiveConnectorPath = "";
            m_CommonName = CommonName;

            SubItems.Add(m_ReceiveConnectorName);
            //add an empty Subitem for ReceiveConnectorName
            //Image
            ImageIndex = 0;

            //set connection parameters
            m_username = Username;
            m_password = Password;
            m_dclist = DCList;
            m_port = Port;

            //now set the value for servername
            //before set connection parameters if neccessary
            Fadsi2 FADSI = new Fadsi2();
            // Credentials, domain controller list and port are used together; a non-empty user
            // name means a remote AD connection.
            if (m_username != "")
            {
                FADSI.SetCredentials(m_username, m_password);
                FADSI.SetDomainControllers(m_dclist);
                FADSI.SetPort(m_port);
            }

            FADSI.OpenObject(m_ServerPath);
            ServerName = FADSI.GetAttribute("cn");

            m_ReceiveConnectorPossible = CheckReceiveConnectorPossibility();
            if (m_ReceiveConnectorPossible == true)
            {
                //class variable m_ReceiveConnectorName set in this function if possible
                RetrieveReceiveConnector();
            }
        }


        public void Refresh()
        {
            RetrieveReceiveConnector();
        }


        /// <summary>
        /// Gets the name of the mail server from "Exmail_Exchange 2000-SERVERNAME" or "Exmail_(Exchange 2000-SERVERNAME)-SERVERNAME" or "Exmail_Exchange 2000-SERVERNAME-SERVERNAME"
        /// </summary>
        private string ExchangeServerFromCommonName()
        {
            // For example "Exmail_(Exchange 2000-SRV1)-SRV2" splits into ["Exmail_", "Exchange
            // 2000", "SRV1", "SRV2"], four parts, so index 1 is "Exchange 2000". With 2 parts,
            // index 1 is also the last part.
            string[] temp = m_CommonName.Split(new string[] { "(", "-", ")" }, StringSplitOptions.RemoveEmptyEntries);
            if (temp.Length == 3)
            {
                return temp[1]; //"Exchange 2000-SERVERNAME";
            }
            else if (temp.Length >= 2)
            {
                return temp[1]; //"Exchange 2000-SERVERNAME-SERVERNAME"; => unknown split in a bigger enviroment => happens rarely
            }
            else //(temp.Length == 1)
            {
                return ""; // new connector object
            }

        }

        private string LocationServerFromCommonName()
        {
            // For the same example this returns "SRV2", the last part. A name with no separator
            // returns "". A null m_CommonName throws.
            string[] temp = m_CommonName.Split(new string[] { "(", "-", ")" }, StringSplitOptions.RemoveEmptyEntries);
            if (temp.Length == 3)
            {
                return temp[2];
            }
            else if (temp.Length >= 2)
            {
                return temp[temp.Length - 1];
            }
            else //(temp.Length == 1)
            {
                return ""; // new connector object
            }

        }

        /// <summary>
        /// Escapes the special characters of an LDAP search filter value
        /// </summary>
        private static string EscapeLdapFilter(string value)
        {
            // Null and "" are returned unchanged, so a null value becomes "cn=*" in the filter and
            // matches every connector.
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder escaped = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    // The backslash must be escaped as well, or values that already contain
                    // escapes would be read twice. Each special character becomes a backslash
                    // followed by two hex digits, as in "a*b" becoming "a\2ab".
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Try to retrieve the responsible receive connector for each mail server specified
        /// </summary>
        private void RetrieveReceiveConnector()
        {
            //dim is needed to compare CN string, the complete string is needed, not the DN string
            string ConnectorPath = "CN=SMTP Receive Connectors,CN=Protocols," + m_ServerPath;


            Fadsi2 FADSI = new Fadsi2();
            if (m_username != "")
            {
                FADSI.SetCredentials(m_username, m_password);
                FADSI.SetDomainControllers(m_dclist);
                FADSI.SetPort(m_port);
            }

            // Result: (&(objectClass=msExchSmtpReceiveConnector)(|(cn=<name>*)(cn=*Failover-*))).
            // Only the common name is escaped; the wildcards are meant to match.
            string strFilter = "(&(objectClass=msExchSmtpReceiveConnector)(|";
            //search for Exmerge connectors
            strFilter = strFilter + "(cn=" + EscapeLdapFilter(m_CommonName) + "*)";
            //search for installed failover connectors
            strFilter += "(cn=*Failover-*)";

            strFilter = strFilter + "))";


            // Only one object is taken even when several connectors match, so which one comes back
            // depends on FindSingleObject.
            string ADsPathConnector = FADSI.FindSingleObject(ConnectorPath, strFilter);

            //there is a question of problem how to findout which connector is the right one, because there are many connectors with same commonname
            //also happens when increasing an exchange server with some more important connectors


            if (ADsPathConnector.Length > 2)
            {
                //connect to found ldap object and get CN and described path
                if (FADSI.OpenObject(ADsPathConnector) == true)
                {
                    // Goes through the property so the list column is updated along with the
                    // field.
                    ReceiveConnectorName = FADSI.GetAttribute("cn");
                    m_ReceiveConnectorPath = FADSI.GetAttribute("distinguishedName");


                }
            }
            else
            {
                //no connector found at all, seems to be removed from that server
                //maybe manually deleted or moved to another server
                ReceiveConnectorName = "";
                // An earlier path is cleared so a removed connector does not stay displayed.
                m_ReceiveConnectorPath = "";

            }
        }

        /// <summary>
        /// Check if the specified Exchange version is new enough to support extensible SMTP connectors
        /// </summary>
        /// <returns></returns>
        private bool CheckReceiveConnectorPossibility()
        {
            Fadsi2 FADSI = new Fadsi2();
            if (m_username != "")
            {
                FADSI.SetCredentials(m_username, m_password);
                FADSI.SetDomainControllers(m_dclist);
                FADSI.SetPort(m_port);
            }

            if (FADSI.OpenObject(m_ServerPath) == true)
            {
                //get version of exchange server
                //Versioninfo in serialNumber
                string versionInfo = FADSI.GetAttribute("serialNumber");
                // This is a substring match, so a text such as "Version 80" would also count.
                if (versionInfo.Contains("Version 8") == true)
                {
                    return true;
                }
                else if (versionInfo.Contains("Version 14") == true)
                {
                    return true;
                }
                else if (versionInfo.Contains("Version 15") == true)
                {
                    return true;
                }
                else
                {
                    //no relay connectors for Exchange Versions below 2007
                    return false;
                }

            }
            else
            {
                // If the server object cannot be opened, no connector is looked up and
                // ReceiveConnectorPossibility is false.
                return false;
            }//end if


        }


        public string RelatedCommonName
        {
            get { return m_CommonName; }
            set { m_CommonName = value; }
        } //CommonName of Connector



        public bool ReceiveConnectorPossibility
        {
            get { return m_ReceiveConnectorPossible; } //is it possibble to create a relay connector?
        }

        /// <summary>
        /// The setter does directory work: it finds the server by cn, sets m_ServerPath and
        /// refreshes the connector. If no server is found the path and connector fields keep their
        /// old values.
        /// </summary>
        public string ServerName
        {
            get
            {
                return m_ServerName;
            }
            set
            {
                //set mail server name for specified entry

                //check if mail server is valid and accessible via LDAP
                //we have to query the available exchange servers, get the corrct Canonical Name and the corresponding AD Path
                m_ServerName = value;

                //also set the text for listbox rows
                Text = m_ServerName;

                //now check update the mail server path and receive connector path

                Fadsi2 FADSI = new Fadsi2();
                if (m_username != "")
                {
                    FADSI.SetCredentials(m_username, m_password);
                    FADSI.SetDomainControllers(m_dclist);
                    FADSI.SetPort(m_port);
                }


                //do it a little bit faster by querying a known exchange server attribut like homeMDB
                //and get the resulting container
                string strRootPath = FADSI.GetConfigurationContext();
                // Any server name is escaped, so brackets or '*' in it cannot widen the search.
                string strExchSrv = FADSI.FindSingleObject(strRootPath, "(&(objectClass=msExchExchangeServer)(cn=" + EscapeLdapFilter(m_ServerName) + "))");
                if (strExchSrv.Length > 2)
                {
                    //wurde der Servername als Gobal Catalog query gestellt, kommt das GC:// Prefix mit, dann muss das vor dem setzen von m_ServerPath noch weg.


                    //for Remote AD Connections use a different Prefix
                    Regex Ids = new Regex(@"^LDAP:\/\/([^\/=]+)\/(.*)$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                    MatchCollection mcIds = Ids.Matches(strExchSrv);
                    if ((mcIds.Count == 1) && (mcIds[0].Groups.Count == 3))
                    {
                        string Path = mcIds[0].Groups[2].Value;
                        m_ServerPath = Path;
                    }
                    else
                    {
                        // Substring drops the first 7 or 5 characters regardless of where the
                        // prefix appears, so it is only correct when the prefix is at the start.
                        if (strExchSrv.Contains("LDAP://"))
                            strExchSrv = strExchSrv.Substring(7);
                        if (strExchSrv.Contains("GC://"))
                            strExchSrv = strExchSrv.Substring(5);

                        m_ServerPath = strExchSrv;
                    }





                    m_ReceiveConnectorPossible = CheckReceiveConnectorPossibility();
                    if (m_ReceiveConnectorPossible == true)
                    {
                        //class variable m_ReceiveConnectorName set in this function if possible
                        RetrieveReceiveConnector();
                    }



                }

            }
        }

        /// <summary>
        /// Sets only the field. Unlike ServerName it does not update Text or do any directory
        /// lookup.
        /// </summary>
        public string RawServerName
        {
            get
            {
                return m_ServerName;
            }

            set
            {
                m_ServerName = value;
            }
        }

        public string ReceiveConnectorName
        {
            get
            {
                return m_ReceiveConnectorName;
            }
            set
            {
                m_ReceiveConnectorName = value;

                //Set the Subitem value, so that it's displayed in the listview
                SubItems[1].Text = m_ReceiveConnectorName;
            }
        }

        public string ServerPath
        {
            get
            {
                return m_ServerPath;
            }

        }


        public string ReceiveConnectorPath
        {
            get
            {
                return m_ReceiveConnectorPath;
            }
        }



        public override string ToString()
        {
            return m_ServerName;
        }



    }
}
