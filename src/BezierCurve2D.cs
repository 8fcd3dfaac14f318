/*
 * Builds 2D rational Bezier curves, and chains of curves of one degree that share their joint
 * points, and turns both into sample points in a Polygon2D. DegreeNBezierCurve2DChain collects
 * points added one at a time. Once degree + 1 points are waiting, they become a new BezierCurve2D,
 * and the last of them stays waiting as the start of the next curve. Each joint is stored as the
 * end of one curve and as the start of the next curve or the first waiting point, so the setters
 * write every copy. Both chain and curve approximations get their points from
 * BezierCurve2D.GetPointOnCurveAtT, sampling at even steps or adding points where the polygon
 * bends more than a given angle.
 */
using System;

namespace MyGame
{
    class DegreeNBezierCurve2DChain : CopyPrintInterface
    {
        // private
        private MyList<Vector2D> unusedcontrolpoint;
        /// <summary>
        /// Curves in order; curve k+1 starts at the end point of curve k.
        /// </summary>
        private MyList<BezierCurve2D> bc;

        private int bm_degree;

        // properties
        public int degree
        {
            get { return bm_degree; }
            private set { bm_degree = value; }
        }

        public int chainCount
        {
            get { return bc.Count; }
        }
        public int unusedControlPointCount
        {
            get { return unusedcontrolpoint.Count; }
        }
        /// <summary>
        /// Joints are counted once, and waiting points past the last joint are not counted: degree
        /// 2 with 3 curves gives 3 + 2 * 2 = 7.
        /// </summary>
        public int controlPointCount
        {
            get
            {
                if (bc.Count == 0)
                { return 0; }
                if (bc.Count == 1)
                { return degree + 1; }

                return degree + 1 + degree * (bc.Count - 1);
            }
        }

        public DegreeNBezierCurve2DChain()
        {
            degree = 2;

            unusedcontrolpoint = new MyList<Vector2D>();
            bc = new MyList<BezierCurve2D>();
        }

        public DegreeNBezierCurve2DChain(int src_degree)
        {
            degree = src_degree;

            unusedcontrolpoint = new MyList<Vector2D>();
            bc = new MyList<BezierCurve2D>();
        }

        /// <summary>
        /// Calls Copy on every waiting point and every curve of the source, so the new chain builds
        /// its own lists.
        /// </summary>
        public DegreeNBezierCurve2DChain(DegreeNBezierCurve2DChain s_bezierchain)
        {
            degree = s_bezierchain.degree;

            unusedcontrolpoint = new MyList<Vector2D>();
            Vector2D add_unusedcontrolpoint;

            for (int i = 0; i < s_bezierchain.unusedControlPointCount; i++)
            {
                s_bezierchain.GetUnusedControlPoint(i).Copy(out add_unusedcontrolpoint);
                unusedcontrolpoint.Add(add_unusedcontrolpoint);
            }

            bc = new MyList<BezierCurve2D>();
            BezierCurve2D add_bezierchain;

            for (int i = 0; i < s_bezierchain.chainCount; i++)
            {
                s_bezierchain.GetBezierCurve(i).Copy(out add_bezierchain);
                bc.Add(add_bezierchain);
            }
        }

        public virtual void Copy(out object copy)
        {
            copy = new DegreeNBezierCurve2DChain(this);
        }
        public virtual void Copy(out DegreeNBezierCurve2DChain copy)
        {
            copy = new DegreeNBezierCurve2DChain(this);
        }

        /// <summary>
        /// Returns the value Add gives for the new point in the waiting list, taken before that
        /// list may be cleared. Example, degree 2: the third point turns points 0, 1, 2 into a
        /// curve and leaves point 2 waiting, so two more points finish the second curve.
        /// </summary>
        public int AddControlPoint(Vector2D newpoint)
        {
            int index = unusedcontrolpoint.Add(newpoint);

            BezierCurve2D newchain;

            if (unusedcontrolpoint.Count == degree+1)
            {
                // add new BezierCurve2D
                newchain = new BezierCurve2D();

                for (int i = 0; i < degree + 1; i++)
                    newchain.AddControlPoint(unusedcontrolpoint[i]);

                newchain.Print();

                bc.Add(newchain);

                // Clearing and re-adding the end point keeps element 0 as the shared joint that
                // RemoveLastChain, SetControlPoint and SetChainPoint write to.
                unusedcontrolpoint.Clear();
                unusedcontrolpoint.Add(newchain.GetControlPoint(degree));
            }

            return index;
        }

        /// <summary>
        /// The joint becomes the end of the new last curve, and waiting points after element 0 are
        /// kept. With no curve left, the waiting list is not changed.
        /// </summary>
        public void RemoveLastChain()
        {
            bc.RemoveLast();

            if (bc.Count > 0)
                unusedcontrolpoint[0] = bc[bc.Count - 1].GetControlPoint(degree);
        }

        public void RemoveAllUnusedControlPoints()
        {
            unusedcontrolpoint.Clear();

            if (bc.Count > 0)
                unusedcontrolpoint.Add(bc[bc.Count - 1].GetControlPoint(degree));
        }

        /// <summary>
        /// cpindex counts chain points as controlPointCount does: curve k holds indices k*degree to
        /// (k+1)*degree, and each multiple of degree is a joint. Example, degree 3 with 2 curves:
        /// index 4 is point 1 of curve 1, and index 6 is the end of curve 1 and, since there is no
        /// curve 2, also the first waiting point.
        /// </summary>
        public void SetControlPoint(int cpindex, Vector2D newpoint)
        {
            int chainindex, chainindex2;

            if (cpindex % degree > 0)
            {
                // use left chainindex
                chainindex = cpindex / degree;
                bc[chainindex].SetControlPoint(cpindex % degree, newpoint);
                return;
            }

            // use right chainindex and left chainindex
            chainindex = cpindex / degree - 1;
            chainindex2 = cpindex / degree;

            if (chainindex >= 0)
            {
                bc[chainindex].SetControlPoint(degree, newpoint);
            }

            if (chainindex2 < bc.Count)
            {
                bc[chainindex2].SetControlPoint(0, newpoint);
            }
            else if (chainindex >= 0)
            {
                // The end of the last curve is also the first waiting point.
                unusedcontrolpoint[0] = newpoint;
            }
        }

        /// <summary>
        /// localcpindex runs from 0 to degree within curve chainindex. The two end indices also
        /// write the neighbour's copy of the joint, and an index above degree changes nothing.
        /// </summary>
        public void SetChainPoint(int chainindex, int localcpindex, Vector2D newpoint)
        {
            if (localcpindex == 0)
            {
                bc[chainindex].SetControlPoint(0, newpoint);

                if (chainindex > 0)
                    bc[chainindex - 1].SetControlPoint(degree, newpoint);
                return;
            }
            if (localcpindex < degree)
            {
                bc[chainindex].SetControlPoint(localcpindex, newpoint);
                return;
            }
            // A local end point is shared with the start of the next curve, if there is one, or
            // else with the first waiting point.
            if (localcpindex == degree)
            {
                bc[chainindex].SetControlPoint(degree, newpoint);

                if (chainindex+1 < bc.Count)
                    bc[chainindex + 1].SetControlPoint(0, newpoint);
                else
                    unusedcontrolpoint[0] = newpoint;
            }
        }

        public Vector2D GetUnusedControlPoint(int unusedcpindex)
        { return unusedcontrolpoint[unusedcpindex]; }

        public BezierCurve2D GetBezierCurve(int index)
        { return bc[index]; }

        public Vector2D GetChainPoint(int chainindex, int localcpindex)
        { return bc[chainindex].GetControlPoint(localcpindex); }

        public Vector2D GetControlPoint(int cpindex)
        {
            // A joint index is read from the curve on its left, as its end point. Index 0 has no
            // left curve, and an inner point lies in one curve only, as in SetControlPoint: both
            // are read from curve cpindex / degree.
            int chainindex = cpindex / degree - 1;

            if (chainindex == -1 || cpindex % degree > 0)
                chainindex = cpindex / degree;

            // Example, degree 2: index 4 gives chainindex 1 and local 2, the end of curve 1; index
            // 3 gives chainindex 1 and local 1; index 0 gives chainindex 0 and local 0.
            int localcpindex = cpindex - degree * chainindex;

            return GetChainPoint(chainindex, localcpindex);
        }

        /// <summary>
        /// Spreads stepcount samples evenly over the whole chain: value runs from 0 to bc.Count,
        /// its integer part picks the curve, and the rest is t. Example, 2 curves and 5 steps:
        /// value 0, 0.5, 1, 1.5, 2 gives curve 0 at t 0 and 0.5, curve 1 at t 0 and 0.5, and curve
        /// 1 at t 1.
        /// </summary>
        public void GetPolygonApproximation(Polygon2D poly2d, int stepcount)
        {
            // A step count of 0 or 1 leaves no step between samples, so it is logged and Misc.Exit
            // is called.
            if (stepcount <= 1)
            {
                Misc.LogOutput("Fatal Error: GetPolygonApproximation(): stepcount == 1\r\n");
                Misc.Exit();
            }

            double value;
            double deltavalue;

            value = 0.0;
            deltavalue = (double)bc.Count / (double)(stepcount - 1);

            int chainindex;

            for (int index = 0; index < stepcount; index++)
            {
                chainindex = (int)value;
                // The final value equals bc.Count; using the last curve at t 1 keeps the index
                // inside the list.
                if (chainindex == bc.Count)
                    chainindex--;

                poly2d.Add(bc[chainindex].GetPointOnCurveAtT(value - chainindex));

                value += deltavalue;
            }
        }

        /// <summary>
        /// Approximates each curve by angle and appends the results in order.
        /// </summary>
        public void GetPolygonApproximation(Polygon2D poly2d, double maxangle)
        {
            Polygon2D poly = new Polygon2D();

            for (int i = 0; i < bc.Count; i++)
            {
                bc[i].GetPolygonApproximation(poly, maxangle);

                // Every curve but the last ends on the start of the next one, so its end vertex is
                // dropped and the joint is added only once.
                if (i < bc.Count - 1)
                    poly.RemoveLast();

                poly2d.AddPolygon2D(poly);
                poly.Clear();
            }
        }

        public virtual void Print()
        {
            Misc.LogOutput("unused controlpoints:\r\n");
            for (int i = 0; i < unusedcontrolpoint.Count; i++)
                unusedcontrolpoint[i].Print();

            Misc.LogOutput("BezierCurves:\r\n");
            for (int i = 0; i < bc.Count; i++)
                bc[i].Print();
        }
    }

    class BezierCurve2D : CopyPrintInterface
    {
        /// <summary>
        /// One weight per control point at the same index; each add, remove and clear changes both
        /// lists together.
        /// </summary>
        private MyList<double> pointweight;
        private MyList<Vector2D> controlpoint;

        public int controlPointCount
        {
            get { return controlpoint.Count; }
        }

        public BezierCurve2D()
        {
            pointweight = new MyList<double>();
            controlpoint = new MyList<Vector2D>();
        }

        public BezierCurve2D(BezierCurve2D s_beziercurve2d)
        {
            pointweight = new MyList<double>();
            controlpoint = new MyList<Vector2D>();

            for (int i = 0; i < s_beziercurve2d.controlPointCount; i++)
                AddControlPoint(s_beziercurve2d.GetControlPointWeight(i), s_beziercurve2d.GetControlPoint(i));
        }

        public virtual void Copy(out object copy)
        {
            copy = new BezierCurve2D(this);
        }
        public virtual void Copy(out BezierCurve2D copy)
        {
            copy = new BezierCurve2D(this);
        }

        public int AddControlPoint(Vector2D newpoint)
        {
            return AddControlPoint(1.0, newpoint);
        }

        public int AddControlPoint(double weight, Vector2D newpoint)
        {
            pointweight.Add(weight);
            return controlpoint.Add(newpoint);
        }

        public void RemoveControlPoint(int cpindex)
        {
            pointweight.RemoveAt(cpindex);
            controlpoint.RemoveAt(cpindex);
        }

        public void RemoveAllControlPoints()
        {
            pointweight.Clear();
            controlpoint.Clear();
        }

        public void SetControlPointWeight(int cpindex, double weight)
        {
            pointweight.ReplaceAt(cpindex, weight);
        }
        public void SetControlPoint(int cpindex, Vector2D newpoint)
        {
            controlpoint.ReplaceAt(cpindex, newpoint);
        }
        public void SetControlPoint(int cpindex, double weight, Vector2D newpoint)
        {
            pointweight.ReplaceAt(cpindex, weight);
            controlpoint.ReplaceAt(cpindex, newpoint);
        }

        public double GetControlPointWeight(int cpindex)
        { return pointweight[cpindex]; }

        public Vector2D GetControlPoint(int cpindex)
        { return controlpoint[cpindex]; }

        /// <summary>
        /// Evaluates the rational curve with de Casteljau's method on homogeneous points (w*P, w)
        /// and divides by the weight at the end. Example: P0 (0,0) with weight 1, P1 (2,0) with
        /// weight 3, t 0.5: p becomes (0,0) and (6,0), one step gives (3,0) with weight 2, and the
        /// result is (1.5,0), nearer the heavier point than the plain midpoint (1,0).
        /// </summary>
        public Vector2D GetPointOnCurveAtT(double t)
        {
            int i, j;
            int n = controlpoint.Count;
            Vector2D result_point;

            // import weights and points
            MyArray<double> w = new MyArray<double>(n);
            MyArray<Vector2D> p = new MyArray<Vector2D>(n);

            for (i = 0; i < n; i++)
            {
                w[i] = pointweight[i];
                p[i] = MyMath.Multiply(pointweight[i], controlpoint[i]);
            }

            // computehomogenouspoint
            for (j = n - 1; j > 0; j--)
                for (i = 0; i < j; i++)
                {
                    p[i].x = (1.0 - t) * p[i].x + t * p[i + 1].x;
                    p[i].y = (1.0 - t) * p[i].y + t * p[i + 1].y;

                    w[i] = (1.0 - t) * w[i] + t * w[i + 1];
                }

            // affinecombination
            result_point = MyMath.Multiply(1.0 / w[0], p[0]);

            return result_point;
        }

        /// <summary>
        /// Takes stepcount samples at even t from 0 to 1; t is summed, so the last t may differ
        /// from 1.0 by rounding.
        /// </summary>
        public void GetPolygonApproximation(Polygon2D poly2d, int stepcount)
        {
            if (stepcount <= 1)
            {
                Misc.LogOutput("Fatal Error: GetPolygonApproximation(): stepcount == 1\r\n");
                Misc.Exit();
            }

            double t, tstep;
            int i;


            t = 0.0;
            tstep = 1.0 / (stepcount - 1);

            for (i = 0; i < stepcount; i++)
            {
                poly2d.Add(GetPointOnCurveAtT(t));

                t += tstep;
            }
        }

        /// <summary>
        /// Starts from 4 samples per control point, e.g. 12 samples with tstep 1/11 for 3 points,
        /// then refines each inner vertex until the bend there is within maxangle.
        /// </summary>
        public void GetPolygonApproximation(Polygon2D poly2d, double maxangle)
        {
            int i, j, pindex;
            int stepcount;
            double t, tstep;
            double linetolerance = 0.0001;

            Vector2D cp;
            Polygon2D tmp_poly2d;
            MyList<double> tvalue = new MyList<double>();

            stepcount = 4 * controlpoint.Count;
            tmp_poly2d = new Polygon2D();

            t = 0.0;
            tstep = 1.0 / (stepcount - 1);

            for (i = 0; i < stepcount; i++)
            {
                cp = GetPointOnCurveAtT(t);

                // A sample closer than linetolerance to the last kept vertex is skipped, so tvalue
                // stays at one t per kept vertex.
                if ((i <= 0) ||
                    (MyMath.DistanceVV(cp, tmp_poly2d.Vertex(tmp_poly2d.VertexCount - 1)) >= linetolerance))
                {
                    tmp_poly2d.Add(cp);
                    tvalue.Add(t);
                }

                t += tstep;
            }

            pindex = 1;

            // VertexCount is read on each pass because refining inserts vertices; the first and
            // last vertex are never refined.
            while (pindex < tmp_poly2d.VertexCount - 1)
            {
                pindex = GetPolygonApproximation_Recursive(tmp_poly2d, tvalue, pindex, maxangle);
            }

            for (j = 0; j < tmp_poly2d.VertexCount; j++)
                poly2d.Add(tmp_poly2d.Vertex(j));
        }

        /// <summary>
        /// Returns the index after the vertex it settled, and the caller continues from there. v1
        /// and v2 point from the vertex to its neighbours, so a straight run gives an angle of
        /// MyMath.PI, and maxangle is the allowed difference from that, in the units of
        /// MyMath.Angle.
        /// </summary>
        public int GetPolygonApproximation_Recursive(Polygon2D poly2d, MyList<double> tvalue,
            int pindex, double maxangle)
        {
            bool anglecomputed;
            double applyt, tolerance;

            Vector2D v1, v2;
            double angle;

            tolerance = 0.0001;

            v1 = MyMath.Subtract(poly2d.Vertex(pindex - 1), poly2d.Vertex(pindex));
            v2 = MyMath.Subtract(poly2d.Vertex(pindex + 1), poly2d.Vertex(pindex));

            anglecomputed = MyMath.Angle(v1, v2, out angle);

            // if an angle > maxangle exists
            while (anglecomputed && MyMath.AbsoluteValue(angle - MyMath.PI) > maxangle)
            {
                // Stops refining when a neighbour is within tolerance, so inserted points cannot
                // keep getting closer.
                if (v1.Length < tolerance || v2.Length < tolerance)
                {
                    break;
                }

                // compute new point between neighbouring points
                if (v1.Length >= v2.Length)
                {
                    // compute between pindex-1 and pindex
                    applyt = (tvalue[pindex - 1] + tvalue[pindex]) / 2.0;

                    tvalue.Insert(pindex, applyt);

                    // The new point takes index pindex and pushes the checked vertex to pindex +
                    // 1. The recursive call refines the new point first, and the loop goes on with
                    // the vertex at the index it returns.
                    poly2d.Insert(pindex, GetPointOnCurveAtT(applyt));

                    pindex = GetPolygonApproximation_Recursive(poly2d, tvalue, pindex, maxangle);

                    v1 = MyMath.Subtract(poly2d.Vertex(pindex - 1), poly2d.Vertex(pindex));
                    v2 = MyMath.Subtract(poly2d.Vertex(pindex + 1), poly2d.Vertex(pindex));
                    anglecomputed = MyMath.Angle(v1, v2, out angle);
                }
                else
                {
                    // compute between pindex and pindex+1
                    applyt = (tvalue[pindex] + tvalue[pindex + 1]) / 2.0;

                    // Inserting after the vertex leaves it at pindex, so only the angle is
                    // computed again.
                    tvalue.Insert(pindex + 1, applyt);

                    poly2d.Insert(pindex + 1, GetPointOnCurveAtT(applyt));

                    v1 = MyMath.Subtract(poly2d.Vertex(pindex - 1), poly2d.Vertex(pindex));
                    v2 = MyMath.Subtract(poly2d.Vertex(pindex + 1), poly2d.Vertex(pindex));
                    anglecomputed = MyMath.Angle(v1, v2, out angle);
                }
            }

            return pindex + 1;
        }

        public virtual void Print()
        {
            Misc.LogOutput("BezierCurve2D:\r\n");
            for (int i = 0; i < controlpoint.Count; i++)
            {
                Misc.LogOutput(string.Format("{0}: weight = {1}, ", i, pointweight[i]));
                controlpoint[i].Print();
            }
        }
    }
}
