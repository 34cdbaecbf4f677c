/*
 * Presents a PageSource as a read-only list that fetches items in fixed-size pages and keeps them
 * in a time-limited cache. The indexer maps an item index to a page number and an offset, and
 * touches that page, which loads it through ReadPage and Pull on first use. It may also touch one
 * neighbouring page, then drops pages left idle longer than the entry lifetime. Count is read from
 * the source's SizeData once and reused after that. Every mutating member throws
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class CachedPagedList<TValue> : IEnumerable<TValue>, IList<TValue>, ICollection<TValue>, ICollection, IEnumerable, IList
{
    private readonly PageSource<TValue> source;
    /// <summary>
    /// When a constructor omits them, the defaults are 100 items per page and a lifetime of 10000
    /// milliseconds, compared against elapsed time in RemoveExpiredPages.
    /// </summary>
    private readonly int pageSize = 100;
    private readonly long entryLifetime = 10000L;
    /// <summary>
    /// -1 means not yet loaded, and Count calls LoadCount only while it holds -1.
    /// </summary>
    private int count = -1;
    /// <summary>
    /// Keyed by page number, not by item offset; a null value marks a page that is registered but
    /// has no data stored.
    /// </summary>
    private readonly Dictionary<int, IList<TValue>> pages = new Dictionary<int, IList<TValue>>();
    /// <summary>
    /// Last access time for each page, kept in step with pages: entries are added together in
    /// TouchPage and removed together in RemoveExpiredPages.
    /// </summary>
    private readonly Dictionary<int, DateTime> pageTouchTimes = new Dictionary<int, DateTime>();
    public CachedPagedList(PageSource<TValue> arr, int pageSize, int maxCachedIntervalMs)
    {
        source = arr;
        this.pageSize = pageSize;
        entryLifetime = maxCachedIntervalMs;
    }
    public CachedPagedList(PageSource<TValue> arr, int pageSize)
    {
        source = arr;
        this.pageSize = pageSize;
    }
    public CachedPagedList(PageSource<TValue> arr)
    {
        source = arr;
    }
    object IList.this[int index]
    {
        get
        {
            return this[index];
        }
        set
        {
            throw new NotSupportedException();
        }
    }
    public PageSource<TValue> GetSource()
    {
        return source;
    }
    public int GetPageSize()
    {
        return pageSize;
    }
    public long GetEntryLifetime()
    {
        return entryLifetime;
    }
    public int Count
    {
        get
        {
            if (count == -1)
            {
                LoadCount();
            }
            return count;
        }
    }
    protected void SetCount(int count)
    {
        this.count = count;
    }
    public TValue this[int itemIndex]
    {
        get
        {
            // With page size 100, itemIndex 275 gives page 2, offset 75; since 75 > 50 and 2 <
            // Count/100, page 3 is touched as well. An offset of exactly 50 touches no neighbour.
            int index = itemIndex / GetPageSize();
            int item = itemIndex % GetPageSize();
            TouchPage(index);
            if (item > GetPageSize() / 2 && index < Count / GetPageSize())
            {
                TouchPage(index + 1);
            }
            if (item < GetPageSize() / 2 && index > 0)
            {
                TouchPage(index - 1);
            }
            // Runs after the touches, so the pages just used carry fresh times and survive this
            // pass.
            RemoveExpiredPages();
            // A registered page with no stored data yields default(TValue) for every offset.
            if (pages[index] == null)
            {
                return default(TValue);
            }
            return pages[index][item];
        }
        set
        {
            throw new NotSupportedException();
        }
    }
    public object SyncRoot
    {
        get { return this; }
    }
    public bool IsSynchronized
    {
        get { return false; }
    }
    public bool IsReadOnly
    {
        get { return true; }
    }
    public bool IsFixedSize
    {
        get
        {
            return false;
        }
    }
    public IEnumerator<TValue> GetEnumerator()
    {
        // Each item goes through the indexer, so enumeration loads pages in turn and refreshes and
        // evicts along the way; Count is re-read on every step.
        for (int i = 0; i < Count; i++)
            yield return this[i];
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    public void Add(TValue item)
    {
        throw new NotSupportedException();
    }

    int IList.Add(object itm)
    {
        throw new NotSupportedException();
    }
    bool IList.Contains(object itm)
    {
        return Contains((TValue)itm);
    }
    public bool Contains(TValue item)
    {
        return false;// not much sense since we can not iterate through all array elements
    }
    public void Clear()
    {
        throw new NotSupportedException();
    }
    int IList.IndexOf(object item)
    {
        return IndexOf((TValue)item);
    }
    public int IndexOf(TValue item)
    {
        return -1; // not much sense since we can not perform efficient search
    }
    public void Insert(int index, TValue item)
    {
        throw new NotSupportedException();
    }
    void IList.Insert(int index, object item)
    {
        Insert(index, (TValue)item);
    }
    public void RemoveAt(int index)
    {
        throw new NotSupportedException();
    }
    void IList.Remove(object item)
    {
        throw new NotSupportedException();
    }
    public bool Remove(TValue item)
    {
        throw new NotSupportedException();
    }
    public void CopyTo(TValue[] array, int arrayIndex)
    {
        throw new NotSupportedException();
    }
    void ICollection.CopyTo(Array array, int index)
    {
        throw new NotSupportedException();
    }
    public void RemoveExpiredPages()
    {
        // The keys are copied first because entries are removed from both dictionaries inside the
        // loop.
        var keys = new List<int>(pageTouchTimes.Keys);
        foreach (var key in keys)
        {
            // Page 0 is exempt, so once loaded it is never evicted.
            if (key != 0)
                if ((DateTime.Now - pageTouchTimes[key]).TotalMilliseconds > GetEntryLifetime())
                {
                    pages.Remove(key);
                    pageTouchTimes.Remove(key);
                }
        }
    }
    protected void UpdatePage(int pageStart, IList<TValue> data)
    {
        // Stores data only for a page that is already registered, so a page evicted in the
        // meantime is not re-added.
        if (pages.ContainsKey(pageStart))
        {
            pages[pageStart] = data;
        }
    }
    protected void TouchPage(int pageStart)
    {
        // The null placeholder and time go in before LoadPage, so that UpdatePage finds the key
        // and stores the loaded data.
        if (!pages.ContainsKey(pageStart))
        {
            pages.Add(pageStart, null);
            pageTouchTimes.Add(pageStart, DateTime.Now);
            LoadPage(pageStart);
        }
        else
        {
            pageTouchTimes[pageStart] = DateTime.Now; // accessed, extend lease
        }
    }
    protected void LoadCount()
    {
        SetCount(GetSourceCount());
    }
    protected void LoadPage(int pageStart)
    {
        UpdatePage(pageStart, ReadPage(pageStart));
    }
    protected IList<TValue> ReadPage(int pageStart)
    {
        // Page n starts at item n*pageSize and asks for pageSize items.
        return GetSource().Pull(pageStart * GetPageSize(), GetPageSize());
    }
    protected int GetSourceCount()
    {
        return GetSource().SizeData();
    }
}
