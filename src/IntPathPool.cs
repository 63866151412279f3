/*
 * Pools lists of Clipper integer points, with ClearFunc emptying each list for reuse.
 */
using System.Collections.Generic;
using ClipperLib;

public class IntPathPool : Pool<List<IntPoint>>
{
	public IntPathPool()
		: base(preallocateMemory: true)
	{
		ClearFunc = delegate(List<IntPoint> item)
		{
			item.Clear();
		};
	}
}
