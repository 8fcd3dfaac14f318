using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;


namespace MyGame {
/// <summary>
/// Triangulates a simple polygon given as a closed outline: point i is joined to point i+1, and the
/// last point is joined back to point 0. Results are vertex indices into that outline, stored three
/// per triangle.
/// </summary>
class SimplePolygonTriangulation
{
    private MyArray<int> triangleindexlist;
    private MyArray<Vector2D> point;

    public int PointCount { get; private set; }
    public int TriangleCount { get; private set; }

    /// <summary>
    /// Only sizes the buffers. TriangleCount stays 0 until GetSimplePolygonTriangulation has run.
    /// </summary>
    public SimplePolygonTriangulation(MyArray<Vector2D> vector)
    {
        PointCount = vector.Length;
        TriangleCount = 0;
        point = new MyArray<Vector2D>(PointCount);
        // Leaves room for PointCount-1 triangles. A simple polygon with n vertices triangulates
        // into n-2 triangles, so 5 points give 3 triangles, which need 9 of the 12 slots.
        triangleindexlist = new MyArray<int>(3 * (PointCount - 1));
        // The y snapping in the sweep writes into point, not into the caller's vector array.
        for (int i = 0; i < PointCount; i++)
            point[i] = new Vector2D(vector[i]);
    }

    /// <summary>
    /// Works in five stages. It sorts the vertices by y and then x, and runs a bottom-up sweep to
    /// find the neighbouring boundary edges of each vertex. Two sweeps, one up and one down, add
    /// diagonals. The upward edges of every vertex are then sorted by angle, and finally each
    /// monotone piece is walked and cut into triangles. A broken invariant at any stage is logged
    /// and ends the program through Misc.Exit, so the method only ever returns true.
    /// </summary>
    public bool GetSimplePolygonTriangulation()
    {
        bool LOG = false;
        int i;
        int j;
        int w, x, y;
        int current;
        int leftedge;
        int rightedge;
        int ontop;
        int leftchaincount;
        int rightchaincount;
        int leftchaincurrent;
        int rightchaincurrent;
        int leftchainadded;
        int rightchainadded;
        bool triangleadd;
        double xangle;
        double yangle;
        double prevy;
        double firstangle;
        double secondangle;
        double angle;
        MyArray<int> vertexindex;
        MyArray<int> vertextype;
        MyArray<double> vertexy;
        MyArray<int> outgoingedgecount;
        MyArray<int> unusedupwardedges;
        MyArray<MyArray<int>> upwardedges;
        MyArray<int> leftchainindex;
        MyArray<int> rightchainindex;
        MyArray<double> angles;
        Vector3D xaxis;
        Vector3D temp;
        Vector3D temp2;
        Vector3D before;
        Vector3D after;
        Vector3D current3;
        RedBlackTreeTriangulate rbtree;
        DoublyLinkedListSweepLine linkedlist;
        MyArray<SimplePolygonVertexInfo> vertexinfolist;

        if (LOG) Misc.LogOutput("\nGetSimplePolygonTriangulation() Start\r\n");

        vertexy = new MyArray<double>(PointCount);
        vertexindex = new MyArray<int>(PointCount);
        vertextype = new MyArray<int>(PointCount);

        for (i = 0; i < PointCount; i++)
        {
            vertexindex[i] = i;
        }
        for (i = 0; i < PointCount; i++)
        {
            // -1 means the facing of this vertex is not yet known. The sweep sets 0 for leftward
            // facing and 1 for rightward facing, as the comment in the up rightward case explains.
            vertextype[i] = -1;
        }
        for (i = 0; i < PointCount; i++)
        {
            vertexy[i] = point[i].y;
        }
        // sort vertices based on y-coordinates
        Misc.QuickSort(vertexindex, vertexy, 0, PointCount);
        // values in vertexindex are now sorted based on the y-coordinate
        prevy = point[vertexindex[0]].y;
        // Snaps y values that are within 0.00001 of the last distinct height onto that height. The
        // branches below test for horizontal edges with exact ==, so near-equal heights have to
        // become exactly equal. prevy only moves on a real jump, so 1.0, 1.000005 and 1.000009 all
        // become 1.0, even though the last two differ from each other by less than the tolerance.
        for (i = 1; i < PointCount; i++)
        {
            // The vertices are already in y order here, so the difference is never negative and
            // one-sided tests are enough.
            if (point[vertexindex[i]].y - prevy < 0.00001)
            {
                point[vertexindex[i]].y = prevy;
            }
            else
            {
                prevy = point[vertexindex[i]].y;
            }
        }
        // Inside each run of equal y, the vertices are re-sorted by x. This makes the sweep order
        // a strict lexicographic (y, x) order, which the later "above" tests (greater y, or equal
        // y and greater x) depend on.
        for (i = 0; i < PointCount; i++)
        {
            rightedge = i;
            while ((rightedge < PointCount)
            && (point[vertexindex[rightedge]].y == point[vertexindex[i]].y))
            {
                rightedge = rightedge + 1;
            }
            if (rightedge > (i + 1))
            {
                for (j = i; j < rightedge; j++)
                {
                    // vertexy is reused as the sort key for the x sort, but only in the slots [i,
                    // rightedge).
                    vertexy[j] = point[vertexindex[j]].x;
                }
                // values in vertexindex are now sorted based on the horizontal coordinate in the range [i, rightedge-1]
                Misc.QuickSort(vertexindex, vertexy, i, rightedge);
            }
            // Moves to the last member of the run, so the loop's i++ lands on the first vertex of
            // the next height. With heights 0,0,0,2 the run is [0,3), i becomes 2 and then 3.
            i = rightedge - 1;
        }
        // From here on, only the order in vertexindex carries the sort.
        vertexy = null;
        // We first check all edges to identify local vertex minima and maxima (internal and external)
        rbtree = new RedBlackTreeTriangulate(PointCount);
        vertexinfolist = new MyArray<SimplePolygonVertexInfo>(PointCount);
        for (i = 0; i < PointCount; i++)
        {
            vertexinfolist[i] = new SimplePolygonVertexInfo();
        }
        // Goes through the vertices from bottom to top. x is the previous outline vertex and y is
        // the next one, with wrap-around. For w = 0 and PointCount 5, x is 4 and y is 1.
        for (current = 0; current < PointCount; current++)
        {
            x = (vertexindex[current] - 1 + PointCount) % PointCount;
            w = (vertexindex[current]);
            y = (vertexindex[current] + 1) % PointCount;
            // The cases are picked by the height of each neighbour against w: below, equal or
            // above. The nine combinations cover every possible ordering of the real numbers.
            if (point[x].y < point[w].y && point[y].y < point[w].y)
            {
                // Local maximum
                rbtree.RedBlackDelete(point[w]);
                // Since w is a local maximum, there were edges from w to one of 
                // its neighbours, and from w to the other of its neighbours.
                // We have removed the edge from w to1 of its neighbours (edge 
                // from w to one of its neighbours is the one with the smallest 
                // angle if point is an obtuse angle.
                // Therefore, it suffices if we remove the edge w to its other 
                // neghbours from the tree.
                rbtree.RedBlackDelete(point[w]);
                // Now, determine if there are any edges going below w that overlap 
                // with the edges from w to either of its neighbours. 
                // This is important, using our sweeping algorithm, we need to 
                // add edges from w to both neighbours into the tree to process
                // this node and after we have processed this node, we need to 
                // remove the edge from w to one of its neighbours, so in the middle, 
                // we need to get edges that overlap with these 2 edges, that are 
                // going below w: the rightedge we need to remove is the closest 
                // on the left, the leftedge we need to remove is the closest on the right.
                rbtree.GetClosestValues(point[w], out vertexinfolist[w].leftedgeindex, out vertexinfolist[w].rightedgeindex);
                // A left neighbour edge is only kept if its owner faces left (type 0), and a right
                // neighbour edge only if its owner faces right (type 1). Otherwise the index is
                // reset to -1, which means "no partner". The same filter follows every
                // GetClosestValues call in this loop.
                if (vertexinfolist[w].leftedgeindex != -1 && vertextype[vertexinfolist[w].leftedgeindex] != 0)
                {
                    vertexinfolist[w].leftedgeindex = -1;
                }
                if (vertexinfolist[w].rightedgeindex != -1 && vertextype[vertexinfolist[w].rightedgeindex] != 1)
                {
                    vertexinfolist[w].rightedgeindex = -1;
                }
            }
            else if (point[x].y < point[w].y && point[y].y > point[w].y)
            {
                // down upward - type 1
                rbtree.RedBlackDelete(point[w]);
                // determine if there is an edge below w that overlaps with the left- 
                // or rightedge of w: that edge needs to be removed as well
                rbtree.GetClosestValues(point[w], out vertexinfolist[w].leftedgeindex, out vertexinfolist[w].rightedgeindex);
                if (vertexinfolist[w].leftedgeindex != -1 && vertextype[vertexinfolist[w].leftedgeindex] != 0)
                {
                    vertexinfolist[w].leftedgeindex = -1;
                }
                if (vertexinfolist[w].rightedgeindex != -1 && vertextype[vertexinfolist[w].rightedgeindex] != 1)
                {
                    vertexinfolist[w].rightedgeindex = -1;
                }
                rbtree.RedBlackInsert(point[w], point[y], w, y);
                // The facing is passed along the outline. A vertex on a monotone rising side faces
                // the same way as the vertex below it.
                vertextype[w] = vertextype[x];
            }
            else if (point[x].y > point[w].y && point[y].y < point[w].y)
            {
                // up downward - type 0
                rbtree.RedBlackDelete(point[w]);
                // determine if there is an edge below w that overlaps with the left- 
                // or rightedge of w: that edge needs to be removed as well
                rbtree.GetClosestValues(point[w], out vertexinfolist[w].leftedgeindex, out vertexinfolist[w].rightedgeindex);
                if (vertexinfolist[w].leftedgeindex != -1 && vertextype[vertexinfolist[w].leftedgeindex] != 0)
                {
                    vertexinfolist[w].leftedgeindex = -1;
                }
                if (vertexinfolist[w].rightedgeindex != -1 && vertextype[vertexinfolist[w].rightedgeindex] != 1)
                {
                    vertexinfolist[w].rightedgeindex = -1;
                }
                rbtree.RedBlackInsert(point[w], point[x], w, x);
                vertextype[x] = vertextype[w];
            }
            else if (point[x].y < point[w].y && point[y].y == point[w].y)
            {
                // down rightward
                rbtree.RedBlackDelete(point[w]);
                // determine if there is an edge below w that overlaps with the left- 
                // or rightedge of w: that edge needs to be removed as well
                rbtree.GetClosestValues(point[w], out vertexinfolist[w].leftedgeindex, out vertexinfolist[w].rightedgeindex);
                if (vertexinfolist[w].leftedgeindex != -1 && vertextype[vertexinfolist[w].leftedgeindex] != 0)
                {
                    vertexinfolist[w].leftedgeindex = -1;
                }
                if (vertexinfolist[w].rightedgeindex != -1 && vertextype[vertexinfolist[w].rightedgeindex] != 1)
                {
                    vertexinfolist[w].rightedgeindex = -1;
                }
                // Note that there are no edges from w going below, so w is either 
                // a leftedge or a rightedge of the polygon, but not both
                if (point[y].x > point[w].x)
                {
                    vertextype[w] = vertextype[x];
                }
                else
                {
                    if (vertextype[x] == 0)
                        vertextype[w] = 1;
                    else
                        vertextype[w] = 0;
                }
            }
            else if (point[x].y == point[w].y && point[y].y < point[w].y)
            {
                // upward
                rbtree.RedBlackDelete(point[w]);
                // determine if there is an edge below w that overlaps with the left- 
                // or rightedge of w: that edge needs to be removed as well
                rbtree.GetClosestValues(point[w], out vertexinfolist[w].leftedgeindex, out vertexinfolist[w].rightedgeindex);
                if (vertexinfolist[w].leftedgeindex != -1 && vertextype[vertexinfolist[w].leftedgeindex] != 0)
                {
                    vertexinfolist[w].leftedgeindex = -1;
                }
                if (vertexinfolist[w].rightedgeindex != -1 && vertextype[vertexinfolist[w].rightedgeindex] != 1)
                {
                    vertexinfolist[w].rightedgeindex = -1;
                }
                // Note that there are no edges from w going below, so w is either 
                // a leftedge or a rightedge of the polygon, but not both
                if (point[x].x > point[w].x)
                {
                    vertextype[x] = vertextype[w];
                }
                else
                {
                    if (vertextype[w] == 0)
                        vertextype[x] = 1;
                    else
                        vertextype[x] = 0;
                }
            }
            else if (point[x].y > point[w].y && point[y].y == point[w].y)
            {
                // up rightward
                rbtree.GetClosestValues(point[w], out vertexinfolist[w].leftedgeindex, out vertexinfolist[w].rightedgeindex);
                if (vertexinfolist[w].leftedgeindex != -1 && vertextype[vertexinfolist[w].leftedgeindex] != 0)
                {
                    vertexinfolist[w].leftedgeindex = -1;
                }
                if (vertexinfolist[w].rightedgeindex != -1 && vertextype[vertexinfolist[w].rightedgeindex] != 1)
                {
                    vertexinfolist[w].rightedgeindex = -1;
                }
                rbtree.RedBlackInsert(point[w], point[x], w, x);
                // If there is an edge below before adding the node, this corresponds to 
                // w being an upper vertex in a downward pointing set of vertices in the 
                // polygon. If this set does not have any other upward facing vertices 
                // in between the current node and the edge below, then the current node will 
                // become a right vertex of this stack of vertices, becuase if there is more 
                // than 2 downward vertices and they are staggered, they must be part
                // of a row of left and/or right facing vertices. Another way of explaining 
                // this is: if there are downward edges going down, the polygon must be 
                // to the right of this vertex, and thus w has 2 neighours (one up and one
                // down) to its right which will become a right vertex
                if (vertexinfolist[w].leftedgeindex == -1)
                {
                    vertextype[x] = 0;
                }
                else
                {
                    vertextype[x] = 1;
                }
                // Similar to above explanation of determining the type of the current edge,
                // most of the time that indicator should work. However, if there are 2 
                // neighbours that are at a local minimum below w, there cannot be a stack 
                // of vertical vertices. The insert must result in the correct value
                // type = 0 means leftward facing
                // type = 1 means rightward facing
                if (vertexinfolist[w].rightedgeindex == -1)
                {
                    vertextype[w] = 1;
                }
                else
                {
                    vertextype[w] = 0;
                }
            }
            else if (point[x].y == point[w].y && point[y].y > point[w].y)
            {
                // rightward up
                rbtree.GetClosestValues(point[w], out vertexinfolist[w].leftedgeindex, out vertexinfolist[w].rightedgeindex);
                if (vertexinfolist[w].leftedgeindex != -1 && vertextype[vertexinfolist[w].leftedgeindex] != 0)
                {
                    vertexinfolist[w].leftedgeindex = -1;
                }
                if (vertexinfolist[w].rightedgeindex != -1 && vertextype[vertexinfolist[w].rightedgeindex] != 1)
                {
                    vertexinfolist[w].rightedgeindex = -1;
                }
                rbtree.RedBlackInsert(point[w], point[y], w, y);
                if (vertexinfolist[w].leftedgeindex == -1)
                {
                    vertextype[w] = 0;
                }
                else
                {
                    vertextype[w] = 1;
                }
                if (vertexinfolist[w].rightedgeindex == -1)
                {
                    vertextype[x] = 1;
                }
                else
                {
                    vertextype[x] = 0;
                }
            }
            else if (point[x].y > point[w].y && point[y].y > point[w].y)
            {
                // local minimum
                rbtree.GetClosestValues(point[w], out vertexinfolist[w].leftedgeindex, out vertexinfolist[w].rightedgeindex);
                if (vertexinfolist[w].leftedgeindex != -1 && vertextype[vertexinfolist[w].leftedgeindex] != 0)
                {
                    vertexinfolist[w].leftedgeindex = -1;
                }
                if (vertexinfolist[w].rightedgeindex != -1 && vertextype[vertexinfolist[w].rightedgeindex] != 1)
                {
                    vertexinfolist[w].rightedgeindex = -1;
                }
                // We need to determine the order of the 2 edges in the tree, we need 
                // this ordering later when determining whether to add diagonals
                // The one with the smallest angle goes in first
                temp = new Vector3D();
                temp2 = new Vector3D();
                temp.x = 1;
                temp.y = 0;
                temp.z = 0;
                temp2.x = point[x].x - point[w].x;
                temp2.y = point[x].y - point[w].y;
                temp2.z = 0;
                // xangle and yangle hold the angles of the edges to x and to y.
                MyMath.Angle(temp, temp2, out xangle);
                temp2.x = point[y].x - point[w].x;
                temp2.y = point[y].y - point[w].y;
                temp2.z = 0;
                MyMath.Angle(temp, temp2, out yangle);
                if (xangle > yangle)
                {
                    rbtree.RedBlackInsert(point[w], point[x], w, x);
                    if (vertexinfolist[w].leftedgeindex == -1 && vertexinfolist[w].rightedgeindex == -1)
                        vertextype[x] = 0;
                    else
                        vertextype[x] = 1;
                    rbtree.RedBlackInsert(point[w], point[y], w, y);
                    if (vertexinfolist[w].leftedgeindex == -1 && vertexinfolist[w].rightedgeindex == -1)
                        vertextype[w] = 1;
                    else
                        vertextype[w] = 0;
                }
                else
                {
                    rbtree.RedBlackInsert(point[w], point[y], w, y);
                    if (vertexinfolist[w].leftedgeindex == -1 && vertexinfolist[w].rightedgeindex == -1)
                        vertextype[w] = 0;
                    else
                        vertextype[w] = 1;
                    rbtree.RedBlackInsert(point[w], point[x], w, x);
                    if (vertexinfolist[w].leftedgeindex == -1 && vertexinfolist[w].rightedgeindex == -1)
                        vertextype[x] = 1;
                    else
                        vertextype[x] = 0;
                }
            }
            else if (point[x].y == point[w].y && point[y].y == point[w].y)
            {
                // maypoint
                rbtree.GetClosestValues(point[w], out vertexinfolist[w].leftedgeindex, out vertexinfolist[w].rightedgeindex);
                if (vertexinfolist[w].leftedgeindex != -1 && vertextype[vertexinfolist[w].leftedgeindex] != 0)
                {
                    vertexinfolist[w].leftedgeindex = -1;
                }
                if (vertexinfolist[w].rightedgeindex != -1 && vertextype[vertexinfolist[w].rightedgeindex] != 1)
                {
                    vertexinfolist[w].rightedgeindex = -1;
                }
                // Now, determine the type of the maypoint. This is based on 
                // the orientation of the maypoint relative to the 
                // preceding and following point of the polygon. 
                if (point[y].x > point[w].x)
                {
                    vertextype[w] = vertextype[x];
                }
                else
                {
                    vertextype[x] = vertextype[w];
                }
            }
            else
            {
                Misc.LogOutput("Critical Error in Triangulation step 1\r\n");
                Misc.Exit();
            }
        }
        vertextype = null;
        // Every edge inserted during the sweep is deleted at its upper endpoint, so after the full
        // pass the tree must be empty.
        if (rbtree.GetNumberOfNodes() != 0)
        {
            Misc.LogOutput(
                "Fatal Error: rbtree is not empty after left- and rightedgeindex calculation\r\n");
            rbtree.Print();
            Misc.Exit();
        }
        // add the edges from base to top
        for (i = 0; i < PointCount; i++)
        {
            vertexinfolist[i].rearleftdiagonalindex = -1;
            vertexinfolist[i].rearrightdiagonalindex = -1;
            vertexinfolist[i].frontdiagonalindex = -1;
        }
        for (current = 0; current < PointCount; current++)
        {
            x = (vertexindex[current] - 1 + PointCount) % PointCount;
            w = (vertexindex[current]);
            y = (vertexindex[current] + 1) % PointCount;
            // GetClosestAndOnTopValues is queried twice, because each query settles at most one
            // pending edge pair, and up to two pairs can end at the same vertex.
            for (i = 0; i < 2; i++)
            {
                rbtree.GetClosestAndOnTopValues(point[w], out leftedge, out rightedge, out ontop);
                // Pending entries are inserted with the owner vertex as both their indices (see
                // the inserts below). A match therefore gives the vertex whose diagonal ends at w,
                // and the diagonal is recorded in both directions.
                if (leftedge != -1 && leftedge == rightedge)
                {
                    // The leftedge and rightedge are the same and their indices are in leftedge 
                    // The leftedge and rightedge values are removed from the tree and will not
                    // have a ontop since they lead to w. Therefore, the 2 diagonals may be added 
                    // at present already
                    vertexinfolist[w].rearleftdiagonalindex = leftedge;
                    vertexinfolist[leftedge].frontdiagonalindex = w;
                    // Remove the leftedge and rightedge from the tree and process the leftedge and rightedge
                    if (point[vertexinfolist[rightedge].leftedgeindex].y
                    < point[((vertexinfolist[rightedge].leftedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[rightedge].leftedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[rightedge].leftedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                    if (point[vertexinfolist[rightedge].rightedgeindex].y
                    < point[((vertexinfolist[rightedge].rightedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[rightedge].rightedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[rightedge].rightedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                }
                else if (rightedge != -1 && ontop != -1 && rightedge == ontop)
                {
                    // The rightedge and ontop are the same edge, the rightedge and 
                    // ontop edges are removed from the tree and will not have 
                    // ontop edges themselves. Therefore, the 2 diagonals may be added 
                    // at present already
                    vertexinfolist[w].rearrightdiagonalindex = rightedge;
                    vertexinfolist[rightedge].frontdiagonalindex = w;
                    // Remove the rightedge and ontop from tree and process it
                    if (point[vertexinfolist[rightedge].leftedgeindex].y
                    < point[((vertexinfolist[rightedge].leftedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[rightedge].leftedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[rightedge].leftedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                    if (point[vertexinfolist[rightedge].rightedgeindex].y
                    < point[((vertexinfolist[rightedge].rightedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[rightedge].rightedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[rightedge].rightedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                }
                else if (leftedge != -1 && ontop != -1 && ontop == leftedge)
                {
                    // The ontop and leftedge are the same edge, the leftedge and 
                    // ontop edges are removed from the tree and will not have 
                    // ontop edges themselves. Therefore, the 2 diagonals may be added 
                    // at present already
                    vertexinfolist[w].frontdiagonalindex = leftedge;
                    vertexinfolist[leftedge].frontdiagonalindex = w;
                    // Remove the ontop and leftedge from the tree and process it
                    if (point[vertexinfolist[leftedge].leftedgeindex].y
                    < point[((vertexinfolist[leftedge].leftedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[leftedge].leftedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[leftedge].leftedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                    if (point[vertexinfolist[leftedge].rightedgeindex].y
                    < point[((vertexinfolist[leftedge].rightedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[leftedge].rightedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[leftedge].rightedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                }
            }
            // Vertices that close a region from above. These are a local maximum, or a horizontal
            // edge whose lower neighbour drops away on the correct side. Such a vertex has no way
            // up, so its two enclosing edges are parked in the tree, tagged with w, until a vertex
            // higher up claims them.
            if (((point[x].y < point[w].y)
             && (point[y].y < point[w].y))
             || ((point[x].y == point[w].y)
             && (point[y].y < point[w].y)
             && (point[x].x < point[w].x))
             || ((point[x].y < point[w].y)
             && (point[y].y == point[w].y)
             && (point[y].x < point[w].x)))
            {
                // down-down, maypoint down or down maypoint
                if (vertexinfolist[w].leftedgeindex != -1
                && vertexinfolist[w].rightedgeindex != -1)
                {
                    // This will either add the right- or leftedge of w to the 
                    // edges that lead upwards, or be added to the edges that lead
                    // downwards when processing any point with a smaller index
                    j = ((vertexinfolist[w].leftedgeindex + 1) % PointCount);
                    // leftedge is reused as a temporary here. It holds the other endpoint of the
                    // right enclosing edge.
                    leftedge = ((vertexinfolist[w].rightedgeindex + 1) % PointCount);
                    // The lower endpoint goes first in each insert, to match the key that the
                    // delete code above expects.
                    if (point[vertexinfolist[w].leftedgeindex].y < point[j].y)
                    {
                        rbtree.RedBlackInsert(point[vertexinfolist[w].leftedgeindex], point[j], w, w);
                    }
                    else
                    {
                        rbtree.RedBlackInsert(point[j], point[vertexinfolist[w].leftedgeindex], w, w);
                    }
                    if (point[vertexinfolist[w].rightedgeindex].y < point[leftedge].y)
                    {
                        rbtree.RedBlackInsert(point[vertexinfolist[w].rightedgeindex], point[leftedge], w, w);
                    }
                    else
                    {
                        rbtree.RedBlackInsert(point[leftedge], point[vertexinfolist[w].rightedgeindex], w, w);
                    }
                }
            }
        }
        // Every parked pair must have been claimed by some vertex higher up.
        if (rbtree.GetNumberOfNodes() != 0)
        {
            Misc.LogOutput(
                "Fatal Error: rbtree is not empty after diagonal creation from base to top\r\n");
            Misc.Exit();
        }
        // add the edges from top to base
        for (current = (PointCount - 1); current >= 0; current--)
        {
            x = (vertexindex[current] - 1 + PointCount) % PointCount;
            w = (vertexindex[current]);
            y = (vertexindex[current] + 1) % PointCount;
            for (i = 0; i < 2; i++)
            {
                rbtree.GetClosestAndOnTopValues(point[w], out leftedge, out rightedge, out ontop);
                if (leftedge != -1 && leftedge == rightedge)
                {
                    // A slot already filled by the upward pass is not overwritten. The second
                    // diagonal goes into frontdiagonalindex instead.
                    if (vertexinfolist[w].rearleftdiagonalindex == -1)
                    {
                        vertexinfolist[w].rearleftdiagonalindex = leftedge;
                    }
                    else
                    {
                        vertexinfolist[w].frontdiagonalindex = leftedge;
                    }
                    vertexinfolist[leftedge].frontdiagonalindex = w;
                    // Remove the leftedge and rightedge from the tree and process the leftedge and rightedge
                    if (point[vertexinfolist[rightedge].leftedgeindex].y
                    > point[((vertexinfolist[rightedge].leftedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[rightedge].leftedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[rightedge].leftedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                    if (point[vertexinfolist[rightedge].rightedgeindex].y
                    > point[((vertexinfolist[rightedge].rightedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[rightedge].rightedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[rightedge].rightedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                }
                else if (rightedge != -1 && ontop != -1 && rightedge == ontop)
                {
                    if (vertexinfolist[w].rearrightdiagonalindex == -1)
                    {
                        vertexinfolist[w].rearrightdiagonalindex = rightedge;
                    }
                    else
                    {
                        vertexinfolist[w].frontdiagonalindex = rightedge;
                    }
                    vertexinfolist[rightedge].frontdiagonalindex = w;
                    // Remove the rightedge and ontop from tree and process it
                    if (point[vertexinfolist[rightedge].leftedgeindex].y
                    > point[((vertexinfolist[rightedge].leftedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[rightedge].leftedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[rightedge].leftedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                    if (point[vertexinfolist[rightedge].rightedgeindex].y
                    > point[((vertexinfolist[rightedge].rightedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[rightedge].rightedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[rightedge].rightedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                }
                else if (leftedge != -1 && ontop != -1 && ontop == leftedge)
                {
                    // The ontop and leftedge are the same edge, the leftedge and 
                    // ontop edges are removed from the tree and will not have 
                    // ontop edges themselves. Therefore, the 2 diagonals may be added 
                    // at present already
                    vertexinfolist[w].frontdiagonalindex = leftedge;
                    vertexinfolist[leftedge].frontdiagonalindex = w;
                    // Remove the ontop and leftedge from the tree and process it
                    if (point[vertexinfolist[leftedge].leftedgeindex].y
                    > point[((vertexinfolist[leftedge].leftedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[leftedge].leftedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[leftedge].leftedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                    if (point[vertexinfolist[leftedge].rightedgeindex].y
                    > point[((vertexinfolist[leftedge].rightedgeindex + 1) % PointCount)].y)
                    {
                        j = vertexinfolist[leftedge].rightedgeindex;
                    }
                    else
                    {
                        j = ((vertexinfolist[leftedge].rightedgeindex + 1) % PointCount);
                    }
                    rbtree.RedBlackDelete(point[j]);
                }
            }
            // These are the local minima, and the horizontal edges whose upper neighbour rises on
            // the correct side: the exact mirror of the down case in the upward pass.
            if (((point[x].y > point[w].y)
             && (point[y].y > point[w].y))
             || ((point[x].y == point[w].y)
             && (point[y].y > point[w].y)
             && (point[x].x > point[w].x))
             || ((point[x].y > point[w].y)
             && (point[y].y == point[w].y)
             && (point[y].x > point[w].x)))
            {
                // up-up, maypoint up or up maypoint
                if (vertexinfolist[w].leftedgeindex != -1
                && vertexinfolist[w].rightedgeindex != -1)
                {
                    // This will either add the right- or leftedge of w to the 
                    // edges that lead upwards, or be added to the edges that lead
                    // downwards when processing any point with a smaller index
                    j = ((vertexinfolist[w].leftedgeindex + 1) % PointCount);
                    leftedge = ((vertexinfolist[w].rightedgeindex + 1) % PointCount);
                    if (point[vertexinfolist[w].leftedgeindex].y > point[j].y)
                    {
                        rbtree.RedBlackInsert(point[vertexinfolist[w].leftedgeindex], point[j], w, w);
                    }
                    else
                    {
                        rbtree.RedBlackInsert(point[j], point[vertexinfolist[w].leftedgeindex], w, w);
                    }
                    if (point[vertexinfolist[w].rightedgeindex].y > point[leftedge].y)
                    {
                        rbtree.RedBlackInsert(point[vertexinfolist[w].rightedgeindex], point[leftedge], w, w);
                    }
                    else
                    {
                        rbtree.RedBlackInsert(point[leftedge], point[vertexinfolist[w].rightedgeindex], w, w);
                    }
                }
            }
        }
        // As in the upward pass, every parked pair must be matched by now.
        if (rbtree.GetNumberOfNodes() != 0)
        {
            Misc.LogOutput(
                "Fatal Error: rbtree is not empty after diagonal creation from top to base\r\n");
            Misc.Exit();
        }
        // Sort the diagonals
        outgoingedgecount = new MyArray<int>(PointCount);
        unusedupwardedges = new MyArray<int>(PointCount);
        upwardedges = new MyArray<MyArray<int>>(PointCount);
        // Holds the sort keys for one vertex at a time. At most 2 outline neighbours plus 3
        // diagonals, each entered twice, gives 8 entries.
        angles = new MyArray<double>(8);
        for (current = 0; current < PointCount; current++)
        {
            x = (vertexindex[current] - 1 + PointCount) % PointCount;
            w = (vertexindex[current]);
            y = (vertexindex[current] + 1) % PointCount;
            outgoingedgecount[w] = 0;
            // Start with 0 entries in upwardedges
            if ((point[x].y > point[w].y)
             || ((point[x].y == point[w].y) && (point[x].x > point[w].x)))
            {
                // x lies above vindex
                outgoingedgecount[w]++;
            }
            if ((point[y].y > point[w].y)
             || ((point[y].y == point[w].y) && (point[y].x > point[w].x)))
            {
                // yv lies above vindex
                outgoingedgecount[w]++;
            }
            if ((vertexinfolist[w].rearleftdiagonalindex != -1)
             && ((point[vertexinfolist[w].rearleftdiagonalindex].y > point[w].y)
             || ((point[vertexinfolist[w].rearleftdiagonalindex].y == point[w].y)
             && (point[vertexinfolist[w].rearleftdiagonalindex].x > point[w].x))))
            {
                // there is at least 1 edge going up to the neigbour
                outgoingedgecount[w] = outgoingedgecount[w] + 2;
            }
            if ((vertexinfolist[w].rearrightdiagonalindex != -1)
             && ((point[vertexinfolist[w].rearrightdiagonalindex].y > point[w].y)
             || ((point[vertexinfolist[w].rearrightdiagonalindex].y == point[w].y)
             && (point[vertexinfolist[w].rearrightdiagonalindex].x > point[w].x))))
            {
                // there is at least 1 edge going up to the neigbour
                outgoingedgecount[w] = outgoingedgecount[w] + 2;
            }
            if ((vertexinfolist[w].frontdiagonalindex != -1)
             && ((point[vertexinfolist[w].frontdiagonalindex].y > point[w].y)
             || ((point[vertexinfolist[w].frontdiagonalindex].y == point[w].y)
             && (point[vertexinfolist[w].frontdiagonalindex].x > point[w].x))))
            {
                // there is at least 1 edge going up to the neigbour
                outgoingedgecount[w] = outgoingedgecount[w] + 2;
            }
            // Now that we know the number of upward vertices, we set the unused number
            // of edges.
            unusedupwardedges[w] = outgoingedgecount[w];
            if (outgoingedgecount[w] > 0)
            {
                // There are >0 entries, setup the array of edgeindices and angles of the edges
                upwardedges[w] = new MyArray<int>(outgoingedgecount[w]);
                before = new Vector3D();
                after = new Vector3D();
                // Set up unit vector pointing in the -x direction
                before.x = -1;
                before.y = 0;
                before.z = 0;
                outgoingedgecount[w] = 0;
                if ((point[x].y > point[w].y)
                 || ((point[x].y == point[w].y) && (point[x].x > point[w].x)))
                {
                    // x lies above vindex
                    upwardedges[w][outgoingedgecount[w]] = x;
                    after.x = point[x].x - point[w].x;
                    after.y = point[x].y - point[w].y;
                    after.z = 0;
                    MyMath.Angle(before, after, out angle);
                    angles[outgoingedgecount[w]] = angle;
                    outgoingedgecount[w]++;
                }
                if ((point[y].y > point[w].y)
                 || ((point[y].y == point[w].y) && (point[y].x > point[w].x)))
                {
                    // y lies above vindex
                    upwardedges[w][outgoingedgecount[w]] = y;
                    after.x = point[y].x - point[w].x;
                    after.y = point[y].y - point[w].y;
                    after.z = 0;
                    MyMath.Angle(before, after, out angle);
                    angles[outgoingedgecount[w]] = angle;
                    outgoingedgecount[w]++;
                }
                if ((vertexinfolist[w].rearleftdiagonalindex != -1)
                 && ((point[vertexinfolist[w].rearleftdiagonalindex].y > point[w].y)
                 || ((point[vertexinfolist[w].rearleftdiagonalindex].y == point[w].y)
                 && (point[vertexinfolist[w].rearleftdiagonalindex].x > point[w].x))))
                {
                    // the diagonal lies above vindex
                    upwardedges[w][outgoingedgecount[w]] = vertexinfolist[w].rearleftdiagonalindex;
                    // The diagonal is stored in two adjacent slots with equal keys, so the two
                    // pieces that share it can each take one copy.
                    upwardedges[w][outgoingedgecount[w] + 1] = vertexinfolist[w].rearleftdiagonalindex;
                    after.x = point[vertexinfolist[w].rearleftdiagonalindex].x - point[w].x;
                    after.y = point[vertexinfolist[w].rearleftdiagonalindex].y - point[w].y;
                    after.z = 0;
                    MyMath.Angle(before, after, out angle);
                    angles[outgoingedgecount[w]] = angle;
                    angles[outgoingedgecount[w] + 1] = angles[outgoingedgecount[w]];
                    outgoingedgecount[w] = outgoingedgecount[w] + 2;
                }
                if ((vertexinfolist[w].rearrightdiagonalindex != -1)
                 && ((point[vertexinfolist[w].rearrightdiagonalindex].y > point[w].y)
                 || ((point[vertexinfolist[w].rearrightdiagonalindex].y == point[w].y)
                 && (point[vertexinfolist[w].rearrightdiagonalindex].x > point[w].x))))
                {
                    // the diagonal lies above vindex
                    upwardedges[w][outgoingedgecount[w]] = vertexinfolist[w].rearrightdiagonalindex;
                    upwardedges[w][outgoingedgecount[w] + 1] = vertexinfolist[w].rearrightdiagonalindex;
                    after.x = point[vertexinfolist[w].rearrightdiagonalindex].x - point[w].x;
                    after.y = point[vertexinfolist[w].rearrightdiagonalindex].y - point[w].y;
                    after.z = 0;
                    MyMath.Angle(before, after, out angle);
                    angles[outgoingedgecount[w]] = angle;
                    angles[outgoingedgecount[w] + 1] = angles[outgoingedgecount[w]];
                    outgoingedgecount[w] = outgoingedgecount[w] + 2;
                }
                if ((vertexinfolist[w].frontdiagonalindex != -1)
                 && ((point[vertexinfolist[w].frontdiagonalindex].y > point[w].y)
                 || ((point[vertexinfolist[w].frontdiagonalindex].y == point[w].y)
                 && (point[vertexinfolist[w].frontdiagonalindex].x > point[w].x))))
                {
                    // the diagonal lies above vindex
                    upwardedges[w][outgoingedgecount[w]] = vertexinfolist[w].frontdiagonalindex;
                    upwardedges[w][outgoingedgecount[w] + 1] = vertexinfolist[w].frontdiagonalindex;
                    after.x = point[vertexinfolist[w].frontdiagonalindex].x - point[w].x;
                    after.y = point[vertexinfolist[w].frontdiagonalindex].y - point[w].y;
                    after.z = 0;
                    MyMath.Angle(before, after, out angle);
                    angles[outgoingedgecount[w]] = angle;
                    angles[outgoingedgecount[w] + 1] = angles[outgoingedgecount[w]];
                    outgoingedgecount[w] = outgoingedgecount[w] + 2;
                }
            }
            // Ascending angle order puts the leftmost unused edge first and the rightmost last.
            // The chain walk depends on this.
            Misc.QuickSort(upwardedges[w], angles, 0, outgoingedgecount[w]);
        }
        vertexinfolist = null;
        angles = null;
        rightchainindex = new MyArray<int>(PointCount);
        leftchainindex = new MyArray<int>(PointCount);
        // Holds the vertices of the current monotone piece that have not yet been cut off as
        // triangles. 2n+2 nodes is enough for one piece.
        linkedlist = new DoublyLinkedListSweepLine(2 * PointCount + 2);
        TriangleCount = 0;
        // Monotone chain, create left and right chains
        for (i = 0; i < PointCount; i++)
        {
            current = vertexindex[i];
            while (unusedupwardedges[current] != 0)
            {
                // Edges are always taken two at a time here. An odd remainder means some diagonal
                // or edge was used by only one piece.
                if ((unusedupwardedges[current] % 2) != 0)
                {
                    Misc.LogOutput("Fatal Error: Monotone chain creation failed: vertex had an odd number of unused upward edges\r\n");
                    Misc.Exit();
                }
                leftchaincount = 0;
                rightchaincount = 0;
                leftchainindex[leftchaincount] = current;
                leftchaincount++;
                rightchainindex[rightchaincount] = current;
                rightchaincount++;
                // The leftmost unused edge starts the left chain, and the next one starts the
                // right chain. Both chains hold current at index 0.
                for (j = 0; j < outgoingedgecount[current]; j++)
                {
                    if (upwardedges[current][j] != -1)
                        break;
                }
                if (j == outgoingedgecount[current])
                {
                    Misc.LogOutput(
                        "Fatal Error: Monotone chain creation failed: array upwardedges[current] was empty or only contained -1 values\r\n");
                    Misc.Exit();
                }
                leftchainindex[leftchaincount] = upwardedges[current][j];
                leftchaincount++;
                upwardedges[current][j] = -1;
                unusedupwardedges[current]--;
                for (j = 0; j < outgoingedgecount[current]; j++)
                {
                    if (upwardedges[current][j] != -1)
                        break;
                }
                if (j == outgoingedgecount[current])
                {
                    Misc.LogOutput(
                        "Fatal Error: Monotone chain creation failed: array upwardedges[current] was empty or only contained -1 values\r\n");
                    Misc.Exit();
                }
                rightchainindex[rightchaincount] = upwardedges[current][j];
                rightchaincount++;
                upwardedges[current][j] = -1;
                unusedupwardedges[current]--;
                // The lower chain tip is always advanced, so the two chains climb together until
                // they meet at the top vertex of the piece. The left chain takes its tip's
                // rightmost unused edge (searching from the end), and the right chain takes the
                // leftmost one. That way each chain follows the inner boundary of the same piece.
                while (leftchainindex[leftchaincount - 1] != rightchainindex[rightchaincount - 1])
                {
                    // With <=, equal heights go to the left chain first, which matches the tie
                    // rule used when the vertices are merged into the list below.
                    while (point[leftchainindex[leftchaincount - 1]].y <= point[rightchainindex[rightchaincount - 1]].y)
                    {
                        for (j = outgoingedgecount[leftchainindex[leftchaincount - 1]] - 1; j >= 0; j--)
                        {
                            if (upwardedges[leftchainindex[leftchaincount - 1]][j] != -1)
                                break;
                        }
                        if (j == -1)
                        {
                            Misc.LogOutput(
                                "Fatal Error: Monotone chain creation failed: array upwardedges[leftchainindex[leftchaincount-1]] was empty or only contained -1 values\r\n");
                            Misc.Exit();
                        }
                        leftchainindex[leftchaincount] = upwardedges[leftchainindex[leftchaincount - 1]][j];
                        upwardedges[leftchainindex[leftchaincount - 1]][j] = -1;
                        unusedupwardedges[leftchainindex[leftchaincount - 1]]--;
                        leftchaincount++;
                        if (leftchainindex[leftchaincount - 1] == rightchainindex[rightchaincount - 1])
                        {
                            break;
                        }
                    }
                    while (point[leftchainindex[leftchaincount - 1]].y > point[rightchainindex[rightchaincount - 1]].y)
                    {
                        for (j = 0; j < outgoingedgecount[rightchainindex[rightchaincount - 1]]; j++)
                        {
                            if (upwardedges[rightchainindex[rightchaincount - 1]][j] != -1)
                                break;
                        }
                        if (j == outgoingedgecount[rightchainindex[rightchaincount - 1]])
                        {
                            Misc.LogOutput(
                                "Fatal Error: Monotone chain creation failed: array upwardedges[rightchainindex[rightchaincount-1]] was empty or only contained -1 values\r\n");
                            Misc.Exit();
                        }
                        rightchainindex[rightchaincount] = upwardedges[rightchainindex[rightchaincount - 1]][j];
                        upwardedges[rightchainindex[rightchaincount - 1]][j] = -1;
                        unusedupwardedges[rightchainindex[rightchaincount - 1]]--;
                        rightchaincount++;
                        if (leftchainindex[leftchaincount - 1] == rightchainindex[rightchaincount - 1])
                        {
                            break;
                        }
                    }
                }
                // Create triangles
                leftchaincurrent = 0;
                rightchaincurrent = 1;
                leftchainadded = 0;
                rightchainadded = 0;
                // Determine if we add the left or rightchainindex
                // Insert the left and right ear in the linkedlist
                // and add the first left and right vertex
                linkedlist.Insert(leftchainindex[leftchaincurrent], false, false);
                leftchaincurrent++;
                if (point[leftchainindex[leftchaincurrent]].y <= point[rightchainindex[rightchaincurrent]].y)
                {
                    linkedlist.Insert(leftchainindex[leftchaincurrent], true, false);
                    leftchaincurrent++;
                    leftchainadded++;
                }
                else
                {
                    linkedlist.Insert(rightchainindex[rightchaincurrent], false, true);
                    rightchaincurrent++;
                    rightchainadded++;
                }
                // We process the vertices in the left and right chain
                while ((leftchaincurrent < leftchaincount) || (rightchaincurrent < rightchaincount - 1))
                {
                    if ((leftchaincurrent >= leftchaincount) && (rightchaincurrent >= rightchaincount))
                    {
                        Misc.LogOutput(string.Format("Fatal Error: Triangle creation failed: leftchaincurrent == leftchaincount || rightchaincurrent == rightchaincount\r\n"));
                        Misc.Exit();
                    }
                    if ((leftchaincurrent < leftchaincount)
                    && (point[leftchainindex[leftchaincurrent]].y <= point[rightchainindex[rightchaincurrent]].y))
                    {
                        linkedlist.Insert(leftchainindex[leftchaincurrent], true, false);
                        leftchaincurrent++;
                        // If no vertex of this side is pending, the new vertex lies opposite every
                        // pending vertex, so all of them can be joined to it as a fan.
                        if (leftchainadded == 0)
                            triangleadd = true;
                        else
                            triangleadd = false;
                        leftchainadded++;
                    }
                    else
                    {
                        linkedlist.Insert(rightchainindex[rightchaincurrent], false, true);
                        rightchaincurrent++;
                        if (rightchainadded == 0)
                            triangleadd = true;
                        else
                            triangleadd = false;
                        rightchainadded++;
                    }
                    linkedlist.CheckCorrectness();
                    if (triangleadd == true)
                    {
                        // We found exactly 2 vertices on either the left or right chain
                        // We determine the first 2 points added to the linkedlist to 
                        // determine the side of the chain we are working on.
                        // By noting which edge of the linkedlist was last added, we 
                        // know on which side to add triangles.
                        while (linkedlist.GetNumberOfNodes() > 2)
                        {
                            if (linkedlist.GetOnLeftFromRoot(-1))
                            {
                                triangleindexlist[TriangleCount * 3] = linkedlist.GetVIndexFromRoot(0);
                                triangleindexlist[TriangleCount * 3 + 1] = linkedlist.GetVIndexFromRoot(1);
                                triangleindexlist[TriangleCount * 3 + 2] = linkedlist.GetVIndexFromRoot(-1);
                                TriangleCount++;
                            }
                            else
                            {
                                triangleindexlist[TriangleCount * 3] = linkedlist.GetVIndexFromRoot(-1);
                                triangleindexlist[TriangleCount * 3 + 1] = linkedlist.GetVIndexFromRoot(1);
                                triangleindexlist[TriangleCount * 3 + 2] = linkedlist.GetVIndexFromRoot(0);
                                TriangleCount++;
                            }
                            // leftchainadded and rightchainadded count the pending nodes flagged
                            // on each side, so every removed node is uncounted on its side.
                            if (linkedlist.GetOnLeftFromRoot(0))
                            {
                                leftchainadded--;
                            }
                            else if (linkedlist.GetOnRightFromRoot(0))
                            {
                                rightchainadded--;
                            }
                            linkedlist.DeleteFromRoot(0);
                            linkedlist.CheckCorrectness();
                        }
                        // The surviving older node loses its side flag, so it is not counted as
                        // pending on either side. The new vertex is left as the only pending node
                        // of its side.
                        if (linkedlist.GetOnLeftFromRoot(0))
                        {
                            leftchainadded--;
                            linkedlist.SetOnLeftFromRoot(0, false);
                        }
                        else if (linkedlist.GetOnRightFromRoot(0))
                        {
                            rightchainadded--;
                            linkedlist.SetOnRightFromRoot(0, false);
                        }
                    }
                    else
                    {
                        // Same side: the newest node (-1) is tested against the two before it, and
                        // ears are cut back toward the root while the turn stays convex.
                        while (linkedlist.GetNumberOfNodes() > 2)
                        {
                            int vertexindex1 = linkedlist.GetVIndexFromRoot(-1);
                            temp = new Vector3D(point[vertexindex1]);
                            vertexindex1 = linkedlist.GetVIndexFromRoot(-2);
                            temp2 = new Vector3D(point[vertexindex1]);
                            vertexindex1 = linkedlist.GetVIndexFromRoot(-3);
                            current3 = new Vector3D(point[vertexindex1]);
                            xaxis = new Vector3D();
                            // Set up unit vector along the x axis
                            if (linkedlist.GetOnLeftFromRoot(-2))
                            {
                                xaxis.x = 1;
                            }
                            else
                            {
                                xaxis.x = -1;
                            }
                            xaxis.y = 0;
                            xaxis.z = 0;
                            temp2 = MyMath.Subtract(temp2, temp);
                            current3 = MyMath.Subtract(current3, temp);
                            temp2.Normalize();
                            current3.Normalize();
                            MyMath.Angle(temp2, xaxis, out firstangle);
                            MyMath.Angle(current3, xaxis, out secondangle);
                            // A triangle is only cut when the angle to -2 is larger than the angle
                            // to -3 by more than 0.0001. Nearly collinear triples stay pending,
                            // which keeps degenerate triangles out of the output.
                            if ((firstangle - secondangle) > 0.0001)
                            {
                                linkedlist.CheckCorrectness();
                                if (linkedlist.GetOnLeftFromRoot(-2))
                                {
                                    triangleindexlist[TriangleCount * 3] = linkedlist.GetVIndexFromRoot(-1);
                                    triangleindexlist[TriangleCount * 3 + 1] = linkedlist.GetVIndexFromRoot(-2);
                                    triangleindexlist[TriangleCount * 3 + 2] = linkedlist.GetVIndexFromRoot(-3);
                                    TriangleCount++;
                                }
                                else
                                {
                                    triangleindexlist[TriangleCount * 3] = linkedlist.GetVIndexFromRoot(-3);
                                    triangleindexlist[TriangleCount * 3 + 1] = linkedlist.GetVIndexFromRoot(-2);
                                    triangleindexlist[TriangleCount * 3 + 2] = linkedlist.GetVIndexFromRoot(-1);
                                    TriangleCount++;
                                }
                                if (linkedlist.GetOnLeftFromRoot(-2))
                                {
                                    leftchainadded--;
                                }
                                else if (linkedlist.GetOnRightFromRoot(-2))
                                {
                                    rightchainadded--;
                                }
                                // Only the middle node is removed. The newest node stays, to be
                                // tested against the next pair.
                                linkedlist.DeleteFromRoot(-2);
                                linkedlist.CheckCorrectness();
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                // When a piece is finished, exactly two nodes are left, and they are removed so
                // the next piece starts with an empty list.
                linkedlist.DeleteFromRoot(0);
                linkedlist.DeleteFromRoot(0);
            }
        }
        // Check every point is used up
        for (i = 0; i < PointCount; i++)
        {
            // Every upward edge of every vertex must have been used by exactly one chain walk.
            if (unusedupwardedges[i] != 0)
            {
                Misc.LogOutput("Fatal Error: unusedupwardedges[i] != 0\r\n");
                Misc.Exit();
            }
        }
        CheckCorrectness();
        if (LOG)
            Misc.LogOutput("Triangulation Reached End\r\n");
        return true;
    }

    /// <summary>
    /// Returns false and sets all three outputs to -1 when the index is outside [0, TriangleCount).
    /// The indices come back in the stored winding order.
    /// </summary>
    public Boolean GetTriangleIndices(int triangleindex, out int vindex1, out int vindex2, out int vindex3)
    {
        vindex1 = vindex2 = vindex3 = -1;
        if ((triangleindex >= 0) && (triangleindex < TriangleCount))
        {
            vindex1 = triangleindexlist[3 * triangleindex];
            vindex2 = triangleindexlist[3 * triangleindex + 1];
            vindex3 = triangleindexlist[3 * triangleindex + 2];
            return true;
        }
        return false;
    }

    /// <summary>
    /// Validates the result, and ends the program on any failure. Three checks are made: no
    /// triangle is collinear, every outline edge belongs to exactly one triangle, and every
    /// diagonal is shared by exactly two triangles.
    /// </summary>
    public bool CheckCorrectness()
    {
        bool LOG = false;
        int i;
        int min, max;
        RedBlackTree<RBTNode> edgetree;
        RedBlackTree<RBTNode> diagonaltree;
        Vector3D temp0;
        Vector3D temp1;
        Vector3D temp2;

        if (LOG)
            Misc.LogOutput("Start of Simple Polygon Triangulation CheckCorrectness\r\n");

        // Edge (i, i+1) is keyed by i, and the closing edge (n-1, 0) is keyed by n-1. With 5
        // points, edge (4,0) has key 4.
        edgetree = new RedBlackTree<RBTNode>();
        for (i = 0; i < PointCount; i++)
        {
            edgetree.RedBlackInsert(new RBTNode(i));
        }
        for (i = 0; i < TriangleCount; i++)
        {
            temp0 = new Vector3D(point[triangleindexlist[i * 3]].x, point[triangleindexlist[i * 3]].y, 0);
            temp1 = new Vector3D(point[triangleindexlist[i * 3 + 1]].x, point[triangleindexlist[i * 3 + 1]].y, 0);
            temp2 = new Vector3D(point[triangleindexlist[i * 3 + 2]].x, point[triangleindexlist[i * 3 + 2]].y, 0);
            if (new Triangle3D(temp0, temp1, temp2).IsColinear == true)
            {
                Misc.LogOutput("Fatal Error: CheckCorrectness: Triangle's edges are colinear\r\n");
                Misc.LogOutput(String.Format("triangle {0},  {1}, {2}, {3}\r\n",
                    i, triangleindexlist[i * 3], triangleindexlist[i * 3 + 1], triangleindexlist[i * 3 + 2]));
                point[triangleindexlist[i * 3]].Print();
                point[triangleindexlist[i * 3 + 1]].Print();
                point[triangleindexlist[i * 3 + 2]].Print();
                Misc.Exit();
            }
        }
        for (i = 0; i < TriangleCount; i++)
        {
            if (triangleindexlist[i * 3] < triangleindexlist[i * 3 + 1])
            {
                min = triangleindexlist[i * 3];
                max = triangleindexlist[i * 3 + 1];
            }
            else
            {
                min = triangleindexlist[i * 3 + 1];
                max = triangleindexlist[i * 3];
            }
            // An outline edge found a second time is no longer in the tree, so a duplicate also
            // counts as an error.
            if ((max - min) == 1)
            {
                if (edgetree.IsValueInTree(min) != true)
                {
                    Misc.LogOutput("Fatal Error: polygon edge is not/no longer in edgetree\r\n");
                    Misc.Exit();
                }
                edgetree.RedBlackDelete(min);
            }
            else if (max == (PointCount - 1) && min == 0)
            {
                if (edgetree.IsValueInTree(max) != true)
                {
                    Misc.LogOutput("Fatal Error: polygon edge is not/no longer in edgetree\r\n");
                    Misc.Exit();
                }
                edgetree.RedBlackDelete(max);
            }
            if (triangleindexlist[i * 3 + 1] < triangleindexlist[i * 3 + 2])
            {
                min = triangleindexlist[i * 3 + 1];
                max = triangleindexlist[i * 3 + 2];
            }
            else
            {
                min = triangleindexlist[i * 3 + 2];
                max = triangleindexlist[i * 3 + 1];
            }
            if ((max - min) == 1)
            {
                if (edgetree.IsValueInTree(min) != true)
                {
                    Misc.LogOutput("Fatal Error: polygon edge is not/no longer in edgetree\r\n");
                    Misc.Exit();
                }
                edgetree.RedBlackDelete(min);
            }
            else if (max == (PointCount - 1) && min == 0)
            {
                if (edgetree.IsValueInTree(max) != true)
                {
                    Misc.LogOutput("Fatal Error: polygon edge is not/no longer in edgetree\r\n");
                    Misc.Exit();
                }
                edgetree.RedBlackDelete(max);
            }
            if (triangleindexlist[i * 3] < triangleindexlist[i * 3 + 2])
            {
                min = triangleindexlist[i * 3];
                max = triangleindexlist[i * 3 + 2];
            }
            else
            {
                min = triangleindexlist[i * 3 + 2];
                max = triangleindexlist[i * 3];
            }
            if ((max - min) == 1)
            {
                if (edgetree.IsValueInTree(min) != true)
                {
                    Misc.LogOutput("Fatal Error: polygon edge is not/no longer in edgetree\r\n");
                    Misc.Exit();
                }
                edgetree.RedBlackDelete(min);
            }
            else if (max == (PointCount - 1) && min == 0)
            {
                if (edgetree.IsValueInTree(max) != true)
                {
                    Misc.LogOutput("Fatal Error: polygon edge is not/no longer in edgetree\r\n");
                    Misc.Exit();
                }
                edgetree.RedBlackDelete(max);
            }
        }
        // Any key still in the tree is an outline edge that no triangle covers.
        if (edgetree.NodeCount > 0)
        {
            Misc.LogOutput(String.Format("edgetree.GetNumberOfNodes() = {0}\r\n", edgetree.NodeCount));
            edgetree.Print();
            Misc.LogOutput("Fatal Error: Not all polygon edges are part of a triangle\r\n");
            Misc.Exit();
        }
        // Each diagonal is keyed as min*PointCount+max and toggled on every occurrence, so a key
        // that remains was used an odd number of times. With 5 points, diagonal (1,3) gets key 8.
        diagonaltree = new RedBlackTree<RBTNode>();
        for (i = 0; i < TriangleCount; i++)
        {
            if (triangleindexlist[i * 3] < triangleindexlist[i * 3 + 1])
            {
                min = triangleindexlist[i * 3];
                max = triangleindexlist[i * 3 + 1];
            }
            else
            {
                min = triangleindexlist[i * 3 + 1];
                max = triangleindexlist[i * 3];
            }
            // A gap of 1 or of PointCount-1 is an outline edge, which the edge check above already
            // covers.
            if (((max - min) > 1) && ((max - min) < (PointCount - 1)))
            {
                if (diagonaltree.IsValueInTree((min * PointCount) + max) == false)
                {
                    diagonaltree.RedBlackInsert(new RBTNode((min * PointCount) + max));
                }
                else
                {
                    diagonaltree.RedBlackDelete((double)((min * PointCount) + max));
                }
            }
            if (triangleindexlist[i * 3 + 1] < triangleindexlist[i * 3 + 2])
            {
                min = triangleindexlist[i * 3 + 1];
                max = triangleindexlist[i * 3 + 2];
            }
            else
            {
                min = triangleindexlist[i * 3 + 2];
                max = triangleindexlist[i * 3 + 1];
            }
            if (((max - min) > 1) && ((max - min) < (PointCount - 1)))
            {
                if (diagonaltree.IsValueInTree((min * PointCount) + max) == false)
                {
                    diagonaltree.RedBlackInsert(new RBTNode((min * PointCount) + max));
                }
                else
                {
                    diagonaltree.RedBlackDelete((double)((min * PointCount) + max));
                }
            }
            if (triangleindexlist[i * 3] < triangleindexlist[i * 3 + 2])
            {
                min = triangleindexlist[i * 3];
                max = triangleindexlist[i * 3 + 2];
            }
            else
            {
                min = triangleindexlist[i * 3 + 2];
                max = triangleindexlist[i * 3];
            }
            if (((max - min) > 1) && ((max - min) < (PointCount - 1)))
            {
                if (diagonaltree.IsValueInTree((min * PointCount) + max) == false)
                {
                    diagonaltree.RedBlackInsert(new RBTNode((min * PointCount) + max));
                }
                else
                {
                    diagonaltree.RedBlackDelete((double)((min * PointCount) + max));
                }
            }
        }
        if (diagonaltree.NodeCount > 0)
        {
            diagonaltree.Print();
            Misc.LogOutput("Fatal Error: Not diagonaltree is not empty so some triangles are wrongly created\r\n");
            Misc.Exit();
        }
        if (LOG)
            Misc.LogOutput("End of Simple Polygon Triangulation CheckCorrectness\r\n");
        return true;
    }

    public void Print()
    {
        int i;
        for (i = 0; i < PointCount; i++)
        {
            point[i].Print();
        }
        for (i = 0; i < TriangleCount; i++)
        {
            Misc.LogOutput(String.Format("triangle {0}: {1} {2} {3}\r\n", i,
                triangleindexlist[3 * i], triangleindexlist[3 * i + 1], triangleindexlist[3 * i + 2]));
        }
    }
}

}
