/*
 * Implements a last-in-first-out stack on a growable array whose slot _size - 1 is the top. Push,
 * Pop, Clear and a shrinking TrimExcess bump _version, and the struct enumerator captures that
 * version, so changing the stack during enumeration makes the next MoveNext or Reset throw.
 * Enumeration, ToArray and both CopyTo overloads all yield items from top to bottom.
 */
#region Global usings
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
#endregion

#nullable disable
internal sealed class GenericStack<T> : IEnumerable<T>, ICollection, IEnumerable
{
  /// <summary>
  /// Slots 0 to _size - 1 hold items in push order; slots from _size up stay at default so popped
  /// items are not kept alive.
  /// </summary>
  private T[] _items;

  private int _size;

  private int _version;

  [NonSerialized]
  private object _syncRoot;

  /// <summary>
  /// Shared by all empty stacks; Push never writes into it because its zero length forces a new
  /// array first.
  /// </summary>
  private static T[] _emptyArray = new T[0];

  public GenericStack()
  {
    this._items = GenericStack<T>._emptyArray;
    this._size = 0;
    this._version = 0;
  }

  public GenericStack(int capacity)
  {
    if (capacity < 0)
      throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982733246), StringResolver.ResolveString(982734529));
    this._items = new T[capacity];
    this._size = 0;
    this._version = 0;
  }

  public GenericStack(IEnumerable<T> collection)
  {
    if (collection == null)
      throw new ArgumentNullException(StringResolver.ResolveString(982734548));
    // A collection is copied with CopyTo, so the last element it writes becomes the top; other
    // sequences reach the same order through Push.
    if (collection is ICollection<T> objs)
    {
      int count = objs.Count;
      this._items = new T[count];
      objs.CopyTo(this._items, 0);
      this._size = count;
    }
    else
    {
      this._size = 0;
      this._items = new T[4];
      using (IEnumerator<T> enumerator = collection.GetEnumerator())
      {
        while (enumerator.MoveNext())
          this.Push(enumerator.Current);
      }
    }
  }

  public int Count
  {
    get
    {
      return this._size;
    }
  }

  bool ICollection.IsSynchronized
  {
    get
    {
      return false;
    }
  }

  object ICollection.SyncRoot
  {
    get
    {
      if (this._syncRoot == null)
        Interlocked.CompareExchange(ref this._syncRoot, new object(), null);
      return this._syncRoot;
    }
  }

  public void Clear()
  {
    // Only used slots need clearing since the rest are already default; capacity is kept.
    Array.Clear(this._items, 0, this._size);
    this._size = 0;
    ++this._version;
  }

  public bool Contains(T item)
  {
    int index = this._size;
    EqualityComparer<T> equalityComparer = EqualityComparer<T>.Default;
    // Scans from the top down and handles null separately, so the comparer is never called with a
    // null item or element.
    while (index-- > 0)
    {
      if ((object) item == null)
      {
        if ((object) this._items[index] == null)
          return true;
      }
      else if ((object) this._items[index] != null && equalityComparer.Equals(this._items[index], item))
        return true;
    }
    return false;
  }

  public void CopyTo(T[] array, int arrayIndex)
  {
    if (array == null)
      throw new ArgumentNullException(StringResolver.ResolveString(982734565));
    if (arrayIndex < 0 || arrayIndex > array.Length)
      throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982734576), StringResolver.ResolveString(982734587));
    if (array.Length - arrayIndex < this._size)
      throw new ArgumentException(StringResolver.ResolveString(982734637));
    // Items are copied bottom-first and then reversed in place, so pushing 1, 2, 3 and copying to
    // index 0 gives 3, 2, 1.
    Array.Copy(this._items, 0, array, arrayIndex, this._size);
    Array.Reverse(array, arrayIndex, this._size);
  }

  void ICollection.CopyTo(Array array, int arrayIndex)
  {
    if (array == null)
      throw new ArgumentNullException(StringResolver.ResolveString(982734659));
    if (array.Rank != 1)
      throw new ArgumentException(StringResolver.ResolveString(982734670));
    if (array.GetLowerBound(0) != 0)
      throw new ArgumentException(StringResolver.ResolveString(982734705));
    if (arrayIndex < 0 || arrayIndex > array.Length)
      throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982734733), StringResolver.ResolveString(982734744));
    if (array.Length - arrayIndex < this._size)
      throw new ArgumentException(StringResolver.ResolveString(982733136));
    try
    {
      Array.Copy(this._items, 0, array, arrayIndex, this._size);
      Array.Reverse(array, arrayIndex, this._size);
    }
    catch (ArrayTypeMismatchException)
    {
      throw new ArgumentException(StringResolver.ResolveString(982734764));
    }
  }

  /// <summary>
  /// Returns the struct itself so foreach avoids boxing; the interface versions below box it.
  /// </summary>
  public GenericStack<T>.StackEnumerator GetEnumerator()
  {
    return new GenericStack<T>.StackEnumerator(this);
  }

  IEnumerator<T> IEnumerable<T>.GetEnumerator()
  {
    return new GenericStack<T>.StackEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator()
  {
    return new GenericStack<T>.StackEnumerator(this);
  }

  public void TrimExcess()
  {
    // Trims only when under 90% of capacity is used: capacity 10 gives 9, so size 9 keeps the
    // array and size 8 shrinks it to 8.
    int num = (int) (this._items.Length * 0.9);
    if (this._size >= num)
      return;
    T[] tArray = new T[this._size];
    Array.Copy(this._items, 0, tArray, 0, this._size);
    this._items = tArray;
    ++this._version;
  }

  public T Peek()
  {
    if (this._size == 0)
      throw new InvalidOperationException(StringResolver.ResolveString(982734796));
    return this._items[this._size - 1];
  }

  public T Pop()
  {
    if (this._size == 0)
      throw new InvalidOperationException(StringResolver.ResolveString(982734796));
    ++this._version;
    T item = this._items[--this._size];
    // Clearing the vacated slot drops the stack's reference to the popped item.
    this._items[this._size] = default (T);
    return item;
  }

  public void Push(T item)
  {
    if (this._size == this._items.Length)
    {
      // Capacity grows 0 to 4, then doubles (8, 16, ...), with items kept at the same indices.
      T[] objArray = new T[this._items.Length == 0 ? 4 : 2 * this._items.Length];
      Array.Copy(this._items, 0, objArray, 0, this._size);
      this._items = objArray;
    }
    this._items[this._size++] = item;
    ++this._version;
  }

  public T[] ToArray()
  {
    T[] objArray = new T[this._size];
    // Reads from the top down, so element 0 is what Peek would return.
    for (int index = 0; index < this._size; ++index)
      objArray[index] = this._items[this._size - index - 1];
    return objArray;
  }

  public struct StackEnumerator : IEnumerator<T>, IEnumerator, IDisposable
  {
    private GenericStack<T> _stack;

    private int _index;

    private int _version;

    private T _currentElement;

    internal StackEnumerator(GenericStack<T> stack)
    {
      this._stack = stack;
      this._version = this._stack._version;
      // -2 means not started and -1 means finished; any other index is the position of Current.
      this._index = -2;
      this._currentElement = default (T);
    }

    public void Dispose()
    {
      this._index = -1;
    }

    public bool MoveNext()
    {
      if (this._version != this._stack._version)
        throw new InvalidOperationException(StringResolver.ResolveString(982734468));
      bool flag;
      if (this._index == -2)
      {
        // The first MoveNext starts at the top; on an empty stack the index becomes -1, so it
        // returns false and Current then throws the finished error.
        this._index = this._stack._size - 1;
        flag = this._index >= 0;
        if (flag)
          this._currentElement = this._stack._items[this._index];
        return flag;
      }
      if (this._index == -1)
        return false;
      flag = (this._index = this._index - 1) >= 0;
      if (flag)
        this._currentElement = this._stack._items[this._index];
      else
        this._currentElement = default (T);
      return flag;
    }

    public T Current
    {
      get
      {
        if (this._index == -2)
          throw new InvalidOperationException(StringResolver.ResolveString(982734492));
        if (this._index == -1)
          throw new InvalidOperationException(StringResolver.ResolveString(982734513));
        return this._currentElement;
      }
    }

    object IEnumerator.Current
    {
      get
      {
        if (this._index == -2)
          throw new InvalidOperationException(StringResolver.ResolveString(982734492));
        if (this._index == -1)
          throw new InvalidOperationException(StringResolver.ResolveString(982734513));
        return this._currentElement;
      }
    }

    void IEnumerator.Reset()
    {
      // The captured version is not refreshed, so Reset still fails once the stack has changed
      // since the enumerator was made.
      if (this._version != this._stack._version)
        throw new InvalidOperationException(StringResolver.ResolveString(982734468));
      this._index = -2;
      this._currentElement = default (T);
    }
  }
}
