/*
 * Event data that carries one RecentItem for a change notification; the item can be replaced after
 * construction.
 */
using System;

namespace galmeTo
{
    public class MyItemChangedEventArgs : EventArgs
    {
        public MyItemChangedEventArgs(RecentItem i)
        {
            MyItem = i;
        }

        public RecentItem MyItem { get; set; }
    }
}
