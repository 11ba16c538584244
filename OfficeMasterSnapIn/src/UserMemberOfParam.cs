/*
 * Holds a MemberOf string array, which the empty constructor leaves null until a caller assigns
 * it.
 */
using System.Windows.Forms;
using this_x = Microsoft.ManagementConsole.OfficeMaster;
using System.DirectoryServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class UserMemberOfParam
    {
        public string[] MemberOf;
        public UserMemberOfParam()
        {

        }
    }

}
