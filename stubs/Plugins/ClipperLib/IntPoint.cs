// Stand-in for IntPoint of the Clipper polygon library (ClipperLib, version 6): a point in
// fixed-point integer coordinates.
namespace ClipperLib
{
    public struct IntPoint
    {
        public long X;
        public long Y;

        public IntPoint(long x, long y)
        {
            X = x;
            Y = y;
        }
    }
}
