/*
 * Serializable list types for 2D and 3D points and meshes. ListOf<T> wraps a public List<T> field,
 * passes count, indexing, adding, removing, searching and reversing through to it, and converts
 * implicitly to that same list. ListOfVector2, ListOfListOfVector2, ListOfListOfVector3 and
 * ListOfMesh derive from ListOf<T>, while ListOfFloat and ListOfVector3 derive from List<T>
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ListOf<T>
{
    /// <summary>
    /// Backing list for every member below. Both constructors create it, and because it is public a
    /// caller can replace it, after which all calls use the new list.
    /// </summary>
    public List<T> values;

    public ListOf()
    {
        values = new List<T>();
    }

    public ListOf(int capacity)
    {
        values = new List<T>(capacity);
    }

    public int Count{
        get { return values.Count; }
    }

    public T this[int index]{
        get{ return values[index]; }
        set{ values[index] = value; }
    }

    public void Clear()
    {
        values.Clear();
    }

    public void Add(T item)
    {
        values.Add(item);
    }

    public void Remove(T item)
    {
        // Removes only the first element equal to item, and does nothing if there is none.
        values.Remove(item);
    }

    public void RemoveAt(int index)
    {
        values.RemoveAt(index);
    }

    public bool Contains(T item)
    {
        return values.Contains(item);
    }

    public void Reverse()
    {
        values.Reverse();
    }

    /// <summary>
    /// Returns the backing list itself, so edits made through the converted List&lt;T&gt; change
    /// this wrapper; converting a null wrapper throws NullReferenceException.
    /// </summary>
    public static implicit operator List<T>(ListOf<T> listOf)
    {
        return listOf.values;
    }

}

[System.Serializable]
public class ListOfFloat : List<float>
{
    public ListOfFloat()
    {
    }
}

[System.Serializable]
public class ListOfVector2 : ListOf<Vector2>
{
    public ListOfVector2()
    {
    }

    public ListOfVector2(int capacity) : base (capacity)
    {
    }
}

[System.Serializable]
public class ListOfListOfVector2 : ListOf<ListOfVector2>
{ 
    public ListOfListOfVector2()
    {
    }

    public ListOfListOfVector2(int capacity) : base (capacity)
    {
    }
}

/// <summary>
/// Derives from List&lt;Vector3&gt; directly, so ListOfListOfVector3 holds plain lists rather than
/// ListOf wrappers.
/// </summary>
[System.Serializable]
public class ListOfVector3 : List<Vector3>
{
    public ListOfVector3()
    {
    }

    public ListOfVector3(int capacity) : base (capacity)
    {
    }
}

[System.Serializable]
public class ListOfListOfVector3 : ListOf<ListOfVector3>
{
    public ListOfListOfVector3()
    {
    }

    public ListOfListOfVector3(int capacity) : base (capacity)
    {

    }
}

[System.Serializable]
public class ListOfMesh : ListOf<Mesh>
{
    public ListOfMesh()
    {
    }
}
