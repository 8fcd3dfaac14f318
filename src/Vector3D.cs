/*
 * A mutable three-component double vector used both as a point and as a direction. Most operations
 * change it in place rather than returning a new vector. The transforms lift it to four
 * components, with w = 0 for directions or w = 1 for points, multiply by the matrix through
 * MyMath, and drop w again. It also converts to the single-precision XNA Vector3, compares
 * coordinates exactly, and writes or reads its components in binary.
 */
namespace MyGame
{
    class Vector3D : CopyPrintInterface
    {
        #region Properties
        private double x_value;
        private double y_value;
        private double z_value;
        public double x { get { return x_value; } set { x_value = value; } }
        public double y { get { return y_value; } set { y_value = value; } }
        public double z { get { return z_value; } set { z_value = value; } }
        public double Length
        {
            get
            {
                return System.Math.Sqrt(x * x + y * y + z * z);
            }
        }
        #endregion
        #region Constructors
        public Vector3D()
        {
            x = 0.0;
            y = 0.0;
            z = 0.0;
        }
        /// <summary>
        /// Both two-component forms, from doubles or from a Vector2D, set z to 0.
        /// </summary>
        public Vector3D(double xvalue, double yvalue)
        {
            x = xvalue;
            y = yvalue;
            z = 0.0;
        }
        public Vector3D(double xvalue, double yvalue, double zvalue)
        {
            x = xvalue;
            y = yvalue;
            z = zvalue;
        }
        public Vector3D(Vector2D src_vector)
        {
            x = src_vector.x;
            y = src_vector.y;
            z = 0.0;
        }
        public Vector3D(Vector3D src_vector)
        {
            x = src_vector.x;
            y = src_vector.y;
            z = src_vector.z;
        }
        public Vector3D(Microsoft.Xna.Framework.Vector3 src_vector)
        {
            x = src_vector.X;
            y = src_vector.Y;
            z = src_vector.Z;
        }
        #endregion
        #region Methods
        public void Copy(out object copy) { copy = new Vector3D(this); }
        public void Copy(out Vector3D copy) { copy = new Vector3D(this); }
        public override bool Equals(object obj)
        {
            if (obj is Vector3D)
            {
                Vector3D vector = (Vector3D)obj;
                // Exact comparison with no tolerance, so 0.1 + 0.2 and 0.3 count as different.
                if (x == vector.x && y == vector.y && z == vector.z) return true;
                return false;
            }
            // For any other type, object's reference comparison applies, so a non-Vector3D never
            // equals a vector.
            return base.Equals(obj);
        }

        public Microsoft.Xna.Framework.Vector3 ToVector3()
        {
            // Each component is narrowed to float, so precision beyond single precision is lost.
            return new Microsoft.Xna.Framework.Vector3((float)x, (float)y, (float)z);
        }

        public bool Normalize()
        {
            double vectorlength = Length;
            // A zero vector is left unchanged and reported with false; otherwise (3, 0, 4), of
            // length 5, becomes (0.6, 0, 0.8).
            if (vectorlength == 0) return false;
            x /= vectorlength;
            y /= vectorlength;
            z /= vectorlength;
            return true;
        }
        public void Add(Vector3D v)
        {
            x += v.x;
            y += v.y;
            z += v.z;
        }
        public void Add(double factor, Vector3D v)
        {
            x += factor * v.x;
            y += factor * v.y;
            z += factor * v.z;
        }
        public void Subtract(Vector3D v)
        {
            x -= v.x;
            y -= v.y;
            z -= v.z;
        }
        public void Multiply(double factor)
        {
            x *= factor;
            y *= factor;
            z *= factor;
        }
        public void TransformWZero(Matrix4D mtransform)
        {
            // w = 0 drops the matrix's translation column: under a pure translation by (5, 0, 0),
            // (1, 2, 3) stays (1, 2, 3), while TransformWOne gives (6, 2, 3). The resulting w is
            // discarded without a division.
            Vector4D v4d = new Vector4D(x, y, z, 0);
            v4d = MyMath.MultiplyMV(mtransform, v4d);
            x = v4d.x;
            y = v4d.y;
            z = v4d.z;
        }
        public void TransformWOne(Matrix4D mtransform)
        {
            Vector4D v4d = new Vector4D(x, y, z, 1);
            v4d = MyMath.MultiplyMV(mtransform, v4d);
            x = v4d.x;
            y = v4d.y;
            z = v4d.z;
        }
        public void InverseTransformWZero(Matrix4D mtransform)
        {
            Vector4D v4d = new Vector4D(x, y, z, 0);
            // Maps through the inverse of the given matrix, so TransformWZero followed by this
            // with the same matrix returns the starting vector up to rounding.
            v4d = MyMath.MultiplyMV(mtransform.Inverse, v4d);
            x = v4d.x;
            y = v4d.y;
            z = v4d.z;
        }
        public void InverseTransformWOne(Matrix4D mtransform)
        {
            Vector4D v4d = new Vector4D(x, y, z, 1);
            v4d = MyMath.MultiplyMV(mtransform.Inverse, v4d);
            x = v4d.x;
            y = v4d.y;
            z = v4d.z;
        }
        public virtual bool Equals(Vector3D vector)
        {
            // Chosen when the argument is statically a Vector3D; a null argument throws here
            // instead of returning false.
            if (vector.x - x == 0 && vector.y - y == 0 && vector.z - z == 0) return true;
            return false;
        }
        public void Save(System.IO.BinaryWriter writer)
        {
            // Writes three 8-byte doubles in x, y, z order, and Load reads them back in the same
            // order.
            writer.Write(x);
            writer.Write(y);
            writer.Write(z);
        }
        public void Load(System.IO.BinaryReader reader)
        {
            x = reader.ReadDouble();
            y = reader.ReadDouble();
            z = reader.ReadDouble();
        }
        public void Print()
        {
            Misc.LogOutput("Vector3d: (" + x + "; " + y + "; " + z + ")\r\n");
        }
        #endregion
    }
}
