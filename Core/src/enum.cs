/*
 * Declares enums for execution policy settings and debug message severity.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    public enum ExecPolicyValue
    {
        /// <summary>
        /// Zero, so default(ExecPolicyValue) is Unknown.
        /// </summary>
        Unknown = 0,
        Unrestricted = 1,
        RemoteSigned = 2,
        AllSigned = 3
    }

    public enum _DebugType
    {
        Info = 0x0,
        Warning = 0x1,
        Error = 0x2
    }
}
