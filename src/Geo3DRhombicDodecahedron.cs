namespace MyGame
{
    /// <summary>
    /// Rhombic dodecahedron centred on the origin: the cube of edge size (as Geo3DBox(size,size,size))
    /// with a pyramid on each face, so its three-edged vertices are at (±size/2,±size/2,±size/2) and
    /// its four-edged vertices on the axes at ±size. The
    /// face normals run along (±1,±1,0), (±1,0,±1), (0,±1,±1), in argument order (1,1,0),
    /// (1,-1,0), (1,0,1), (1,0,-1), (0,1,1), (0,1,-1), then the opposites of these six in the same
    /// order.
    /// </summary>
    class Geo3DRhombicDodecahedron : Geometry3D
    {
        public Geo3DRhombicDodecahedron(double size, int face0, int face1, int face2, int face3, int face4, int face5,
            int face6, int face7, int face8, int face9, int face10, int face11)
        {
            double s = size / 2.0;
            for (int i = 0; i < 8; i++)
                AddVertex(new Vector3D((i & 1) != 0 ? s : -s, (i & 2) != 0 ? s : -s, (i & 4) != 0 ? s : -s));
            AddVertex(new Vector3D(2 * s, 0, 0));
            AddVertex(new Vector3D(-2 * s, 0, 0));
            AddVertex(new Vector3D(0, 2 * s, 0));
            AddVertex(new Vector3D(0, -2 * s, 0));
            AddVertex(new Vector3D(0, 0, 2 * s));
            AddVertex(new Vector3D(0, 0, -2 * s));
            Vector3D[] normal = {
                new Vector3D(1, 1, 0), new Vector3D(1, -1, 0), new Vector3D(1, 0, 1),
                new Vector3D(1, 0, -1), new Vector3D(0, 1, 1), new Vector3D(0, 1, -1) };
            int[] face = { face0, face1, face2, face3, face4, face5, face6, face7, face8, face9, face10, face11 };
            for (int i = 0; i < 12; i++)
                AddFaceOfConvexSolid(i < 6 ? normal[i] : MyMath.Multiply(-1.0, normal[i - 6]), face[i]);
            SetBoundingBox();
            SetMesh();
        }
    }
}
