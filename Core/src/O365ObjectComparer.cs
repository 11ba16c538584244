/*
 * Orders O365Item objects for sorting. A null item sorts before any non-null one, and two nulls
 * are equal. Otherwise a shorter Displayname comes first, and names of equal length fall back to
 * culture-sensitive string comparison.
 */
using System;
using System.Collections.Generic;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    public class O365ObjectComparer : IComparer<O365Item>
    {
        public int Compare(O365Item x, O365Item y)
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
                    // Length decides before text, so "B" precedes "AA" (1 < 2). Both Displayname
                    // values must be non-null, or this line throws.
                    int retval = x.Displayname.Length.CompareTo(y.Displayname.Length);
                    if (retval != 0)
                        return retval;
                    else
                        return x.Displayname.CompareTo(y.Displayname);
                }
            }
        }
    }
}
