using System.Collections.Generic;

/// <summary>
/// Source of the items a CachedPagedList pages through.
/// </summary>
internal abstract class PageSource<T>
{
    public abstract IList<T> Pull(int index, int count);

    public abstract int SizeData();
}
