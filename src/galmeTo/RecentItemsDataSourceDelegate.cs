/*
 * Turns table selection changes into a MyItemChanged event carrying the selected RecentItem, read
 * from the table's RecentItemsDataSource. A cleared selection (row -1) or a row outside the list
 * raises nothing.
 */
using System;
using System.Linq;
using MonoMac.AppKit;
using MonoMac.Foundation;

namespace galmeTo
{
    public class RecentItemsDataSourceDelegate : NSTableViewDelegate
    {
		public event EventHandler<MyItemChangedEventArgs> MyItemChanged;
		
       public override void SelectionDidChange(NSNotification notification)
        {
            var box = notification.Object as NSTableView;
            var ds = box.DataSource as RecentItemsDataSource;

            int myrow = box.SelectedRow;

            if (myrow >= 0 && myrow < ds.MyItems.Count)
            {
                OnMyItemChanged(new MyItemChangedEventArgs(ds.MyItems[myrow]));
            }
        }

		/// <summary>
		/// The event is raised only when at least one handler is attached.
		/// </summary>
		protected void OnMyItemChanged (MyItemChangedEventArgs e) {
			if (MyItemChanged != null)
				MyItemChanged(this, e);
		}
    }
}
