using System;

namespace MyGame
{
    /// <summary>
    /// Sphere of the given radius centred on the origin with its poles on the z axis: slices
    /// meridians starting at +x, stacks bands from +z to -z. Every triangle has attribute 0 and
    /// zero texture coordinates.
    /// </summary>
    class Geo3DSphere : Geometry3D
    {
        public Geo3DSphere(double radius, int slices, int stacks)
        {
            Vector2D t = new Vector2D(0.0, 0.0);
            AddVertex(new Vector3D(0, 0, radius));
            for (int k = 1; k < stacks; k++)
            {
                double theta = Math.PI * k / stacks;
                for (int s = 0; s < slices; s++)
                {
                    double phi = 2.0 * Math.PI * s / slices;
                    AddVertex(new Vector3D(radius * Math.Sin(theta) * Math.Cos(phi), radius * Math.Sin(theta) * Math.Sin(phi), radius * Math.Cos(theta)));
                }
            }
            AddVertex(new Vector3D(0, 0, -radius));
            int south = VertexCount - 1;
            for (int s = 0; s < slices; s++)
            {
                int s1 = (s + 1) % slices;
                AddTriangle(0, 1 + s, 1 + s1, 0, t, t, t);
                for (int k = 1; k < stacks - 1; k++)
                {
                    int upper = 1 + (k - 1) * slices, lower = 1 + k * slices;
                    AddTriangle(upper + s, lower + s, lower + s1, 0, t, t, t);
                    AddTriangle(upper + s, lower + s1, upper + s1, 0, t, t, t);
                }
                int last = 1 + (stacks - 2) * slices;
                AddTriangle(last + s, south, last + s1, 0, t, t, t);
            }
            SetBoundingBox();
            SetMesh();
        }
    }
}
