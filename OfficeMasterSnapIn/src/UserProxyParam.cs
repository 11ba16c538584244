/*
 * Holds two string arrays, ProxyAddresses and IncludedPolicies, both null until a caller assigns
 * them.
 */
using System.Windows.Forms;
using this_x = Microsoft.ManagementConsole.OfficeMaster;
using System.DirectoryServices;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class UserProxyParam
    {
        public string[] ProxyAddresses;
        public string[] IncludedPolicies;
    }

}
