/*
 * Builds rotation paths on a sphere from points and directions. Each RInitializer adds a second
 * point, a turn direction, a count of extra pirouettes and an inclination setting to the point and
 * direction of the base TInitializer. The static helpers fill a list of RInitializer objects and
 * hand it to RotationPath. AddPath approximates the stretch from this initializer to the next with
 * a cubic Bezier curve through the normalized points, then normalizes every sample to unit length.
 * The constructors are private, so other classes obtain instances only through these helpers or
 * Copy.
 */
using System;

namespace MyGame {
    class RInitializer : TInitializer {
        private Vector3D point2;
        private int additionalpirouettes;
        private Cylinder.Direction direction;
        private RotationPath.Path2InclinationSetting path2inclination;

        public Vector3D Point2 {
            get {return point2;}
            set {point2 = value;}
        }
        
        public int AdditionalPirouettes {
            get {return additionalpirouettes;}
            set {additionalpirouettes = value;}
        }
        
        public Cylinder.Direction TurnDirection {
            get {return direction;}
            set {direction = value;}
        }
        
        public RotationPath.Path2InclinationSetting Path2Inclination {
            get {return path2inclination;}
            set {path2inclination = value;}
        }
        
        /// <summary>
        /// Defaults are a zero second point, no extra pirouettes, the Closest turn direction and
        /// the Average inclination.
        /// </summary>
        private RInitializer() {
            Point2 = new Vector3D(0,0,0);
            AdditionalPirouettes = 0;
            TurnDirection = Cylinder.Direction.Closest;
            Path2Inclination = RotationPath.Path2InclinationSetting.Average;
        }
        
        /// <summary>
        /// Copies the base fields first through the base constructor, then gives the copy its own
        /// Point2 through the Vector3D copy constructor.
        /// </summary>
        private RInitializer(RInitializer s_rinitializer) : base(s_rinitializer) {
            Point2 = new Vector3D(s_rinitializer.Point2);
            AdditionalPirouettes = s_rinitializer.AdditionalPirouettes;
            TurnDirection = s_rinitializer.TurnDirection;
            Path2Inclination = s_rinitializer.Path2Inclination;
        }
        
        public override void Copy(out object copy) {
            copy = new RInitializer(this);
        }
        
        public override void Copy(out TInitializer copy) {
            copy = new RInitializer(this);
        }

        public virtual void Copy(out RInitializer copy) {
            copy = new RInitializer(this);
        }

        /// <summary>
        /// Builds a list of two initializers, start and end, with copies of the caller's vectors.
        /// Only the start receives the turn direction and the pirouette count; the end keeps its
        /// defaults for both. Each end gets its own inclination setting.
        /// </summary>
        public static void GetRotationPath(out TransformationPath rp, 
                Vector3D vstart1, Vector3D vstartdir, Vector3D vstart2, RotationPath.Path2InclinationSetting inclination1, 
                Vector3D vend1, Vector3D venddir, Vector3D vend2, RotationPath.Path2InclinationSetting inclination2, 
                Cylinder.Direction direction_rot, int additionalpirouettes, 
                OrderedPolygon3D.ModuloType behaviour, double path1angleprecision, double speed2angleprecision) {
            MyList<RInitializer> rinit;
            
            rinit = new MyList<RInitializer>();
            rinit.Add(new RInitializer());
            rinit.Add(new RInitializer());
            
            rinit[0].Point = new Vector3D(vstart1);
            rinit[0].Direction = new Vector3D(vstartdir);
            rinit[0].Point2 = new Vector3D(vstart2);
            rinit[0].AdditionalPirouettes = additionalpirouettes;
            rinit[0].TurnDirection = direction_rot;
            rinit[0].Path2Inclination = inclination1;
            
            rinit[1].Point = new Vector3D(vend1);
            rinit[1].Direction = new Vector3D(venddir);
            rinit[1].Point2 = new Vector3D(vend2);
            rinit[1].Path2Inclination = inclination2;
            
            rp = new RotationPath(rinit, behaviour, path1angleprecision, speed2angleprecision);
        }

        /// <summary>
        /// Describes a full turn about axisdir with three initializers: the start, the start
        /// rotated by PI about the axis, and the start again. The starting direction is the
        /// normalized cross product of vstart1 and axisdir, negated when clockwise is false. If
        /// that cross product is shorter than 0.0001, as when vstart1 is zero or parallel to the
        /// axis, a fatal error is logged and the program exits. The list and the resulting path are
        /// both logged, and the speed precision is fixed at 0.05.
        /// </summary>
        public static void GetRotationPath360(out TransformationPath rp, 
                Vector3D vstart1, Vector3D vstart2, Vector3D axisdir, bool clockwise,     
                OrderedPolygon3D.ModuloType behaviour, double path1angleprecision) {
            double pathdetectionprecision;
            Vector3D start2end1, start1end2, newdir, vdir;
            MyList<RInitializer> rinit;
        
            pathdetectionprecision = 0.0001;
            
            rinit = new MyList<RInitializer>();
            rinit.Add(new RInitializer());
            rinit.Add(new RInitializer());
            rinit.Add(new RInitializer());

            vdir = MyMath.Cross(vstart1, axisdir);
            
            if(vdir.Length < pathdetectionprecision) {
                Misc.LogOutput("Fatal Error: GetRotationPath360(): vdir.Length() < precision\n");
                Misc.Exit();
            }
            
            vdir.Normalize();
        
            if(clockwise == false) vdir.Multiply(-1);
        
            rinit[0].Point = new Vector3D(vstart1);
            rinit[0].Direction = new Vector3D(vdir);
            rinit[0].Point2 = new Vector3D(vstart2);
            
            // At the halfway initializer, both points are rotated by PI about the axis and the
            // direction is negated. The negated direction equals vdir rotated by PI, because vdir,
            // being a cross product with axisdir, is perpendicular to the axis.
            start2end1 = new Vector3D(vstart1);
            start2end1 = MyMath.RotateVectorAroundVector(start2end1, axisdir, MyMath.PI);
            newdir = new Vector3D(vdir);
            newdir.Multiply(-1);
            start1end2 = new Vector3D(vstart2);
            start1end2 = MyMath.RotateVectorAroundVector(start1end2, axisdir, MyMath.PI);
            
            rinit[1].Point = new Vector3D(start2end1);
            rinit[1].Direction = new Vector3D(newdir);
            rinit[1].Point2 = new Vector3D(start1end2);
        
            rinit[2].Point = new Vector3D(vstart1);
            rinit[2].Direction = new Vector3D(vdir);
            rinit[2].Point2 = new Vector3D(vstart2);
        
            Misc.LogOutput("rinit.Print()\n");
            rinit.Print();
            
            rp = new RotationPath(rinit, behaviour, path1angleprecision, 0.05);
            rp.Print();
        }
        
        /// <summary>
        /// The curve runs from this Point to the next initializer's Point, both normalized. Its
        /// inner control points lie 0.66 of the spherical distance along each normalized Direction:
        /// added at the start, subtracted at the end. A first approximation at the given precision
        /// only sets the sample count, which is twice its vertex count, raised to 32 per extra
        /// pirouette. For example, 10 vertices give 20 with no pirouettes and 32 with one
        /// pirouette.
        /// </summary>
        public override void AddPath(OrderedPolygon3D path, TInitializer next_initializer, double precision) {
            int index, count;
            double distance;
            Vector3D v;
            Vector3D aux1;
            Vector3D aux2;
        
            Vector3D p1n = new Vector3D(Point);
            p1n.Normalize();
            Vector3D p2n = new Vector3D(next_initializer.Point);
            p2n.Normalize();
            Sphere3D sphere;
            Polygon3D polygon = new Polygon3D();
            BezierCurve3D beizer = new BezierCurve3D();
            
            sphere = new Sphere3D();
            distance = MyMath.DistanceVVOnSphereSurface(sphere, p1n, p2n);
            
            aux1 = new Vector3D(Direction);
            aux1.Normalize();
            aux1.Multiply(0.66 * distance);
            aux2 = new Vector3D(next_initializer.Direction);
            aux2.Normalize();
            aux2.Multiply(0.66 * distance);
            beizer.AddControlPoint(p1n);
            beizer.AddControlPoint(MyMath.Add(p1n, aux1));
            beizer.AddControlPoint(MyMath.Subtract(p2n, aux2));
            beizer.AddControlPoint(p2n);
            beizer.GetPolygonApproximation(polygon, precision);
            
            count = 2 * polygon.VertexCount;
            
            if(count < AdditionalPirouettes * 32) count = AdditionalPirouettes * 32;
            
            // Drops path's last vertex when it equals the first vertex of the approximation, so
            // the joint between segments is not repeated.
            if(path.VertexCount > 0 && path.LastVertex.Equals(polygon.Vertex(0))) path.RemoveLast();
            beizer.GetPolygonApproximation(path, count);
            path.moduloType = OrderedPolygon3D.ModuloType.Border;
            
            // Walks backward, normalizing each vertex. Every call except the one for index 0 uses
            // SetVertexNoLengthRecalc, so the final SetVertex call is the only one that does not
            // skip the length recalculation.
            for(index = path.VertexCount-1; index >= 0; index--) {
                v = new Vector3D(path.Vertex(index));
                v.Normalize();
                
                if(index > 0) path.SetVertexNoLengthRecalc(index, v);
                else path.SetVertex(index, v);
            }
        }
        
        /// <summary>
        /// Sets overrules to false and passes the next Point before this Point to
        /// GetTangentDirectionCoordinates on a new default Sphere3D.
        /// </summary>
        public override Vector3D GetAutoDirection(TInitializer next_initializer, out bool overrules) {
            Sphere3D sphere;
            
            overrules = false;
            
            sphere = new Sphere3D();            
            
            return MyMath.GetTangentDirectionCoordinates(sphere, next_initializer.Point, Point);
        }
        
        public override void Print() {
            Misc.LogOutput("RInitializer:\r\n");
            base.Print();
            Misc.LogOutput("point2 = ");
            Point2.Print();
            Misc.LogOutput(String.Format("turndirection = {0}, additionalpirouettes = {1}, path2inclination = {2}\r\n", 
                TurnDirection, AdditionalPirouettes, Path2Inclination));
        }
    }
}
