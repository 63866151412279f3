/*
 * Holds a polygon as a 2D outline plus per-point Vertex data (height, UV, color), matched by
 * index. The outline is rebuilt from 2D or 3D points, and vertex data comes from running path
 * distances or is blended from a triangle's corners. SetPath without a default vertex leaves
 * vertices as they were, so HasValidVertices can then report a mismatch.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Polygon2D
{
    /// <summary>
    /// Vertex is a struct, so vertices[i] yields a copy; changed fields must be stored back into
    /// the list.
    /// </summary>
    public struct Vertex
    {
        public Vector2 uv;  // uv coordinate
        public float z;     // height (z coordinate)
        public Color col;   // primary color

        public Vertex(Vector2 uv, float z, Color col)
        {
            this.uv = uv;
            this.z = z;
            this.col = col;
        }
        public Vertex(Vector2 uv, float z)
        {
            this.uv = uv;
            this.z = z;
            this.col = Color.white;
        }
    }

    [SerializeField]
    [HideInInspector]
    ListOfVector2 _path = new ListOfVector2();

    // XY values in _path correspond to coordinates on XZ plane
    // vertices[#].z contains the Y-height in the game scene
    public List<Vertex> vertices = new List<Vertex>();

    public Polygon2D()
    {
    }


    public ListOfVector2 Path 
    {
        // Returns the live list, so changes made through it alter this polygon without touching
        // vertices.
        get {
            return _path;
        }
    }

    public void Clear()
    {
        _path.Clear();
        vertices.Clear();
    }

    public void SetPath(List<Vector2> path)
    {
        _path.Clear();
        for(int i = 0; i < path.Count; i++)
        {
            _path.Add(path[i]);
        }
    }

    public void SetPath(List<Vector2> path, Vertex defaultVertex)
    {
        _path.Clear();
        vertices.Clear();
        for(int i = 0; i < path.Count; i++)
        {
            _path.Add(path[i]);
            vertices.Add(defaultVertex);
        }
    }

    public bool HasValidVertices()
    {
        return vertices.Count == _path.Count;
    }

    public void Set(List<Vector3> path3D, List<Vector2> uvs)
    {
        _path.Clear();
        vertices.Clear();

        for(int i = 0; i < path3D.Count; i++)
        {
            _path.Add(Handy.Vector3DToVector2D(path3D[i]));

            // Built without a constructor, so col stays all zero rather than the white the
            // two-argument constructor sets, and uv stays zero once uvs runs out.
            Vertex v = new Vertex();

            v.z = path3D[i].y;

            if(i < uvs.Count) v.uv = uvs[i]; // uv/texture coordinate

            vertices.Add(v);
        }  
    }

    /// <summary>
    ///  Calculates the area of a triangle in a polygon
    /// </summary>
    public float AreaOfTriangle(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        // Heron's formula from the side lengths: a 3-4-5 triangle has s = 6 and area √(6·3·2·1) =
        // 6.
        float dx1 = (p1-p2).magnitude;
        float dx2 = (p2-p3).magnitude;
        float dx3 = (p3-p1).magnitude;

        float s = (dx1+dx2+dx3)/2.0f;
        // Heron's formula; rounding can make the product slightly negative for degenerate
        // triangles, so it is held at zero.
        return Mathf.Sqrt(Mathf.Max(0f, s*(s-dx1)*(s-dx2)*(s-dx3)));
    }

    public void GenerateUVsFromPathDistances()
    {
        // V is the distance to point i and U is 0, so (0,0),(3,0),(3,4) get V 0, 3 and 7. Missing
        // vertices are appended, and existing z and col are kept.
        List<float> aDist = PathUtility.GenerateAccumulatedDistances(_path);

        for(int i = 0; i < _path.Count; i++)
        {
            Vertex vertex;
            if(i < vertices.Count)
            {
                vertex = vertices[i];
            }
            else
            {
                vertex = new Vertex();
                vertices.Add(vertex);
            }

            float dist = 0f;
            if(i > 0) dist = aDist[i-1];
            vertex.uv = new Vector2(0f, dist);    // uv/texture coordinate
            vertices[i] = vertex;
                
        }
    }

    /// <summary>
    /// Here vertices is the triangle passed in, and this.vertices is the field. Each path point
    /// gets a height from the corners' y values and a UV from uvs, blended by area weights.
    /// </summary>
    public void GenerateVerticesForPath(List<Vector3> vertices, List<Vector2> uvs)
    {
        if(vertices.Count == 0) return;

        this.vertices.Clear();

        for(int i = 0; i < _path.Count; i++)
        {
            Vector2 point = _path[i];

            Vertex vertex = new Vertex();

            float[] areas = new float[vertices.Count];
            float areaSum = 0f;

            for(int ixVert = 0; ixVert < 3; ixVert++)
            {
                Vector2 p1 = Handy.Vector3DToVector2D(vertices[(ixVert+1)%3]);
                Vector2 p2 = Handy.Vector3DToVector2D(vertices[(ixVert+2)%3]);

                // The weight for a corner is the area of the point with the other two corners. A
                // point on that corner gets 1 there and 0 elsewhere, and the centroid gets 1/3
                // each; entries past the third stay 0.
                areas[ixVert] = AreaOfTriangle(point, p1, p2);
                areaSum += areas[ixVert];
            }

            for(int ixArea = 0; ixArea < vertices.Count; ixArea++)
            {
                areas[ixArea] = areas[ixArea] / areaSum;
            }

            for(int ixVertex = 0; ixVertex < vertices.Count; ixVertex++)
            {
                vertex.z += vertices[ixVertex].y * areas[ixVertex];
                vertex.uv += uvs[ixVertex] * areas[ixVertex];
            }

            this.vertices.Add(vertex);
        }
    }

}
