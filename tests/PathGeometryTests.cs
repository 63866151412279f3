/*
 * Checks the path geometry helpers against small hand-built paths, from open and closed distances
 * through offsetting, ribbons, conversions, bounds and path pools. Path turns flat coordinate
 * pairs into a ListOfVector2, and Near and AssertPoints compare results by Euclidean distance
 * within a tolerance. AssertFacesUp checks every triangle of a ribbon for orientation. Tests that
 * create GameObjects first call EngineLoop.UnloadScene, so each one starts from an empty scene.
 */
using System.Collections.Generic;
using System.IO;
using ClipperLib;
using UnityEngine;
using VoxelBusters.NativePlugins.Demo;
using Xunit;

/// <summary>
/// The path geometry jobs (PathUtility, Handy, Polygon2D, Bounds2D, PathPool), on paths made by
/// hand; every expected value is worked out from the geometry.
/// </summary>
public class PathGeometryTests
{
    // cos 45 degrees: how far a unit step along a square's corner bisector moves on each axis.
    private const float S = 0.70710678f;

    /// <summary>
    /// Reads the arguments as x,y pairs and needs an even count; for example, Path(0, 0, 3, 0)
    /// gives the two points (0,0) and (3,0).
    /// </summary>
    private static ListOfVector2 Path(params float[] xy)
    {
        ListOfVector2 path = new ListOfVector2();
        for (int i = 0; i < xy.Length; i += 2)
        {
            path.Add(new Vector2(xy[i], xy[i + 1]));
        }
        return path;
    }

    // Counter-clockwise with y up.
    private static ListOfVector2 Square()
    {
        // Side 10 and perimeter 40; the closed-path tests rely on these numbers, such as 35 along
        // landing at (0,5) on the left edge.
        return Path(0, 0, 10, 0, 10, 10, 0, 10);
    }

    // Vector2 arguments arrive as (x, y, 0).
    private static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-4f)
    {
        // The tolerance bounds the length of the difference, not each axis on its own; the message
        // prints all three components so a z mismatch is visible.
        Assert.True((expected - actual).magnitude < tolerance,
            $"expected ({expected.x}, {expected.y}, {expected.z}), got ({actual.x}, {actual.y}, {actual.z})");
    }

    private static void AssertPoints(ListOfVector2 actual, params float[] xy)
    {
        // The counts are compared first, so a result with an extra or missing point fails before
        // any point is matched.
        Assert.Equal(xy.Length / 2, actual.Count);
        for (int i = 0; i < actual.Count; i++)
        {
            // The Vector2 arguments convert to Vector3 with z 0 for Near.
            Near(new Vector2(xy[2 * i], xy[2 * i + 1]), actual[i]);
        }
    }

    // No triangle may face down (-y): front faces are clockwise seen from above. Arc points that
    // share their nearest corner give flat triangles.
    private static void AssertFacesUp(PathUtility.Ribbon ribbon)
    {
        // Each run of three indices is one triangle.
        for (int i = 0; i < ribbon.indices.Count; i += 3)
        {
            Vector3 a = ribbon.vertices[ribbon.indices[i]];
            Vector3 u = ribbon.vertices[ribbon.indices[i + 1]] - a;
            Vector3 v = ribbon.vertices[ribbon.indices[i + 2]] - a;
            // The expression is the y component of u × v, and it must not be negative; for
            // a=(0,0,0), b=(0,0,1), c=(1,0,0) it is 1·1 − 0·0 = 1, which is clockwise seen from
            // above. Zero is allowed for the flat triangles.
            Assert.True(u.z * v.x - u.x * v.z >= 0f, "triangle " + i / 3 + " faces down");
        }
    }

    [Fact]
    public void Distances_CountTheClosingSegmentOnlyOnClosedPaths()
    {
        // The segments are 3 and 4 long, and the closing segment from (3,4) back to (0,0) is 5, so
        // the closed total is 12 and the open total 7.
        ListOfVector2 path = Path(0, 0, 3, 0, 3, 4);
        PathUtility.Cache cache = new PathUtility.Cache();

        Assert.Equal(new List<float> { 3f, 4f, 5f }, PathUtility.GenerateDistances(path));
        Assert.Equal(new List<float> { 3f, 7f, 12f }, PathUtility.GenerateAccumulatedDistances(path, cache));
        Assert.Equal(12f, PathUtility.GenerateTotalDistance(path, PathUtility.PathType.Closed, cache));
        Assert.Equal(7f, PathUtility.GenerateTotalDistance(path, PathUtility.PathType.Open, cache));
        // 5 is the 3 to point 1 plus half of the 4-long segment after it; 1.5 is half of the first
        // segment.
        Assert.Equal(5f, PathUtility.DistanceAtPoint(path, 1, 0.5f), 4);
        Assert.Equal(1.5f, PathUtility.GetDistanceForIndex(path, 0, 0.5f), 4);
    }

    [Fact]
    public void PointPositionAndRotationAtDistance()
    {
        ListOfVector2 corner = Path(0, 0, 10, 0, 10, 10);

        // The corner path is 20 long: 15 is the 10 of the first segment plus 5 up the second,
        // giving (10,5); the 3D form moves 2D y into z.
        Near(new Vector2(10, 5), PathUtility.PointAtDistance(corner, 15f, PathUtility.PathType.Open));
        Near(new Vector3(10, 0, 5), PathUtility.PositionAtDistance(corner, 15f, PathUtility.PathType.Open));
        // Halfway between the corner's tangent (45 degrees) and the end's (0 degrees) the heading
        // is 22.5 degrees off +z, turned toward +x.
        Quaternion rotation = PathUtility.RotationAtDistance(corner, 15f, PathUtility.PathType.Open);
        // The expected forward vector is (sin 22.5°, 0, cos 22.5°).
        Near(new Vector3(0.38268f, 0f, 0.92388f), rotation * Vector3.forward);
        // On a closed path the last segment runs back to the first point.
        Near(new Vector2(0, 5), PathUtility.PointAtDistance(Square(), 35f, PathUtility.PathType.Closed));
    }

    [Fact]
    public void NearestPoint_AndNearestLinearPointAcrossTheOffsetCorner()
    {
        ListOfVector2 corner = Path(0, 0, 10, 0, 10, 10);
        Vector2 position = new Vector2(11, 2);
        int ix;
        float t, distance;

        // (11,2) projects onto the second segment, (10,0)-(10,10), at (10,2), which is 2/10 = 0.2
        // of the way along.
        Near(new Vector2(10, 2), PathUtility.GetNearestPoint(position, corner, PathUtility.PathType.Open, out ix, out t));
        Assert.Equal(1, ix);
        Assert.Equal(0.2f, t, 4);

        // Offset by 1, the corner (10,0) goes to (10+S,-S); on that path the position lies
        // 0.25339 of the way from it to (11,10), which maps back onto the second segment.
        Vector2 linear = PathUtility.GetNearestLinearPoint(position, corner, PathUtility.PathType.Open, out ix, out t, out distance);
        Near(new Vector2(10, 2.5339f), linear, 1e-3f);
        Assert.Equal(1, ix);
        // The expected distance equals the gap from (11,2) to the line x = 10.
        Assert.Equal(1f, distance, 4);
    }

    [Fact]
    public void NearestPoint_OpenAndClosedEmptyAndOnePointPaths()
    {
        // The point lies 1 to the left of the square's left edge.
        Vector2 position = new Vector2(-1, 4);
        int ix;
        float t;

        // Only the closed square has the left edge, from (0,10) back to (0,0).
        Near(new Vector2(0, 4), PathUtility.GetNearestPoint(position, Square(), PathUtility.PathType.Closed, out ix, out t));
        // The left edge starts at (0,10), so (0,4) lies 6 of its 10 along, giving t 0.6.
        Assert.Equal(3, ix);
        Assert.Equal(0.6f, t, 4);
        // Without the left edge, the nearest remaining point is the corner (0,0), √17 away,
        // against √37 to (0,10).
        Near(Vector2.zero, PathUtility.GetNearestPoint(position, Square(), PathUtility.PathType.Open));

        // An empty path gives zero and index −1; a single point is its own nearest point, at index
        // 0.
        Near(Vector2.zero, PathUtility.GetNearestPoint(position, new ListOfVector2(), PathUtility.PathType.Closed, out ix, out t));
        Assert.Equal(-1, ix);
        Near(new Vector2(3, 3), PathUtility.GetNearestPoint(position, Path(3, 3), PathUtility.PathType.Closed, out ix, out t));
        Assert.Equal(0, ix);
    }

    [Fact]
    public void EmptyAndOnePointPaths_HaveNoLengthAndNoOffset()
    {
        // An empty path gives a total of 0, index 0 with t 0 at any distance, and an empty offset.
        float t;
        Assert.Equal(0f, PathUtility.GenerateTotalDistance(new ListOfVector2(), PathUtility.PathType.Closed, new PathUtility.Cache()));
        Assert.Equal(0, PathUtility.IndexAtDistance(new ListOfVector2(), 5f, PathUtility.PathType.Closed, out t));
        Assert.Equal(0f, t);
        Assert.Empty((List<Vector2>)PathUtility.Offset(new ListOfVector2(), 1f, PathUtility.PathType.Closed));

        // One point has no segment, so its length is 0 and any fraction along it is 0.
        Assert.Equal(0f, PathUtility.GenerateTotalDistance(Path(3, 3), PathUtility.PathType.Open, new PathUtility.Cache()));
        Assert.Equal(0f, PathUtility.DistanceAtPoint(Path(3, 3), 0, 0.5f));
    }

    [Fact]
    public void Offset_ClosedSquareMovesEveryCornerAlongItsBisector_OpenKeepsItsEndTangents()
    {
        // Each corner moves 1 along its outward bisector, S on both axes; for example, (0,0) goes
        // to (−S,−S).
        AssertPoints(PathUtility.Offset(Square(), 1f, PathUtility.PathType.Closed),
            -S, -S, 10 + S, -S, 10 + S, 10 + S, -S, 10 + S);
        // Open, the ends take the normal of their own segment: straight down and straight up.
        AssertPoints(PathUtility.Offset(Square(), 1f, PathUtility.PathType.Open),
            0, -1, 10 + S, -S, 10 + S, 10 + S, 0, 11);

        // A cache last filled for a path of another length is refilled, not appended to.
        ListOfVector2 line = Path(0, 0, 1, 0, 2, 0);
        PathUtility.Cache cache = new PathUtility.Cache();
        PathUtility.GenerateTangents(Square(), PathUtility.PathType.Closed, cache);
        // The cache still holds the square's four tangents from the call before; the result must
        // match an uncached run on the three-point line.
        Assert.Equal(PathUtility.GenerateNormals(line, PathUtility.PathType.Open).values, PathUtility.GenerateNormals(line, PathUtility.PathType.Open, cache).values);
        PathUtility.GenerateTangents(Square(), PathUtility.PathType.Closed, cache);
        Assert.Equal(PathUtility.GenerateTangents(line, PathUtility.PathType.Open).values, PathUtility.GenerateTangents(line, PathUtility.PathType.Open, cache).values);
    }

    [Fact]
    public void Extract_TakesPointsUntilPastMinLengthThreeTimesOrTheEnd()
    {
        // Ten points, 1 apart along x.
        ListOfVector2 line = Path(0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 6, 0, 7, 0, 8, 0, 9, 0);
        ListOfVector2 extracted = new ListOfVector2();

        // From x=2 the length passes 2.5 at x=5, 6 and 7.
        PathUtility.Extract(extracted, new PathUtility.Cache(), line, 2, 2.5f, null);
        AssertPoints(extracted, 2, 0, 3, 0, 4, 0, 5, 0, 6, 0, 7, 0);
        // The same list is passed again and holds only the three new points afterwards, so Extract
        // replaces its contents. From index 7 only 2 of length remains, which never passes 2.5, so
        // the path's end stops it.
        PathUtility.Extract(extracted, new PathUtility.Cache(), line, 7, 2.5f, null);
        AssertPoints(extracted, 7, 0, 8, 0, 9, 0);
    }

    [Fact]
    public void WindingOrder_AndSegmentIntersection()
    {
        // The square runs counter-clockwise with y up; the same corners in reverse order are
        // clockwise.
        Assert.False(PathUtility.IsClockwiseWindingOrder(Square()));
        Assert.True(PathUtility.IsClockwiseWindingOrder(Path(0, 0, 0, 10, 10, 10, 10, 0)));

        Vector2 hit;
        float t;
        // t is the fraction along the first segment: the crossing at x = 4 is 4 of its 10.
        Assert.True(PathUtility.LineSegementsIntersect(new Vector2(0, 0), new Vector2(10, 0), new Vector2(4, -5), new Vector2(4, 5), out hit, out t));
        Near(new Vector2(4, 0), hit);
        Assert.Equal(0.4f, t, 4);
        // The lines cross at (5,5), short of the second segment; overlapping collinear segments
        // count as no hit.
        Assert.False(PathUtility.LineSegementsIntersect(new Vector2(0, 0), new Vector2(10, 10), new Vector2(6, 4), new Vector2(10, 0), out hit, out t));
        Assert.False(PathUtility.LineSegementsIntersect(new Vector2(0, 0), new Vector2(10, 0), new Vector2(2, 0), new Vector2(8, 0), out hit, out t));
    }

    [Fact]
    public void BuildRibbon_ExtrudeSimpleJoinsTheSquareToItsBisectorOffset()
    {
        // The 2 passed last shows up as the y of the ribbon vertices, as vertices[0] checks.
        PathUtility.Ribbon bestFit = PathUtility.BuildRibbon(Square(), 1f, PathUtility.ExtrudeMethod.ExtrudeSimple, PathUtility.RibbonType.BestFit, 2f);
        // Each edge closes back on its first point; U runs along the offset square, side 10+2S.
        AssertPoints(bestFit.outerPath, -S, -S, 10 + S, -S, 10 + S, 10 + S, -S, 10 + S, -S, -S);
        AssertPoints(bestFit.innerPath, 0, 0, 10, 0, 10, 10, 0, 10, 0, 0);
        // There are 10 vertices, 5 outer and 5 inner, and 24 indices: 4 quads of 2 triangles of 3.
        Assert.Equal(10, bestFit.vertices.Count);
        Assert.Equal(24, bestFit.indices.Count);
        Near(new Vector3(-S, 2, -S), bestFit.vertices[0]);
        // The last u is the offset square's perimeter, 4 × (10 + 1.41421) ≈ 45.657; v is 1 on this
        // vertex.
        Near(new Vector2(4 * (10 + 2 * S), 1), bestFit.uvs[9]);
        AssertFacesUp(bestFit);

        PathUtility.Ribbon keepPath = PathUtility.BuildRibbon(Square(), 1f, PathUtility.ExtrudeMethod.ExtrudeSimple, PathUtility.RibbonType.KeepPath);
        AssertPoints(keepPath.innerPath, 0, 0, 10, 0, 10, 10, 0, 10, 0, 0);
        // With KeepPath the last u is the original square's perimeter, 40.
        Near(new Vector2(40, 1), keepPath.uvs[9]);
        AssertFacesUp(keepPath);
    }

    [Fact]
    public void BuildRibbon_ExtrudeRoundKeepsTheOuterEdgeOneAwayFromTheSquare()
    {
        PathUtility.Ribbon ribbon = PathUtility.BuildRibbon(Square(), 1f, PathUtility.ExtrudeMethod.ExtrudeRound, PathUtility.RibbonType.BestFit);

        // Rounded corners add points beyond the square's four (and the closing one).
        Assert.True(ribbon.outerPath.Count > 5);
        // Each outer point has one inner partner, and both become vertices.
        Assert.Equal(ribbon.outerPath.Count * 2, ribbon.vertices.Count);
        for (int i = 0; i < ribbon.outerPath.Count; i++)
        {
            // Each outer point sits 1 from its partner (checked to 2 decimals), and each inner
            // point lies on the square itself.
            Assert.Equal(1f, (ribbon.outerPath[i] - ribbon.innerPath[i]).magnitude, 2);
            Near(ribbon.innerPath[i], PathUtility.GetNearestPoint(ribbon.innerPath[i], Square(), PathUtility.PathType.Closed), 1e-3f);
        }
        AssertFacesUp(ribbon);
    }

    [Fact]
    public void BuildRibbon_ClockwisePathGivesNull_AndNothingLeftGivesThePathAsBothEdges()
    {
        // A clockwise path gives no ribbon at all.
        Assert.Null(PathUtility.BuildRibbon(Path(0, 0, 0, 10, 10, 10, 10, 0), 1f, PathUtility.ExtrudeMethod.ExtrudeSimple, PathUtility.RibbonType.BestFit));

        // Shrinking a 10-wide square by 6 leaves no polygon.
        ListOfVector2 square = Square();
        // Shrinking by 6 goes past the half width of 5.
        PathUtility.Ribbon ribbon = PathUtility.BuildRibbon(square, -6f, PathUtility.ExtrudeMethod.ExtrudeRound, PathUtility.RibbonType.BestFit);
        // The input list instance itself is returned as both edges, with no mesh data.
        Assert.Same(square, ribbon.innerPath);
        Assert.Same(square, ribbon.outerPath);
        Assert.Null(ribbon.vertices);
    }

    [Fact]
    public void Handy_AnglesAnd2DTo3D()
    {
        // Angles wrap into 0 up to but not including 360: −30 becomes 330 and 720 becomes 0.
        Assert.Equal(330f, Handy.ClampAngle(-30f));
        Assert.Equal(0f, Handy.ClampAngle(720f));
        // Each axis wraps on its own: −90 becomes 270 and 360 becomes 0.
        Near(new Vector3(270, 0, 45), Handy.ClampAngles(new Vector3(-90, 360, 45)));
        // 2D y becomes 3D z, and the height goes into y; the way back drops y.
        Near(new Vector3(1, 3, 2), Handy.Vector2DToVector3D(new Vector2(1, 2), 3f));
        Near(new Vector2(1, 2), Handy.Vector3DToVector2D(new Vector3(1, 3, 2)));
    }

    [Fact]
    public void Handy_IntPathsTruncateTowardZeroAndComeBackScaled()
    {
        // At scale 100, 123.45 becomes 123 and −1.9 becomes −1; flooring would give −2, so this
        // truncates toward zero.
        List<IntPoint> intPath = Handy.PathToIntPath(Path(1.2345f, -0.019f), 100f);
        Assert.Equal(123L, intPath[0].X);
        Assert.Equal(-1L, intPath[0].Y);

        List<List<IntPoint>> intPaths = new List<List<IntPoint>> { intPath };
        // Dividing by 100 again gives 1.23 and −0.01; the lost digits stay lost.
        AssertPoints(Handy.IntPathsToPaths(intPaths, 100f)[0], 1.23f, -0.01f);
        PathPool pool = new PathPool();
        // The pool version writes its result into pool.Active instead of returning it.
        Handy.IntPathsToPathsPool(pool, intPaths, 100f);
        AssertPoints(pool.Active[0], 1.23f, -0.01f);
    }

    [Fact]
    public void Handy_BoundsToPathAndPathsToPolygons()
    {
        // The box spans x 0..10 and z 3..7; the path drops y and walks the corners starting from
        // min.
        ListOfVector2 path = Handy.BoundsToPath(new Bounds(new Vector3(5, 1, 5), new Vector3(10, 2, 4)));
        AssertPoints(path, 0, 3, 10, 3, 10, 7, 0, 7);

        List<Polygon2D> polygons = Handy.PathsToPolygons(new List<List<Vector2>> { path });
        Assert.Single(polygons);
        AssertPoints(polygons[0].Path, 0, 3, 10, 3, 10, 7, 0, 7);
        // The polygon gets its own backing list, not the input's.
        Assert.NotSame(path.values, polygons[0].Path.values);
    }

    [Fact]
    public void Handy_PathToWorldSpaceAndBack()
    {
        EngineLoop.UnloadScene();
        Transform transform = new GameObject("Section").transform;
        transform.position = new Vector3(10, 0, 0);
        transform.rotation = Quaternion.Euler(0, 90, 0);

        // Turning 90 degrees about y takes +x to -z and +z to +x.
        List<Vector2> world = Handy.PathToWorldSpace(transform, Path(1, 0, 0, 2));
        // Local (1,0) is (1,0,0); rotated it becomes (0,0,−1), and plus (10,0,0) that is (10,−1).
        // Local (0,2) becomes (2,0,0), and then (12,0).
        Near(new Vector2(10, -1), world[0]);
        Near(new Vector2(12, 0), world[1]);
        List<Vector2> local = Handy.PathToLocalSpace(transform, world);
        Near(new Vector2(1, 0), local[0]);
        Near(new Vector2(0, 2), local[1]);
    }

    [Fact]
    public void Polygon2D_UVsFromDistancesAndVertexWeighting()
    {
        Polygon2D polygon = new Polygon2D();
        polygon.SetPath(Path(0, 0, 3, 0, 3, 4));
        // v is the accumulated distance along the open path, 0, 3 and 7; the closing 5 is not
        // added.
        polygon.GenerateUVsFromPathDistances();
        Near(new Vector2(0, 0), polygon.vertices[0].uv);
        Near(new Vector2(0, 3), polygon.vertices[1].uv);
        Near(new Vector2(0, 7), polygon.vertices[2].uv);

        // (2,2) in the triangle (0,0),(10,0),(0,10) weighs its corners 0.6, 0.2, 0.2.
        List<Vector3> triangle = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(10, 10, 0), new Vector3(0, 20, 10) };
        List<Vector2> uvs = new List<Vector2> { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1) };
        polygon.SetPath(Path(2, 2));
        polygon.GenerateVerticesForPath(triangle, uvs);
        Assert.Single(polygon.vertices);
        // The vertex z is 0.6·0 + 0.2·10 + 0.2·20 = 6 from the corners' y values; the uv is
        // 0.2·(1,0) + 0.2·(0,1).
        Assert.Equal(6f, polygon.vertices[0].z, 3);
        Near(new Vector2(0.2f, 0.2f), polygon.vertices[0].uv);

        // No vertices to weigh from leaves the vertices as they were.
        polygon.GenerateVerticesForPath(new List<Vector3>(), uvs);
        Assert.Equal(6f, polygon.vertices[0].z, 3);

        // (1,1) lies on the edge from (4,4) to (0,0), a quarter of the way from (0,0).
        polygon.SetPath(Path(1, 1));
        polygon.GenerateVerticesForPath(new List<Vector3> { new Vector3(8, 8, 0), new Vector3(4, 4, 4), new Vector3(0, 0, 0) }, uvs);
        // The weights are 0, 0.25 and 0.75, so z is 0.25·4 = 1 and the uv is 0.25·(1,0) +
        // 0.75·(0,1).
        Assert.Equal(1f, polygon.vertices[0].z, 3);
        Near(new Vector2(0.25f, 0.75f), polygon.vertices[0].uv);

        // Setting a path with a default vertex again replaces the vertices.
        polygon.SetPath(Path(0, 0, 1, 0), new Polygon2D.Vertex(Vector2.zero, 2f));
        Assert.True(polygon.HasValidVertices());
        // z comes from the second argument of the default vertex.
        Assert.Equal(2f, polygon.vertices[0].z);
    }

    [Fact]
    public void Bounds2D_EncapsulateContainsAndIntersects()
    {
        Bounds2D bounds = new Bounds2D();
        bounds.Encapsulate(new Vector2(4, 2));
        bounds.Encapsulate(new Vector2(-1, 3));
        // min y stays 0 although both points have y ≥ 2, so a new Bounds2D starts at the origin
        // rather than empty.
        Near(new Vector2(-1, 0), bounds.min);
        Near(new Vector2(4, 3), bounds.max);

        // Edges count as inside, but boxes that only touch do not intersect.
        Assert.True(bounds.Contains(new Vector2(-1, 3)));
        Assert.False(bounds.Contains(new Vector2(4.1f, 1)));
        Bounds2D other = new Bounds2D();
        other.min = new Vector2(4, 0);
        other.max = new Vector2(6, 2);
        // other.min.x equals bounds.max.x at 4, so the boxes only touch.
        Assert.False(bounds.Intersects(other));
        other.min = new Vector2(3, 2);
        // Now they overlap from (3,2) to (4,3).
        Assert.True(bounds.Intersects(other));
    }

    [Fact]
    public void PathPool_TakeCopyAndCopyToCopyPointByPoint()
    {
        PathPool pool = new PathPool();
        ListOfVector2 earlier = pool.Take();
        ListOfVector2 square = Square();

        List<ListOfVector2> active = pool.TakeCopy(new List<ListOfVector2> { square });
        // TakeCopy returns the whole active list: the path taken earlier stays first, and the new
        // copy is appended after it.
        Assert.Equal(2, active.Count);
        Assert.Same(earlier, active[0]);
        Assert.NotSame(square.values, active[1].values);
        AssertPoints(active[1], 0, 0, 10, 0, 10, 10, 0, 10);

        PathPool other = new PathPool();
        // CopyTo gives the other pool separate path objects holding the same points.
        pool.CopyTo(other);
        Assert.Equal(2, other.Active.Count);
        Assert.NotSame(active[1], other.Active[1]);
        AssertPoints(other.Active[1], 0, 0, 10, 0, 10, 10, 0, 10);
    }

    [Fact]
    public void ScreenshotUtility_GetScreenshotPathNamesTheFileStartCaptured()
    {
        EngineLoop.UnloadScene();
        // File.Delete does not throw when the file is absent; deleting first keeps an earlier
        // capture from passing the check.
        File.Delete(Utility.GetScreenshotPath());
        new GameObject("Demo").AddComponent<Utility>();
        // One frame is run so the component's start-up code can write the capture to the returned
        // path.
        EngineLoop.RunFrame();
        Assert.True(File.Exists(Utility.GetScreenshotPath()));
    }
}
