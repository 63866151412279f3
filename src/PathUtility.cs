/*
 * Geometry for 2D polylines held in ListOfVector2: per-segment normals, per-point tangents,
 * segment and running distances, lookups by distance along a path, nearest-point searches,
 * offsetting, and a ribbon mesh between a path and its offset. Many calls take an optional Cache,
 * and the list-producing Generate methods store their list there and return it whenever its Count
 * equals the path's point count. One cache therefore serves one path and must be cleared when
 * points move but the count does not. Distance lookups run through GenerateAccumulatedDistances
 * and IndexAtDistance.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathUtility
{
    /// <summary>
    /// Derived data for one path. The lists start null and are created by the first Generate call
    /// that is given this cache.
    /// </summary>
    public class Cache
    {
        // Used for fast creation of path structures
        public List<float> distances = null;
        public List<float> accumulatedDistances = null;
        public ListOfVector2 normals = null;
        public ListOfVector2 tangents = null;
        /// <summary>
        /// Stays -1 until GenerateDistances runs with this cache, which stores the sum of the
        /// in-order segments and leaves out the closing one.
        /// </summary>
        public float totalDistance = -1f;

        /// <summary>
        /// Empties the lists but keeps the objects, so the next Generate calls refill them. Call it
        /// when the path's points change but its count stays the same, or stale results come back.
        /// </summary>
        public void Clear()
        {
            if (distances != null) distances.Clear();
            if (accumulatedDistances != null) accumulatedDistances.Clear();
            if (normals != null) normals.Clear();
            if (tangents != null) tangents.Clear();
            totalDistance = -1f;
        }
    }

    /// <summary>
    /// Closed joins the last point back to the first. Open leaves that closing segment out of
    /// tangents, totals, distance lookups and nearest-point searches.
    /// </summary>
    public enum PathType
    {
        Closed,
        Open
    }

    /// <summary>
    /// Sets how BuildRibbon makes its offset path: Round goes through PathExtruder as PolygonRound,
    /// and Simple uses Offset and pairs points by index.
    /// </summary>
    public enum ExtrudeMethod
    {
        ExtrudeRound,
        ExtrudeSimple
    }

    public enum RibbonType
    {
        KeepPath, 
        BestFit
    }

    // Safe for threading
    [System.ThreadStatic] 
    static ListOfVector2 _tempOffsetPath1;

    /// <summary>
    /// Per-thread scratch storage for GetNearestLinearPoint, created there on first use in each
    /// thread. It has no initializer because an initializer on a thread-static field runs for one
    /// thread only.
    /// </summary>
    [System.ThreadStatic]
    static ListOfVector2 _tempOffsetPath2;

    [System.ThreadStatic]
    static PathUtility.Cache _tempOffsetCache;

    /// <summary>
    /// Output of BuildRibbon. vertices alternate a point of the stepped path with its partner, uvs
    /// match vertices one to one, indices hold two triangles per step, and innerPath and outerPath
    /// list the paired points in step order.
    /// </summary>
    public class Ribbon
    {
        public List<Vector3> vertices;
        public ListOfVector2 uvs;
        public List<int> indices;
        public ListOfVector2 innerPath;
        public ListOfVector2 outerPath;
    }

    /// <summary>
    ///  Utility function that returns a normal vector for two points
    ///  usually used generating path tangents or ribbons
    /// </summary>
	static Vector2 LineNormal(Vector2 p1, Vector2 p2)
    {
        // Normalizes p1→p2 and turns it 90° clockwise as (dy, -dx); p1 (0,0) and p2 (2,0) give
        // (0,-1). Coincident points return zero instead of dividing by zero.
        float dx = p2.x - p1.x;
		float dy = p2.y - p1.y;
		if( dx == 0f && dy == 0f )
			return Vector2.zero;
		
		float inverseLength = 1f / Mathf.Sqrt(dx*dx + dy*dy);
		dx *= inverseLength;
		dy *= inverseLength;

        return new Vector2(dy,-dx);
    }


    /// <summary>
    /// Generates the tangent vectors for a path, in which the tangent = average of
    /// the normals between the adjacent line segments. 
    /// If provided, cache will be checked for existing, correct tangents, and will store
    /// newly generated tangents for faster runtime.
    /// </summary>
    public static ListOfVector2 GenerateTangents(ListOfVector2 path, PathType pathType, Cache cache = null)
    {
        ListOfVector2 tangents = null;
        if (cache != null && cache.tangents != null) tangents = cache.tangents;
        if(tangents == null) tangents = new ListOfVector2(path.Count);
        // A list that is already as long as the path is returned untouched, so cached tangents
        // remain until the cache is cleared. An empty path also returns here.
        if(tangents.Count == path.Count) return tangents;
        tangents.Clear();

        ListOfVector2 normals = GenerateNormals(path, pathType, cache);

        for(int i = 0; i < path.Count; i++)
        {
            // Point i lies between segment i-1 and segment i. For an open path, point 0 has no
            // incoming segment and uses segment 0 twice; a closed path wraps to the closing
            // segment.
            int ixNext = i;

            int ixPrev = i-1;
            if(ixPrev < 0)
            {
                if(pathType == PathType.Open) ixPrev = i;
                else ixPrev += path.Count;
            }

            Vector2 n1 = normals[ixPrev];
            Vector2 n2 = normals[ixNext];
            
            // Averaging and then normalizing gives the bisector: (0,-1) and (1,0) average to
            // (0.5,-0.5), which normalizes to about (0.707,-0.707). Opposite normals average to
            // zero, and normalized keeps that as zero.
            Vector2 tangent = Vector3.Lerp(n1, n2, 0.5f).normalized;
            tangents.Add(tangent);
        }

        if(cache != null) cache.tangents = tangents;

        return tangents;
    }

    /// <summary>
    ///  Given two points, create the normal between the line formed by the points
    ///  with the specified direction
    /// </summary>
    public static ListOfVector2 GenerateNormals(ListOfVector2 path, PathType pathType, Cache cache = null)
    {
        ListOfVector2 normals = null;
        if(cache != null && cache.normals != null)
        {
            // A cached list with the same count is returned as is; one with a different count is
            // cleared and refilled.
            if(cache.normals.Count == path.Count) return cache.normals;
            normals = cache.normals;
            normals.Clear();
        }

        if(normals == null) normals = new ListOfVector2(path.Count);

        for(int i = 0; i < path.Count; i++)
        {
            // Normal i belongs to segment i→i+1, and the modulo makes the last entry the closing
            // segment from the last point back to the first.
            normals.Add(LineNormal(path[i], path[(i+1)%path.Count]));
        }

        // An open path has no closing segment, so its last normal copies the one before it; this
        // needs at least two points.
        if(pathType == PathType.Open) normals[normals.Count-1] = normals[normals.Count-2]; 

        if(cache != null) cache.normals = normals;

        return normals;
    }

    /// <summary>
    /// Entry i is the length from point 0 to point i+1, and the last entry adds the closing
    /// segment. Points (0,0),(3,0),(3,4) have segments 3 and 4 plus a closing 5, which gives
    /// [3,7,12].
    /// </summary>
    public static List<float> GenerateAccumulatedDistances(ListOfVector2 path, Cache cache = null)
    {
        // recalculate
        if(cache != null && cache.accumulatedDistances != null && cache.accumulatedDistances.Count == path.Count) return cache.accumulatedDistances;

        List<float> distances = null;
        if(cache != null) distances = cache.accumulatedDistances;
        if(distances == null) distances = new List<float>(path.Count);
        distances.Clear();

        List<float> segmentDistances = GenerateDistances(path, cache);

        float accumulatedDistance = 0f;

        for(int i = 0; i < segmentDistances.Count; i++)
        {
            accumulatedDistance += segmentDistances[i];
            distances.Add(accumulatedDistance);
        }

        if(cache != null) cache.accumulatedDistances = distances;

        return distances;
    }

    /// <summary>
    /// Needs a non-null cache, because the result is read back from cache.accumulatedDistances.
    /// Closed returns the last entry and Open the one before it, so the [3,7,12] example gives 12
    /// and 7; a path too short for the chosen entry gives 0.
    /// </summary>
    public static float GenerateTotalDistance(ListOfVector2 path, PathType pathType, PathUtility.Cache cache)
    {
        GenerateAccumulatedDistances(path, cache);

        switch(pathType)
        {
            case PathType.Closed:
                if(cache.accumulatedDistances.Count >= 1) return cache.accumulatedDistances[cache.accumulatedDistances.Count - 1];
            break;
            case PathType.Open:
                if(cache.accumulatedDistances.Count >= 2) return cache.accumulatedDistances[cache.accumulatedDistances.Count - 2];
            break;
        }

        return 0f;
    }

    public static List<float> GenerateDistances(ListOfVector2 path, Cache cache = null)
    {
        // recalculate
        if(cache != null && cache.distances != null && cache.distances.Count == path.Count) return cache.distances;

        List<float> distances = null;
        if(cache != null) distances = cache.distances;
        if(distances == null) distances = new List<float>(path.Count);
        distances.Clear();

        float totalDistance = 0f;
        // Entry i is |p[i+1] - p[i]|. The loop stops one short so the closing length can be
        // appended after it, which leaves one entry per point.
        for(int i = 0; i < path.Count-1; i++)
        {
            float distance = (path[i+1] - path[i]).magnitude;
            distances.Add(distance);
            totalDistance += distance;
        }
        // Add in distance from last to first point
        if(path.Count > 0) distances.Add((path[path.Count-1] - path[0]).magnitude);

        if(cache != null)
        {
            cache.distances = distances;
            cache.totalDistance = totalDistance;
        }

        return distances;
    }

    public static float DistanceAtPoint(ListOfVector2 path, int index, float delta, Cache cache = null)
    {
        if(path.Count < 2) return 0f;

        List<float> distances = GenerateAccumulatedDistances(path, cache);

        float lastDistance = 0f;
        if(index > 0) lastDistance = distances[index-1];

        // Distance at fraction delta along segment index→index+1. With [3,7,12], index 1 and delta
        // 0.5 give Lerp(3,7,0.5) = 5; index 0 starts from 0.
        return Mathf.Lerp(lastDistance, distances[index], delta);
    }

    /// <summary>
    ///  Find the approximate point at a specific distance along a path
    /// </summary>
    public static Vector2 PointAtDistance(ListOfVector2 path, float distance, PathType pathType, Cache cache = null)
    {
        float t;
        int ix = IndexAtDistance(path, distance, pathType, out t, cache);
        // The segment end wraps to point 0, so a closed path's closing segment is reachable.
        // Distance 5 on (0,0),(3,0),(3,4) gives ix 1, t 0.5 and the point (3,2).
        Vector2 point = Vector2.Lerp(path[ix], path[(ix+1)%path.Count], t);
        return point;
    }

    public static Vector3 PositionAtDistance(ListOfVector2 path, float distance, PathType pathType, Cache cache = null)
    {
        Vector2 point = PointAtDistance(path, distance, pathType, cache);
        return Handy.Vector2DToVector3D(point, 0f);
    }

    public static Quaternion RotationAtDistance(ListOfVector2 path, float distance, PathType pathType, Cache cache = null)
    {
        Vector2 direction = PathUtility.ForwardAtDistance(path, distance, pathType, cache);
        Vector3 direction3D = Handy.Vector2DToVector3D(direction, 0f);
        // Only the yaw (Euler y) of the rotation from forward to the travel direction is kept;
        // pitch and roll are dropped.
        Vector3 euler = Quaternion.FromToRotation(Vector3.forward, direction3D).eulerAngles;
        return Quaternion.Euler(0, euler.y, 0);
    }

    public static int IndexAtDistance(ListOfVector2 path, float distance, PathType pathType, out float t, Cache cache = null)
    {
        // Finds the segment ix whose running distance first reaches distance, with t as the
        // fraction along it, by an interpolation search over the accumulated distances.
        List<float> distances = GenerateAccumulatedDistances(path, cache);
        int count = distances.Count;
        // if path isn't closed, ignore any distances past maximum entry
        if(pathType == PathType.Open) count--;

        int indexMin = 0;
        int indexMax = count-1;

        // missing data
        if(distances.Count-1 < indexMin)
        {
            t = 0f;
            return indexMin;
        }

        // distance bounds check
        if(distance <= distances[indexMin]) 
        { 
            // A distance inside the first segment returns 0, with t as the fraction of that
            // segment's length.
            t = distance/distances[indexMin];
            return indexMin;
        }
        
        if(distance >= distances[indexMax]) 
        { 
            t = distance/distances[indexMax];
            return indexMax; 
        }

        float distMin = distances[indexMin];
        float distMax = distances[indexMax];

        // Guesses the index from where distance lies between the two bounds, as if the points were
        // evenly spaced, and then narrows the bounds around that guess.
        float ratio = Mathf.Clamp01((distance-distMin)/(distMax-distMin));
        int splitIndex = (int)Mathf.Lerp(indexMin, indexMax, ratio);

        do
        {
            float distMid = distances[splitIndex];
            if(distance > distMid)
            {
                indexMin = splitIndex+1;
                distMin = distances[indexMin];
            }
            else if(distance < distMid)
            {
                // Stops once distance is past the previous entry but before this one, so this
                // segment holds it; for 5 in [3,7,12] this happens at index 1, giving t =
                // (5-3)/(7-3) = 0.5.
                if(splitIndex == 0 || distance > distances[splitIndex-1]) break;

                indexMax = splitIndex-1;
                distMax = distances[indexMax];
            }
            else break;

            ratio = Mathf.Clamp01((distance-distMin)/(distMax-distMin));
            splitIndex = (int)Mathf.Lerp(indexMin, indexMax, ratio);
        }while(indexMin < indexMax);

        int ix;

        if(splitIndex == 0)
        {
            ix = 0;
            t = distance/distances[0];
        }    
        else
        {
            // ix = previous index, since t value will always calculate with indexMin+1
            ix = splitIndex;
            t = (distance-distances[ix-1]) / (distances[ix] - distances[ix-1]);
        }

        return ix;
    }

    /// <summary>
    /// Finds the normal vector at a given distance along a path
    /// </summary>
    public static Vector2 NormalAtDistance(ListOfVector2 path, float distance, PathType pathType, Cache cache = null)
    {
        ListOfVector2 normals = GenerateNormals(path, pathType, cache);

        float t;
        int ix = IndexAtDistance(path, distance, pathType, out t, cache);
        // Blends segment ix's normal toward the next segment's normal as t runs from 0 to 1.
        Vector2 normal = Vector2.Lerp(normals[ix], normals[(ix+1)%normals.Count], t);

        return normal;
    }

    /// <summary>
    /// Finds the tangent/curvy vector at a specified distance along a path
    /// </summary>
    public static Vector2 TangentAtDistance(ListOfVector2 path, float distance, PathType pathType, Cache cache = null)
    {
        ListOfVector2 tangents = GenerateTangents(path, pathType, cache);

        float t;
        int ix = PathUtility.IndexAtDistance(path, distance, pathType, out t, cache);
        Vector2 tangent = Vector2.Lerp(tangents[ix], tangents[(ix+1)%tangents.Count], t);

        return tangent;
    }

    public static Vector2 ForwardAtDistance(ListOfVector2 path, float distance, PathType pathType, Cache cache = null)
    {
        Vector2 tangent = TangentAtDistance(path, distance, pathType, cache);
        // Turns the tangent 90° counterclockwise, (x,y)→(-y,x), which reverses LineNormal's
        // clockwise turn: a segment along +x has tangent (0,-1) and forward (1,0).
        float tmp = tangent.x;
        tangent.x = -tangent.y;
        tangent.y = tmp;
        return tangent;
    }

    /// <summary>
    /// Casts a probe from the inner point 999 units along minus its tangent and intersects it with
    /// every outer segment. It returns the crossing nearest the inner point, or the inner point
    /// itself when nothing is hit.
    /// </summary>
    public static Vector2 GetPointOnOuterPath(int innerPointIndex, ListOfVector2 innerPath, ListOfVector2 outerPath, Cache innerPathCache = null)
    {
        ListOfVector2 tangents = GenerateTangents(innerPath, PathType.Closed, innerPathCache);

        Vector2 innerPoint = innerPath[innerPointIndex];
        Vector2 normal = tangents[innerPointIndex < 0 ? innerPointIndex + tangents.Count : innerPointIndex];

        // Find closest point on outer path
        float closestDistanceSqr = float.MaxValue;
        Vector2 closestPoint = innerPoint;

        for(int i = 0; i < outerPath.Count; i++)
        {
            Vector2 p1 = outerPath[i];
            Vector2 p2 = outerPath[(i+1)%outerPath.Count];

            Vector2 p3 = innerPath[innerPointIndex] - (normal*999f);
            Vector2 p4 = innerPath[innerPointIndex];

            float t;
            Vector2 intersection;

            bool intersected = LineSegementsIntersect(p1, p2, p3, p4, out intersection, out t);

            if(intersected)
            {
                float distSqr = (intersection - innerPoint).sqrMagnitude;
                if(distSqr < closestDistanceSqr)
                {
                    closestDistanceSqr = distSqr;
                    closestPoint = intersection;
                }
            }
        }

        return closestPoint;
    }

    /// <summary>
    /// Calculates the cross product of two vectors, 
    /// both assumed to be on the Z=0 plane. 
    /// 
    /// PathUtility.Cross(a,b) == Vector3.Cross(a,b)
    /// </summary>
    public static float Cross(Vector2 v1, Vector2 v2)
    {
        // The z component of the 3D cross product, positive when v2 turns counterclockwise from
        // v1; for example, (1,0) and (0,1) give 1.
        return ( v1.x * v2.y ) - ( v1.y * v2.x ); 
    }

    public static Vector2 Cross(Vector2 v)
    {
        return new Vector2(v.y, -v.x);
    }

    public static bool LineSegementsIntersect(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, out Vector2 intersection, out float t)
    {
        intersection = new Vector2();
        t = 0;

        float bx = p2.x - p1.x;
        float by = p2.y - p1.y;
        float dx = p3.x - p4.x;
        float dy = p3.y - p4.y;
        
        float b_dot_d_perp = by * dx - bx * dy;

        float cx, cy, ax, ay, numerator;
        float minX, maxX, minY, maxY;

        // Bounding-box tests on x and then on y reject segments that are far apart before any
        // division.
        if (bx < 0) 
        {
            minX = p2.x;
            maxX = p1.x;
        } 
        else 
        {
            maxX = p2.x;
            minX = p1.x;
        }

        if (dx > 0) 
        {
            if (maxX < p4.x || p3.x < minX) return false;
        } 
        else 
        {
            if (maxX < p3.x || p4.x < minX) return false;
        }

        if (by < 0) 
        {
            minY = p2.y;
            maxY = p1.y;
        } 
        else 
        {
            maxY = p2.y;
            minY = p1.y;
        }

        if (dy > 0) 
        {
            if (maxY < p4.y || p3.y < minY) return false;
        } 
        else 
        {
            if (maxY < p3.y || p4.y < minY) return false;
        }

        cx = p1.x - p3.x;
        cy = p1.y - p3.y;

        numerator = (dy * cx - dx * cy);

        // numerator / b_dot_d_perp is the parameter along p1→p2 and must lie in [0,1]. The sign
        // split checks this without dividing, whichever sign the denominator has.
        if (b_dot_d_perp > 0) 
        {
            if (numerator < 0 || numerator > b_dot_d_perp) return false;
        } 
        else 
        {
            if (numerator > 0 || numerator < b_dot_d_perp) return false;
        }

        // ay / b_dot_d_perp is the matching parameter along p3→p4. For p1 (0,0), p2 (2,0), p3
        // (1,-1) and p4 (1,1), the denominator is 4, numerator 2 and ay 2, which gives t 0.5 and
        // the intersection (1,0).
        ay = bx * cy - by * cx;
        if (b_dot_d_perp > 0) 
        {
            if (ay < 0 || ay > b_dot_d_perp) return false;
        } 
        else  
        {
            if (ay > 0 || ay < b_dot_d_perp) return false;
        }

        // Parallel and collinear segments make the denominator zero and return false here.
        if (b_dot_d_perp == 0) return false;

        ax = numerator * bx;
        intersection.x = p1.x + ax / b_dot_d_perp;

        ay = numerator * by;
        intersection.y = p1.y + ay / b_dot_d_perp;

        t = numerator / b_dot_d_perp;

        return true;
    }
      

    /// <summary>
    /// Runs the single-path search on each path and keeps the result with the smallest squared
    /// distance. An empty list returns position, and an empty path offers Vector2.zero as its
    /// candidate.
    /// </summary>
    public static Vector2 GetNearestPoint(Vector2 position, ListOfListOfVector2 paths, PathType pathType)
    {
        float closestDistance = float.MaxValue;
        Vector2 closestPoint = position;

        for(int i = 0; i < paths.Count; i++)
        {
            Vector2 nearest = GetNearestPoint(position, paths[i], pathType);
            float distance = (nearest - position).sqrMagnitude;
            if(distance < closestDistance)
            {
                closestDistance = distance;
                closestPoint = nearest;
            }
        }

        return closestPoint;
    }

    /// <summary>
    /// Given a point P, and two points representing a line segment A and B,
    /// return t where A and B are the points 
    /// For calculating nearest point on a path, ignores segment ends if t is less than 0 or greater than 1
    /// </summary>
    public static Vector2 GetNearestPointOnLine(Vector2 P, Vector2 A, Vector2 B, out float t, bool segmentClamp = true)
    {
        Vector2 AP = P-A;       //Vector from A to P   
        Vector2 AB = B-A;       //Vector from A to B

        float magnitudeAB = AB.x*AB.x + AB.y*AB.y;     //Magnitude of AB vector (it's length squared)     
        float ABAPproduct = AP.x*AB.x + AP.y*AB.y;    //The product of a_to_p and a_to_b
        // For A (0,0), B (4,0) and P (1,3), t is 0.25, giving (1,0). For P (6,1), t is 1.5, which
        // is clamped to 1 and gives (4,0). Coincident A and B make t NaN, and the clamp leaves it
        // as NaN.
        t = ABAPproduct / magnitudeAB; //The normalized "distance" from a to your closest point  

        if(segmentClamp)
        {
            if(t < 0) t = 0;
            else if(t > 1) t = 1;
        }

        //Add the distance to A, moving towards B
        return A + AB*t;
    }

    // legacy support
    public static Vector2 GetNearestPointOnLine(Vector2 position, Vector2 p1, Vector2 p2, bool segmentClamp = true)
    {
        float t = 0;
        return GetNearestPointOnLine(position, p1, p2, out t, segmentClamp);
    }

    /// <summary>
    /// ix is the start point of the nearest segment and t the fraction along it. An empty path
    /// gives Vector2.zero with ix -1, and a single point gives that point with ix 0.
    /// </summary>
    public static Vector2 GetNearestPoint(Vector2 position, ListOfVector2 path, PathType pathType, out int ix, out float t)
    {
        ix = -1;
        t = 0;

        if(path.Count == 0) return Vector2.zero;

        if(path.Count == 1) 
        {
            ix = 0;
            return path[0]; 
        }

        float closestDistance = float.MaxValue;
        Vector2 closestPoint = position;

        int ixMin = 1;

        // The last line segment in a closed path wraps from 
        // the last element back to the first
        int ixMax = (pathType == PathType.Closed) ? path.Count : (path.Count-1);

        int ixInc = 1;

        // Segment i runs from point i-1 to point i. The search starts from whichever end segment
        // is nearer to position and walks toward the other end.
        float minDist = GetNearestSqrDistanceOnPathLine(position, path, ixMin);
        float maxDist = GetNearestSqrDistanceOnPathLine(position, path, ixMax);

        if(minDist > maxDist)
        {
            int tmp = ixMin;
            ixMin = ixMax;
            ixMax = tmp;

            ixInc = -1;
        }

        for(int i = ixMin; i != ixMax+ixInc; i += ixInc)
        {
            float pathT;
            Vector2 nearestPoint = GetNearestPointOnLine(position, path[i-1], path[i%path.Count], out pathT);
            float distance = (nearestPoint-position).sqrMagnitude;
            if(distance < closestDistance)
            {
                closestDistance = distance;
                closestPoint = nearestPoint;
                ix = i-1;
                t = pathT;
            }
            // If this isn't the first loop, then the minimum distance is the 
            // distance between the first calculated point and our start position.
            // So once the we've exceeded this distance, there's no need to keep testing
            // outward for values
            else if(closestDistance != float.MaxValue) 
            {
                // The result is therefore the first local minimum met from the starting end.
                break;
            }
        }

        return closestPoint;
    }

    /// <summary>
    /// Calculates the sqr distance of the nearest point to the given point on the specified line
    /// in a list of points
    /// </summary>
    private static float GetNearestSqrDistanceOnPathLine(Vector2 position, ListOfVector2 path, int ix)
    {
        float t;
        Vector2 point = GetNearestPointOnLine(position, path[ix-1], path[ix%path.Count], out t);
        return (point-position).sqrMagnitude;
    }

    public static Vector2 GetNearestPoint(Vector2 position, ListOfVector2 path, PathType pathType)
    {
        int throwaway;
        float throwaway2;
        return GetNearestPoint(position, path, pathType, out throwaway, out throwaway2);
    }
 
    /// <summary>
    /// For positions more than 0.5 from the path, offsets up to five nearby points by the signed
    /// distance to position and finds the nearest segment on that copy. Its index and t are then
    /// mapped back to the original path. distance is returned signed in that case and unsigned
    /// otherwise.
    /// </summary>
    public static Vector2 GetNearestLinearPoint(Vector2 position, ListOfVector2 path, PathType pathType, out int ix, out float t, out float distance)
    {
        Vector2 point = GetNearestPoint(position, path, pathType, out ix, out t);
        
        Vector2 diff = position - point;
        distance = diff.magnitude;

        // More accurate additive approach
        if(distance > 0.5f && ix < path.Count-1)
        {
            Vector2 closestTangent = LineNormal(path[ix], path[ix+1]);
            float dot = Vector2.Dot(closestTangent, diff);
            // A negative distance means position lies opposite LineNormal's side of the segment,
            // so the offset goes the other way.
            if(dot < 0) distance = -distance;

            if(_tempOffsetPath1 == null) _tempOffsetPath1 = new ListOfVector2();
            if(_tempOffsetPath2 == null) _tempOffsetPath2 = new ListOfVector2();
            if(_tempOffsetCache == null) _tempOffsetCache = new PathUtility.Cache();

            _tempOffsetPath1.Clear();
            _tempOffsetPath2.Clear();
            // The scratch cache must be emptied, because successive calls can pass sub-paths of
            // equal length that would otherwise get the previous call's tangents.
            _tempOffsetCache.Clear();

            // The sub-path starts up to two points before ix. For ix 5 it holds points 3 to 7,
            // ixDiff is -2, and offsetIx 2 maps back to 5 + 2 - 2 = 5.
            int subPathStart = Mathf.Max(ix-2, 0);
            int ixDiff = subPathStart - ix;
            for(int i = 0; i < 5; i++)
            {
                if(subPathStart + i >= path.Count) break;
                _tempOffsetPath2.Add(path[subPathStart+i]);
            }

            Offset(_tempOffsetPath1, _tempOffsetPath2, distance, PathType.Open, _tempOffsetCache);

            int offsetIx;
            GetNearestPoint(position, _tempOffsetPath1, PathType.Open, out offsetIx, out t);

            ix = ix + offsetIx + ixDiff;
            if(ix < path.Count-1) point = Vector2.Lerp(path[ix], path[ix+1], t);
            else point = path[ix];
        }

        return point;
    }

    public static Vector2 GetNearestLinearPoint(Vector2 position, ListOfVector2 path, PathType pathType)
    {
        int ix;
        float t, distance;
        return GetNearestLinearPoint(position, path, pathType, out ix, out t, out distance);
    }

    /// <summary>
    /// Inverse of IndexAtDistance: the distance at fraction t of segment ix. For [3,7,12], ix 1 and
    /// t 0.5 give 5.
    /// </summary>
    public static float GetDistanceForIndex(ListOfVector2 path, int ix, float t, Cache cache = null)
    {
        float distance = 0f;
        List<float> distances = GenerateAccumulatedDistances(path, cache);
        if(ix == 0) distance = Mathf.Lerp(0, distances[ix], t);
        else distance = Mathf.Lerp(distances[ix-1], distances[ix],t);
        return distance;
    }

    /// <summary>
    /// Appends to outPath without clearing it, moving each point delta along its unit tangent, so a
    /// path along +x ends up at y = -delta. At a 90° corner the moved point lies about 0.707·delta
    /// from each adjoining segment.
    /// </summary>
    public static void Offset(ListOfVector2 outPath, ListOfVector2 path, float delta, PathType pathType, Cache cache = null)
    {
        ListOfVector2 tangents = GenerateTangents(path, pathType, cache);

        for(int i = 0; i < path.Count; i++)
        {
            int ix = i % path.Count;
            outPath.Add(path[ix] + tangents[ix] * delta);
        }
    }

    public static ListOfVector2 Offset(ListOfVector2 path, float delta, PathType pathType, Cache cache = null)
    {
        ListOfVector2 outPath = new ListOfVector2(path.Count);
        Offset(outPath, path, delta, pathType, cache);
        return outPath;
    }

    /// <summary>
    /// Copies points from startIx until the copied polyline is longer than minLength, then adds two
    /// more, stopping early at the end of path; outCache must be non-null.
    /// </summary>
    public static void Extract(ListOfVector2 outPath, Cache outCache, ListOfVector2 path, int startIx, float minLength, Cache cache)
    {
        outPath.Clear();

        int terminate = 3;
        int ix = startIx;
        float distance = 0f;
        while(terminate > 0 && ix < path.Count)
        {
            outPath.Add(path[ix]);
            ix++;
            outCache.Clear();
            // Running length to the newest point. It grows with every point, so once it passes
            // minLength each later step counts terminate down.
            distance = DistanceAtPoint(outPath, outPath.Count-1, 0f, outCache);
            if(outPath.Count >= 2 && distance > minLength) terminate--;
        }
    }

    /// <summary>
    /// Sums (x2-x1)(y2+y1) over every edge, including the closing one; a positive sum means
    /// clockwise with y up, and (0,0),(0,1),(1,1),(1,0) gives 2. Empty or zero-area paths give 0
    /// and count as counterclockwise.
    /// </summary>
    public static bool IsClockwiseWindingOrder(ListOfVector2 path)
    {
        float sum = 0;
        for(int i = 0; i < path.Count; i++)
        {
            Vector2 start = path[i];
            Vector2 end = path[(i+1)%path.Count];

            sum += (end.x-start.x) * (end.y + start.y); 
        }

        return sum > 0;
    }

    /// <summary>
    /// Builds a triangle strip between a counterclockwise path and its offset by delta; clockwise
    /// input returns null. Each step pairs a point on the stepped path with a point on the other
    /// path, and the strip closes by repeating point 0 at the end.
    /// </summary>
    public static Ribbon BuildRibbon(ListOfVector2 path, float delta, ExtrudeMethod method, RibbonType ribbonType, float z = 0, float minV = 0, float maxV = 1, float offsetU = 0)
    {
        Ribbon ribbon = new Ribbon();

        if(IsClockwiseWindingOrder(path))
        {
            return null;
        }

        ListOfListOfVector2 offsetPaths = null;

        if(method == ExtrudeMethod.ExtrudeRound)
        {
            PathExtruder extrude = new PathExtruder();
            extrude.AddPath(path, PathExtruder.PathType.PolygonRound);
            offsetPaths = extrude.DoExtrude(delta);
        }
        else if(method == ExtrudeMethod.ExtrudeSimple)
        {
            offsetPaths = new ListOfListOfVector2();
            offsetPaths.Add(Offset(path, delta, PathType.Closed));
        }
        
        // When no offset is produced, both path fields get the input, and vertices, uvs and
        // indices stay null.
        if(offsetPaths.Count == 0) 
        {
            ribbon.innerPath = path;
            ribbon.outerPath = path;
            return ribbon;
        }

        List<Vector3> vertices = new List<Vector3>((path.Count+1)*2);
        ListOfVector2 uvs = new ListOfVector2((path.Count+1)*2);
        List<int> indices = new List<int>((path.Count+1)*3);

        ListOfVector2 offsetPath = offsetPaths[0];
        if(offsetPaths.Count > 1) 
        {
            Debug.LogWarning("BuildRibbon has " + offsetPaths.Count + " offset paths. Something will probably look a bit broken.");
            offsetPath = offsetPaths[0];
        }

        // Reverse stack if polygon found is clockwise wound
        bool reverseStack = false;
        // Reversing the whole index list reverses each triangle's vertex order and so flips every
        // face. KeepPath toggles this flag below because it swaps which path is stepped.
        if(IsClockwiseWindingOrder(offsetPath))
        {
            reverseStack = true;
        }

        ListOfVector2 aPath = offsetPath;
        ListOfVector2 bPath = path;

        ListOfVector2 aPathFromA = new ListOfVector2(offsetPath.Count);
        ListOfVector2 bPathFromA = new ListOfVector2(offsetPath.Count);

        if(ribbonType == RibbonType.KeepPath)
        {
            // Set up the best path from the offset
            // But keep the ribbon mesh following the 
            // provided path
            aPath = path;
            bPath = offsetPath;
            ribbon.innerPath = aPathFromA;
            ribbon.outerPath = bPathFromA;

            reverseStack = !reverseStack;
        }
        // Keep the ribbon mesh the best fitting for 
        // the offset path
        else if(ribbonType == RibbonType.BestFit)
        {
            aPath = offsetPath;
            bPath = path;
            ribbon.innerPath = bPathFromA;
            ribbon.outerPath = aPathFromA;
        }

        // Get tangents and normals to calculate exact lengths
        // between the offset and original paths
        Cache aPathCache = new Cache();
        List<float> aPathDists = GenerateAccumulatedDistances(aPath, aPathCache);
        ListOfVector2 aPathTangents = GenerateTangents(aPath, PathType.Closed, aPathCache);

        Vector2 a1 = Vector2.zero;
        Vector2 a2 = Vector2.zero;
        Vector2 b1 = Vector2.zero;
        Vector2 b2 = Vector2.zero;


        for(int i = 0; i < aPath.Count; i++)
        {
            int ix1 = i;
            int ix2 = (i+1)%aPath.Count;

            // tmpDelta is 0, so the nearest-point queries below start from the stepped point
            // itself.
            float tmpDelta = 0f;

            // Find first pair of a1,b1 if we're on the first point
            if(i == 0)
            {
                a1 = aPath[ix1];
                // Round pairs a1 with the nearest point on the other path. Simple pairs by index,
                // which lines up because Offset yields one point per input point.
                if(method == ExtrudeMethod.ExtrudeRound) b1 = GetNearestPoint(a1 + aPathTangents[ix1] * delta * tmpDelta, bPath, PathType.Closed);
                else if(method == ExtrudeMethod.ExtrudeSimple) b1 = bPath[ix1];
            }
            // If not the first point, we've already calculated b1, so just 
            // re-use the last a2 and b2 from last iteration
            else
            {
                // Reuses the previous step's end pair, so each later step does one nearest-point
                // search instead of two.
                a1 = a2;
                b1 = b2;
            }

            a2 = aPath[ix2];
            if(method == ExtrudeMethod.ExtrudeRound) b2 = GetNearestPoint(a2 + aPathTangents[ix2] * delta * tmpDelta, bPath, PathType.Closed);
            else if(method == ExtrudeMethod.ExtrudeSimple) b2 = bPath[ix2];

            // Create the triangles
            indices.Add(vertices.Count+1);
            // Vertices 2i and 2i+1 are this step's a1 and b1, and 2i+2 and 2i+3 come from the next
            // step or the closing block below. Step 0 gives the triangles (1,2,0) and (1,3,2).
            indices.Add(vertices.Count+2);
            indices.Add(vertices.Count+0);

            indices.Add(vertices.Count+1);
            indices.Add(vertices.Count+3);
            indices.Add(vertices.Count+2);

            bPathFromA.Add(b1);
            aPathFromA.Add(a1);

            vertices.Add(new Vector3(a1.x, z, a1.y));
            vertices.Add(new Vector3(b1.x, z, b1.y));

            float accumDist = 0f;
            if(i > 0) accumDist = aPathDists[i-1];

            // U is offsetU plus the distance to point i. V is minV on the stepped path and maxV on
            // its partner.
            uvs.Add(new Vector2(offsetU+accumDist, minV));
            uvs.Add(new Vector2(offsetU+accumDist, maxV));

            // Create the last pair, since there are no loops iterations left
            if(i == aPath.Count-1)
            {
                // The final pair is point 0 again, with U equal to the full length including the
                // closing segment, so the seam has its own vertices.
                bPathFromA.Add(b2);
                aPathFromA.Add(a2);

                vertices.Add(new Vector3(a2.x, z, a2.y));
                vertices.Add(new Vector3(b2.x, z, b2.y));

                float dist = aPathDists[i];
                uvs.Add(new Vector2(offsetU+dist, minV));
                uvs.Add(new Vector2(offsetU+dist, maxV));
            }    
        }

        if(reverseStack)
        {
            indices.Reverse();
        }

        ribbon.vertices = vertices;
        ribbon.uvs = uvs;
        ribbon.indices = indices;

        return ribbon;
    }
}
