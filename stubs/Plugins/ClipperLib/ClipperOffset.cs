// Stand-in for ClipperOffset of the Clipper polygon library (ClipperLib, version 6): only the
// members PathExtruder calls, handing the offsetting on to Clipper2 (NuGet package Clipper2).
using System.Collections.Generic;

namespace ClipperLib
{
    public class ClipperOffset
    {
        // Clipper2's values for ClipperLib's JoinType and EndType, in the order those enums declare.
        private static readonly Clipper2Lib.JoinType[] JoinTypes =
        {
            Clipper2Lib.JoinType.Square, Clipper2Lib.JoinType.Round, Clipper2Lib.JoinType.Miter
        };
        private static readonly Clipper2Lib.EndType[] EndTypes =
        {
            Clipper2Lib.EndType.Polygon, Clipper2Lib.EndType.Joined, Clipper2Lib.EndType.Butt,
            Clipper2Lib.EndType.Square, Clipper2Lib.EndType.Round
        };

        private readonly Clipper2Lib.ClipperOffset _offset = new Clipper2Lib.ClipperOffset();

        public void AddPath(List<IntPoint> path, JoinType joinType, EndType endType)
        {
            Clipper2Lib.Path64 path64 = new Clipper2Lib.Path64(path.Count);
            foreach (IntPoint point in path)
            {
                path64.Add(new Clipper2Lib.Point64(point.X, point.Y));
            }
            _offset.AddPath(path64, JoinTypes[(int)joinType], EndTypes[(int)endType]);
        }

        public void Execute(ref List<List<IntPoint>> solution, double delta)
        {
            Clipper2Lib.Paths64 paths = new Clipper2Lib.Paths64();
            _offset.Execute(delta, paths);
            solution.Clear();
            foreach (Clipper2Lib.Path64 path in paths)
            {
                solution.Add(path.ConvertAll(point => new IntPoint(point.X, point.Y)));
            }
        }
    }
}
