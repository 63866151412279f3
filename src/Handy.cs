/*
 * Helpers that move between Unity's 3D space and 2D paths on the horizontal XZ plane, convert
 * float paths to and from Clipper's fixed-point IntPoint paths, and work out polyline lengths and
 * triangle areas. 2D y always maps to 3D z, so paths passed through a Transform keep that mapping
 * both ways.
 */
using System.Collections.Generic;
using ClipperLib;
using UnityEngine;

public class Handy
{
	/// <summary>
	/// Wraps by whole turns into the range [0, 360), for example 725 becomes 5 and -30 becomes 330;
	/// the number of loop passes grows with the size of the input.
	/// </summary>
	public static float ClampAngle(float angle)
	{
		while (angle >= 360f)
		{
			angle -= 360f;
		}
		while (angle < 0f)
		{
			angle += 360f;
		}
		return angle;
	}

	public static Vector3 ClampAngles(Vector3 angles)
	{
		angles.x = ClampAngle(angles.x);
		angles.y = ClampAngle(angles.y);
		angles.z = ClampAngle(angles.z);
		return angles;
	}

	/// <summary>
	/// 2D y goes onto the 3D z axis, so 2D points lie flat on the XZ plane at the given height.
	/// </summary>
	public static Vector3 Vector2DToVector3D(Vector2 pos, float y = 0f)
	{
		return new Vector3(pos.x, y, pos.y);
	}

	public static Vector2 Vector3DToVector2D(Vector3 pos)
	{
		return new Vector2(pos.x, pos.z);
	}

	/// <summary>
	/// Returns the polyline length and fills distances with the running length at each point,
	/// starting at 0; points (0,0), (3,4), (3,5) give 0, 5, 6 and return 6, and an empty list gives
	/// 0 with no entries.
	/// </summary>
	public static float GetDistancesBetweenPositions2D(List<Vector2> positions, out List<float> distances)
	{
		float totalDistance = 0f;
		distances = new List<float>(positions.Count);
		for (int i = 0; i < positions.Count; i++)
		{
			float segmentLength = 0f;
			if (i > 0)
			{
				segmentLength = (positions[i] - positions[i - 1]).magnitude;
			}
			totalDistance += segmentLength;
			distances.Add(totalDistance);
		}
		return totalDistance;
	}

	/// <summary>
	/// Makes one point per index up to the longer list, and a null or shorter list falls back to
	/// its constant, so Xs {1,2} with null Ys and constantY 7 gives (1,7) and (2,7).
	/// </summary>
	public static List<Vector2> CreateVector2sFromFloats(List<float> Xs, List<float> Ys, float constantX, float constantY)
	{
		List<Vector2> list = new List<Vector2>();
		int xCount = 0;
		int yCount = 0;
		if (Xs != null)
		{
			xCount = Xs.Count;
		}
		if (Ys != null)
		{
			yCount = Ys.Count;
		}
		for (int i = 0; i < Mathf.Max(xCount, yCount); i++)
		{
			Vector2 point = Vector2.zero;
			if (xCount > i)
			{
				point.x = Xs[i];
			}
			else
			{
				point.x = constantX;
			}
			if (yCount > i)
			{
				point.y = Ys[i];
			}
			else
			{
				point.y = constantY;
			}
			list.Add(point);
		}
		return list;
	}

	/// <summary>
	/// Goes through 3D at height 0 so the full position, rotation and scale of the transform apply,
	/// then drops the resulting 3D y.
	/// </summary>
	public static List<Vector2> PathToWorldSpace(Transform transform, List<Vector2> path)
	{
		List<Vector2> list = new List<Vector2>(path.Count);
		for (int i = 0; i < path.Count; i++)
		{
			list.Add(Vector3DToVector2D(transform.TransformPoint(Vector2DToVector3D(path[i]))));
		}
		return list;
	}

	public static List<Vector2> PathToLocalSpace(Transform transform, List<Vector2> path)
	{
		List<Vector2> list = new List<Vector2>(path.Count);
		for (int i = 0; i < path.Count; i++)
		{
			list.Add(Vector3DToVector2D(transform.InverseTransformPoint(Vector2DToVector3D(path[i]))));
		}
		return list;
	}

	public static List<Polygon2D> PathsToPolygons(List<List<Vector2>> paths)
	{
		List<Polygon2D> list = new List<Polygon2D>(paths.Count);
		for (int i = 0; i < paths.Count; i++)
		{
			Polygon2D polygon2D = new Polygon2D();
			polygon2D.SetPath(paths[i]);
			list.Add(polygon2D);
		}
		return list;
	}

	/// <summary>
	/// Projects the box onto the XZ plane and lists its corners in the order min-min, max-min,
	/// max-max, min-max.
	/// </summary>
	public static ListOfVector2 BoundsToPath(Bounds bounds)
	{
		ListOfVector2 path = new ListOfVector2();
		path.Add(new Vector2(bounds.min.x, bounds.min.z));
		path.Add(new Vector2(bounds.max.x, bounds.min.z));
		path.Add(new Vector2(bounds.max.x, bounds.max.z));
		path.Add(new Vector2(bounds.min.x, bounds.max.z));
		return path;
	}

	/// <summary>
	/// The cast to long truncates toward zero, so with a scale of 1000 the coordinate 1.2345
	/// becomes 1234; the same scale must be used to convert back.
	/// </summary>
	public static List<IntPoint> PathToIntPath(List<Vector2> path, float fixedPointScale)
	{
		List<IntPoint> list = new List<IntPoint>();
		for (int i = 0; i < path.Count; i++)
		{
			Vector2 point = path[i];
			list.Add(new IntPoint((long)(point.x * fixedPointScale), (long)(point.y * fixedPointScale)));
		}
		return list;
	}

	public static ListOfVector2 IntPathToPath(List<IntPoint> intPath, float fixedPointScale)
	{
		ListOfVector2 path = new ListOfVector2();
		for (int i = 0; i < intPath.Count; i++)
		{
			IntPoint intPoint = intPath[i];
			path.Add(new Vector2(intPoint.X / fixedPointScale, intPoint.Y / fixedPointScale));
		}
		return path;
	}

	/// <summary>
	/// Appends without clearing, so the caller passes an empty path, such as a freshly taken pool
	/// item.
	/// </summary>
	public static void IntPathToPath(ListOfVector2 path, List<IntPoint> intPath, float fixedPointScale)
	{
		for (int i = 0; i < intPath.Count; i++)
		{
			IntPoint intPoint = intPath[i];
			path.Add(new Vector2(intPoint.X / fixedPointScale, intPoint.Y / fixedPointScale));
		}
	}

	public static ListOfListOfVector2 IntPathsToPaths(List<List<IntPoint>> intPaths, float fixedPointScale)
	{
		ListOfListOfVector2 paths = new ListOfListOfVector2(intPaths.Count);
		for (int i = 0; i < intPaths.Count; i++)
		{
			paths.Add(IntPathToPath(intPaths[i], fixedPointScale));
		}
		return paths;
	}

	/// <summary>
	/// Nothing is returned; each converted path is only reachable through the pool it was taken
	/// from.
	/// </summary>
	public static void IntPathsToPathsPool(PathPool pathsPool, List<List<IntPoint>> intPaths, float fixedPointScale)
	{
		for (int i = 0; i < intPaths.Count; i++)
		{
			ListOfVector2 path = pathsPool.Take();
			IntPathToPath(path, intPaths[i], fixedPointScale);
		}
	}

	public static float AreaOfTriangle(Vector3 p1, Vector3 p2, Vector3 p3)
	{
		float side1 = (p1 - p2).magnitude;
		float side2 = (p2 - p3).magnitude;
		float side3 = (p3 - p1).magnitude;
		float s = (side1 + side2 + side3) / 2f;
		// Heron's formula from the three side lengths; rounding can make the product slightly
		// negative for flat triangles, so it is held at zero.
		return Mathf.Sqrt(Mathf.Max(0f, s * (s - side1) * (s - side2) * (s - side3)));
	}
}
