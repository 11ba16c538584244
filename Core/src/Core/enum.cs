/*
 * Declares two enums whose explicit integer values set scalar-versus-array shape and user entry
 * kind.
 */
namespace Microsoft.ManagementConsole.OfficeMaster.Core
{
    public enum FoamType
    {
        FoamTypeScalar = 0,
        FoamTypeArray = 1
    }

    public enum MMCUserEntryType
    {
        MMCUserEntryTypeUnknown = 0,
        MMCUserEntryTypeADS = 1,
        MMCUserEntryTypeO365 = 2
    }
}
