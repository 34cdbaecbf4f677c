/*
 * Feeds an NSTableView from a list of strings. The Export attributes bind the two methods to
 * Cocoa's data source selectors. The row count is the list length, or 0 when the list is null, and
 * every column shows the row's string wrapped in an NSString.
 */
using System.Collections.Generic;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace ZalsaTia.Classes
{
    /// <summary>
    /// One-column list of texts for the picker's results table.
    /// </summary>
    [Register("ListboxDataSource")]
    public class ListboxDataSource : NSTableViewDataSource
    {
        List<string> items;

        /// <summary>
        /// The owner argument is not stored or used.
        /// </summary>
        public ListboxDataSource(NSScrollView owner, List<string> items)
        {
            this.items = items;
        }

        [Export("numberOfRowsInTableView:")]
        public int numberOfRowsInTableView(NSTableView aTableView)
        {
            if (items == null) return 0;
            return items.Count;
        }

        [Export("tableView:objectValueForTableColumn:row:")]
        public NSObject objectValueForTableColumn(NSTableView aTableView, NSTableColumn aTableColumn, int rowIndex)
        {
            return new NSString(items[rowIndex]);
        }
    }
}
