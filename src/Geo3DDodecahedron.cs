namespace MyGame
{
    /// <summary>
    /// Regular dodecahedron centred on the origin in the standard orientation: vertices along
    /// size/2 * (±1,±1,±1) and size/2 times the cyclic permutations of (0,±1/φ,±φ), so that size 2
    /// gives these coordinates as they are (circumradius √3, edge 2/φ).
    /// The face normals are then the cyclic permutations of (0,±φ,±1), in argument order
    /// (0,φ,1), (0,-φ,1), (1,0,φ), (-1,0,φ), (φ,1,0), (φ,-1,0), then the opposites of these six
    /// in the same order.
    /// </summary>
    class Geo3DDodecahedron : Geometry3D
    {
        public Geo3DDodecahedron(double size, int face0, int face1, int face2, int face3, int face4, int face5,
            int face6, int face7, int face8, int face9, int face10, int face11)
        {
            double phi = (1.0 + System.Math.Sqrt(5.0)) / 2.0;
            double s = size / 2.0;
            for (int i = 0; i < 8; i++)
                AddVertex(new Vector3D((i & 1) != 0 ? s : -s, (i & 2) != 0 ? s : -s, (i & 4) != 0 ? s : -s));
            for (int i = 0; i < 4; i++)
            {
                double b = (i & 1) != 0 ? s / phi : -s / phi;
                double c = (i & 2) != 0 ? s * phi : -s * phi;
                AddVertex(new Vector3D(0, b, c));
                AddVertex(new Vector3D(c, 0, b));
                AddVertex(new Vector3D(b, c, 0));
            }
            Vector3D[] normal = {
                new Vector3D(0, phi, 1), new Vector3D(0, -phi, 1), new Vector3D(1, 0, phi),
                new Vector3D(-1, 0, phi), new Vector3D(phi, 1, 0), new Vector3D(phi, -1, 0) };
            int[] face = { face0, face1, face2, face3, face4, face5, face6, face7, face8, face9, face10, face11 };
            for (int i = 0; i < 12; i++)
                AddFaceOfConvexSolid(i < 6 ? normal[i] : MyMath.Multiply(-1.0, normal[i - 6]), face[i]);
            SetBoundingBox();
            SetMesh();
        }
    }
}
