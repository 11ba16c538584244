using System;
using System.Collections.Generic;
using System.Collections;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Used for holding user shortinfo
    /// </summary>
    public class UserQuickInfo
    {
        /// <summary>
        /// Public fields with no validation; any may be null, which the comparer does not guard
        /// against for DisplayName.
        /// </summary>
        public string MailAddress, Name, DisplayName;
    }

    /// <summary>
    /// Used for holding credential information
    /// </summary>
    public class Credentials
    {
        /// <summary>
        /// Password is held as a plain string in memory.
        /// </summary>
        public string Username, Password;
    }

    /// <summary>
    /// Class used for comparing items of the type UserQuickInfo
    /// </summary>
    public class UserQuickInfoComparer : IComparer<UserQuickInfo>
    {
        /// <summary>
        /// Orders shorter display names first, then by ordinal-free culture-sensitive string
        /// comparison; nulls sort before any item. A null DisplayName throws
        /// NullReferenceException.
        /// </summary>
        public int Compare(UserQuickInfo x, UserQuickInfo y)
        {
            //Vergleich auf NULL
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
            }

            // Length decides first, so "Zoe" sorts before "Adam" (3 < 4) regardless of alphabet.
            int retval = x.DisplayName.Length.CompareTo(y.DisplayName.Length);

            if (retval != 0)
            {
                // If the strings are not of equal length, return length comparison
                return retval;
            }
            else
            {
                // If equal length, then compare the display names
                return x.DisplayName.CompareTo(y.DisplayName);
            }
        }
    }

    /// <summary>
    /// Class used for comparing items of the type O365Item
    /// </summary>
    public class O365ObjectComparer : IComparer<O365Item>
    {
        /// <summary>
        /// Same ordering as UserQuickInfoComparer, applied to Displayname; nulls first, and a null
        /// Displayname throws.
        /// </summary>
        public int Compare(O365Item x, O365Item y)
        {
            //Vergleich auf NULL
            if (x == null)
            {
                if (y == null)
                {
                    // wenn x == y == null ==> 0 zurückgeben
                    return 0;
                }
                else
                {
                    // wenn x = null aber y nicht null ==> -1 zurückgeben
                    return -1;
                }
            }
            else
            {
                // wenn y null ist und x nicht ==> 1 zurückgeben
                if (y == null)
                {
                    return 1;
                }
            }

            // Example: "Team" (4) precedes "Archive" (7); only equal lengths fall through to the
            // string comparison.
            int retval = x.Displayname.Length.CompareTo(y.Displayname.Length);

            if (retval != 0)
            {
                // If the strings are not of equal length, return length comparison
                return retval;
            }
            else
            {
                // If equal length, then compare the display names
                return x.Displayname.CompareTo(y.Displayname);
            }
        }
    }

    /// <summary>
    /// Used as structure for DebugInfo
    /// </summary>
    public class _DebugInfo
    {
        /// <summary>
        /// _DebugInfo constructor
        /// </summary>
        /// <param name="Type">Fehlerart</param>
        /// <param name="Text">Einzufügender Fehlertext</param>
        public _DebugInfo(_DebugType Type, string Text)
        {
            // Stores both values as given; Text may be null.
            DebugType = Type;
            DebugText = Text;
        }

        public _DebugType DebugType;
        public string DebugText;
    }
}
