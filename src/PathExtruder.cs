using System.Collections.Generic;
using ClipperLib;

/// <summary>
/// Offsets closed paths through ClipperLib's ClipperOffset, in fixed point: each added path is
/// grown by delta (shrunk when negative) with the corner joins its PathType names.
/// </summary>
public class PathExtruder
{
    public enum PathType
    {
        PolygonSquare = (int)JoinType.jtSquare,
        PolygonRound = (int)JoinType.jtRound,
        PolygonMiter = (int)JoinType.jtMiter
    }

    // Path units become integers at this scale, so detail finer than a thousandth is lost.
    private const float FixedPointScale = 1000f;

    private ClipperOffset _offset = new ClipperOffset();

    public void AddPath(ListOfVector2 path, PathType type)
    {
        _offset.AddPath(Handy.PathToIntPath(path, FixedPointScale), (JoinType)type, EndType.etClosedPolygon);
    }

    public ListOfListOfVector2 DoExtrude(float delta)
    {
        List<List<IntPoint>> solution = new List<List<IntPoint>>();
        _offset.Execute(ref solution, delta * FixedPointScale);
        return Handy.IntPathsToPaths(solution, FixedPointScale);
    }
}
