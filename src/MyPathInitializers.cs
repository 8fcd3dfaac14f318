/*
 * Builds paths from a chain of initializers, each holding a point and a direction, where each
 * initializer appends the stretch from its own point to the next initializer's point onto an
 * ordered polygon. The abstract base adds nothing: AddPath is empty and GetAutoDirection returns
 * null without overruling. The linear initializer adds straight segments and derives its direction
 * from the next point, and GetLinearPath wraps two of them into a translation path from a start to
 * an end vector.
 */
using System;

namespace MyGame
{
    abstract class TInitializer : CopyPrintInterface
    {
        #region Properties
        private Vector3D point;
        private Vector3D direction;
        public Vector3D Point { get { return point; } set { point = value; } }
        public Vector3D Direction { get { return direction; } set { direction = value; } }
        #endregion
        #region Constructors
        public TInitializer()
        {
            Point = new Vector3D(0, 0, 0);
            Direction = new Vector3D(0, 0, 0);
        }
        public TInitializer(TInitializer s_initializer)
        {
            // New vectors are made so that the copy and the source never share Point or Direction
            // objects.
            Point = new Vector3D(s_initializer.Point);
            Direction = new Vector3D(s_initializer.Direction);
        }
        #endregion
        #region Methods
        public virtual void Copy(out object copy) { copy = null; }
        public virtual void Copy(out TInitializer copy) { copy = null; }
        public virtual void AddPath(OrderedPolygon3D path, TInitializer next_initializer, double precision)
        {
        }
        public virtual Vector3D GetAutoDirection(TInitializer next_initializer, out bool overrules)
        {
            overrules = false;
            return null;
        }
        public virtual void Print()
        {
            Misc.LogOutput("TInitializer: Point, Direction:\r\n");
            Point.Print();
            Direction.Print();
        }
        #endregion
    }

    class TLinearInitializer : TInitializer
    {
        #region Constructors
        public TLinearInitializer() : base() { }
        public TLinearInitializer(TLinearInitializer s_initializer) : base(s_initializer) { }
        #endregion
        #region Methods
        public override void Copy(out object copy) { copy = new TLinearInitializer(this); }
        public override void Copy(out TInitializer copy) { copy = new TLinearInitializer(this); }
        public virtual void Copy(out TLinearInitializer copy) { copy = new TLinearInitializer(this); }
        public static void GetLinearPath(out TransformationPath tp, Vector3D vstart, Vector3D vend, OrderedPolygon3D.ModuloType behaviour, double pathangleprecision)
        {
            MyList<TInitializer> l_initializer;
            l_initializer = new MyList<TInitializer>();
            l_initializer.Add(new TLinearInitializer());
            l_initializer.Add(new TLinearInitializer());
            // Copies of vstart and vend are stored, so later changes to the caller's vectors do
            // not move the path; both directions stay at the zero default.
            l_initializer[0].Point = new Vector3D(vstart);
            l_initializer[1].Point = new Vector3D(vend);
            tp = new TranslationPath(l_initializer, behaviour, pathangleprecision);
        }
        public override void AddPath(OrderedPolygon3D path, TInitializer next_initializer, double precision)
        {
            // The point is skipped when the path already ends on it, so chained calls share
            // endpoints. For A, B, C the first call adds A and B, and the second finds B last and
            // adds only C, giving A, B, C.
            if (!(path.VertexCount != 0 && path.LastVertex.Equals(Point))) path.Add(Point);
            path.Add(next_initializer.Point);
        }
        public override Vector3D GetAutoDirection(TInitializer next_initializer, out bool overrules)
        {
            // The direction is the whole vector to the next point, not normalized, and it
            // overrules.
            overrules = true;
            return MyMath.Subtract(next_initializer.Point, Point);
        }
        public override void Print()
        {
            Misc.LogOutput("TLinearInitializer:\r\n");
            base.Print();
        }
        #endregion
    }
}
