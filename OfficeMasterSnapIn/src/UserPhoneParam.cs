/*
 * Groups address and phone values as public string fields, keeping the names as given, with no
 * logic of their own, and each stays null until a caller sets it.
 */
using System.Windows.Forms;
using this_x = Microsoft.ManagementConsole.OfficeMaster;
using System.DirectoryServices;


namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class UserPhoneParam
    {
        public string StreetAddress;
        public string L;
        public string St;            
        public string PostalCode;
        public string Co;
        public string TelephoneNumber;
        public string Pager;
        public string FacsimileTelephoneNumber;
        public string HomePhone;
        public string Mobile;
    }
}
