using System;
using System.Collections;
using System.Windows.Forms;

namespace ExifDataChanger
{
	/// <summary>
	/// This class is an implementation of the 'IComparer' interface.
	/// </summary>
	public class ListViewColumnSorter : IComparer 
	{
		/// <summary>
		/// Specifies the column to be sorted
		/// </summary>
		private int ColumnToSort;
		/// <summary>
		/// Specifies the order in which to sort (i.e. 'Ascending').
		/// </summary>
		private SortOrder OrderOfSort;
		/// <summary>
		/// Case insensitive comparer object
		/// </summary>
		private CaseInsensitiveComparer ObjectCompare;

		/// <summary>
		/// Class constructor.  Initializes various elements
		/// </summary>
		public ListViewColumnSorter()
		{
			// Initialize the column to '0'
			ColumnToSort = 0;

			// Initialize the sort order to 'none'
			OrderOfSort = SortOrder.None;
		
			// Initialize the CaseInsensitiveComparer object
			ObjectCompare = new CaseInsensitiveComparer();
		}

		/// <summary>
		/// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
		/// </summary>
		/// <param name="x">First object to be compared</param>
		/// <param name="y">Second object to be compared</param>
		/// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
		public int Compare(Object x, Object y) 
		{
         // With order None, every pair compares as equal.
         int nRet = 0;
         if (OrderOfSort == SortOrder.None)
            return 0;
         else
         {
            // Both items must be ListViewItems with a subitem at ColumnToSort, or the cast or the
            // index throws.
            ListViewItem lvix = (ListViewItem)x;
            ListViewItem lviy = (ListViewItem)y;
            // The text is compared case-insensitively, so numbers and dates sort as strings: "10"
            // comes before "9".
            nRet = ObjectCompare.Compare(lvix.SubItems[ColumnToSort].Text, lviy.SubItems[ColumnToSort].Text);
            if (OrderOfSort == SortOrder.Ascending)
               return nRet;
            else
               return -nRet;
         }
		}

      public int SortColumn
      {
         set 
         {
            // No range check. The index must exist for every item.
            ColumnToSort = value;
         }
         get 
         {
            return ColumnToSort;
         }
      }
      public SortOrder Order
      {
         set
         {
            OrderOfSort = value;
         }
         get
         {
            return OrderOfSort;
         }
      }
   }
}
