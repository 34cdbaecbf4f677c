/*
 * Serves a list of RecentItem to an NSTableView. The exported selectors report the row count,
 * which is zero when no list is set, and each row's Name as an NSString. Items and the MyItems
 * setter both replace the list.
 */
using System.Collections.Generic;
using MonoMac.Foundation;
using MonoMac.AppKit;


namespace galmeTo
{
    [Register("RecentItemsDataSource")]
	public class RecentItemsDataSource : NSTableViewDataSource
    {		
        public RecentItemsDataSource() 
        {			
        }	
		
		public List<RecentItem> MyItems { get; set; }

        [Export("numberOfRowsInTableView:")]	
        public int numberOfRowsInTableView(NSTableView aTableView)
        {			
            if (MyItems == null) return 0;
            return MyItems.Count;
        }	
		
		[Export ("tableView:objectValueForTableColumn:row:")]	
		public NSObject objectValueForTableColumn(NSTableView aTableView, NSTableColumn aTableColumn, int rowIndex)	{		
			// The column argument is ignored, so every column shows Name. rowIndex is used
			// directly as the list index.
			var column = MyItems[rowIndex] as RecentItem;		
			return new NSString(column.Name);	
		}	
		
		public void Items(List<RecentItem> items)
        {			
            this.MyItems = items;		
        }		
    }
}
