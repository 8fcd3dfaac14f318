namespace MyGame
{
    /// <summary>
    /// Regular tetrahedron of the given edge length centred on the origin, with its vertices along
    /// (1,1,1), (1,-1,-1), (-1,1,-1), (-1,-1,1). Face k lies opposite vertex k, so its outward
    /// normal points along minus that vertex.
    /// </summary>
    class Geo3DTetrahedron : Geometry3D
    {
        public Geo3DTetrahedron(double length, int face0, int face1, int face2, int face3)
        {
            double a = length / (2.0 * System.Math.Sqrt(2.0));
            AddVertex(new Vector3D(a, a, a));
            AddVertex(new Vector3D(a, -a, -a));
            AddVertex(new Vector3D(-a, a, -a));
            AddVertex(new Vector3D(-a, -a, a));
            int[] face = { face0, face1, face2, face3 };
            for (int i = 0; i < 4; i++)
                AddFaceOfConvexSolid(MyMath.Multiply(-1.0, Vertex(i)), face[i]);
            SetBoundingBox();
            SetMesh();
        }
    }
}
