/*
 * Extends a 3D polyline with the cumulative path length at each vertex, so that points can be
 * found by distance along it. Every vertex change goes through the base class and then refreshes
 * lengthatvertex from the changed index onward. The NoLengthRecalc variants skip that refresh,
 * leaving the caller to call SetLengthAtVertex afterwards. Lookups first fold a length into [0,
 * Length] with GetModuloLength according to moduloType. They then search the cumulative lengths
 * for an edge or vertex and interpolate along that edge through the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyGame
{
    class OrderedPolygon3D : Polygon3D
    {
        /// <summary>
        /// Entry i is the path length from vertex 0 to vertex i, and the list is kept the same size
        /// as the vertex list. Entry 0 is 0 and later entries never decrease, which the searches
        /// below rely on.
        /// </summary>
        private MyList<double> lengthatvertex;

        // constructors
        public OrderedPolygon3D()
        {
            moduloType = ModuloType.Border;
            lengthatvertex = new MyList<double>();
        }
        /// <summary>
        /// Each source vertex is re-added through Add, so every vertex is copied and every
        /// cumulative length is recomputed rather than copied.
        /// </summary>
        public OrderedPolygon3D(OrderedPolygon3D s_orderedpolygon)
        {
            lengthatvertex = new MyList<double>();

            moduloType = s_orderedpolygon.moduloType;

            int v;
            int vectorCount = s_orderedpolygon.VertexCount;
            for (v = 0; v < vectorCount; v++)
                Add(s_orderedpolygon.Vertex(v));
        }

        public override void Copy(out object copy)
        {
            copy = new OrderedPolygon3D(this);
        }
        public override void Copy(out Polygon3D copy)
        {
            copy = new OrderedPolygon3D(this);
        }
        public virtual void Copy(out OrderedPolygon3D copy)
        {
            copy = new OrderedPolygon3D(this);
        }

        public double GetLengthAtVertex(int pointindex)
        {
            return lengthatvertex[pointindex];
        }

        /// <summary>
        /// Entries before startindex must already be correct, because each entry is built from its
        /// predecessor plus the edge leading into it. For example, edge lengths 2 and 3 give 0, 2,
        /// 5.
        /// </summary>
        public void SetLengthAtVertex(int startindex)
        {
            if (startindex == 0)
                lengthatvertex[startindex] = 0;
            else
                lengthatvertex[startindex] = lengthatvertex[startindex - 1] + EdgeLength(startindex - 1);
            
            for (int i = startindex + 1; i < VertexCount; i++)
            {
                lengthatvertex[i] = lengthatvertex[i - 1] + EdgeLength(i - 1);
            }
        }

        public override int Add(Vector3D newvertex)
        {
            // The base class appends at the end, so only the new last entry needs computing.
            int index = base.Add(newvertex);

            // keep the additional arrays in sync
            lengthatvertex.Add(-1);
            SetLengthAtVertex(index);

            return index;
        }

        public override void Insert(int index, Vector3D newvertex)
        {
            base.Insert(index, newvertex);

            // keep the additional arrays in sync
            lengthatvertex.Add(-1);
            SetLengthAtVertex(index);
        }

        /// <summary>
        /// This leaves lengthatvertex stale from index on, including the appended -1. The caller
        /// must call SetLengthAtVertex with an index at or before the first changed one, so several
        /// inserts can be followed by a single recalculation.
        /// </summary>
        public void InsertNoLengthRecalc(int index, Vector3D newvertex)
        {
            base.Insert(index, newvertex);

            // keep the additional arrays in sync
            lengthatvertex.Add(-1);
        }

        public override bool Remove(Vector3D vertex)
        {
            bool successful = base.Remove(vertex);

            // A vertex that is not in the polygon leaves the lengths as they are.
            if (!successful) return successful;

            // keep the additional arrays in sync
            lengthatvertex.RemoveLast();
            // The removed vertex's position is unknown here, so all lengths are recomputed from 0,
            // if any vertex is left.
            if (lengthatvertex.Count > 0)
                SetLengthAtVertex(0);

            return successful;
        }

        public override void RemoveAt(int index)
        {
            base.RemoveAt(index);

            // keep the additional arrays in sync
            lengthatvertex.RemoveLast();
            // After removal, the vertex now at index has a new incoming edge. When the last vertex
            // was removed, index equals Count and nothing is left to update.
            if (index < lengthatvertex.Count)
                SetLengthAtVertex(index);
        }

        public override void RemoveLast()
        {
            // Routed through RemoveAt so that the length list shrinks as well.
            RemoveAt(VertexCount - 1);
        }

        public override void Clear()
        {
            base.Clear();

            lengthatvertex.Clear();
        }

        public override void SetVertex(int index, Vector3D newvertex)
        {
            base.SetVertex(index, newvertex);

            // Moving a vertex changes both the edge into it and the edge out of it. Recomputing
            // from index covers both, since the entry for index + 1 is rebuilt from the new
            // outgoing edge.
            SetLengthAtVertex(index);
        }

        /// <summary>
        /// Lengths stay stale; call SetLengthAtVertex(index) before any length-based lookup.
        /// </summary>
        public void SetVertexNoLengthRecalc(int index, Vector3D newvertex)
        {
            base.SetVertex(index, newvertex);
        }
        #region PointAt
        // returns a point at a rellength from the polygon's start
        public Vector3D GetPointAtRelativeLength(double length)
        {
            int lindex; double modulolength;
            return GetPointAtRelativeLength(length, out lindex, out modulolength);
        }

        // returns a point at a rellength from the polygon's start
        public Vector3D GetPointAtRelativeLength(double rellength, out int lindex, out double modulolength)
        {
            // A fraction of the whole length becomes an absolute length: 0.25 of a length of 8 is
            // 2. The lookup then proceeds as in GetPointAtLength.
            double length = rellength * Length;
            modulolength = GetModuloLength(length);
            lindex = GetEdgeIndex(modulolength);

            // Subtracting the cumulative length at the edge's start vertex gives the offset along
            // that edge.
            return GetPointAtEdgeLength(lindex, modulolength - lengthatvertex[lindex]);
        }

        // returns a point at a length from the polygon's start
        public Vector3D GetPointAtLength(double length)
        {
            int lindex; double modulolength;
            return GetPointAtLength(length, out lindex, out modulolength); ;
        }

        // returns a point at a length from the polygon's start
        public Vector3D GetPointAtLength(double length, out int lindex, out double modulolength)
        {
            modulolength = GetModuloLength(length);
            // Example: with lengths 0, 2, 5 and length 3, the edge is 1 and the offset along it is
            // 5 - 2... more precisely 3 - 2 = 1.
            lindex = GetEdgeIndex(modulolength);

            return GetPointAtEdgeLength(lindex, modulolength - lengthatvertex[lindex]);
        }

        public double GetLengthAtPoint(Vector3D point)
        {
            int lindex;
            Vector3D respoint;

            MyMath.DistancePolygonV(this, point, out respoint, out lindex);

            // MyMath.DistancePolygonV supplies respoint and its edge index. The result adds the
            // distance from that edge's start vertex to respoint onto the cumulative length at
            // that vertex.
            return lengthatvertex[lindex] + MyMath.DistanceVV(Vertex(lindex), respoint);
        }
        #endregion
        #region ModuloStuff
        /// <summary>
        /// Selects how GetModuloLength treats lengths outside [0, Length]. Border clamps to the
        /// ends, BackAndForth reflects off them, and Loop wraps around.
        /// </summary>
        public enum ModuloType
        {
            Border = 0,
            BackAndForth,
            Loop,
        }

        public ModuloType moduloType { get; set; }

        public double Length
        {
            get
            {
                // This is the cumulative length at the last vertex. For a closed polygon it
                // already includes the closing edge, since the start point is stored again as the
                // last vertex.
                return lengthatvertex[VertexCount - 1];
            }
        }

        public double GetModuloLength(double length)
        {
            int i;
            double cutlength, restlength;
            double modulolength = 0;

            if (length < 0)
            {
                if (moduloType == ModuloType.Border)
                {
                    // Border clamps: any negative length maps to 0, and any length past the end
                    // maps to Length.
                    return 0;
                }
                else if (moduloType == ModuloType.BackAndForth)
                {
                    // The distance past 0 is split into i whole passes and a remainder. An even i
                    // measures the remainder from the start, an odd i from the end: with Length
                    // 10, -3 gives 3 and -13 gives 7.
                    cutlength = lengthatvertex[VertexCount - 1];
                    length = -length;
                    i = (int)(length / cutlength);
                    restlength = length - cutlength * i;

                    if (i % 2 == 0)
                        modulolength = restlength;
                    else
                        modulolength = lengthatvertex[VertexCount - 1] - restlength;
                }
                else if (moduloType == ModuloType.Loop)
                {
                    // Loop wraps backward from the end: with Length 10, both -3 and -13 give 7.
                    cutlength = lengthatvertex[VertexCount - 1];
                    length = -length;
                    i = (int)(length / cutlength);
                    restlength = length - cutlength * i;

                    modulolength = lengthatvertex[VertexCount - 1] - restlength;
                }
            }
            else if (length > lengthatvertex[VertexCount - 1])
            {
                if (moduloType == ModuloType.Border)
                {
                    return lengthatvertex[VertexCount - 1];
                }
                else if (moduloType == ModuloType.BackAndForth)
                {
                    // The overshoot past the end is split into passes. An even count measures back
                    // from the end, an odd count from the start: with Length 10, 13 gives 7 and 23
                    // gives 3.
                    cutlength = lengthatvertex[VertexCount - 1];
                    length = length - lengthatvertex[VertexCount - 1];
                    i = (int)(length / cutlength);
                    restlength = length - cutlength * i;

                    if (i % 2 == 0)
                        modulolength = lengthatvertex[VertexCount - 1] - restlength;
                    else
                        modulolength = restlength;
                }
                else if (moduloType == ModuloType.Loop)
                {
                    // Loop wraps to the start: with Length 10, 13 gives 3 and 25 gives 5.
                    cutlength = lengthatvertex[VertexCount - 1];
                    length = length - lengthatvertex[VertexCount - 1];
                    i = (int)(length / cutlength);
                    restlength = length - cutlength * i;

                    modulolength = restlength;
                }
            }
            else
                modulolength = length;

            return modulolength;
        }

        public int GetEdgeIndex(double modulolength)
        {
            // This search starts at the middle edge and steps toward modulolength by halving
            // amounts that never fall below 1. It also steps past zero-length edges, where elower
            // equals eupper. Running off either end clamps the result to the first or last edge
            // and stops. It needs at least two vertices and a modulolength already folded into [0,
            // Length].
            int firsttocheck = VertexCount/2;
            int vindex = VertexCount/2 - 1;
            double elower = lengthatvertex[vindex];
            double eupper = lengthatvertex[vindex + 1];

            while (!(modulolength >= elower && modulolength <= eupper) || elower == eupper)
            {
                firsttocheck /= 2;

                if (firsttocheck == 0)
                    firsttocheck = 1;

                // Example: with lengths 0, 1, 2, 3, 4 and 2.5, the search starts on edge 1 (1 to
                // 2). The step becomes 1, moving to edge 2 (2 to 3), which holds 2.5, so 2 is
                // returned.
                if (modulolength < elower)
                    vindex -= firsttocheck;
                else
                    vindex += firsttocheck;

                if (vindex < 0)
                {
                    vindex = 0;
                    break;
                }
                if (vindex >= VertexCount - 1)
                {
                    vindex = VertexCount - 2;
                    break;
                }

                elower = lengthatvertex[vindex];
                eupper = lengthatvertex[vindex + 1];

            }

            return vindex;
        }

        #endregion
        #region BinarySearch
        // performs a binary search for the vertex at or before this length from the polygon's start
        // this search is very fast
        public int GetFirstVertexIndexAtOrBeforeLength(double length)
        {
            // This is a binary search over vertices that compares the folded length with the
            // lengths at middleindex and its predecessor. An exact hit returns that vertex; a
            // value inside the preceding edge returns that edge's start. With lengths 0, 1, 2, 3,
            // 4 and 2.5, the first middle (2) is below, so the search moves to 3. There 2.5 lies
            // between 2 and 3, and 2 is returned.
            int bottomindex = 0;
            int topindex = VertexCount;
            int middleindex = (bottomindex + topindex)/2;

            double middlelength, lowerlength;
            double modulolength = GetModuloLength(length);

            while (true)
            {
                middlelength = GetLengthAtVertex(middleindex);
                if (middleindex == 0)
                    lowerlength = middlelength;
                else
                    lowerlength = GetLengthAtVertex(middleindex - 1);

                if (modulolength == middlelength)
                    return middleindex;

                if (modulolength > lowerlength && modulolength < middlelength)
                    return middleindex - 1;

                if (modulolength == lowerlength)
                    return middleindex - 1;

                if (modulolength > middlelength)
                {
                    bottomindex = middleindex;
                    int previousindex = middleindex;
                    middleindex = (bottomindex + topindex)/2;

                    // Integer halving can leave middleindex unchanged once the bounds are close,
                    // so a forced step of one keeps the loop moving.
                    if (middleindex == previousindex)
                        middleindex++;
                }

                if (modulolength < lowerlength)
                {
                    // The predecessor already lies past the target, so the answer is below
                    // middleindex - 1.
                    topindex = middleindex - 1;
                    int previousindex = middleindex;
                    middleindex = (bottomindex + topindex)/2;

                    if (middleindex == previousindex)
                        middleindex--;
                }
            }
        }

        // performs a binary search for the vertex at or after this length from the polygon's start
        // this search is very fast
        public int GetFirstVertexIndexAtOrAfterLength(double length)
        {
            // This mirrors the search above but checks middleindex and its successor. A value
            // inside the following edge returns that edge's end vertex. With lengths 0, 1, 2, 3, 4
            // and 2.5, the first probe (2) finds 2.5 between 2 and 3 and returns 3.
            int bottomindex = 0;
            int topindex = VertexCount;
            int middleindex = (bottomindex + topindex)/2;

            double middlelength, upperlength;
            double modulolength = GetModuloLength(length);

            while (true)
            {
                middlelength = GetLengthAtVertex(middleindex);
                // The last vertex has no successor, so there only an exact match can return.
                if (middleindex == VertexCount - 1)
                    upperlength = middlelength;
                else
                    upperlength = GetLengthAtVertex(middleindex + 1);

                if (modulolength == middlelength)
                    return middleindex;

                if (modulolength > middlelength && modulolength < upperlength)
                    return middleindex + 1;

                if (modulolength == upperlength)
                    return middleindex + 1;

                if (modulolength < middlelength)
                {
                    topindex = middleindex;
                    int previousindex = middleindex;
                    middleindex = (bottomindex + topindex)/2;

                    if (middleindex == previousindex)
                        middleindex--;
                }

                if (modulolength > upperlength)
                {
                    bottomindex = middleindex + 1;
                    int previousindex = middleindex;
                    middleindex = (bottomindex + topindex)/2;

                    if (middleindex == previousindex)
                        middleindex++;
                }
            }
        }
        #endregion
        public override void Print()
        {
            Misc.LogOutput("OrderedPolygon3D:\r\n");
            base.Print();
            Misc.LogOutput(String.Format("moduloType = {0}\r\n", moduloType));
            Misc.LogOutput(String.Format("lengthatvertex.Count = {0}\r\n", lengthatvertex.Count));
            lengthatvertex.Print();
        }
    }
}
