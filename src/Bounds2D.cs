/*
 * Keeps an axis-aligned 2D box as a minimum corner plus a size, and derives max, center and
 * extents from these two serialized fields. Setting max keeps min and changes size, setting center
 * keeps size and moves min, and setting size keeps the current center.
 */
using System;
using UnityEngine;

[Serializable]
public struct Bounds2D
{
	[SerializeField]
	private Vector2 _min;

	[SerializeField]
	private Vector2 _size;

	public Vector2 min
	{
		get
		{
			return _min;
		}
		set
		{
			_min = value;
		}
	}

	public Vector2 max
	{
		get
		{
			return _min + _size;
		}
		set
		{
			_size = value - _min;
		}
	}

	public Vector2 center
	{
		get
		{
			return _min + _size * 0.5f;
		}
		set
		{
			_min = value - _size * 0.5f;
		}
	}

	public Vector2 size
	{
		get
		{
			return _size;
		}
		set
		{
			Vector2 center = this.center;
			_size = value;
			_min = center - _size * 0.5f;
		}
	}

	public Vector2 extents
	{
		get
		{
			return _size * 0.5f;
		}
		set
		{
			_size = value * 2f;
		}
	}

	public void Encapsulate(Vector2 point)
	{
		// max is read first, because setting min moves it.
		Vector2 oldMax = max;
		min = Vector2.Min(min, point);
		max = Vector2.Max(oldMax, point);
	}

	public bool Contains(Vector2 point)
	{
		return min.x <= point.x && min.y <= point.y && max.x >= point.x && max.y >= point.y;
	}

	public bool Intersects(Bounds2D bounds)
	{
		// Strict comparisons mean boxes that only share an edge do not intersect, while Contains
		// counts points on the border as inside.
		return _min.x < bounds.min.x + bounds.size.x && _min.x + _size.x > bounds.min.x && _min.y < bounds.min.y + bounds.size.y && _min.y + _size.y > bounds.min.y;
	}
}
