/*
 * Declares three enumerations with explicit numeric values: kinds of directory objects, two kinds
 * of base node, and three log severity levels.
 */
using System.DirectoryServices;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using System.Resources;
using System.Configuration.Install;
namespace Microsoft.ManagementConsole.OfficeMaster
{
    public enum ADObjectType
    {
        /// <summary>
        /// Unknown is zero, so a default-initialized ADObjectType value reads as Unknown.
        /// </summary>
        Unknown = 0x00,
        BaseNode = 0x01,
        GatewayNode = 0x02,
        Connector = 0x03,
        AddressType = 0x04,
        DisplaySpecifier = 0x05,
        Zombie = 0x06
    }

    enum BasenodeType
    {
        RootNode = 0x01,
        DomainNode = 0x02,
    }

    public enum LogType
    {
        LogTypeInfo = 0x00,
        LogTypeWarning = 0x01,
        LogTypeError = 0x02,
    }
}
