/*
 * Holds two flags, Access and CriticalAccessLevel, both false until a caller sets them.
 */
using System.Windows.Forms;
using this_x = Microsoft.ManagementConsole.OfficeMaster;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class UserAccessLevel
    {
        public bool Access;

        public bool CriticalAccessLevel;
    }




}
