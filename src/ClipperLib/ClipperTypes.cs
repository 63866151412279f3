/*
 * Option enums for the Clipper polygon library: the boolean operation, the fill rule, the subject
 * or clip role of an input, and the join and end styles for offsetting.
 */
namespace ClipperLib
{
    public enum ClipType
    {
        ctIntersection,
        ctUnion,
        ctDifference,
        ctXor
    }

    /// <summary>
    /// Direction and EdgeSide are internal, so only code inside this assembly can use them.
    /// </summary>
    internal enum Direction
    {
        dRightToLeft,
        dLeftToRight
    }

    internal enum EdgeSide
    {
        esLeft,
        esRight
    }

    public enum EndType
    {
        etClosedPolygon,
        etClosedLine,
        etOpenButt,
        etOpenSquare,
        etOpenRound
    }

    public enum JoinType
    {
        jtSquare,
        jtRound,
        jtMiter
    }

    public enum PolyFillType
    {
        pftEvenOdd,
        pftNonZero,
        pftPositive,
        pftNegative
    }

    public enum PolyType
    {
        ptSubject,
        ptClip
    }
}
