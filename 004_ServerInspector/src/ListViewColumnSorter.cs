/*
 * Orders list view items by the text in column SortColumn, ignoring case; Order then keeps,
 * negates or zeroes that result.
 */
using System.Collections;
using System.Windows.Forms;

namespace ServerInspector
{
    /// <summary>
    /// Orders the items of a list view by the text of one column, ascending or descending, without
    /// regard to case.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        private CaseInsensitiveComparer ObjectCompare = new CaseInsensitiveComparer();

        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }

        public ListViewColumnSorter()
        {
            SortColumn = 0;
            Order = SortOrder.None;
        }

        public int Compare(object x, object y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;
            // A missing subitem reads as empty text: with SortColumn 3 and an item of two
            // subitems, that item compares as empty and, ascending, comes before any non-empty
            // text.
            string textX = SortColumn < itemX.SubItems.Count ? itemX.SubItems[SortColumn].Text : string.Empty;
            string textY = SortColumn < itemY.SubItems.Count ? itemY.SubItems[SortColumn].Text : string.Empty;
            int result = ObjectCompare.Compare(textX, textY);

            if (Order == SortOrder.Ascending)
                return result;
            if (Order == SortOrder.Descending)
                return -result;
            // With Order None every pair compares equal, so sorting asks for no reordering.
            return 0;
        }
    }
}
