/*
 * Carries a single CacheReloaded flag, false until a caller sets it.
 */
using System.Windows.Forms;
using this_x = Microsoft.ManagementConsole.OfficeMaster;
using System.DirectoryServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class UserOMParam
    {
        public bool CacheReloaded;
    }

}
