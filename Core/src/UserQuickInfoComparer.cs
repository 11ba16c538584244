/*
 * Sorts UserQuickInfo entries with nulls first, then by DisplayName length. Entries whose
 * DisplayName has the same length are ordered by culture-sensitive text comparison.
 */
using System;
using System.Collections.Generic;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class UserQuickInfoComparer : IComparer<UserQuickInfo>
    {
        public int Compare(UserQuickInfo x, UserQuickInfo y)
        {
            if (x == null)
            {
                if (y == null)
                    return 0;
                else
                    return -1;
            }
            else
            {
                if (y == null)
                    return 1;
                else
                {
                    // For example, "Zoe" precedes "Adam" because 3 < 4, but "Adam" precedes "Zack"
                    // by text. A null DisplayName makes this throw.
                    int retval = x.DisplayName.Length.CompareTo(y.DisplayName.Length);
                    if (retval != 0)
                        return retval;
                    else
                        return x.DisplayName.CompareTo(y.DisplayName);
                }
            }
        }
    }
}
