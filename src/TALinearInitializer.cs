/*
 * Builds straight translation paths. GetLinearPath places a start and an end initializer in a list
 * for TranslationAxisPath. AddPath fills the segment between this point and the next with evenly
 * spaced samples. GetAutoDirection returns the raw vector to the next point and marks it as
 * overruling.
 */
using System;

namespace MyGame {
    class TALinearInitializer : TAInitializer {
        public TALinearInitializer() {
        }
        
        public TALinearInitializer(TALinearInitializer s_initializer) : base(s_initializer) {
        }
        
        public override void Copy(out object copy) {
            copy = new TALinearInitializer(this);
        }
        
        public override void Copy(out TInitializer copy) {
            copy = new TALinearInitializer(this);
        }
        
        public override void Copy(out TAInitializer copy) {
            copy = new TALinearInitializer(this);
        }

        public virtual void Copy(out TALinearInitializer copy) {
            copy = new TALinearInitializer(this);
        }

        /// <summary>
        /// The point vectors are copied into the initializers. Only the start carries the rotation
        /// direction and the pirouette count; the end keeps the defaults from the parameterless
        /// constructor.
        /// </summary>
        public static void GetLinearPath(out TransformationPath tp, Vector3D vstart, Vector3D vstartrot, 
                Vector3D vend, Vector3D vendrot, Cylinder.Direction direction_rot, 
                int additionalpirouettes, 
                OrderedPolygon3D.ModuloType behaviour, 
                double pathangleprecision_trans, double pathangleprecision_rot) {
            MyList<TAInitializer> init;
            
            init = new MyList<TAInitializer>();
            init.Add(new TALinearInitializer());
            init.Add(new TALinearInitializer());
            
            init[0].Point = new Vector3D(vstart);
            init[0].PointRot = new Vector3D(vstartrot);
            init[0].DirectionRot = direction_rot;
            init[0].AdditionalPirouettes = additionalpirouettes;
            init[1].Point = new Vector3D(vend);
            init[1].PointRot = new Vector3D(vendrot);
                      
            tp = new TranslationAxisPath(init, behaviour, pathangleprecision_trans, pathangleprecision_rot);
        }
        
        /// <summary>
        /// Adds this Point unless path already ends with it, then count - 1 evenly spaced interior
        /// points, and finally the next Point. count is the distance divided by precision,
        /// truncated, plus 32 per extra pirouette. For example, distance 10, precision 3 and one
        /// pirouette give 35, so the interior points sit at fractions 1/35 through 34/35. When
        /// count is 0 or 1, only the end points are added.
        /// </summary>
        public override void AddPath(OrderedPolygon3D path, TInitializer next_initializer, double precision) {
            int index;
            int count;
            Line3D l;
            
            if(!(path.VertexCount != 0 && path.LastVertex.Equals(Point))) path.Add(Point);
            
            count = (int)(MyMath.DistanceVV(Point, next_initializer.Point) / precision) + 32 * AdditionalPirouettes;
            l = new Line3D(Point, next_initializer.Point);
            
            for(index = 1; index < count; index++) path.Add(l.GetPointAtRelativeLength((double)index/(double)count));
            
            path.Add(next_initializer.Point);
        }
        
        /// <summary>
        /// Sets overrules to true and returns the unnormalized difference, whose length equals the
        /// distance to the next Point.
        /// </summary>
        public override Vector3D GetAutoDirection(TInitializer next_initializer, out bool overrules) {
            overrules = true;
            
            return MyMath.Subtract(next_initializer.Point, Point);
        }
    }
}
