/*
 * Holds two node records whose links are integer indices, with -1 for no link, so each link is
 * read as a position in an indexed collection rather than as an object reference. SweepLineNode
 * links to a previous and a next node, refers to a vertex by index and carries left and right
 * flags. RBTNodeTriangulate is a red-black tree node holding two vertex indices with their 2D
 * points and linking to its children and parent.
 */
namespace MyGame
{
    class SweepLineNode : CopyPrintInterface
    {
        #region Fields
        public bool onleft;
        public bool onright;
        public int previous;
        public int next;
        public int vindex;
        #endregion

        #region Constructors
        public SweepLineNode()
        {
            onleft = false;
            onright = false;
            previous = -1;
            next = -1;
            vindex = -1;
        }
        public SweepLineNode(SweepLineNode s_sweeplinenode)
        {
            onleft = s_sweeplinenode.onleft;
            onright = s_sweeplinenode.onright;
            previous = s_sweeplinenode.previous;
            next = s_sweeplinenode.next;
            vindex = s_sweeplinenode.vindex;
        }
        #endregion

        #region Methods
        public virtual void Copy(out object copy) { copy = new SweepLineNode(this); }
        public virtual void Copy(out SweepLineNode copy) { copy = new SweepLineNode(this); }
        public virtual void Print()
        {
        }
        #endregion
    }

    /// <summary>
    /// Has Copy and Print methods but does not declare CopyPrintInterface, so MyList copies these
    /// nodes by sharing them and prints them through ToString.
    /// </summary>
    class RBTNodeTriangulate
    {
        #region Fields
        public bool color; //true == red
        public int index1;
        public int index2;
        public int leftchild;
        public int rightchild;
        public int parrent;
        public Vector2D v1;
        public Vector2D v2;
        #endregion
        #region Constructors
        public RBTNodeTriangulate()
        {
            color = false;
            index1 = -1;
            index2 = -1;
            leftchild = -1;
            rightchild = -1;
            parrent = -1;
            v1 = null;
            v2 = null;
        }
        public RBTNodeTriangulate(RBTNodeTriangulate s_rbtnodetriangulate)
        {
            color = s_rbtnodetriangulate.color;
            index1 = s_rbtnodetriangulate.index1;
            index2 = s_rbtnodetriangulate.index2;
            leftchild = s_rbtnodetriangulate.leftchild;
            rightchild = s_rbtnodetriangulate.rightchild;
            parrent = s_rbtnodetriangulate.parrent;
            // The points are shared with the source node, not duplicated, so a change made through
            // either node shows in both.
            v1 = s_rbtnodetriangulate.v1;
            v2 = s_rbtnodetriangulate.v2;
        }
        #endregion
        #region Methods
        public virtual void Copy(out object copy) { copy = new RBTNodeTriangulate(this); }
        public virtual void Copy(out RBTNodeTriangulate copy) { copy = new RBTNodeTriangulate(this); }
        public virtual void Print()
        {
        }
        #endregion
    }
}
