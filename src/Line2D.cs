/*
 * Represents a 2D line segment by its two endpoints and works out its direction and length from
 * them on every read, so neither can fall out of step with the endpoints. Points along the segment
 * come from a linear parameter where 0 lands on p1 and 1 on p2. The resizing methods use that
 * parameter to pick a pivot on the segment and move both endpoints away from it or toward it.
 * Translation and rotation are passed to each endpoint in turn.
 */
using System;

namespace MyGame
{
    class Line2D : CopyPrintInterface
    {
        // this class is always used as line segments that connect two
        // discrete points p1 and p2

        // relevant model parameters

        public Vector2D p1
        {
            get;
            set;
        }
        public Vector2D p2
        {
            get;
            set;
        }
        /// <summary>
        /// Worked out from the current endpoints on each access: with p1=(1,1) and p2=(4,5) it is
        /// (3,4), and Length below is 5.
        /// </summary>
        public Vector2D Direction
        {
            get
            {
                // return p2-p1
                return MyMath.Subtract(p2, p1);
            }
        }
        public double Length // from p1 to p2
        {
            get
            {
                // return ||p2-p1||
                return MyMath.DistanceVV(p1, p2);
            }
        }

        // Constructors

        public Line2D()
        {
            p1 = new Vector2D(0.0, 0.0);
            p2 = new Vector2D(0.0, 0.0);
        }
        public Line2D(Vector2D v1, Vector2D v2)
        {
            p1 = new Vector2D(v1);
            p2 = new Vector2D(v2);
        }
        public Line2D(Line2D lsrc)
        {
            p1 = new Vector2D(lsrc.p1);
            p2 = new Vector2D(lsrc.p2);
        }


        // public functions

        public virtual void Copy(out object copy)
        {
            copy = new Line2D(this);
        }
        public virtual void Copy(out Line2D copy)
        {
            copy = new Line2D(this);
        }
        public void SetLength(double location, double newlength)
        {
            // The 0.00001 guard stops the run before a zero or near-zero target length would pull
            // both endpoints onto the pivot.
            if (MyMath.IsZero(newlength, 0.00001))
            {
                Misc.LogOutput("fatal error: SetLength(): newlength is very close to zero\r\n");
                Misc.Exit();
            }

            // scaling factor
            double hfactor = newlength / this.Length;
            
            // modify length from location
            Vector2D hpoint = GetPointAtRelativeLength(location);
            // Both helper lines are built from the original endpoints before p1 is reassigned, so
            // p2 is still scaled about the same pivot. Example: p1=(0,0), p2=(4,0), location 0.5
            // and newlength 2 give a factor of 0.5 and a pivot of (2,0), so the new endpoints are
            // (1,0) and (3,0).
            Line2D hline1 = new Line2D(hpoint, p1);
            Line2D hline2 = new Line2D(hpoint, p2);
            p1 = new Vector2D(hline1.GetPointAtRelativeLength(hfactor));
            p2 = new Vector2D(hline2.GetPointAtRelativeLength(hfactor));
        }
        public void Translate(Vector2D v)
        {
            p1.Add(v);
            p2.Add(v);
        }
        public void MultiplyLength(double location, double factor)
        {
            // Scales about a pivot the same way SetLength does, but takes the factor directly.
            // Location 0 keeps p1 fixed, and factor 2 on (0,0)-(4,0) moves p2 to (8,0).
            Vector2D hpoint = GetPointAtRelativeLength(location);
            Line2D hline1 = new Line2D(hpoint, p1);
            Line2D hline2 = new Line2D(hpoint, p2);
            p1 = new Vector2D(hline1.GetPointAtRelativeLength(factor));
            p2 = new Vector2D(hline2.GetPointAtRelativeLength(factor));
        }
        public void RotateAroundPoint(Vector2D point, double angle)
        {
            p1.RotateAroundPoint(point, angle);
            p2.RotateAroundPoint(point, angle);
        }
        public Vector2D GetPointAtRelativeLength(double rellength)
        {
            // get x = p1 + (length*this.Direction)

            Vector2D hvector = this.Direction;
            // rellength is a fraction of the segment, not a distance: 0.5 on (0,0)-(4,0) gives
            // (2,0), and values outside 0..1 reach past the endpoints.
            hvector.Multiply(rellength);
            return MyMath.Add(p1, hvector);
        }
        public Vector2D GetPointAtLength(double distance)
        {
            // get x = p1 + (distance * normalized(this.Direction))

            Vector2D hvector = this.Direction;
            // Here distance is measured in absolute units along the unit direction: 1 on
            // (0,0)-(4,0) gives (1,0).
            hvector.Normalize();
            return MyMath.Add(p1, MyMath.Multiply(distance, hvector));
        }
        public void Print()
        {
            Misc.LogOutput("Line2D: \r\n");
            Misc.LogOutput("p1 = ");
            p1.Print();
            Misc.LogOutput("p2 = ");
            p2.Print();
        }
    }
}
