using System;
using System.Collections.Generic;

/// <summary>
/// Keeps items for reuse. Active holds the items handed out, Inactive those waiting to be taken
/// again. TList is the list type that Active and Inactive are exposed as: a List&lt;T&gt; or a
/// serializable ListOf&lt;T&gt; wrapper.
/// </summary>
[Serializable]
public class TypedPool<T, TList> where T : new() where TList : class, new()
{
    #region Constants
    private const int PreallocatedCapacity = 16;
    #endregion

    #region Public Members
    /// <summary>
    /// Runs once on each item the pool makes.
    /// </summary>
    public Action<T> InitFunc;

    /// <summary>
    /// Runs on each item as it goes back to the pool.
    /// </summary>
    public Action<T> ClearFunc;
    #endregion

    #region Private Members
    private TList _active = new TList();
    private TList _inactive = new TList();
    #endregion

    #region Properties
    public TList Active { get { return _active; } }
    public TList Inactive { get { return _inactive; } }
    #endregion

    #region Public Methods
    public TypedPool(bool preallocateMemory)
    {
        if (preallocateMemory)
        {
            Items(_active).Capacity = PreallocatedCapacity;
            Items(_inactive).Capacity = PreallocatedCapacity;
        }
    }

    public T Take()
    {
        List<T> inactive = Items(_inactive);
        T item;
        if (inactive.Count > 0)
        {
            item = inactive[inactive.Count - 1];
            inactive.RemoveAt(inactive.Count - 1);
        }
        else
        {
            item = new T();
            if (InitFunc != null)
            {
                InitFunc(item);
            }
        }

        Items(_active).Add(item);
        return item;
    }

    public void Return(T item)
    {
        if (ClearFunc != null)
        {
            ClearFunc(item);
        }

        Items(_active).Remove(item);
        Items(_inactive).Add(item);
    }

    /// <summary>
    /// Returns every active item, the last taken first.
    /// </summary>
    public virtual void Clear()
    {
        List<T> active = Items(_active);
        for (int i = active.Count - 1; i >= 0; --i)
        {
            Return(active[i]);
        }
    }
    #endregion

    #region Private Methods
    private static List<T> Items(TList list)
    {
        List<T> items = list as List<T>;
        if (items != null)
        {
            return items;
        }
        return ((ListOf<T>)(object)list).values;
    }
    #endregion
}

[Serializable]
public class Pool<T> : TypedPool<T, List<T>> where T : new()
{
    public Pool(bool preallocateMemory) : base(preallocateMemory)
    {
    }
}
