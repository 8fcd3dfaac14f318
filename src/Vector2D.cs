using System;

namespace MyGame
{

    /// <summary>
    /// General, valid, but rather trivial, 2D vector.
    /// </summary>
    class Vector2D : CopyPrintInterface
    {
        /// <summary>
        /// Both fields are doubles, so Save and Load always move exactly 16 bytes per vector, x
        /// first and then y.
        /// </summary>
        double __x;
        double __y;
        public double x
        {
            get { return __x; }
            set { __x = value; }
        }
        public double y
        {
            get { return __y; }
            set { __y = value; }
        }
        public double Length
        {
            get
            {
                // Example: for (3, 4) the length is 5. No overflow guard, so very large components
                // can give infinity.
                return Math.Sqrt(x * x + y * y);
            }
        }

        public Vector2D()
        {
            x = 0.0;
            y = 0.0;
        }

        public Vector2D(double xvalue, double yvalue)
        {
            this.x = xvalue;
            this.y = yvalue;
        }

        public Vector2D(
                Vector2D s_vector2d)
        {
            this.x = s_vector2d.x;
            this.y = s_vector2d.y;
        }

        /// <summary>
        /// The object overload lets Vector2D be copied through CopyPrintInterface; both overloads
        /// return an independent new vector.
        /// </summary>
        public void Copy(out object copy)
        {
            copy = new Vector2D(this);
        }

        public void Copy(out Vector2D copy)
        {
            copy = new Vector2D(this);
        }

        /// <summary>
        /// Compares exact double values, so results of rotation or normalization rarely compare
        /// equal without rounding.
        /// </summary>
        override public bool Equals(object obj)
        {
            if (obj is Vector2D)
            {
                Vector2D v = (Vector2D)obj;
                if (this.x == v.x && this.y == v.y)
                    return true;
                return false;
            }
            else
                return base.Equals(obj);
        }

        /// <summary>
        /// Returns false and leaves the vector unchanged when it is zero-length, which avoids a
        /// division by zero. Example: (3, 4) becomes (0.6, 0.8).
        /// </summary>
        public bool Normalize()
        {
            double length = Length;
            if (length == 0)
                return false;
            x /= length;
            y /= length;
            return true;
        }

        /// <summary>
        /// Geometric transformation 1 - set.
        /// With the given transformation, transform
        /// given initial vector, and set it to the
        /// given reference vector.
        /// See Geometric transformation 2 - alter.
        /// </summary>
        public void SetRotatedAroundPoint(
                Vector2D point,
                Vector2D start,
                double angle
                )
        {
            // Overwrites this vector with start, so the result never depends on the previous value
            // of this vector.
            x = start.x;
            y = start.y;
            RotateAroundPoint(point, angle);
        }

        public Microsoft.Xna.Framework.Vector2 ToVector2()
        {
            // Narrowing to float loses precision, so do not convert back and expect the original
            // doubles.
            return new Microsoft.Xna.Framework.Vector2(
                    (float)x,
                    (float)y);
        }

        /// <summary>
        /// Arithmetic.
        /// Add vector to this vector.
        /// </summary>
        /// <param name="v"></param>
        public void Add(Vector2D v)
        {
            x += v.x;
            y += v.y;
        }

        public void Add(
                double factor,
                Vector2D v)
        {
            x += factor * v.x;
            y += factor * v.y;
        }

        public void Subtract(
                Vector2D v)
        {
            x -= v.x;
            y -= v.y;
        }

        public void Multiply(double factor)
        {
            x *= factor;
            y *= factor;
        }

        /// <summary>
        /// Geometric transformation 2 - alter.
        /// Rotate the vector around the given point,
        /// without storing the original orientation as
        /// the data member (of the vector).
        /// See Geometric transformation 1 - set.
        /// </summary>
        public void RotateAroundPoint(
                Vector2D point,
                double angle
                )
        {
            // Translate so the pivot is at the origin, rotate, then translate back. Example:
            // rotating (2, 1) about (1, 1) by pi/2 gives (1, 2).
            Vector2D v = new Vector2D(
                    x - point.x,
                    y - point.y);
            Matrix2D m = new Matrix2D();
            m.SetRotation(angle);
            v = MyMath.MultiplyMV(m, v);
            x = v.x + point.x;
            y = v.y + point.y;
        }

        /// <summary>
        /// The vector is considered a point, transform having
        /// fourth argument zero.
        /// </summary>
        public void TransformWZero(Matrix3D mtransform)
        {
            // With third component zero, the translation column of the matrix is ignored, so only
            // the linear part applies. This fits directions.
            Vector3D v = new Vector3D(x, y, 0);
            v = MyMath.MultiplyMV(mtransform, v);
            x = v.x;
            y = v.y;
        }

        /// <summary>
        /// The vector is considered a point, transform having
        /// fourth argument one.
        /// </summary>
        public void TransformWOne(Matrix3D mtransform)
        {
            // With third component one, the translation column is applied, so this transforms a
            // position. The third result component is dropped without division.
            Vector3D v = new Vector3D(x, y, 1);
            v = MyMath.MultiplyMV(mtransform, v);
            x = v.x;
            y = v.y;
        }

        /// <summary>
        /// The vector is considered a point, transform having
        /// fourth argument zero.
        /// </summary>
        public void InverseTransformWZero(Matrix3D mtransform)
        {
            Vector3D v = new Vector3D(x, y, 0);
            // Uses the inverse of the given matrix, so the matrix must be invertible.
            v = MyMath.MultiplyMV(mtransform.Inverse, v);
            x = v.x;
            y = v.y;
        }

        /// <summary>
        /// The vector is considered a point, transform having
        /// fourth argument one.
        /// </summary>
        public void InverseTransformWOne(Matrix3D mtransform)
        {
            Vector3D v = new Vector3D(x, y, 1);
            v = MyMath.MultiplyMV(mtransform.Inverse, v);
            x = v.x;
            y = v.y;
        }

        /// <summary>
        /// Matches the object overload, but a null argument throws instead of returning false.
        /// </summary>
        virtual public bool Equals(Vector2D vector)
        {
            if(x == vector.x && y ==  vector.y)
                return true;
            return false;
        }

        // file io

        public void Save(System.IO.BinaryWriter writer)
        {
            // Load must read the fields in this same order.
            writer.Write(x);
            writer.Write(y);
        }

        public void Load(System.IO.BinaryReader reader)
        {
            x = reader.ReadDouble();
            y = reader.ReadDouble();
        }

        #region collection

        public void Print()
        {
            Misc.LogOutput(String.Format(
                      "Vector2d: ({0}; {1})\r\n",
                      x, y));
        }

        #endregion
    }
}
