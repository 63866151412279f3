/*
 * Pools float paths for reuse, with ClearFunc emptying each path, and copies paths into newly
 * taken pool items.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PathPool : TypedPool<ListOfVector2, ListOfListOfVector2>
{
	public PathPool()
		: base(preallocateMemory: true)
	{
		ClearFunc = delegate(ListOfVector2 item)
		{
			item.Clear();
		};
	}

	/// <summary>
	/// Copies the point values into pool items rather than keeping the given lists, so later edits
	/// to the inputs leave the pool unchanged.
	/// </summary>
	public List<ListOfVector2> TakeCopy(List<ListOfVector2> items)
	{
		for (int i = 0; i < items.Count; i++)
		{
			Take().values.AddRange(items[i].values);
		}
		return Active;
	}

	public void CopyTo(PathPool other)
	{
		for (int i = 0; i < Active.Count; i++)
		{
			other.Take().values.AddRange(Active[i].values);
		}
	}
}
