/*
 * Builds a chain of 3D Bézier curves of one fixed degree from control points that arrive one at a
 * time, where each curve's last control point is also the next curve's first. Points gather in a
 * pending list until degree + 1 are present. They then become a new BezierCurve3D, and the shared
 * end point stays behind as the first pending point of the next curve. Points can be addressed by
 * a global index over the whole chain or by curve and local index, and the setters write a joint
 * into both places that hold it. The chain can be sampled into a Polygon3D one curve at a time or
 * as a whole.
 */
namespace MyGame {
    using System;
    class DegreeNBezierCurve3DChain {

        /// <summary>
        /// Points not yet part of a curve; once a curve exists, index 0 holds the end point of the
        /// last curve, so each later curve needs only degree more points.
        /// </summary>
        private MyList<Vector3D> unusedcontrolpoint;
		/// <summary>
		/// Completed curves in chain order; curve k+1 starts at the end point of curve k.
		/// </summary>
		private MyList<BezierCurve3D> bc;
        private int curvedegree;

        public int degree {
            get {
                return this.curvedegree;
            }
            private set {
                this.curvedegree = value;
            }
        }

        public int chainCount {
            get {
                return bc.Count;
            }
        }

        public int unusedControlPointCount {
            get {
                return unusedcontrolpoint.Count;
            }
        }

        /// <summary>
        /// Counts each shared joint once, so n curves hold degree·n + 1 points; degree 2 with 3
        /// curves gives 3 + 2·2 = 7. Pending points after the last joint are not counted.
        /// </summary>
        public int controlPointCount {
            get {
                if (bc.Count == 0)
                {
                    return 0;
                }
                else
                {
                    if (bc.Count == 1)
                    {
                        return degree + 1;
                    }
                    else
                    {
                       return degree + 1 + degree * (bc.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to degree 2, so each curve takes three control points.
        /// </summary>
        public DegreeNBezierCurve3DChain()
        {
            this.degree = 2;
            this.unusedcontrolpoint = new MyList<Vector3D>();
            this.bc = new MyList<BezierCurve3D>();
        }
        /// <summary>
        /// The degree is stored as given and must be at least 1, since the index mapping below
        /// divides by it.
        /// </summary>
        public DegreeNBezierCurve3DChain(int src_degree)
        {
            this.degree = src_degree;
            this.unusedcontrolpoint = new MyList<Vector3D>();
            this.bc = new MyList<BezierCurve3D>();
        }
        /// <summary>
        /// Copies the source's degree and calls Copy on each pending point and each curve, keeping
        /// their order.
        /// </summary>
        public DegreeNBezierCurve3DChain(DegreeNBezierCurve3DChain s_bezierchain)
        {
            int i;
            Vector3D p;
            BezierCurve3D curve;
            this.degree = s_bezierchain.degree;
            unusedcontrolpoint = new MyList<Vector3D>();
            bc = new MyList<BezierCurve3D>();
            for (i = 0;i < s_bezierchain.unusedControlPointCount;i++) {
                s_bezierchain.GetUnusedControlPoint(i).Copy(out p);
                unusedcontrolpoint.Add(p);
            }
            for (i = 0;i < s_bezierchain.chainCount;i++) {
                s_bezierchain.GetBezierCurve(i).Copy(out curve);
                bc.Add(curve);
            }
        }

		/// <summary>
		/// Both Copy overloads go through the copy constructor above.
		/// </summary>
		public virtual void Copy(out object copy) {
            copy = new DegreeNBezierCurve3DChain(this);
		}

        public virtual void Copy(out DegreeNBezierCurve3DChain copy) {
            copy = new DegreeNBezierCurve3DChain(this);
        }

        /// <summary>
        /// Appends a point to the pending list, and at degree + 1 pending points turns them, in
        /// order, into a new curve that is printed to the log and appended. With degree 2, points
        /// A, B, C make curve (A,B,C) and leave C pending, then D and E make (C,D,E). Returns what
        /// MyList.Add gave for the pending list, taken before any reset.
        /// </summary>
        public int AddControlPoint(Vector3D newpoint)
        {
            int ret;
            int i;
            BezierCurve3D new_bezier;

            ret = unusedcontrolpoint.Add(newpoint);
            if(unusedcontrolpoint.Count == degree + 1) {
                new_bezier = new BezierCurve3D();
                for (i = 0; i < degree + 1; i++) {
                    new_bezier.AddControlPoint(unusedcontrolpoint[i]);
                }
                new_bezier.Print();
                bc.Add(new_bezier);
                unusedcontrolpoint.Clear();
                // Reading the end point back from the new curve makes the next curve start exactly
                // where this one ends.
                unusedcontrolpoint.Add(new_bezier.GetControlPoint(degree));
            }
            return ret;
        }

        /// <summary>
        /// Drops pending points but keeps the joint: with at least one curve, that curve's end
        /// point goes back in as the only pending point, and with none the list ends empty.
        /// </summary>
        public void RemoveAllUnusedControlPoints() {
            unusedcontrolpoint.Clear();
            if (bc.Count>0) unusedcontrolpoint.Add(bc[bc.Count-1].GetControlPoint(degree));
        }

        /// <summary>
        /// Pending index 0 is pointed at the new last curve's end, so points added next attach
        /// there; other pending points stay in place.
        /// </summary>
        public void RemoveLastChain() {
            bc.RemoveLast();
            if (bc.Count>0) unusedcontrolpoint[0]=bc[bc.Count-1].GetControlPoint(degree);
        }

        /// <summary>
        /// Writes a point by global index. An index that is not a multiple of degree is an inner
        /// point of curve index / degree at local index % degree; with degree 2, index 3 goes to
        /// curve 1, local 1. A multiple of degree is a joint, written to the end of the curve on
        /// its left and the start of the curve on its right, where each exists. With degree 2,
        /// index 4 updates curve 1 local 2 and curve 2 local 0, and index 0 touches only curve 0
        /// local 0.
        /// </summary>
        public void SetControlPoint(
                         int cpindex,
                         Vector3D newpoint) {
            int chainindex,nextchainindex;
            if((cpindex %degree)>0) {
                chainindex = cpindex / degree;
                bc[chainindex].SetControlPoint(cpindex %degree, newpoint);
            }
            else {
                chainindex = cpindex / degree - 1;
                nextchainindex = cpindex / degree;
                if(chainindex >= 0)bc[chainindex].SetControlPoint(degree, newpoint);
                if(nextchainindex < bc.Count)bc[nextchainindex].SetControlPoint(0, newpoint);
                else if(chainindex >= 0) unusedcontrolpoint[0] = newpoint; // the end of the last curve is also the first unused point
            }
        }
        /// <summary>
        /// Writes a point by curve and local index, keeping joints shared. Local 0 also moves the
        /// end of the previous curve. Local degree also moves the start of the next curve, or
        /// pending point 0 on the last curve. Inner indices touch only this curve, and an index
        /// above degree changes nothing.
        /// </summary>
        public void SetChainPoint(int chainindex,int localcpindex, Vector3D newpoint) {
            if(localcpindex==0) {
                bc[chainindex].SetControlPoint(0, newpoint);
                if(chainindex>0) bc[chainindex - 1].SetControlPoint(degree, newpoint);
            }
            else {
                if(localcpindex < degree) {
                    bc[chainindex].SetControlPoint(localcpindex, newpoint);
                    return;
                }
                else {
                    if(localcpindex == degree) {
                        bc[chainindex].SetControlPoint(degree, newpoint);
                        if((chainindex+1)<bc.Count) bc[chainindex + 1].SetControlPoint(0, newpoint);
                        else unusedcontrolpoint[0] = newpoint;
                    }

                }
            }

        }

        /// <summary>
        /// Maps a global index to a curve and local index as SetControlPoint does: a joint is read
        /// from the curve on its left, an inner point from its own curve; with degree 2, index 3
        /// gives curve 1, local 1.
        /// </summary>
        public Vector3D GetControlPoint(int cpindex)
        {
            int chainindex;
            int localcpindex;
            
            chainindex = cpindex / degree - 1;
            // A value of -1 only comes from index 0, because the modulo test already catches the
            // inner points of curve 0, and index 0 is read as curve 0, local 0.
            if (chainindex == -1 || (cpindex % degree) > 0) chainindex = cpindex / degree;

            // With degree 2, index 4 keeps curve 1 and gives local 4 - 2·1 = 2, that curve's end
            // point; the chain's final joint is read this way too.
            localcpindex = cpindex - degree * chainindex;
            return GetChainPoint(chainindex, localcpindex);
        }

        public BezierCurve3D GetBezierCurve(int index) {
            return bc[index];
        }

        public Vector3D GetUnusedControlPoint(int unusedcpindex)
        {
            return unusedcontrolpoint[unusedcpindex];
        }

        public Vector3D GetChainPoint(int chainindex, int localcpindex)
        {
            return bc[chainindex].GetControlPoint(localcpindex);
        }

        /// <summary>
        /// The overloads that take a curve index sample just that one curve.
        /// </summary>
        public void GetPolygonApproximation(int beziercurveindex,Polygon3D poly3d,int stepcount) {
            bc[beziercurveindex].GetPolygonApproximation(poly3d,stepcount);
        }
        public void GetPolygonApproximation(int beziercurveindex, Polygon3D poly3d, double maxangle)
        {
            bc[beziercurveindex].GetPolygonApproximation(poly3d, maxangle);
        }
        /// <summary>
        /// Samples the whole chain at stepcount evenly spaced values of a parameter running from 0
        /// to the number of curves, whose integer part picks the curve and whose fraction is the
        /// local t. At least one curve is needed, and a stepcount of at most 1 is logged as fatal
        /// before Misc.Exit is called. Example: 2 curves and stepcount 5 give t = 0, 0.5, 1, 1.5,
        /// 2, which is curve 0 at 0 and 0.5, then curve 1 at 0, 0.5 and 1.
        /// </summary>
        public void GetPolygonApproximation(Polygon3D poly3d,int stepcount)
        {
            int i,index;
            double t_curr;
            double t_delta;

            if (stepcount <= 1)
            {
                Misc.LogOutput("Fatal Error: GetPolygonApproximation(): stepcount == 1\n");
                Misc.Exit();
            }

            t_curr = 0.0;
            t_delta = bc.Count / (double)(stepcount - 1);
            for (i = 0;i < stepcount;i++) {
                index = (int)t_curr;
                // A sample whose truncated t equals bc.Count would index past the list, so it
                // moves to the last curve with local t of about 1. Because t is summed step by
                // step, the final value can also land just below bc.Count and stay on the last
                // curve.
                if (index == bc.Count) index--;
                poly3d.Add(bc[index].GetPointOnCurveAtT(t_curr - index));
                t_curr += t_delta;
            }
        }
        /// <summary>
        /// Appends each curve's angle-based approximation in turn to poly3d, which is not emptied
        /// first.
        /// </summary>
        public void GetPolygonApproximation(Polygon3D poly3d, double maxangle)
        {
            int i;
            Polygon3D poly3dtemp = new Polygon3D();

            for (i = 0;i < bc.Count;i++) {

                bc[i].GetPolygonApproximation(poly3dtemp, maxangle);
                // Every curve but the last drops its final point, because the next curve's first
                // point is the same joint and would otherwise appear twice.
                if (i < bc.Count - 1) poly3dtemp.RemoveLast();
                poly3d.AddPolygon3d(poly3dtemp);
                // The buffer is emptied for reuse by the next curve.
                poly3dtemp.Clear();
            }
        }

        /// <summary>
        /// Logs pending points first, then each curve's own Print output.
        /// </summary>
        public virtual void Print()
        {
            int i;
            
            Misc.LogOutput("unused controlpoints:\n");
            for (i = 0;i < unusedcontrolpoint.Count;i++) {
                unusedcontrolpoint[i].Print();
            }
            Misc.LogOutput("BezierCurves:\n");
            for (i = 0;i < bc.Count;i++) {
                bc[i].Print();
            }
        }


    }
}
