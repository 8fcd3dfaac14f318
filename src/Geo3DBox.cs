namespace MyGame
{
    /// <summary>
    /// Box centred on the origin with edges along the axes; Geo3DBox(1,1,1,...) spans -0.5..0.5.
    /// Faces in argument order: +y, +x, +z, -x, -y, -z (top, right, front, left, bottom, back),
    /// so that face0/face4, face1/face3 and face2/face5 are opposite.
    /// </summary>
    class Geo3DBox : Geometry3D
    {
        public Geo3DBox(double xlength, double ylength, double zlength, int face0, int face1, int face2, int face3, int face4, int face5)
        {
            // Vertex i has +x when bit 0 is set, +y for bit 1 and +z for bit 2.
            for (int i = 0; i < 8; i++)
                AddVertex(new Vector3D((i & 1) != 0 ? xlength / 2 : -xlength / 2, (i & 2) != 0 ? ylength / 2 : -ylength / 2, (i & 4) != 0 ? zlength / 2 : -zlength / 2));
            AddFaceOfConvexSolid(new Vector3D(0, 1, 0), face0);
            AddFaceOfConvexSolid(new Vector3D(1, 0, 0), face1);
            AddFaceOfConvexSolid(new Vector3D(0, 0, 1), face2);
            AddFaceOfConvexSolid(new Vector3D(-1, 0, 0), face3);
            AddFaceOfConvexSolid(new Vector3D(0, -1, 0), face4);
            AddFaceOfConvexSolid(new Vector3D(0, 0, -1), face5);
            SetBoundingBox();
            SetMesh();
        }
    }
}
