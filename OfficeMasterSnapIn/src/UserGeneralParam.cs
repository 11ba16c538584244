/*
 * Carries general account text values as public string fields with no logic or checks, each null
 * until a caller assigns it.
 */
using System.Windows.Forms;
using this_x = Microsoft.ManagementConsole.OfficeMaster;
using System.DirectoryServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class UserGeneralParam
    {
        public string GivenName;
        public string Sn;
        public string Initials;
        public string Name;
        public string DisplayNamePrintable;
        public string WWHomePage;
        public string Info;
    }

}
