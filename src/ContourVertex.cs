/*
 * Stores one contour vertex with the indices of its two neighbouring contour vertices and a
 * colinearity flag. Both Copy overloads go through the copy constructor. Two comparisons differ in
 * strictness: HasEqualNeighbours checks only the index pair, while Equals also needs the positions
 * to coincide. Print logs the fields, then the vertex's own Print.
 */
using System;

namespace MyGame
{
    class ContourVertex : CopyPrintInterface
    {
        private int m_VneighbourPlus;	// Contour_vertex_in_Contour_listVertex with index_of_its[index] = contour_index + 1
        private int m_VneighbourMin;	// -"- for_index_of_its[index] = contour_index - 1
        private bool m_IsColinear;		// if V1-V2-V3 lieing on one edge(on one line) only extremities are passed
        private Vector3D m_newContourVertex;


        public int VneighbourPlus
        {
            get { return m_VneighbourPlus; }
            set { m_VneighbourPlus = value; }
        }

        public int VneighbourMin
        {
            get { return m_VneighbourMin; }
            set { m_VneighbourMin = value; }
        }

        public bool IsColinear
        {
            get { return m_IsColinear; }
            set { m_IsColinear = value; }
        }

        public Vector3D NewContourVertex
        {
            get { return m_newContourVertex; }
            set { m_newContourVertex = value; }
        }


        public ContourVertex()
        {
            VneighbourPlus = -1;
            VneighbourMin = -1;
            IsColinear = false;
            NewContourVertex = null;
        }
        /// <summary>
        /// Copies the indices and flag by value and passes the source vertex to a Vector3D
        /// constructor, so the copy gets its own Vector3D object instead of sharing the source's
        /// reference.
        /// </summary>
        public ContourVertex(ContourVertex s_contourvertex)
        {
            VneighbourPlus = s_contourvertex.VneighbourPlus;
            VneighbourMin = s_contourvertex.VneighbourMin;
            IsColinear = s_contourvertex.IsColinear;
            NewContourVertex = new Vector3D(s_contourvertex.NewContourVertex);
        }
        public virtual void Copy(out object copy)
        {
            copy = new ContourVertex(this);
        }
        public virtual void Copy(out ContourVertex copy)
        {
            copy = new ContourVertex(this);
        }

        /// <summary>
        /// Position and colinear flag are ignored; for example, two instances with Plus 3 and Min 1
        /// return true even when their vertices lie far apart.
        /// </summary>
        public bool HasEqualNeighbours(ContourVertex s_contourvertex)
        {
            if (s_contourvertex.VneighbourPlus == this.VneighbourPlus && s_contourvertex.VneighbourMin == this.VneighbourMin)
                return true;
            else
                return false;
        }

        public override bool Equals(object obj)
        {
            if (obj is ContourVertex)
            {
                // Both indices must match, and MyMath.DistanceVV must return exactly 0 with no
                // tolerance, so positions that differ by any rounding count as unequal.
                if ((((ContourVertex)obj).VneighbourPlus == this.VneighbourPlus) && (((ContourVertex)obj).VneighbourMin == this.VneighbourMin) && ((MyMath.DistanceVV(((ContourVertex)obj).NewContourVertex, this.NewContourVertex) == 0)))
                    return true;
                else
                    return false;
            }
            else
                return base.Equals(obj);
        }

        public virtual void Print()
        {
            Misc.LogOutput("ContourVertex:\r\n");
            Misc.LogOutput(string.Format("VneighbourPlus = {0}, VneighbourMin = {1}\r\n", VneighbourPlus, VneighbourMin));
            Misc.LogOutput(string.Format("Is1Colinear = {0}\r\n", IsColinear));
            NewContourVertex.Print();
        }
    }
}
