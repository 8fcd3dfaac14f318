/*
 * Holds a 2x2 real matrix as four entries named by row and column, and new instances start as the
 * identity. The determinant and inverse are delegated to MatrixnD: this matrix is converted, and
 * the top-left 2x2 block is read back. Transpose, identity and rotation are computed directly on
 * the four fields.
 */
using System;

namespace MyGame {
    class Matrix2D : CopyPrintInterface {
        private double _m00, _m01;
        private double _m10, _m11;

        public double m00 {
            get {return _m00;}
            set {_m00 = value;}
        }

        public double m01 {
            get {return _m01;}
            set {_m01 = value;}
        }

        public double m10 {
            get {return _m10;}
            set {_m10 = value;}
        }

        public double m11 {
            get {return _m11;}
            set {_m11 = value;}
        }

        /// <summary>
        /// A fresh MatrixnD is built on every read, so repeated reads repeat the conversion.
        /// </summary>
        public double Determinant {
            get {
                MatrixnD matrixnd;
            
                matrixnd = new MatrixnD(this);
            
                return matrixnd.Determinant;
            }
        }
    
        /// <summary>
        /// Returns a new Matrix2D and leaves this one unchanged. What a singular matrix
        /// (determinant zero) produces depends on MatrixnD.Inverse.
        /// </summary>
        public Matrix2D Inverse {
            get {
                MatrixnD matrixnd;
            
                matrixnd = new MatrixnD(this);
            
                return new Matrix2D(matrixnd.Inverse);
            }
        }
    
        /// <summary>
        /// Writes the swapped off-diagonal entries into a new matrix, leaving this one unchanged.
        /// </summary>
        public Matrix2D Transpose {
            get {
                Matrix2D ret;
            
                ret = new Matrix2D();
                ret.m00 = m00;
                ret.m01 = m10;
                ret.m10 = m01;
                ret.m11 = m11;

                return ret;
            }
        }
        
        public Matrix2D() {
            SetIdentity();
        }
        
        public Matrix2D(Matrix2D s_matrix2d) {
            m00 = s_matrix2d.m00;
            m01 = s_matrix2d.m01;
            m10 = s_matrix2d.m10;
            m11 = s_matrix2d.m11;
        }
        
        /// <summary>
        /// Only m[0][0], m[0][1], m[1][0] and m[1][1] are read, so any further rows or columns of a
        /// larger MatrixnD are dropped.
        /// </summary>
        public Matrix2D(MatrixnD s_matrixnd) {
            m00 = s_matrixnd.m[0][0];
            m01 = s_matrixnd.m[0][1];
            m10 = s_matrixnd.m[1][0];
            m11 = s_matrixnd.m[1][1];
        }
        
        public void Copy(out object copy) {
            copy = new Matrix2D(this);
        }
        
        public void Copy(out Matrix2D copy) {
            copy = new Matrix2D(this);
        }
        
        public void SetIdentity() {
            m00 = 1; m01 = 0;
            m10 = 0; m11 = 1;
        }
        
        /// <summary>
        /// Builds the standard rotation matrix for an angle in radians, since Math.Cos and Math.Sin
        /// take radians. For example, angle = PI/2 gives m00 = 0, m01 = -1, m10 = 1 and m11 = 0, up
        /// to rounding.
        /// </summary>
        public void SetRotation(double angle) {
            m00 = Math.Cos(angle); m01 = -Math.Sin(angle);
            m10 = Math.Sin(angle); m11 = Math.Cos(angle);
        }
    
        public void Print() {
            Misc.LogOutput("Matrix2d:\r\n");
            Misc.LogOutput(String.Format("{0},{1}\r\n", m00, m01));
            Misc.LogOutput(String.Format("{0},{1}\r\n", m10, m11));
        }
    }
}
