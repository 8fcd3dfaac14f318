/*
 * Stores an interval on a number line as two end values, which may come in either order.
 * Translate, Multiply and Rotate180AroundValue change both ends in place. The point queries
 * measure from x1 toward x2.
 */
using System;

namespace MyGame {
    class Line1D : CopyPrintInterface {
        private double _x1;
        private double _x2;
        
        public double x1 {
            get {return _x1;}
            set {_x1 = value;}
        }
        
        public double x2 {
            get {return _x2;}
            set {_x2 = value;}
        }
        
        /// <summary>
        /// Ignores direction: x1 = 3 and x2 = 1 give a length of 2.
        /// </summary>
        public double Length {
            get {
                return MyMath.AbsoluteValue(x2 - x1);
            }
        }
        
        public Line1D() {
            x1 = 0;
            x2 = 1;
        }
        
        public Line1D(double s_x1, double s_x2) {
            x1 = s_x1;
            x2 = s_x2;
        }
        
        public Line1D(Line1D lsrc) {
            x1 = lsrc.x1;
            x2 = lsrc.x2;
        }
        
        public virtual void Copy(out object copy) {
            copy = new Line1D(this);
        }
        
        public virtual void Copy(out Line1D copy) {
            copy = new Line1D(this);
        }

        public void Translate(double dx) {
            x1 += dx;
            x2 += dx;
        }
        
        public void Multiply(double factor) {
            x1 *= factor;
            x2 *= factor;
        }
        
        /// <summary>
        /// Mirrors each end about value, which reverses the direction from x1 to x2. For example,
        /// x1 = 1, x2 = 2 and value = 3 become 5 and 4.
        /// </summary>
        public void Rotate180AroundValue(double value) {
            x1 = value + (value - x1);
            x2 = value + (value - x2);
        }

        /// <summary>
        /// location is a fraction of the signed span, so 0 gives x1, 1 gives x2, and values outside
        /// 0..1 extrapolate. For example, x1 = 2, x2 = 6 and location 0.25 give 3.
        /// </summary>
        public double GetPointAtRelativeLength(double location) {
            double distance;
        
            distance = x2 - x1;
            return x1 + location * distance;
        }

        /// <summary>
        /// Steps distance units from x1 in the direction of x2, whatever the span's length. For
        /// example, x1 = 5, x2 = 2 and distance 1 give 4. When x1 == x2 the step goes in the
        /// negative direction.
        /// </summary>
        public double GetPointAtLength(double distance) {
        
            double v;
            //find orientation
            if((x2-x1) > 0)
                v = 1;
            else
                v = -1;
            return x1+ distance * v;
            
        }

        public void Print() {
            Misc.LogOutput(String.Format("Line1D: {0}, {1}\r\n", x1, x2));
        }
    }
}
