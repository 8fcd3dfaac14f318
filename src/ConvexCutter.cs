/*
 * Splits a triangle mesh along a plane into two closed meshes, one per side, but only when the
 * mesh has parts on both sides. The whole cut runs inside the constructor. GetContourEdges
 * collects one segment for each triangle the plane crosses and chains the segments into an ordered
 * loop of contour points. SetColinearVariables flags loop points that lie on a line with their two
 * neighbours. Each Create method then copies the vertices and whole triangles on its side,
 * stitches the contour to them, closes the opening with a cap, turns every face outward and copies
 * texture data from the crossed triangles.
 */
using System;
using System.Linq;

namespace MyGame
{
    /// <summary>
    /// Implements CopyPrintInterface through the two Copy overloads and Print. The result
    /// properties have private setters, so outside code cannot reassign them after construction.
    /// </summary>
    class ConvexCutter : CopyPrintInterface
    {
        /// <summary>
        /// True only when the constructor found parts of OriginalGeo on both sides of Plane within
        /// planeprecision; only then are NewGeo1 and NewGeo2 built.
        /// </summary>
        public Boolean IsOriginalGeoCut { get; private set;}

        public Geometry3D OriginalGeo { get; private set;}

        /// <summary>
        /// Half on the positive side of Plane: the original vertices with signed distance of at
        /// least -0.0001, plus the new cut points. It stays null when no cut took place.
        /// </summary>
        public Geometry3D NewGeo1 { get; private set;}

        /// <summary>
        /// Half on the negative side, built from vertices with signed distance of at most 0.0001.
        /// Vertices within 0.0001 of the plane therefore appear in both halves. It stays null when
        /// no cut took place.
        /// </summary>
        public Geometry3D NewGeo2 { get; private set;}

        public Plane3D Plane { get; private set; }

        /// <summary>
        /// Stores the inputs and cuts only if the geometry reaches both sides of the plane.
        /// planeprecision is passed only to these two side tests; the cut itself uses fixed
        /// tolerances of 1e-05 and 0.0001. A geometry that lies on one side only is left uncut.
        /// </summary>
        public ConvexCutter(Geometry3D s_geo, Plane3D s_plane, double planeprecision)
        {
            this.OriginalGeo = s_geo;
            // Both halves start null, so callers and Print can tell when a half is missing.
            this.NewGeo1 = null;
            this.NewGeo2 = null;
            this.Plane = s_plane;
            if (this.OriginalGeo.IsPartlyOnPositiveSideOfPlane(this.Plane, planeprecision) &&
                this.OriginalGeo.IsPartlyOnNegativeSideOfPlane(this.Plane, planeprecision))
            {
                this.IsOriginalGeoCut = true;
                this.CutGeometryWithPlane();
            }
            else
            {
                this.IsOriginalGeoCut = false;
            }
        }

        /// <summary>
        /// Takes the source's OriginalGeo reference and builds a new Plane3D from the source plane.
        /// It does not call CutGeometryWithPlane.
        /// </summary>
        public ConvexCutter(ConvexCutter s_convexcutter)
        {
            this.OriginalGeo = s_convexcutter.OriginalGeo;
            this.Plane = new Plane3D(s_convexcutter.Plane);
        }

        /// <summary>
        /// Both Copy overloads build a new instance through the copy constructor; they differ only
        /// in the declared type of the out parameter.
        /// </summary>
        public virtual void Copy(out object copy)
        {
            copy = new ConvexCutter(this);
        }

        public virtual void Copy(out ConvexCutter copy)
        {
            copy = new ConvexCutter(this);
        }

        /// <summary>
        /// Logs a header, then the original geometry, each half that exists, and the plane, in that
        /// order. The null checks keep an uncut instance printable.
        /// </summary>
        public virtual void Print()
        {
            Misc.LogOutput("ConvexCutter:\r\n");
            this.OriginalGeo.Print();
            if (this.NewGeo1 != null) this.NewGeo1.Print();
            if (this.NewGeo2 != null) this.NewGeo2.Print();
            this.Plane.Print();
        }

        /// <summary>
        /// Runs four steps in a fixed order. The contour must already be an ordered closed loop
        /// when SetColinearVariables looks at each point's previous and next entries, and both
        /// Create methods read the IsColinear flags set there. The two Create calls write different
        /// properties and do not read each other's output.
        /// </summary>
        private void CutGeometryWithPlane()
        {
            //cutting a geometry results in two new geometries
  
            MyList<Int32> cuttriangleindex;
            MyList<ContourVertex> contourvertexlist;
            this.GetContourEdges(out contourvertexlist, out cuttriangleindex);
            this.SetColinearVariables(contourvertexlist);
            this.CreateNewGeometryOnPositiveSide(contourvertexlist, cuttriangleindex);
            this.CreateNewGeometryOnNegativeSide(contourvertexlist, cuttriangleindex);
        }

        /// <summary>
        /// Builds the cut outline. Each triangle the plane crosses adds exactly two ContourVertex
        /// records, which form one segment, and adds its own index to cuttriangleindex. A record
        /// holds the cut point and two OriginalGeo vertex indices: VneighbourPlus for the corner on
        /// the positive side and VneighbourMin for the other. When the point is an existing corner
        /// lying on the plane, both indices name that corner. The segments are then chained into
        /// one ordered loop.
        /// </summary>
        private void GetContourEdges(out MyList<ContourVertex> contourvertexlist, out MyList<Int32> cuttriangleindex)
        {
            contourvertexlist = new MyList<ContourVertex>();
            cuttriangleindex = new MyList<Int32>();
            for (Int32 i = 0; i < this.OriginalGeo.TriangleCount; i++)
            {
                Int32 v1index;
                Int32 v2index;
                Int32 v3index;
                // These indices point into OriginalGeo's vertex list and are stored in the
                // records, so the Create methods can map them into the new geometries; v1 to v3
                // are the matching positions.
                this.OriginalGeo.TriangleIndices(i, out v1index, out v2index, out v3index);
                Vector3D v1 = this.OriginalGeo.Triangle(i).V1;
                Vector3D v2 = this.OriginalGeo.Triangle(i).V2;
                Vector3D v3 = this.OriginalGeo.Triangle(i).V3;

                // The distance checks below pair edge1 with v1 and v2, edge2 with v2 and v3, and
                // edge3 with v3 and v1, so each edge runs between those corners.
                Line3D edge1, edge2, edge3;
                edge1 = this.OriginalGeo.Triangle(i).Edge1;
                edge2 = this.OriginalGeo.Triangle(i).Edge2;
                edge3 = this.OriginalGeo.Triangle(i).Edge3;
                Vector3D vertex1 = null;
                Vector3D vertex2 = null;
                double p;
                // Both MyMath.MMP precision fields are set to zero for every triangle, before the
                // intersection tests that follow.
                MyMath.MMP.precisionIntersectionPLS = 0;
                MyMath.MMP.precisionIntersectionPL = 0;
                // The cases are tried in order and the first match wins. The first three cover a
                // plane that crosses two edges at interior points. A point closer than 1e-05 to
                // either end of its edge rejects the case, so a plane that passes through a corner
                // falls through to the corner cases further down.
                if (MyMath.IntersectionPLS(this.Plane, edge1, out vertex1, out p) &&
                    MyMath.IntersectionPLS(this.Plane, edge2, out vertex2, out p) &&
                    MyMath.DistanceVV(vertex1, v1) > 1e-05 &&
                    MyMath.DistanceVV(vertex1, v2) > 1e-05 &&
                    MyMath.DistanceVV(vertex2, v2) > 1e-05 &&
                    MyMath.DistanceVV(vertex2, v3) > 1e-05)
                {//cut edge1 and edge2
                    // The corner with positive signed distance becomes VneighbourPlus; if v1 is
                    // not positive, v2 is taken as the positive end. For example, distances of -2
                    // for v1 and 3 for v2 give the point on edge1 Plus = v2index and Min =
                    // v1index.
                    if (MyMath.DistancePV(this.Plane, v1) > 0)
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v1index;
                        contourvertexlist[index].VneighbourMin = v2index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    else
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v2index;
                        contourvertexlist[index].VneighbourMin = v1index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    // The same rule applies to the point on edge2, whose ends are v2 and v3.
                    if (MyMath.DistancePV(this.Plane, v2) > 0)
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v2index;
                        contourvertexlist[index].VneighbourMin = v3index;
                        contourvertexlist[index].NewContourVertex = vertex2;
                    }
                    else
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v3index;
                        contourvertexlist[index].VneighbourMin = v2index;
                        contourvertexlist[index].NewContourVertex = vertex2;
                    }
                    // Recorded so that the Create methods can later look up texture data for
                    // generated triangles lying inside this triangle.
                    cuttriangleindex.Add(i);
                }
                else
                    if (MyMath.IntersectionPLS(this.Plane, edge2, out vertex1, out p) &&
                        MyMath.IntersectionPLS(this.Plane, edge3, out vertex2, out p) &&
                        MyMath.DistanceVV(vertex1, v2) > 1e-05 &&
                        MyMath.DistanceVV(vertex1, v3) > 1e-05 &&
                        MyMath.DistanceVV(vertex2, v1) > 1e-05 &&
                        MyMath.DistanceVV(vertex2, v3) > 1e-05)
                {//cut edge2 and edge3 
                    // The previous case rotated by one corner: vertex1 lies on edge2 (v2 to v3)
                    // and vertex2 on edge3 (v3 to v1).
                    if (MyMath.DistancePV(this.Plane, v2) > 0)
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v2index;
                        contourvertexlist[index].VneighbourMin = v3index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    else
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v3index;
                        contourvertexlist[index].VneighbourMin = v2index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    if (MyMath.DistancePV(this.Plane, v3) > 0)
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v3index;
                        contourvertexlist[index].VneighbourMin = v1index;
                        contourvertexlist[index].NewContourVertex = vertex2;
                    }
                    else
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v1index;
                        contourvertexlist[index].VneighbourMin = v3index;
                        contourvertexlist[index].NewContourVertex = vertex2;
                    }
                    cuttriangleindex.Add(i);
                }
                else
                    if (MyMath.IntersectionPLS(this.Plane, edge3, out vertex1, out p) &&
                        MyMath.IntersectionPLS(this.Plane, edge1, out vertex2, out p) &&
                        MyMath.DistanceVV(vertex1, v1) > 1e-05 &&
                        MyMath.DistanceVV(vertex1, v3) > 1e-05 &&
                        MyMath.DistanceVV(vertex2, v1) > 1e-05 &&
                        MyMath.DistanceVV(vertex2, v2) > 1e-05)
                {//cut edge3 and edge1
                    // Rotated once more: vertex1 lies on edge3 (v3 to v1) and vertex2 on edge1 (v1
                    // to v2).
                    if (MyMath.DistancePV(this.Plane, v3) > 0)
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v3index;
                        contourvertexlist[index].VneighbourMin = v1index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    else
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v1index;
                        contourvertexlist[index].VneighbourMin = v3index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    if (MyMath.DistancePV(this.Plane, v1) > 0)
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v1index;
                        contourvertexlist[index].VneighbourMin = v2index;
                        contourvertexlist[index].NewContourVertex = vertex2;
                    }
                    else
                    {
                        Int32 index;
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v2index;
                        contourvertexlist[index].VneighbourMin = v1index;
                        contourvertexlist[index].NewContourVertex = vertex2;
                    }
                    cuttriangleindex.Add(i);
                }
                else
                    if (MyMath.AbsoluteValue(MyMath.DistancePV(this.Plane, v1)) < 1e-05 &&
                        MyMath.IntersectionPLS(this.Plane, edge2, out vertex1, out p) &&
                        MyMath.DistanceVV(vertex1, v2) > 1e-05 &&
                        MyMath.DistanceVV(vertex1, v3) > 1e-05)
                {//v1 on the plane, cut edge2
                    // Corner v1 lies within 1e-05 of the plane and edge2 is crossed at an interior
                    // point, so the segment runs from v1 to that point. v1 is recorded with Plus
                    // and Min both set to v1index. The Create methods read this as an existing
                    // vertex that needs no new copy.
                    Int32 index;
                    index = contourvertexlist.Add(new ContourVertex());
                    contourvertexlist[index].VneighbourPlus = v1index;
                    contourvertexlist[index].VneighbourMin = v1index;
                    contourvertexlist[index].NewContourVertex = new Vector3D(v1);
                    if (MyMath.DistancePV(this.Plane, v2) > 0)
                    {
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v2index;
                        contourvertexlist[index].VneighbourMin = v3index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    else
                    {
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v3index;
                        contourvertexlist[index].VneighbourMin = v2index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    cuttriangleindex.Add(i);
                }
                else
                    if (MyMath.AbsoluteValue(MyMath.DistancePV(this.Plane, v2)) < 1e-05 &&
                        MyMath.IntersectionPLS(this.Plane, edge3, out vertex1, out p) &&
                        MyMath.DistanceVV(vertex1, v1) > 1e-05 &&
                        MyMath.DistanceVV(vertex1, v3) > 1e-05)
                {//v2 on the plane, cut edge3
                    // Same pattern rotated: v2 lies on the plane and edge3 (v3 to v1) is crossed
                    // at an interior point.
                    Int32 index;
                    index = contourvertexlist.Add(new ContourVertex());
                    contourvertexlist[index].VneighbourPlus = v2index;
                    contourvertexlist[index].VneighbourMin = v2index;
                    contourvertexlist[index].NewContourVertex = new Vector3D(v2);
                    if (MyMath.DistancePV(this.Plane, v1) > 0)
                    {
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v1index;
                        contourvertexlist[index].VneighbourMin = v3index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    else
                    {
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v3index;
                        contourvertexlist[index].VneighbourMin = v1index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    cuttriangleindex.Add(i);
                }
                else
                    if (MyMath.AbsoluteValue(MyMath.DistancePV(this.Plane, v3)) < 1e-05 &&
                        MyMath.IntersectionPLS(this.Plane, edge1, out vertex1, out p) &&
                        MyMath.DistanceVV(vertex1, v1) > 1e-05 &&
                        MyMath.DistanceVV(vertex1, v2) > 1e-05)
                {//v3 on the plane, cut edge1
                    // Same pattern: v3 lies on the plane and edge1 (v1 to v2) is crossed at an
                    // interior point.
                    Int32 index;
                    index = contourvertexlist.Add(new ContourVertex());
                    contourvertexlist[index].VneighbourPlus = v3index;
                    contourvertexlist[index].VneighbourMin = v3index;
                    contourvertexlist[index].NewContourVertex = new Vector3D(v3);
                    if (MyMath.DistancePV(this.Plane, v1) > 0)
                    {
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v1index;
                        contourvertexlist[index].VneighbourMin = v2index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    else
                    {
                        index = contourvertexlist.Add(new ContourVertex());
                        contourvertexlist[index].VneighbourPlus = v2index;
                        contourvertexlist[index].VneighbourMin = v1index;
                        contourvertexlist[index].NewContourVertex = vertex1;
                    }
                    cuttriangleindex.Add(i);
                }
                else
                    if (MyMath.AbsoluteValue(MyMath.DistancePV(this.Plane, v1)) < 1e-05 &&
                        MyMath.AbsoluteValue(MyMath.DistancePV(this.Plane, v2)) < 1e-05)
                {//intersection is an edge
                    // Two corners lie within 1e-05 of the plane, so the segment is the edge
                    // between them and both ends are recorded as existing vertices. A triangle
                    // with one corner on the plane and no crossed edge matches none of the cases
                    // and adds nothing.
                    Int32 index;
                    index = contourvertexlist.Add(new ContourVertex());
                    contourvertexlist[index].VneighbourPlus = v1index;
                    contourvertexlist[index].VneighbourMin = v1index;
                    contourvertexlist[index].NewContourVertex = new Vector3D(v1);

                    index = contourvertexlist.Add(new ContourVertex());
                    contourvertexlist[index].VneighbourPlus = v2index;
                    contourvertexlist[index].VneighbourMin = v2index;
                    contourvertexlist[index].NewContourVertex = new Vector3D(v2);
                    cuttriangleindex.Add(i);
                }
                else
                    if (MyMath.AbsoluteValue(MyMath.DistancePV(this.Plane, v2)) < 1e-05 &&
                        MyMath.AbsoluteValue(MyMath.DistancePV(this.Plane, v3)) < 1e-05)
                {//intersection is an edge
                    // Same as the previous case, for the edge between v2 and v3.
                    Int32 index;
                    index = contourvertexlist.Add(new ContourVertex());
                    contourvertexlist[index].VneighbourPlus = v2index;
                    contourvertexlist[index].VneighbourMin = v2index;
                    contourvertexlist[index].NewContourVertex = new Vector3D(v2);

                    index = contourvertexlist.Add(new ContourVertex());
                    contourvertexlist[index].VneighbourPlus = v3index;
                    contourvertexlist[index].VneighbourMin = v3index;
                    contourvertexlist[index].NewContourVertex = new Vector3D(v3);
                    cuttriangleindex.Add(i);
                }
                else
                    if (MyMath.AbsoluteValue(MyMath.DistancePV(this.Plane, v1)) < 1e-05 &&
                        MyMath.AbsoluteValue(MyMath.DistancePV(this.Plane, v3)) < 1e-05)
                {//intersection is an edge
                    // Same as the previous case, for the edge between v1 and v3.
                    Int32 index;
                    index = contourvertexlist.Add(new ContourVertex());
                    contourvertexlist[index].VneighbourPlus = v1index;
                    contourvertexlist[index].VneighbourMin = v1index;
                    contourvertexlist[index].NewContourVertex = new Vector3D(v1);

                    index = contourvertexlist.Add(new ContourVertex());
                    contourvertexlist[index].VneighbourPlus = v3index;
                    contourvertexlist[index].VneighbourMin = v3index;
                    contourvertexlist[index].NewContourVertex = new Vector3D(v3);
                    cuttriangleindex.Add(i);
                }
            }
            //it is important to make a contour around the cut sequentially
            MyList<ContourVertex> templist = new MyList<ContourVertex>();
            // The first segment seeds the loop, and the rest stay in contourvertexlist as
            // consecutive pairs. This indexing needs at least two records, which means at least
            // one crossing triangle.
            templist.Add(contourvertexlist[0]);
            templist.Add(contourvertexlist[1]);
            contourvertexlist.RemoveAt(0);
            contourvertexlist.RemoveAt(0);
            // Searches for a pair that shares an end with the loop's last point. Stepping i by 2
            // stays aligned to pair starts, because records are always added and removed two at a
            // time.
            for (Int32 i = 0; i < contourvertexlist.Count; i += 2)
            {
                // A pair stored as (last, other) appends its other end, unless that end equals the
                // point before last, which would retrace the segment just added. The matched pair
                // is removed, and i is set to -2 so the increment restarts the scan at 0. Example:
                // seed [A,B] with remaining pairs (C,B), (C,D) and (D,A) appends C from the
                // reversed pair, then D, then A. The scan stops because A equals the first point.
                if (contourvertexlist[i].Equals(templist.LastItem) &&
                    !contourvertexlist[i + 1].Equals(templist[templist.Count - 2]))
                {
                    templist.Add(contourvertexlist[i + 1]);
                    contourvertexlist.RemoveAt(i);
                    contourvertexlist.RemoveAt(i);
                    i = -2;
                    if (templist.LastItem.Equals(templist[0])) break;
                }
                else
                    if (contourvertexlist[i + 1].Equals(templist.LastItem) &&
                        !contourvertexlist[i].Equals(templist[templist.Count - 2]))
                    {
                        // Same rule for a pair stored in reverse order, as (other, last).
                        templist.Add(contourvertexlist[i]);
                        contourvertexlist.RemoveAt(i);
                        contourvertexlist.RemoveAt(i);
                        i = -2;
                        if (templist.LastItem.Equals(templist[0])) break;
                    }
            }
            // The closing point repeats the first, so it is dropped and every loop point appears
            // once: [A,B,C,D,A] becomes [A,B,C,D]. The ordered loop replaces the caller's list
            // through the out parameter.
            templist.RemoveLast();
            templist.Copy(out contourvertexlist);
        }

        /// <summary>
        /// Flags each loop point whose triangle with its previous and next loop neighbours is
        /// colinear, wrapping at both ends. With 4 points, index 0 uses 3 and 1, and index 3 uses 2
        /// and 0. Flagged points stay in the list, but the Create methods give them no vertex,
        /// start no patch at them and leave them out of the cap.
        /// </summary>
        private void SetColinearVariables(MyList<ContourVertex> contourvertexlist)
        {
            for (Int32 index = 0; index < contourvertexlist.Count; index++)
            {
                Int32 i0 = (index + contourvertexlist.Count - 1) % contourvertexlist.Count;
                Int32 i1 = (index + 1) % contourvertexlist.Count;
                contourvertexlist[index].IsColinear = new Triangle3D(
                    contourvertexlist[index].NewContourVertex, 
                    contourvertexlist[i0].NewContourVertex,
                    contourvertexlist[i1].NewContourVertex).IsColinear;

            }
        }

        /// <summary>
        /// Builds NewGeo1 from everything on the positive side. It copies the kept vertices and
        /// records their new indices, adds the new cut points, and copies whole positive triangles.
        /// It then fills the strip between the contour and the kept vertices, caps the opening and
        /// orients all faces. Finally it gives the generated triangles attributes and texture
        /// coordinates from the crossed triangles they lie in, and copies the material sets.
        /// </summary>
        private void CreateNewGeometryOnPositiveSide(MyList<ContourVertex> contourvertexlist, MyList<Int32> cuttriangleindex)
        {
            this.NewGeo1 = new Geometry3D();

            // Maps an OriginalGeo vertex index to its index in NewGeo1. Only entries for kept
            // vertices are assigned, and the contour records' neighbour indices are looked up
            // here.
            MyArray<Int32> origgeoindex2newgeoindex = new MyArray<Int32>(this.OriginalGeo.VertexCount);
            for (Int32 index = 0; index < this.OriginalGeo.VertexCount; index++)
            {
                // The -0.0001 tolerance keeps vertices on or just below the plane. A corner
                // recorded as on the plane lies within 1e-05 of it, so it always gets an entry
                // here.
                if (MyMath.DistancePV(this.Plane, this.OriginalGeo.Vertex(index)) >= -0.0001)
                {
                    origgeoindex2newgeoindex[index] = this.NewGeo1.VertexCount;
                    this.NewGeo1.AddVertex(new Vector3D(this.OriginalGeo.Vertex(index)));
                }
            }
            
            // Maps a loop position to the NewGeo1 index of its new point. Only positions that are
            // not colinear and hold a new point (Plus differing from Min) get an entry; on-plane
            // corners reuse their existing copy.
            MyArray<Int32> newvertexindex2newgeoindex = new MyArray<Int32>(contourvertexlist.Count);
            for (Int32 index = 0; index < contourvertexlist.Count; index++)
            {
                if (!contourvertexlist[index].IsColinear && contourvertexlist[index].VneighbourPlus != contourvertexlist[index].VneighbourMin)
                {
                    newvertexindex2newgeoindex[index] = this.NewGeo1.VertexCount;
                    this.NewGeo1.AddVertex(new Vector3D(contourvertexlist[index].NewContourVertex));
                }
            }

            // A triangle is copied whole, with its attribute and texture coordinates, only if all
            // three corners pass the same tolerance. Crossed triangles fail this test and are
            // rebuilt by the patches below.
            for (Int32 index = 0; index < this.OriginalGeo.TriangleCount; index++)
            {
                if (MyMath.DistancePV(this.Plane, this.OriginalGeo.Triangle(index).V1) >= -0.0001 &&
                    MyMath.DistancePV(this.Plane, this.OriginalGeo.Triangle(index).V2) >= -0.0001 &&
                    MyMath.DistancePV(this.Plane, this.OriginalGeo.Triangle(index).V3) >= -0.0001)
                {
                    Int32 v1index;
                    Int32 v2index;
                    Int32 v3index;
                    this.OriginalGeo.TriangleIndices(index, out v1index, out v2index, out v3index);
                    Int32 attributeindex = this.OriginalGeo.TriangleAttributeIndex(index);
                    Vector2D t1 = this.OriginalGeo.TriangleTextureCoordinates(index, 0);
                    Vector2D t2 = this.OriginalGeo.TriangleTextureCoordinates(index, 1);
                    Vector2D t3 = this.OriginalGeo.TriangleTextureCoordinates(index, 2);
                    this.NewGeo1.AddTriangle(
                        origgeoindex2newgeoindex[v1index],
                        origgeoindex2newgeoindex[v2index],
                        origgeoindex2newgeoindex[v3index],
                        attributeindex,
                        t1, t2, t3);
                }
            }

            // Triangles from this index on are generated ones, and only they get attributes and
            // texture coordinates assigned later.
            Int32 newstart = this.NewGeo1.TriangleCount;

            //establish neighbours
            {
                // Walks the loop once, starting at its first non-colinear point. For each such
                // point it builds a polygon from three parts. First comes the point itself, as its
                // new copy or as the on-plane corner. Next come the positive neighbours of every
                // loop point up to and including the next non-colinear point, with consecutive
                // duplicates dropped. Last comes that next point, if it is new. The polygon is
                // fan-triangulated, and vstart lets the walk stop after wrapping around.
                Int32 vstart = -1;
                for (Int32 index = 0; index < contourvertexlist.Count; index++)
                {
                    if (index == vstart) break;
                    if (!contourvertexlist[index].IsColinear)
                    {
                        if (vstart == -1) vstart = index;
                        MyList<Int32> localcontour = new MyList<Int32>();
                        if (contourvertexlist[index].VneighbourPlus != contourvertexlist[index].VneighbourMin)
                            localcontour.Add(newvertexindex2newgeoindex[index]);
                        else localcontour.Add(origgeoindex2newgeoindex[contourvertexlist[index].VneighbourPlus]);
                        if (localcontour.LastItem != origgeoindex2newgeoindex[contourvertexlist[index].VneighbourPlus])
                            localcontour.Add(origgeoindex2newgeoindex[contourvertexlist[index].VneighbourPlus]);
                        // Advances with wraparound through colinear points. The loop ends at the
                        // next non-colinear point, whose positive neighbour was added on the last
                        // pass.
                        do
                        {
                            index = index + 1;
                            if (index == contourvertexlist.Count) index = 0;
                            if (localcontour.LastItem != origgeoindex2newgeoindex[contourvertexlist[index].VneighbourPlus])
                                localcontour.Add(origgeoindex2newgeoindex[contourvertexlist[index].VneighbourPlus]);
                        } while (contourvertexlist[index].IsColinear);
                        if (contourvertexlist[index].VneighbourPlus != contourvertexlist[index].VneighbourMin)
                            localcontour.Add(newvertexindex2newgeoindex[index]);
                        // Example: consecutive new points A and B with positive neighbours 5 and 7
                        // give [A,5,7,B], which becomes triangles (A,5,7) and (A,7,B). If both
                        // share neighbour 5, the list is [A,5,B] and gives a single triangle.
                        this.SubRoutine_CreatePatchOfTriangles(this.NewGeo1, localcontour);
                        // Steps back one, so the for loop's increment lands on the non-colinear
                        // point just reached and makes it the start of the next patch. If the walk
                        // wrapped to 0, index becomes -1 and the increment gives 0, which ends the
                        // loop when vstart is 0.
                        index--;
                    }
                }
            }

            //create cut surface
            {
                // The cap takes all non-colinear loop points in loop order, as new points or
                // on-plane corners, and fan-triangulates them from the first one. A fan covers the
                // outline only when the outline is convex and its points run in order, which is
                // why the loop had to be chained in order.
                MyList<Int32> localcontour = new MyList<Int32>();
                for (Int32 index = 0; index < contourvertexlist.Count; index++)
                {
                    if (!contourvertexlist[index].IsColinear)
                    {
                        if (contourvertexlist[index].VneighbourPlus != contourvertexlist[index].VneighbourMin)
                            localcontour.Add(newvertexindex2newgeoindex[index]);
                        else localcontour.Add(origgeoindex2newgeoindex[contourvertexlist[index].VneighbourPlus]);
                    }
                }
                this.SubRoutine_CreatePatchOfTriangles(this.NewGeo1, localcontour);
            }
            // Patches and cap get whatever winding their index order gives, so orientation is set
            // here for every triangle, the copied ones included.
            this.LetAllTrianglesFaceAwayFromCentroid(this.NewGeo1);

            Int32 indexoriginaltriangle;
            Vector3D trianglecentroid;
            // For each generated triangle, finds the first crossed triangle that contains the
            // generated triangle's centroid. The centroid must lie within 0.0001 of that
            // triangle's plane, with coordinates x and y between -0.0001 and 1.0001 and x + y at
            // most 1.0001. A generated triangle that matches none keeps attribute 0 and the zero
            // texture coordinates given by SubRoutine_CreatePatchOfTriangles.
            for (Int32 i = newstart; i < this.NewGeo1.TriangleCount; i++)
            {
                trianglecentroid = this.NewGeo1.Triangle(i).Centroid;
                for (Int32 i2 = 0; i2 < cuttriangleindex.Count; i2++)
                {
                    indexoriginaltriangle = cuttriangleindex[i2];
                    Vector2D coordinates = MyMath.GetTriangleCoordinates(this.OriginalGeo.Triangle(indexoriginaltriangle), trianglecentroid);
                    if (MyMath.AbsoluteValue(MyMath.DistancePV(this.OriginalGeo.Triangle(indexoriginaltriangle).Plane, trianglecentroid)) < 0.0001 &&
                        coordinates.x >= -0.0001 && coordinates.x <= 1.0001 &&
                        coordinates.y >= -0.0001 && coordinates.y <= 1.0001 &&
                        coordinates.x + coordinates.y <= 1.0001)
                    {
                        this.NewGeo1.SetTriangleAttributeIndex(i, this.OriginalGeo.TriangleAttributeIndex(indexoriginaltriangle));
                        Vector2D p0 = this.OriginalGeo.TriangleTextureCoordinates(indexoriginaltriangle, 0);
                        Vector2D p1 = this.OriginalGeo.TriangleTextureCoordinates(indexoriginaltriangle, 1);
                        Vector2D p2 = this.OriginalGeo.TriangleTextureCoordinates(indexoriginaltriangle, 2);
                        if ((p0.x != 0 || p0.y != 0 || p1.x != 0 || p1.y != 0)) { Misc.AddNewElapsedTime(0); }
                        // VIndex is read at 3*i, 3*i+1 and 3*i+2, the three corner slots of
                        // triangle i.
                        Int32 index0 = this.NewGeo1.VIndex(3 * i + 0);
                        Int32 index1 = this.NewGeo1.VIndex(3 * i + 1);
                        Int32 index2 = this.NewGeo1.VIndex(3 * i + 2);

                        // Each corner's texture coordinate is interpolated over the crossed
                        // triangle as p0 + k.x*(p1 - p0) + k.y*(p2 - p0). Example: p0 = (0,0), p1
                        // = (1,0), p2 = (0,1) and k = (0.25,0.5) give (0.25,0.5).
                        Vector2D k0 = MyMath.GetTriangleCoordinates(this.OriginalGeo.Triangle(indexoriginaltriangle), this.NewGeo1.Vertex(index0));
                        this.NewGeo1.SetTriangleTextureCoordinates(new Vector2D(p0.x + k0.x * (p1.x - p0.x) + k0.y * (p2.x - p0.x), p0.y + k0.x * (p1.y - p0.y) + k0.y * (p2.y - p0.y)), i, 0);

                        Vector2D k1 = MyMath.GetTriangleCoordinates(this.OriginalGeo.Triangle(indexoriginaltriangle), this.NewGeo1.Vertex(index1));
                        this.NewGeo1.SetTriangleTextureCoordinates(new Vector2D(p0.x + k1.x * (p1.x - p0.x) + k1.y * (p2.x - p0.x), p0.y + k1.x * (p1.y - p0.y) + k1.y * (p2.y - p0.y)), i, 1);

                        Vector2D k2 = MyMath.GetTriangleCoordinates(this.OriginalGeo.Triangle(indexoriginaltriangle), this.NewGeo1.Vertex(index2));
                        this.NewGeo1.SetTriangleTextureCoordinates(new Vector2D(p0.x + k2.x * (p1.x - p0.x) + k2.y * (p2.x - p0.x), p0.y + k2.x * (p1.y - p0.y) + k2.y * (p2.y - p0.y)), i, 2);
                        // Only the first matching crossed triangle is used; later entries in
                        // cuttriangleindex are not checked.
                        break;
                    }
                }
            }
            // Each half gets its own MaterialSet objects, each built from one of the original's
            // sets, in the same order.
            for (Int32 i = 0; i < this.OriginalGeo.MaterialSetCount; i++)
            {
                this.NewGeo1.AddMaterialSet(new MaterialSet(this.OriginalGeo.GetMaterialSet(i)));
            }
        }

        /// <summary>
        /// Mirror of CreateNewGeometryOnPositiveSide for NewGeo2. Vertices and whole triangles are
        /// kept when their signed distance is at most 0.0001, and the strip uses VneighbourMin in
        /// place of VneighbourPlus. The new cut points and the vertices within 0.0001 of the plane
        /// are therefore copied into both halves.
        /// </summary>
        private void CreateNewGeometryOnNegativeSide(MyList<ContourVertex> contourvertexlist, MyList<Int32> cuttriangleindex)
        {
            this.NewGeo2 = new Geometry3D();

            MyArray<Int32> origgeoindex2newgeoindex = new MyArray<Int32>(this.OriginalGeo.VertexCount);
            for (Int32 index = 0; index < this.OriginalGeo.VertexCount; index++)
            {
                // The +0.0001 tolerance keeps the on-plane corners, whose Min indices are looked
                // up below.
                if (MyMath.DistancePV(this.Plane, this.OriginalGeo.Vertex(index)) <= 0.0001)
                {
                    origgeoindex2newgeoindex[index] = this.NewGeo2.VertexCount;
                    this.NewGeo2.AddVertex(new Vector3D(this.OriginalGeo.Vertex(index)));
                }
            }
            
            MyArray<Int32> newvertexindex2newgeoindex = new MyArray<Int32>(contourvertexlist.Count);
            for (Int32 index = 0; index < contourvertexlist.Count; index++)
            {
                if (!contourvertexlist[index].IsColinear && contourvertexlist[index].VneighbourPlus != contourvertexlist[index].VneighbourMin)
                {
                    newvertexindex2newgeoindex[index] = this.NewGeo2.VertexCount;
                    this.NewGeo2.AddVertex(new Vector3D(contourvertexlist[index].NewContourVertex));
                }
            }

            for (Int32 index = 0; index < this.OriginalGeo.TriangleCount; index++)
            {
                // A triangle is copied whole only when all corners pass the negative-side
                // tolerance; triangles with a corner further than 0.0001 on the positive side are
                // rebuilt by the patches.
                if (MyMath.DistancePV(this.Plane, this.OriginalGeo.Triangle(index).V1) <= 0.0001 &&
                    MyMath.DistancePV(this.Plane, this.OriginalGeo.Triangle(index).V2) <= 0.0001 &&
                    MyMath.DistancePV(this.Plane, this.OriginalGeo.Triangle(index).V3) <= 0.0001)
                {
                    Int32 v1index;
                    Int32 v2index;
                    Int32 v3index;
                    this.OriginalGeo.TriangleIndices(index, out v1index, out v2index, out v3index);
                    Int32 attributeindex = this.OriginalGeo.TriangleAttributeIndex(index);
                    Vector2D t1 = this.OriginalGeo.TriangleTextureCoordinates(index, 0);
                    Vector2D t2 = this.OriginalGeo.TriangleTextureCoordinates(index, 1);
                    Vector2D t3 = this.OriginalGeo.TriangleTextureCoordinates(index, 2);
                    this.NewGeo2.AddTriangle(
                        origgeoindex2newgeoindex[v1index],
                        origgeoindex2newgeoindex[v2index],
                        origgeoindex2newgeoindex[v3index],
                        attributeindex,
                        t1, t2, t3);
                }
            }

            Int32 newstart = this.NewGeo2.TriangleCount;

            //establish neighbours
            {
                // Same walk as for the positive half, but it collects the negative neighbours
                // (VneighbourMin) between consecutive non-colinear loop points.
                Int32 vstart = -1;
                for (Int32 index = 0; index < contourvertexlist.Count; index++)
                {
                    if (index == vstart) break;
                    if (!contourvertexlist[index].IsColinear)
                    {
                        if (vstart == -1) vstart = index;
                        MyList<Int32> localcontour = new MyList<Int32>();
                        if (contourvertexlist[index].VneighbourPlus != contourvertexlist[index].VneighbourMin)
                            localcontour.Add(newvertexindex2newgeoindex[index]);
                        else localcontour.Add(origgeoindex2newgeoindex[contourvertexlist[index].VneighbourMin]);
                        if (localcontour.LastItem != origgeoindex2newgeoindex[contourvertexlist[index].VneighbourMin])
                            localcontour.Add(origgeoindex2newgeoindex[contourvertexlist[index].VneighbourMin]);
                        do
                        {
                            index = index + 1;
                            if (index == contourvertexlist.Count) index = 0;
                            if (localcontour.LastItem != origgeoindex2newgeoindex[contourvertexlist[index].VneighbourMin])
                                localcontour.Add(origgeoindex2newgeoindex[contourvertexlist[index].VneighbourMin]);
                        } while (contourvertexlist[index].IsColinear);
                        if (contourvertexlist[index].VneighbourPlus != contourvertexlist[index].VneighbourMin)
                            localcontour.Add(newvertexindex2newgeoindex[index]);
                        this.SubRoutine_CreatePatchOfTriangles(this.NewGeo2, localcontour);
                        // Steps back so the non-colinear point just reached starts the next patch.
                        index--;
                    }
                }
            }

            //create cut surface
            {
                // Uses the same points as NewGeo1's cap; the orientation step below turns it to
                // face away from NewGeo2's centroid.
                MyList<Int32> localcontour = new MyList<Int32>();
                for (Int32 index = 0; index < contourvertexlist.Count; index++)
                {
                    if (!contourvertexlist[index].IsColinear)
                    {
                        if (contourvertexlist[index].VneighbourPlus != contourvertexlist[index].VneighbourMin)
                            localcontour.Add(newvertexindex2newgeoindex[index]);
                        else localcontour.Add(origgeoindex2newgeoindex[contourvertexlist[index].VneighbourMin]);
                    }
                }
                this.SubRoutine_CreatePatchOfTriangles(this.NewGeo2, localcontour);
            }
            this.LetAllTrianglesFaceAwayFromCentroid(this.NewGeo2);

            Int32 indexoriginaltriangle;
            Vector3D trianglecentroid;
            // Same search as for NewGeo1: the first crossed triangle that contains the centroid
            // supplies the attribute and the interpolated texture coordinates.
            for (Int32 i = newstart; i < this.NewGeo2.TriangleCount; i++)
            {
                trianglecentroid = this.NewGeo2.Triangle(i).Centroid;
                for (Int32 i2 = 0; i2 < cuttriangleindex.Count; i2++)
                {
                    indexoriginaltriangle = cuttriangleindex[i2];
                    Vector2D coordinates = MyMath.GetTriangleCoordinates(this.OriginalGeo.Triangle(indexoriginaltriangle), trianglecentroid);
                    if (MyMath.AbsoluteValue(MyMath.DistancePV(this.OriginalGeo.Triangle(indexoriginaltriangle).Plane, trianglecentroid)) < 0.0001 &&
                        coordinates.x >= -0.0001 && coordinates.x <= 1.0001 &&
                        coordinates.y >= -0.0001 && coordinates.y <= 1.0001 &&
                        coordinates.x + coordinates.y <= 1.0001)
                    {
                        this.NewGeo2.SetTriangleAttributeIndex(i, this.OriginalGeo.TriangleAttributeIndex(indexoriginaltriangle));
                        Vector2D p0 = this.OriginalGeo.TriangleTextureCoordinates(indexoriginaltriangle, 0);
                        Vector2D p1 = this.OriginalGeo.TriangleTextureCoordinates(indexoriginaltriangle, 1);
                        Vector2D p2 = this.OriginalGeo.TriangleTextureCoordinates(indexoriginaltriangle, 2);
                        if ((p0.x != 0 || p0.y != 0 || p1.x != 0 || p1.y != 0)) { Misc.AddNewElapsedTime(0); }
                        Int32 index0 = this.NewGeo2.VIndex(3 * i + 0);
                        Int32 index1 = this.NewGeo2.VIndex(3 * i + 1);
                        Int32 index2 = this.NewGeo2.VIndex(3 * i + 2);

                        Vector2D k0 = MyMath.GetTriangleCoordinates(this.OriginalGeo.Triangle(indexoriginaltriangle), this.NewGeo2.Vertex(index0));
                        this.NewGeo2.SetTriangleTextureCoordinates(new Vector2D(p0.x + k0.x * (p1.x - p0.x) + k0.y * (p2.x - p0.x), p0.y + k0.x * (p1.y - p0.y) + k0.y * (p2.y - p0.y)), i, 0);

                        Vector2D k1 = MyMath.GetTriangleCoordinates(this.OriginalGeo.Triangle(indexoriginaltriangle), this.NewGeo2.Vertex(index1));
                        this.NewGeo2.SetTriangleTextureCoordinates(new Vector2D(p0.x + k1.x * (p1.x - p0.x) + k1.y * (p2.x - p0.x), p0.y + k1.x * (p1.y - p0.y) + k1.y * (p2.y - p0.y)), i, 1);

                        Vector2D k2 = MyMath.GetTriangleCoordinates(this.OriginalGeo.Triangle(indexoriginaltriangle), this.NewGeo2.Vertex(index2));
                        this.NewGeo2.SetTriangleTextureCoordinates(new Vector2D(p0.x + k2.x * (p1.x - p0.x) + k2.y * (p2.x - p0.x), p0.y + k2.x * (p1.y - p0.y) + k2.y * (p2.y - p0.y)), i, 2);
                        break;
                    }
                }
            }
            for (Int32 i = 0; i < this.OriginalGeo.MaterialSetCount; i++)
            {
                this.NewGeo2.AddMaterialSet(new MaterialSet(this.OriginalGeo.GetMaterialSet(i)));
            }
            
        }

        /// <summary>
        /// Fan triangulation around localcontour[0]: n indices give n - 2 triangles, so 4 indices
        /// give (0,1,2) and (0,2,3), and fewer than 3 give none. Every triangle gets attribute 0
        /// and zero texture coordinates, which the callers replace where a crossed triangle
        /// contains it.
        /// </summary>
        private void SubRoutine_CreatePatchOfTriangles(Geometry3D geo, MyList<Int32> localcontour)
        {
            for (Int32 i = 0; i < localcontour.Count - 2; i++)
                geo.AddTriangle(localcontour[0], localcontour[i + 1], localcontour[i + 2], 0, new Vector2D(0, 0), new Vector2D(0, 0), new Vector2D(0, 0));
        }

        /// <summary>
        /// Turns each triangle so its normal points away from the geometry's centroid, which is
        /// computed once before the loop. It steps one normal length from the triangle's centroid
        /// in both directions. If the forward point is nearer the geometry centroid, the triangle
        /// is inverted. Example: with the geometry centroid at the origin, a triangle centroid at
        /// (2,0,0) and normal (-1,0,0), the forward point (1,0,0) is 1 away and the backward point
        /// (3,0,0) is 3 away, so the triangle is inverted.
        /// </summary>
        private void LetAllTrianglesFaceAwayFromCentroid(Geometry3D geo)
        {
            Vector3D geocentroid = geo.Centroid;
            for (Int32 i = 0; i < geo.TriangleCount; i++)
            {
                Vector3D positiveside = MyMath.Add(geo.Triangle(i).Centroid, geo.Triangle(i).Normal);
                Vector3D negativeside = MyMath.Subtract(geo.Triangle(i).Centroid, geo.Triangle(i).Normal);
                if (MyMath.DistanceVV(positiveside, geocentroid) < MyMath.DistanceVV(negativeside, geocentroid))
                    geo.InvertTriangle(i);
            }
        }
    }
}
