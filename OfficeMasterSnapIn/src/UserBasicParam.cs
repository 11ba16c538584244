/*
 * Bundles four basic account values, a display name, a mail nickname, a hide-from-address-lists
 * flag and a target address, as plain public fields.
 */
using System.Windows.Forms;
using this_x = Microsoft.ManagementConsole.OfficeMaster;
using System.DirectoryServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class UserBasicParam
    {
        public string DisplayName;
        public string MailNickname;
        public bool ExchHideFromAddressLists;
        public string TargetAddress;
    }



}
