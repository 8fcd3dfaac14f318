/*
 * Holds an ordered list of 3D vertices forming a polyline, where edge i runs from vertex i to
 * vertex i + 1. The polyline counts as closed when its first and last vertices coincide. Add,
 * Insert and SetVertex store copies of the given vertices, while Vertex hands out the stored
 * objects themselves. The direction helpers skip edges shorter than a precision by walking outward
 * with the two GetFirstEdgeWithNonzeroLength searches, which wrap around only on closed polygons.
 * The mutators are virtual so that a subclass can keep per-vertex data in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyGame
{
    class Polygon3D : CopyPrintInterface
    {
        private MyList<Vector3D> varray;
        public int VertexCount { get { return varray.Count; } }
        public bool IsClosed
        {
            get
            {
                // Closed means the first and last vertices coincide as judged by MyMath.IsZero. A
                // closed polygon therefore stores its start point twice, and its closing edge is
                // the last stored edge.
                return MyMath.IsZero(MyMath.DistanceVV(varray[0], varray[VertexCount - 1]), 0);
            }
        }
        public Vector3D FirstVertex
        {
            get
            {
                if (varray.Count == 0)
                {
                    // An empty polygon is treated as fatal: the error is logged and Misc.Exit is
                    // called before any indexing.
                    Misc.LogOutput("Fatal Error: FirstVertex(): varray.Count == 0\n");
                    Misc.Exit();
                }

                return varray[0];
            }
        }
        public Vector3D LastVertex
        {
            get
            {
                if (varray.Count == 0)
                {
                    Misc.LogOutput("Fatal Error: LastVertex(): varray.Count == 0\n");
                    Misc.Exit();
                }

                return varray[varray.Count - 1];
            }
        }
        public Vector3D OrientationVector
        {
            get
            {
                int v;
                Vector3D current, mid;
                Vector3D orientationvector = new Vector3D(0, 0, 0);

                // Each term, edge × midpoint, reduces to varray[v + 1] × varray[v] because the
                // squared terms vanish. Summed over a closed planar polygon, the result is
                // perpendicular to its plane with a length of twice the enclosed area. Its sign
                // follows the winding.
                for (v = 0; v < VertexCount - 1; v++)
                {
                    current = MyMath.Subtract(varray[v + 1], varray[v]);
                    mid = MyMath.Multiply(0.5, MyMath.Add(varray[v + 1], varray[v]));
                    orientationvector.Add(MyMath.Cross(current, mid));
                }

                return orientationvector;
            }
        }

        // constructors
        public Polygon3D()
        {
            varray = new MyList<Vector3D>(5);
        }
        public Polygon3D(MyList<Vector3D> s_varray)
        {
            varray = s_varray;
        }
        public Polygon3D(Polygon3D s_polygon)
        {
            s_polygon.varray.Copy(out varray);
        }

        public virtual void Copy(out object copy)
        {
            copy = new Polygon3D(this);
        }
        public virtual void Copy(out Polygon3D copy)
        {
            copy = new Polygon3D(this);
        }

        public virtual void PerformTransformation(Matrix4D mtransformation)
        {
            // Vertices are transformed in place, so references previously handed out by Vertex see
            // the change.
            for (int v = 0; v < VertexCount; v++)
                varray[v].TransformWOne(mtransformation);
        }

        public void AddPolygon3d(Polygon3D poly3d)
        {
            // Each vertex goes through the virtual Add, so a subclass's per-vertex bookkeeping
            // runs once for each.
            for (int v = 0; v < poly3d.VertexCount; v++)
                Add(poly3d.Vertex(v));
        }

        // adding a vertex copies the new vertex
        //     but does not copy the old vertexes
        public virtual int Add(Vector3D newvertex)
        {
            return varray.Add(new Vector3D(newvertex));
        }
        public virtual void Insert(int index, Vector3D newvertex)
        {
            varray.Insert(index, new Vector3D(newvertex));
        }
        public virtual bool Remove(Vector3D vertex)
        {
            return varray.Remove(vertex);
        }
        public virtual void RemoveAt(int index)
        {
            varray.RemoveAt(index);
        }
        public virtual void RemoveLast()
        {
            varray.RemoveLast();
        }
        public virtual void Clear()
        {
            varray.Clear();
        }
        public virtual void SetVertex(int index, Vector3D newvertex)
        {
            varray[index] = new Vector3D(newvertex);
        }

        // getting a vertex does not copy the vertex
        public Vector3D Vertex(int index)
        {
            return varray[index];
        }
        public Line3D Edge(int index)
        {
            // The index must be below VertexCount - 1; unlike EdgeLength, this method has no wrap
            // for the last vertex.
            return new Line3D(varray[index], varray[index + 1]);
        }
        
        // returns the length of a line
        public double EdgeLength(int lindex)
        {
            // Index VertexCount - 1 names no stored edge. On a closed polygon it stands for edge
            // 0. On an open one it is logged as fatal and Misc.Exit is called.
            if (lindex == VertexCount - 1)
            {
                if (IsClosed)
                {
                    return EdgeLength(0);
                }

                Misc.LogOutput("Fatal Error: GetLengthLine(): lindex == vectorCount-1 and polygon is not closed\n");
                Misc.Exit();
            }

            return MyMath.DistanceVV(varray[lindex + 1], varray[lindex]);
        }
        // returns a vector parallel to the line
        public Vector3D GetEdgeDirection(int lindex)
        {
            // For the last vertex, the direction comes from edge 0 when the polygon is closed,
            // otherwise from the final edge. The vector is not normalized; its length is the
            // edge's length.
            if (lindex == VertexCount - 1)
            {
                if (IsClosed)
                    return GetEdgeDirection(0);
                else return GetEdgeDirection(VertexCount - 2);
            }
            else 
                return MyMath.Subtract(varray[lindex + 1], varray[lindex]);
        }
        // returns a nonzero vector parallel to the line
        public Vector3D GetNonzeroEdgeDirection(int lindex, double precision)
        {
            // When this edge is shorter than precision, the result falls back to the nearest
            // long-enough edges on either side.
            if (EdgeLength(lindex) >= precision)
                return GetEdgeDirection(lindex);
            else
                return GetNonzeroAverageEdgeDirectionAroundEdge(lindex, precision);
        }

        // returns a nonzero vector parallel to the line
        public Vector3D GetNonzeroAverageEdgeDirectionAroundVertex(int vindex, double precision)
        {
            // Sums the unnormalized directions of the nearest edge ending at vindex and the
            // nearest edge leaving it, each at least precision long. Longer edges therefore weigh
            // more. A missing side adds zero, so the zero vector comes back only when both sides
            // are missing or they cancel.
            int behindlindex = GetFirstEdgeWithNonzeroLengthBehindVertex(vindex, precision);
            Vector3D behinddirection = new Vector3D(0, 0, 0);
            if (behindlindex != -1)
                behinddirection = GetEdgeDirection(behindlindex);

            int aheadlindex = GetFirstEdgeWithNonzeroLengthAheadOfVertex(vindex, precision);
            Vector3D aheaddirection = new Vector3D(0, 0, 0);
            if (aheadlindex != -1)
                aheaddirection = GetEdgeDirection(aheadlindex);

            return MyMath.Add(behinddirection, aheaddirection);
        }

        // returns a nonzero vector parallel to the line
        public Vector3D GetNonzeroAverageEdgeDirectionAroundEdge(int lindex, double precision)
        {
            // Unlike the vertex version, edge lindex itself is skipped. The behind search starts
            // from its start vertex and the ahead search from its end vertex.
            int behindlindex = GetFirstEdgeWithNonzeroLengthBehindVertex(lindex, precision);
            Vector3D behinddirection = new Vector3D(0, 0, 0);
            if (behindlindex != -1)
                behinddirection = GetEdgeDirection(behindlindex);

            int aheadlindex = GetFirstEdgeWithNonzeroLengthAheadOfVertex(lindex + 1, precision);
            Vector3D aheaddirection = new Vector3D(0, 0, 0);
            if (aheadlindex != -1)
                aheaddirection = GetEdgeDirection(aheadlindex);

            return MyMath.Add(behinddirection, aheaddirection);
        }

        // returns a nonzero vector parallel to the line
        public Vector3D GetNonzeroInterpolatedEdgeDirection(int lindex, double linelocation, double precision)
        {
            // debuginfo is fixed to false, so none of the logging below runs.
            bool debuginfo = false;

            if (debuginfo)
                Misc.LogOutput(String.Format("\nvindex = %d, linelocation = %lf\n", lindex, linelocation));

            int vindex = lindex + 1;

            // The behind search from vertex lindex + 1 checks edge lindex first. The middle edge
            // is therefore lindex itself when that edge is long enough, otherwise the nearest long
            // edge before it, or failing that the nearest long edge after it.
            int middlelindex = GetFirstEdgeWithNonzeroLengthBehindVertex(vindex, precision);

            if (debuginfo)
                Misc.LogOutput(String.Format("behind middlelindex = %d\n", middlelindex));
            if (middlelindex == -1)
            {
                middlelindex = GetFirstEdgeWithNonzeroLengthAheadOfVertex(vindex, precision);
                if (debuginfo)
                    Misc.LogOutput(String.Format("ahead middlelindex = %d\n", middlelindex));
                if (middlelindex == -1)
                    return new Vector3D(0, 0, 0);
            }

            Vector3D middledirection = GetEdgeDirection(middlelindex);
            middledirection.Normalize();

            int behindlindex = GetFirstEdgeWithNonzeroLengthBehindVertex(middlelindex, precision);

            if (debuginfo)
                Misc.LogOutput(String.Format("behindlindex = %d\n", behindlindex));
            Vector3D behinddirection;
            if (behindlindex != -1)
            {
                behinddirection = GetEdgeDirection(behindlindex);
                behinddirection.Normalize();
            }
            else
                behinddirection = new Vector3D(0, 0, 0);

            int aheadlindex = GetFirstEdgeWithNonzeroLengthAheadOfVertex(middlelindex + 1, precision);

            if (debuginfo)
                Misc.LogOutput(String.Format("aheadlindex = %d\n", aheadlindex));
            Vector3D aheaddirection;
            if (aheadlindex != -1)
            {
                aheaddirection = GetEdgeDirection(aheadlindex);
                aheaddirection.Normalize();
            }
            else
                aheaddirection = new Vector3D(0, 0, 0);

            if (debuginfo)
            {
                behinddirection.Print();
                middledirection.Print();
                aheaddirection.Print();
            }

            Vector3D interpolateddirection;
            // linelocation runs along the middle edge. At 0 the result points midway between the
            // behind and middle directions, at 0.5 along the middle edge, and at 1 midway between
            // middle and ahead. For example, 0.25 gives behind + 0.75 × (middle - behind). All
            // three inputs are normalized first, and a missing neighbour is zero.
            if (linelocation <= 0.5)
            {
                interpolateddirection = new Vector3D(behinddirection);
                interpolateddirection.Add(linelocation + 0.5, MyMath.Subtract(middledirection, behinddirection));
                interpolateddirection.Normalize();
            }
            else
            {
                interpolateddirection = new Vector3D(middledirection);
                interpolateddirection.Add(linelocation - 0.5, MyMath.Subtract(aheaddirection, middledirection));
                interpolateddirection.Normalize();
            }

            if (debuginfo)
                interpolateddirection.Print();
            return interpolateddirection;
        }

        // returns a point at a length from the configuration's start
        public Vector3D GetPointAtEdgeRelativeLength(int lindex, double rellength)
        {
            // lindex must be below VertexCount - 1; the point is taken on the straight segment
            // between the edge's two vertices.
            Line3D lline = new Line3D(varray[lindex], varray[lindex + 1]);
            return lline.GetPointAtRelativeLength(rellength);
        }

        // returns a point at a length from the configuration's start
        public Vector3D GetPointAtEdgeLength(int lindex, double length)
        {
            Line3D lline = new Line3D(varray[lindex], varray[lindex + 1]);
            return lline.GetPointAtLength(length);
        }

        // returns the angle at the vertex. if the vertex is the first or last,
        // or there is an angle with length 0, return -1
        public double GetAngleAtPoint(int pindex)
        {
            // Only interior vertices have two neighbours. The angle is measured between the
            // vectors pointing to the previous and next vertices.
            if (pindex == 0 || pindex == varray.Count - 1)
                return -1;

            double angle;

            Vector3D v0 = MyMath.Subtract(varray[pindex - 1], varray[pindex]);
            Vector3D v1 = MyMath.Subtract(varray[pindex + 1], varray[pindex]);
            MyMath.Angle(v0, v1, out angle);

            return angle;
        }

        // returns the closest edge with nonzero length behind vertex
        // return -1 if no such edge exists
        public int GetFirstEdgeWithNonzeroLengthBehindVertex(int vindex, double precision)
        {
            // Walks backward, first checking edge vindex - 1, the edge ending at vindex. Below 0
            // it wraps to VertexCount - 2 on a closed polygon, or returns -1 on an open one. The
            // counter i gives up after VertexCount steps. Example: an open polygon with 4
            // vertices, vindex 3, edge 2 of length 0 and edge 1 of length 5, with precision 0.01,
            // returns 1.
            int lindex = vindex;
            int i = 0;
            double edgelength = 0;

            while (edgelength < precision)
            {
                if (lindex <= 0)
                {
                    if (!IsClosed)
                        return -1;
                    lindex = VertexCount - 2;
                }
                else
                    lindex--;

                if (i == VertexCount)
                    return -1;
                i++;

                edgelength = EdgeLength(lindex);
            }

            return lindex;
        }

        // returns the closest edge with nonzero length in front of vertex
        // return -1 if no such edge exists
        public int GetFirstEdgeWithNonzeroLengthAheadOfVertex(int vindex, double precision)
        {
            // Walks forward, first checking edge vindex, the edge leaving vertex vindex. Past
            // VertexCount - 2 it wraps to 0 on a closed polygon, or returns -1 on an open one. It
            // also returns -1 after VertexCount steps.
            int lindex = vindex - 1;
            int i = 0;
            double edgelength = 0;

            while (edgelength < precision)
            {
                if (lindex >= VertexCount - 2)
                {
                    if (!IsClosed)
                        return -1;
                    lindex = 0;
                }
                else
                    lindex++;

                if (i == VertexCount)
                    return -1;
                i++;

                edgelength = EdgeLength(lindex);
            }

            return lindex;
        }

        public int GetFirstVertexIndexAtOrBeforeDistance(double distance)
        {
            // This is a linear scan that accumulates edge lengths. With edges 2 and 3 the
            // cumulative lengths are 0, 2, 5. Distance 3 passes vertex 1 and finds vertex 2 beyond
            // it, so 1 is returned. A negative distance, or one past the total length, gives -1.
            int vindex;
            double length = 0;
            for (vindex = 0; vindex < varray.Count; vindex++)
            {
                if (length == distance)
                    return vindex;
                if (length > distance)
                    return vindex - 1;

                // The guard keeps EdgeLength from being asked for the last index on an open
                // polygon, which is fatal there.
                if (vindex < varray.Count - 1 || (vindex == varray.Count - 1 && IsClosed))
                    length += EdgeLength(vindex);
            }

            return -1;
        }

        public int GetFirstVertexIndexAtOrAfterDistance(double distance)
        {
            // Returns the first vertex whose cumulative length is at least distance. With edges 2
            // and 3, distance 3 gives 2 and any distance at or below 0 gives 0. If the total
            // length falls short of distance, the result is -1.
            int vindex;
            double length = 0;
            for (vindex = 0; vindex < varray.Count; vindex++)
            {
                if (length >= distance)
                    return vindex;

                if (vindex < varray.Count - 1 || (vindex == varray.Count - 1 && IsClosed))
                    length += EdgeLength(vindex);
            }

            return -1;
        }

        public virtual void Print()
        {
            Misc.LogOutput("Polygon3D:\r\n");
            varray.Print();
        }
    }
}
