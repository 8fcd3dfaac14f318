using System;
using Xunit;

namespace MyGame.Tests
{
    /// <summary>
    /// The geometry the puzzle jobs rest on: layer turns and picking (matrices, planes, lines,
    /// triangles, boxes) and the scramble dice.
    /// </summary>
    public class MathTests
    {
        const int digits = 9;

        public MathTests()
        {
            MyMath.MMP = new MyMathPrecision();
            Misc.random = new Random(1234);
        }

        static void AssertPoint(double x, double y, double z, Vector3D v)
        {
            Assert.Equal(x, v.x, digits);
            Assert.Equal(y, v.y, digits);
            Assert.Equal(z, v.z, digits);
        }

        #region Matrix4D
        [Fact]
        public void Matrix4DRotationAboutAxisThenTranslationMovesPoint()
        {
            // A third of a turn about (1,1,1) carries x to y; then the point moves by (1,2,3).
            Matrix4D rotation = Matrix4D.GetRotation(new Vector3D(1, 1, 1), 2 * Math.PI / 3);
            Matrix4D translation = Matrix4D.GetTranslation(new Vector3D(1, 2, 3));
            Vector3D point = new Vector3D(1, 0, 0);

            point.TransformWOne(MyMath.MultiplyMM(translation, rotation));

            AssertPoint(1, 3, 3, point);
        }

        [Fact]
        public void Matrix4DRotationAroundLineKeepsLineFixed()
        {
            // A layer turn: a quarter turn about the line x=1, y=0 parallel to z.
            Line3D axis = new Line3D(new Vector3D(1, 0, 0), new Vector3D(1, 0, 5));
            Matrix4D turn = Matrix4D.GetRotationAroundLine(axis, Math.PI / 2);
            Vector3D onaxis = new Vector3D(1, 0, 2);
            Vector3D point = new Vector3D(2, 0, 1);

            onaxis.TransformWOne(turn);
            point.TransformWOne(turn);

            AssertPoint(1, 0, 2, onaxis);
            AssertPoint(1, 1, 1, point);
        }

        [Fact]
        public void Matrix4DInverseUndoesQuarterTurnAndTranslation()
        {
            // cos(pi/2) is 6e-17, not 0: an elimination that pivots only on an exact 0 fails here.
            Matrix4D m = MyMath.MultiplyMM(Matrix4D.GetTranslation(new Vector3D(1, 2, 3)),
                                           Matrix4D.GetRotation(new Vector3D(0, 0, 1), Math.PI / 2));
            Vector3D point = new Vector3D(1, 3, 3);

            point.InverseTransformWOne(m);

            AssertPoint(1, 0, 0, point);
        }
        #endregion

        #region MatrixnD
        static MatrixnD Matrix3x3(params double[] values)
        {
            MatrixnD m = new MatrixnD(3, 3);
            for (int i = 0; i < 9; i++) m.m[i / 3][i % 3] = values[i];
            return m;
        }

        [Fact]
        public void MatrixnDDeterminantAndInverseOfKnownMatrix()
        {
            // The zero in the first pivot forces a row swap, which flips the sign.
            MatrixnD m = Matrix3x3(0, 2, 1,
                                   1, 1, 0,
                                   3, 0, 1);
            MatrixnD product;

            MyMath.MultiplyMM(out product, m, m.Inverse);

            Assert.Equal(-5.0, m.Determinant, digits);
            Assert.True(MyMath.AreEqualMM(product, Matrix3x3(1, 0, 0, 0, 1, 0, 0, 0, 1)));
        }

        [Fact]
        public void MatrixnDDeterminantOfSingularMatrixIsZero()
        {
            // Row 2 is twice row 1. (Inverse of a singular matrix is a fatal error that ends the
            // program, as in MyMath.GaussianElimination, so it is not called here.)
            MatrixnD m = Matrix3x3(1, 2, 3,
                                   2, 4, 6,
                                   1, 0, 1);

            Assert.Equal(0.0, m.Determinant, digits);
        }
        #endregion

        #region Plane3D
        [Fact]
        public void Plane3DSignedDistanceAndSide()
        {
            // Plane z = 1 with a normal of length 2: the distance must still be in true units.
            Plane3D plane = new Plane3D(new Vector3D(0, 0, 2), new Vector3D(0, 0, 1));

            Assert.Equal(4.0, MyMath.DistancePV(plane, new Vector3D(3, 4, 5)), digits);
            Assert.Equal(-2.0, MyMath.DistancePV(plane, new Vector3D(0, 0, -1)), digits);

            plane.Invert();
            Assert.Equal(-4.0, MyMath.DistancePV(plane, new Vector3D(3, 4, 5)), digits);
        }

        [Fact]
        public void LinePlaneIntersection()
        {
            Plane3D plane = new Plane3D(new Vector3D(0, 0, 1), new Vector3D(0, 0, 1));
            Vector3D intersection;

            Assert.True(MyMath.IntersectionPL(plane, new Line3D(new Vector3D(0, 0, 0), new Vector3D(1, 1, 2)), out intersection));
            AssertPoint(0.5, 0.5, 1, intersection);

            Assert.False(MyMath.IntersectionPL(plane, new Line3D(new Vector3D(0, 0, 0), new Vector3D(1, 1, 0)), out intersection));
        }
        #endregion

        #region Triangle3D
        [Fact]
        public void Triangle3DNormalAndArea()
        {
            Triangle3D triangle = new Triangle3D(new Vector3D(0, 0, 0), new Vector3D(2, 0, 0), new Vector3D(0, 3, 0));
            double baselength, height;

            MyMath.GetTriangleLongestEdgePlusRespectiveHeight(triangle, out baselength, out height);

            AssertPoint(0, 0, 1, triangle.Normal);
            Assert.Equal(Math.Sqrt(13), baselength, digits);
            Assert.Equal(3.0, baselength * height / 2, digits);
        }
        #endregion

        #region AxisAlignedBox3D
        [Fact]
        public void PickingLineAgainstAxisAlignedBox()
        {
            AxisAlignedBox3D box = new AxisAlignedBox3D();
            box.centroid = new Vector3D(0, 0, 0);
            box.xhalfwidth = 1;
            box.yhalfwidth = 1;
            box.zhalfwidth = 1;

            Assert.True(MyMath.DoesLineIntersectAABox(new Line3D(new Vector3D(-5, 0.5, 0.2), new Vector3D(5, 0.5, 0.2)), box));
            // Overlaps the box in x and y separately, but passes beside its corner (-1, 1).
            Assert.False(MyMath.DoesLineIntersectAABox(new Line3D(new Vector3D(-3, 0, 0), new Vector3D(0, 3, 0)), box));
        }
        #endregion

        #region Random
        [Fact]
        public void GetRandomIntegerStaysWithinInclusiveBoundsAndReachesBoth()
        {
            bool min = false, max = false;
            for (int i = 0; i < 1000; i++)
            {
                int dice = MyMath.GetRandomInteger(2, 7);
                Assert.InRange(dice, 2, 7);
                min |= dice == 2;
                max |= dice == 7;
            }
            Assert.True(min && max);
        }
        #endregion
    }
}
