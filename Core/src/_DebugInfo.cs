/*
 * Pairs a _DebugType value with a text message, both set by the constructor and left as public
 * fields.
 */
namespace Microsoft.ManagementConsole.OfficeMaster
{
    using System;

    public class _DebugInfo
    {
        public _DebugType DebugType;
        public string DebugText;

        public _DebugInfo(_DebugType Type, string Text)
        {
            DebugType = Type;
            DebugText = Text;
        }
    }
}
