/*
 * Holds a 3x3 matrix of doubles used as a homogeneous transform for 2D points. The factory methods
 * put the translation in the third column (m02, m12) and 0,0,1 in the bottom row. Static factories
 * build translation, rotation, scale and local-frame matrices, and GetRotationAroundPoint chains
 * three of them through MyMath.MultiplyMM. Determinant and Inverse are not computed here: on each
 * access the matrix is copied into a MatrixnD and that object supplies the result. For Inverse,
 * the result is turned back into a Matrix3D through the constructor that reads its m[row][col]
 * entries. SetRotation, by contrast, fills all nine entries with a 3D axis-angle rotation.
 */
using System;

namespace MyGame
{
    class Matrix3D : CopyPrintInterface
    {
        // The standard matrix used for 2d computer graphics is
        // 
        // m00 | m01 | m02
        // ---------------
        // m10 | m11 | m12
        // ---------------
        // m20 | m21 | m22
        //
        // where m00, ..., m21 are the rotation and translation coefficient
        // of the matrix.

        // Relevant model parameters

        public double m00
        {
            get;
            set;
        }
        public double m01
        {
            get;
            set;
        }
        public double m02
        {
            get;
            set;
        }
        public double m10
        {
            get;
            set;
        }
        public double m11
        {
            get;
            set;
        }
        public double m12
        {
            get;
            set;
        }
        public double m20
        {
            get;
            set;
        }
        public double m21
        {
            get;
            set;
        }
        public double m22
        {
            get;
            set;
        }

        public double Determinant
        {
            get
            {
                // A fresh MatrixnD is built on every read, and nothing is cached between calls.
                MatrixnD hmatrix = new MatrixnD(this);
                return hmatrix.Determinant;
            }
        }
        public Matrix3D Inverse
        {
            get
            {
                MatrixnD hmatrix = new MatrixnD(this);
                // The MatrixnD inverse is read back through the Matrix3D(MatrixnD) constructor,
                // which takes only its first three rows and columns.
                return new Matrix3D(hmatrix.Inverse);
            }
        }
        public Matrix3D Transpose
        {
            get
            {
                // Starts from identity, but every entry is then overwritten by its mirror across
                // the diagonal, so row i becomes column i.
                Matrix3D result = new Matrix3D();
                result.m00 = this.m00;
                result.m01 = this.m10;
                result.m02 = this.m20;
                result.m10 = this.m01;
                result.m11 = this.m11;
                result.m12 = this.m21;
                result.m20 = this.m02;
                result.m21 = this.m12;
                result.m22 = this.m22;

                return result;
            }
        }

        // Constructors

        // default constructor - identity matrix
        public Matrix3D()
        {
            SetIdentity();
        }
        public Matrix3D(double s_m00, double s_m01, double s_m02, double s_m10, double s_m11, double s_m12, double s_m20, double s_m21, double s_m22)
        {
            m00 = s_m00;
            m01 = s_m01;
            m02 = s_m02;
            m10 = s_m10;
            m11 = s_m11;
            m12 = s_m12;
            m20 = s_m20;
            m21 = s_m21;
            m22 = s_m22;
        }
        public Matrix3D(Matrix3D s_matrix)
        {
            m00 = s_matrix.m00;
            m01 = s_matrix.m01;
            m02 = s_matrix.m02;
            m10 = s_matrix.m10;
            m11 = s_matrix.m11;
            m12 = s_matrix.m12;
            m20 = s_matrix.m20;
            m21 = s_matrix.m21;
            m22 = s_matrix.m22;
        }
        public Matrix3D(MatrixnD s_matrixnd)
        {
            // Reads m[row][col], so the MatrixnD needs at least three rows with at least three
            // entries each.
            m00 = s_matrixnd.m[0][0];
            m01 = s_matrixnd.m[0][1];
            m02 = s_matrixnd.m[0][2];
            m10 = s_matrixnd.m[1][0];
            m11 = s_matrixnd.m[1][1];
            m12 = s_matrixnd.m[1][2];
            m20 = s_matrixnd.m[2][0];
            m21 = s_matrixnd.m[2][1];
            m22 = s_matrixnd.m[2][2];
        }

        // Public functions

        // CopyPrintInterface members
        public void Copy(out object copy)
        {
            copy = new Matrix3D(this);
        }
        public void Copy(out Matrix3D copy)
        {
            copy = new Matrix3D(this);
        }

        public static Matrix3D GetIdentity()
        {
            return new Matrix3D();
        }
        public static Matrix3D GetTranslation(Vector2D translation)
        {
            // An identity block plus the offset in the third column. Applied to a column vector
            // (x, y, 1), it gives (x + translation.x, y + translation.y, 1).
            Matrix3D result = new Matrix3D();
            result.m00 = 1.0;
            result.m01 = 0.0;
            result.m02 = translation.x;
            result.m10 = 0.0;
            result.m11 = 1.0;
            result.m12 = translation.y;
            result.m20 = 0.0;
            result.m21 = 0.0;
            result.m22 = 1.0;

            return result;
        }
        public static Matrix3D GetRotation(double angle)
        {
            Matrix3D result = new Matrix3D();
            // Angle is in radians, as Math.Cos and Math.Sin take it. With column vectors this
            // turns (1,0) into (cos, sin), so an angle of π/2 maps (1,0) to (0,1).
            result.m00 = Math.Cos(angle);
            result.m01 = -Math.Sin(angle);
            result.m02 = 0.0;
            result.m10 = Math.Sin(angle);
            result.m11 = Math.Cos(angle);
            result.m12 = 0.0;
            result.m20 = 0.0;
            result.m21 = 0.0;
            result.m22 = 1.0;

            return result;
        }
        public static Matrix3D GetRotationAroundPoint(Vector2D point, double angle)
        {
            // Result = translation(point)*rotation(angle)*translation(-point)

            Vector2D hvector = new Vector2D(point);
            hvector.Multiply(-1.0);
            Matrix3D result = GetTranslation(hvector);

            // Each step multiplies on the left, so the chain reads T(point)*R*T(-point): a point
            // is shifted so the pivot sits at the origin, rotated, then shifted back. Example:
            // with pivot (1,0) and angle π/2, the point (2,0) goes to (1,0), then (0,1), then
            // (1,1).
            result = MyMath.MultiplyMM(GetRotation(angle), result);

            result = MyMath.MultiplyMM(GetTranslation(point), result);

            return result;
        }
        public static Matrix3D GetScale(double scale)
        {
            // Uniform scale: both axes get the same factor, and the translation column stays zero,
            // so the origin is the fixed point.
            return GetScale(scale, scale);
        }
        public static Matrix3D GetScale(double s_x, double s_y)
        {
            Matrix3D result = new Matrix3D();
            result.m00 = s_x;
            result.m01 = 0.0;
            result.m02 = 0.0;
            result.m10 = 0.0;
            result.m11 = s_y;
            result.m12 = 0.0;
            result.m20 = 0.0;
            result.m21 = 0.0;
            result.m22 = 1.0;

            return result; 
        }
        public static Matrix3D GetTransformation(Vector2D location, Vector2D xdir, Vector2D ydir)
        {
            Matrix3D result = new Matrix3D();
            // The columns are xdir, ydir and location, so local coordinates (u, v, 1) map to
            // location + u*xdir + v*ydir. With location (5,0), xdir (0,1) and ydir (-1,0), local
            // (1,0) becomes (5,1).
            result.m00 = xdir.x;
            result.m01 = ydir.x;
            result.m02 = location.x;
            result.m10 = xdir.y;
            result.m11 = ydir.y;
            result.m12 = location.y;
            result.m20 = 0.0;
            result.m21 = 0.0;
            result.m22 = 1.0;

            return result;
        }
        public void SetIdentity()
        {
            m00 = 1.0;
            m01 = 0.0;
            m02 = 0.0;
            m10 = 0.0;
            m11 = 1.0;
            m12 = 0.0;
            m20 = 0.0;
            m21 = 0.0;
            m22 = 1.0;
        }
        public void SetRotation(Vector3D v, double angle)
        {
            // Fills all nine entries with an axis-angle rotation about v, treating the matrix as a
            // 3D rotation rather than a 2D transform; the formula is a rotation only when v has
            // length 1. With v=(0,0,1) it gives the same matrix as GetRotation(angle).
            double hcos = Math.Cos(angle);
            double hsin = Math.Sin(angle);
            m00 = v.x * v.x + (1 - v.x * v.x) * hcos;
            m01 = v.x * v.y * (1 - hcos) - v.z * hsin;
            m02 = v.x * v.z * (1 - hcos) + v.y * hsin;
            m10 = v.x * v.y * (1 - hcos) + v.z * hsin;
            m11 = v.y * v.y + (1 - v.y * v.y) * hcos;
            m12 = v.y * v.z * (1 - hcos) - v.x * hsin;
            m20 = v.x * v.z * (1 - hcos) - v.y * hsin;
            m21 = v.y * v.z * (1 - hcos) + v.x * hsin;
            m22 = v.z * v.z + (1 - v.z * v.z) * hcos;


        }
        public void Print()
        {
            Misc.LogOutput("Matrix3d:\r\n");
            // Each row is logged on its own line as comma-separated values.
            Misc.LogOutput(String.Format("{0},{1},{2}\r\n", m00, m01, m02));
            Misc.LogOutput(String.Format("{0},{1},{2}\r\n", m10, m11, m12));
            Misc.LogOutput(String.Format("{0},{1},{2}\r\n", m20, m21, m22));
        }
    }
}
