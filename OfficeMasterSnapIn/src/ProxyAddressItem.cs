/*
 * Turns a proxy address string of the form type:address into a list-view row and keeps its type,
 * address and primary flag. A type written wholly in upper case marks the primary address, which
 * is shown in bold. SMTP addresses whose local part starts with fax, sms or vox are handled as
 * graph addresses, and for them primary is read from the case of that three-letter prefix instead
 * of the type. FullAddress rebuilds the normalized string from the parts, and the PrimaryAddress
 * setter changes the flag and redraws the font, and for graph addresses the text as well.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using this_x = Microsoft.ManagementConsole.OfficeMaster;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    class ProxyAddressItem : ListViewItem
    {
        private bool m_primary_address;
        private string m_address_type;
        private string m_address;

        public ProxyAddressItem(string Address)
        {

            //Split the address
            string[] fields = Address.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            // With no separating colon, e.g. "ann@host", the type becomes "invalid" and spaces are
            // stripped from the address, and the row is never marked primary.
            if (fields.Length == 1)
            {
                this_x.CsLog.Log(String.Format("Address {0} is invalid and will be corrected!!", Address));
                //Correct invalid address
                string addr = fields[0];
                addr = addr.Replace(":", "");
                addr = addr.Replace(" ", "");
                m_address_type = "invalid";
                m_address = addr;
                this.Text = addr;

                return;
            }



            if (fields.Length == 2)
            {
                m_address_type = fields[0].ToLower();
                m_address = fields[1];
                this.Text = m_address;


                // The graph check compares in lower case, so "SMTP:fax555@host" qualifies, but
                // primary then depends only on the prefix case: "smtp:FAX555@host" is primary
                // while "SMTP:fax555@host" is not.
                if (IsGraphSmtpAddress())
                {
                    //Strip the smtp: prefix
                    string graph = Address.Substring(5);

                    if (graph.StartsWith("FAX") || graph.StartsWith("SMS") || graph.StartsWith("VOX"))
                    {
                        m_primary_address = true;
                        //Set bold font
                        Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);

                    }

                } 
                else if (fields[0] == m_address_type.ToUpper())
                {
                    //XML notation in upper case makes the address To primary.
                    m_primary_address = true;
                    //Set bold font
                    Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
                }

            } else
            {
                // The first part is taken as the type and the remaining parts are rejoined with
                // colons, so "x400:c=de:a=b" gives type "x400" and address "c=de:a=b".
                this_x.CsLog.Log(string.Format("Address {0} is invalid and cannot be computed! A syntactical error occurred.", Address));
                m_address_type = fields[0].ToLower();
                m_address = "";
                for (int i = 1; i < fields.Length; i++)
                {
                    if (m_address != "")
                        m_address += ":";
                    m_address += fields[i];
                }
                this.Text = m_address;

                if (fields[0] == m_address_type.ToUpper())
                {
                    //XML notation in upper case makes the address To primary.
                    m_primary_address = true;
                    //Set bold font
                    Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
                }
            }

        }

        /// <summary>
        /// Takes type and address separately and marks the address primary when AddressType equals
        /// its own upper-case form, which also holds for a type with no letters.
        /// </summary>
        public ProxyAddressItem(string Address, string AddressType)
        {
            m_address_type = AddressType.ToLower();
            m_address = Address;
            this.Text = Address;

            if (AddressType == m_address_type.ToUpper())
            {
                //XML notation in upper case makes the address To primary.
                m_primary_address = true;
                //Set bold font
                Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
            }

        }

        public bool IsSMTPAddress()
        {
            if (m_address_type.ToLower() == "smtp")
                return true;
            return false;
        }

        /// <summary>
        /// Reports fax, ffax, sms and vox types, compared case-insensitively.
        /// </summary>
        public bool IsOneOffAddress()
        {
            string addtype = m_address_type.ToLower();
            if (addtype == "ffax")
                return true;
            if (addtype == "fax")
                return true;
            if (addtype == "sms")
                return true;
            if (addtype == "vox")
                return true;            
            return false;
        }

        //Returns true for smtp addresses starting with fax, sms or vox
        public bool IsGraphSmtpAddress()
        {
            // Joins type and address in lower case, so case never affects the result, and
            // "SMTP:Vox12@host" returns true.
            string tmp = m_address_type.ToLower() + ":" + m_address.ToLower();
            if (tmp.StartsWith("smtp:fax"))
                return true;
            if (tmp.StartsWith("smtp:sms"))
                return true;
            if (tmp.StartsWith("smtp:vox"))
                return true;
            return false;
        }

        /// <summary>
        /// Returns the first three characters of the address in their stored case, e.g. "Fax" for
        /// "Fax555@host", or an empty string for other addresses.
        /// </summary>
        public string GetGraphAddressType()
        {
            if (IsGraphSmtpAddress())
                return m_address.Substring(0, 3);
            return "";
        }

        public string GetGraphAddress()
        {
            // Splits the normalized address on colons and at signs and returns the second part,
            // e.g. "FAX555" from "smtp:FAX555@host" or "ann" from "SMTP:ann@host".
            string[] fields = this.FullAddress.Split(new string[] { ":", "@" }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length > 1)
                return fields[1];
            return "";
        }

        //Read only
        public string AddressType
        {
            get { return m_address_type; }
        }

        //use this to write addres without address type
        public string Address
        {
            get { return m_address; }
            // Changes the address and row text only, while the type, primary flag and font stay as
            // they were.
            set { m_address = value; Text = value; }
        }

        //user this to read the normalized address
        public string FullAddress
        {
            get
            {
                if (IsGraphSmtpAddress())
                {
                    // For a graph address the type is always written as lower-case "smtp" and only
                    // the three-letter prefix carries the primary case, so "Fax555@host" becomes
                    // "smtp:FAX555@host" when primary and "smtp:fax555@host" otherwise.
                    string graph_type = GetGraphAddressType().ToLower();
                    string graph_address = m_address.Substring(graph_type.Length);

                    if (m_primary_address)
                        graph_type = GetGraphAddressType().ToUpper();
                    
                    //This always is Smtp!
                    return "smtp:" + graph_type + graph_address;
                }
                else
                {
                    // Other addresses carry primary in the type, e.g. "SMTP:ann@host" versus
                    // "smtp:ann@host".
                    string addrtype = m_address_type.ToLower();

                    //Primary address type must be upper case
                    if (m_primary_address)
                        addrtype = m_address_type.ToUpper();

                    return addrtype + ":" + m_address;
                }

            }
        }

        //Set this value is you really KNOW what you are doing !!!
        //FORCE SMTP PRIMARY ADDRESS
        public bool PrimaryAddress {
            get
            {
                return m_primary_address;
            }
            set
            {

                m_primary_address = value;

                // For graph addresses the row text is rebuilt from FullAddress without its
                // five-character "smtp:" so the shown prefix case follows the new flag, while
                // other addresses keep their text and only change font.
                if (IsGraphSmtpAddress())
                {
                    Text = this.FullAddress.Substring(5);
                    if (m_primary_address)
                    {
                        Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
                    }
                    else
                    {
                        Font = new Font(Font.FontFamily, Font.Size, FontStyle.Regular);
                    }
                        
                }
                else
                {
                    if (m_primary_address)
                    {
                        Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
                    }
                    else
                    {
                        Font = new Font(Font.FontFamily, Font.Size, FontStyle.Regular);
                    }

                } //IsGraphSmtpAddress
                
            }
        } //PrimaryAddress



    }
}
