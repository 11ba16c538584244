/*
 * Declares delegate signatures, bit-valued options, two node kinds and log categories for other
 * code to share.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    using Microsoft.ManagementConsole;
    using System;
    using System.DirectoryServices;
    using System.DirectoryServices.ActiveDirectory;
    using System.Windows.Forms;
    using System.Security.Permissions;

    /// <summary>
    /// Callback that receives a bool argument and returns a bool result.
    /// </summary>
    public delegate bool GetPendingType(bool export);

    public delegate void EnableDialogType(bool Enable);

    /// <summary>
    /// Callback that receives a log entry's category together with its message text.
    /// </summary>
    public delegate void AddLogTextType(LogType Type, string Text);

    /// <summary>
    /// Each member is a single distinct bit, so several options can be combined into one mask with
    /// bitwise OR and tested with AND.
    /// </summary>
    public enum ExporterOption
    {
        OptionUseGroups = 0x0001,
        OptionUsePF = 0x0002,
        OptionUseDisplayname = 0x0004,
        OptionUseOMProps = 0x0008,
        OptionUseSMTP = 0x0010,
        OptionUseEUM = 0x0020,
        OptionUseFAX = 0x0040,
        OptionUseVOX = 0x0080,
        OptionUseSMS = 0x0100,
        OptionUseNames = 0x0200,
        OptionUseNumbers = 0x0400,
        OptionUsePin = 0x1000,
        OptionAddressAppend = 0x10000
    }

    internal enum BasenodeType
    {
        RootNode = 1,
        DomainNode = 2
    }

    /// <summary>
    /// Values run consecutively from 0 to 3.
    /// </summary>
    public enum LogType
    {
        LogTypeInfo = 0,
        LogTypeWarning = 1,
        LogTypeError = 2,
        LogTypeEmpty = 3
    }
}
