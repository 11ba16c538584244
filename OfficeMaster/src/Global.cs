/*
 * Declares two enumerations: one picks an info, error or warning kind of advanced message box, the
 * other marks a base node as root or domain.
 */
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.OfficeMaster;
using System;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Enum AdvancedMessageboxType
    /// </summary>
    public enum AdvancedMessageboxType
    {
        AdvancedMessageboxTypeInfo,
        AdvancedMessageboxTypeError,
        AdvancedMessageboxTypeWarning
    }

    internal enum BasenodeType
    {
        /// <summary>
        /// Numbering starts at 1, so default(BasenodeType) is 0 and matches no named member.
        /// </summary>
        RootNode = 1,
        DomainNode = 2
    }

}
