/*
 * Declares log severity levels and two base node kinds, the latter numbered from one.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    public enum LogType
    {
        LogTypeInfo,
        LogTypeWarning,
        LogTypeError
    }

    internal enum BasenodeType
    {
        RootNode = 1,
        DomainNode = 2
    }
}
