using System.Collections;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.OfficeMaster
{
    /// <summary>
    /// Sorts list view items by the text of one column, ignoring case; SortOrder.None keeps the
    /// order as it is.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        private CaseInsensitiveComparer m_comparer = new CaseInsensitiveComparer();

        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            ListViewItem a = (ListViewItem)x, b = (ListViewItem)y;
            string textA = SortColumn < a.SubItems.Count ? a.SubItems[SortColumn].Text : "";
            string textB = SortColumn < b.SubItems.Count ? b.SubItems[SortColumn].Text : "";
            int result = m_comparer.Compare(textA, textB);
            if (Order == SortOrder.Ascending) return result;
            if (Order == SortOrder.Descending) return -result;
            return 0;
        }
    }
}
