using System;

namespace MyGame
{
	// Summary:
	//     creates an ellipse from the given two radius vectors. in essence the origin of the ellipse x and y axes
	//     are defined in 3D spaces by the the two vectors, hence the name. uses object oriented model for easy usage anywhere
	internal class Ellipse3D : CopyPrintInterface
	{
		private Vector3D RealvFront;
		private Vector3D RealvRight;
		private double radiusfront;
		private double radiusright;
		private Vector3D center;

		// Summary:
		//     radius of the ellipse in the front direction of the ellipse
		public double RadiusFront
		{
			get
			{
				return this.radiusfront;
			}
			set
			{
				this.radiusfront = value;
			}
		}

		// Summary:
		//     radius of the ellipse in the right direction of the ellipse
		public double RadiusRight
		{
			get
			{
				return this.radiusright;
			}
			set
			{
				this.radiusright = value;
			}
		}

		// Summary:
		//     center of the ellipse in 3D space
		public Vector3D vCenter
		{
			get
			{
				return this.center;
			}
			set
			{
				this.center = value;
			}
		}

		// Summary:
		//     vector which works as the front direction or x axes to the ellipse
		public Vector3D vFront
		{
			get
			{
				return this.RealvFront;
			}
			set
			{
				// Stores a normalised copy, so the caller's vector is never changed and the axis
				// is always unit length. The radii alone carry the size.
				this.RealvFront = new Vector3D(value);
				this.RealvFront.Normalize();
			}
		}

		// Summary:
		//     vector which works as the right direction or y axes to the ellipse
		public Vector3D vRight
		{
			get
			{
				return this.RealvRight;
			}
			set
			{
				this.RealvRight = new Vector3D(value);
				this.RealvRight.Normalize();
			}
		}

		// Summary:
		//     default constructor with default origin at (0,0,0) and unit axis vectors along x,y axes and 
		//     radius of both x,y axes set to 1.0
		public Ellipse3D()
		{
			// A unit circle in the world XY plane at the origin.
			this.RadiusFront = 1.0;
			this.RadiusRight = 1.0;
			this.vCenter = new Vector3D(0, 0, 0);
			this.vFront = new Vector3D(1, 0, 0);
			this.vRight = new Vector3D(0, 1, 0);
		}

		// Summary:
		//     constructor to build an ellipse from the given 3 vectors, origin and 2 non-parallel vectors which determine
		//     the ellipse's plane
		// Parameters:
		//   s_center:
		//     Vector3D to be the origin of the ellipse
		//
		//   s_vfront:
		//     Vector3D to be the x axis of the ellipse
		//
		//   s_vright:
		//     Vector3D to be the y axis of the ellipse
		//
		//   s_radiusfront:
		//     radius along the x axis of the ellipse
		//
		//   s_radiusright:
		//     radius along the y axis of the ellipse
		public Ellipse3D(Vector3D s_center, Vector3D s_vfront, Vector3D s_vright, double s_radiusfront, double s_radiusright)
		{
			this.RadiusFront = s_radiusfront;
			this.RadiusRight = s_radiusright;
			this.vCenter = new Vector3D(s_center);
			this.vFront = new Vector3D(s_vfront);
			this.vRight = new Vector3D(s_vright);
			// The setters already normalise, so these calls leave the axes as they are.
			this.vFront.Normalize();
			this.vRight.Normalize();
		}

		// Summary:
		//     copy constructor from the given Ellipse
		public Ellipse3D(Ellipse3D s_ell)
		{
			this.RadiusFront = s_ell.RadiusFront;
			this.RadiusRight = s_ell.RadiusRight;
			this.vCenter = new Vector3D(s_ell.vCenter);
			this.vFront = new Vector3D(s_ell.vFront);
			this.vRight = new Vector3D(s_ell.vRight);
		}

		// Summary:
		//     creates a new copy of this ge and returns a reference to the new ge
		// Parameters:
		//   copy:
		//     Object that this copied Ellipse object is assigned to
		// Returns:
		//     Nothing
		public virtual void Copy(out object copy)
		{
			// Builds a deep copy through the copy constructor, so the copy never shares vectors
			// with this ellipse.
			copy = new Ellipse3D(this);
		}

		// Summary:
		//     creates a new copy of this ge and returns a reference to the new ge
		// Parameters:
		//   copy:
		//     Ellipse3D object that this copied Ellipse3D object is assigned to
		// Returns:
		//     Nothing
		public virtual void Copy(out Ellipse3D copy)
		{
			copy = new Ellipse3D(this);
		}

		/// <summary>
		/// The center moves as a point and the axes as directions. Each axis length after the
		/// transform scales its radius, and then the axis is normalised again. Shear can leave the
		/// two axes no longer perpendicular.
		/// </summary>
		public virtual void PerformTransformation(Matrix4D mtransformation)
		{
			this.vCenter.TransformWOne(mtransformation);
			this.vFront.TransformWZero(mtransformation);
			this.vRight.TransformWZero(mtransformation);
			RadiusFront *= vFront.Length;
			RadiusRight *= vRight.Length;
			// The radii must be scaled before this renormalisation, because it discards the
			// lengths they take from the transform.
			this.vFront.Normalize();
			this.vRight.Normalize();
		}

		// Summary:
		//     length of the total arc of the ellipse; not computed, always returns 0
		// Returns:
		//     0
		//
		public double GetLength()
		{
			// Arc length is not computed. Callers always get 0.
			return 0.0;
		}

		// Summary:
		//     arc length at the angle theta; not computed, always returns 0
		//
		// Parameters:
		//   angle:
		//     the angle at which the arc length is being computed for
		// Returns:
		//     0
		//
		public double GetLengthAtAngle(double angle)
		{
			return 0.0;
		}

		/// <summary>
		/// Like GetPointAtAngle, but with radii supplied by the caller. This is what lets the slice
		/// methods vary the radii along the curve.
		/// </summary>
		public Vector3D GetPoint(double radiusfronttemp, double radiusrighttemp, double angle)
		{
			Vector3D result = new Vector3D(this.vCenter);
			result.Add(((radiusfronttemp * System.Math.Cos(angle))), this.vFront);
			result.Add(((radiusrighttemp * System.Math.Sin(angle))), this.vRight);
			return result;
		}

		// Summary:
		//     returns the position of the point on the ellipse at the given angle in 3D space. the angle defines the x
		//     and y axes in 2D space of the ellipse and then the position of the point is obtained from the 3D space
		// Parameters:
		//   angle:
		//     angle for the point whose position is to be returned
		// Returns:
		//     position of the angled point on the ellipse
		public Vector3D GetPointAtAngle(double angle)
		{
			Vector3D result = new Vector3D(this.vCenter);
			result.Add(((RadiusFront * System.Math.Cos(angle))), this.vFront);
			result.Add(((RadiusRight * System.Math.Sin(angle))), this.vRight);
			return result;
		}
        
		/// <summary>
		/// An angle is only found for a circle. For unequal radii it returns 0. The point is taken
		/// into the ellipse's plane, and its planar projection is measured from the front axis.
		/// </summary>
		public double GetAngleAtPoint(Vector3D point)
		{
			double angle = 0.0;
			if (RadiusFront == RadiusRight)
			{
				Matrix4D transformation = Matrix4D.GetTransformation(this.vCenter, this.vFront, this.vRight, MyMath.Cross(this.vFront, this.vRight));
				Vector3D newpoint = new Vector3D(point);
				newpoint.InverseTransformWOne(transformation);
				MyMath.AngleWRTAxis(new Vector3D(0, 0, 1), new Vector3D(1, 0, 0), new Vector3D(newpoint.x, newpoint.y, 0), out angle);
			}
			return angle;
		}

		// Summary:
		//     returns a tangent vector at the point on the ellipse
		// Parameters:
		//   point:
		//     point on the ellipse at which the tangent vector is to be returned
		//
		// Returns:
		//     tangent at the point on the ellipse
		//
		public Vector3D GetTangentVector(Vector3D point)
		{
			// a good tangent vector should not be mistaken as a normal vector to the point
			// also the tangent should lie on the plane of the ellipse not anywhere else
			double epsilon = 0.0001;
			double angle;
			// this is the eccentricity of the ellipse, which depends on the major and minor radius
			double eccentricity;
			// sum of the distances from the foci of any point on the ellipse, twice the major radius
			double fittingdistance;
			// parameter along the line from the center of the ellipse
			double temptvalue;
			double tvalue;
			// this is the jump value by which the parameter changes as the computation goes on
			double tdirection;
			// sum of the distances of the point on the line from the foci
			double distance;
			double targetdistance;
			// the point expressed in the plane of the ellipse
			Vector3D point3d;
			// direction to the point from the center of the ellipse, scaled to the major radius
			Vector2D p2;
			// a line that is used to compute an isolated solution along the 2D plane of our ellipse
			Line2D line2d;
			// the foci lie on the major axis of the ellipse
			Vector2D F1, F2;
			// transformation matrix from plane of the ellipse to world 3D space
			Matrix4D matrix;
			// resulting tangent vector
			Vector3D tangent;
			// The frame is center, vFront, vRight and their cross product, so the plane-local x
			// runs along vFront and y along vRight.
			matrix = Matrix4D.GetTransformation(this.vCenter, this.vFront, this.vRight, MyMath.Cross(this.vFront, this.vRight));
			matrix.Print();
			point3d = new Vector3D(point);
			point3d.InverseTransformWOne(matrix);
			point3d.Print();
			p2 = new Vector2D(point3d.x, point3d.y);
			p2.Normalize();
			// A ray from the center toward the point, long enough to reach past the curve. The
			// larger radius is at least the distance to any point on the ellipse.
			p2.Multiply(MyMath.Max(RadiusFront, RadiusRight));
			line2d = new Line2D(new Vector2D(0, 0), p2);
			line2d.Print();
			// computing the foci of the ellipse
			if (RadiusFront > RadiusRight)
			{
				// e = sqrt(1 - (b/a)^2). For example, a=5 and b=3 give e=0.8, which puts the foci
				// at (±4, 0).
				eccentricity = System.Math.Sqrt(1 - RadiusRight / RadiusFront * (RadiusRight / RadiusFront));
				F1 = new Vector2D(RadiusFront * eccentricity, 0);
				F2 = new Vector2D(-RadiusFront * eccentricity, 0);
				fittingdistance = 2.0 * RadiusFront;
			}
			else
			{
				eccentricity = System.Math.Sqrt(1 - RadiusFront / RadiusRight * (RadiusFront / RadiusRight));
				F1 = new Vector2D(0, RadiusRight * eccentricity);
				F2 = new Vector2D(0, -RadiusRight * eccentricity);
				fittingdistance = 2.0 * RadiusRight;
			}
			Misc.LogOutput(string.Format("eccentricity = {0}\r\n", eccentricity));
			F1.Print();
			F2.Print();
			// start at the end of the line and bisect towards the point where the line meets the ellipse
			temptvalue = 1.0;
			tvalue = 0.5;
			tdirection = tvalue;
			Misc.LogOutput(string.Format("jump = {0}\r\n", tdirection));
			distance = MyMath.DistanceVV(F1, line2d.GetPointAtRelativeLength(temptvalue));
			distance += MyMath.DistanceVV(F2, line2d.GetPointAtRelativeLength(temptvalue));
			Misc.LogOutput(string.Format("t = {0}, MyMath.DistanceVV(F1,line2d.GetPointAtRelativeLength(t))+MyMath.DistanceVV(F2,line2d.GetPointAtRelativeLength(t)) = {1}\r\n", temptvalue, (MyMath.DistanceVV(F1, line2d.GetPointAtRelativeLength(temptvalue)) + MyMath.DistanceVV(F2, line2d.GetPointAtRelativeLength(temptvalue)))));
			// the parameter is adjusted to get closer and closer, till it differs less than an error
			targetdistance = fittingdistance;
			// This bisects along the ray until the sum of the focus distances equals the major
			// diameter, which is the defining property of points on the ellipse. The step halving
			// below epsilon caps the number of iterations.
			while ((!MyMath.IsZero(((distance - targetdistance)), epsilon)) && (tdirection > epsilon))
			{
				// Inside the curve, the sum is below the diameter, so the parameter moves outward.
				// Outside, it moves inward.
				if (distance < (targetdistance)) temptvalue += tdirection;
				else temptvalue -= tdirection;
				tdirection /= 2.0;
				distance = MyMath.DistanceVV(F1, line2d.GetPointAtRelativeLength(temptvalue)) + MyMath.DistanceVV(F2, line2d.GetPointAtRelativeLength(temptvalue));
				Misc.LogOutput(string.Format("t = {0}, distance = {1}, error = {2}\r\n", temptvalue, distance, MyMath.AbsoluteValue(targetdistance - distance)));
				line2d.GetPointAtRelativeLength(temptvalue).Print();
			}
			// The parametric angle is recovered from x = RadiusFront*cos(angle). Acos only covers
			// 0 to PI, so the sign of y picks the lower half. The bisection can end just outside
			// the curve, so the cosine is kept within -1 and 1.
			angle = System.Math.Acos(MyMath.Max(-1.0, MyMath.Min(1.0, line2d.GetPointAtRelativeLength(temptvalue).x / RadiusFront)));
			if (line2d.GetPointAtRelativeLength(temptvalue).y < 0.0) angle *= -1;
			Misc.LogOutput(string.Format("angle = {0}\r\n", angle));
			Misc.LogOutput(string.Format("result = {0}, {1}\r\n", (RadiusFront * System.Math.Cos(angle)), (RadiusRight * System.Math.Sin(angle))));
			// The derivative of (a*cos, b*sin) is the tangent in the plane. A zero w carries it
			// into world space as a direction, not a position.
			tangent = new Vector3D((-RadiusFront * System.Math.Sin(angle)), RadiusRight * System.Math.Cos(angle), 0);
			tangent.TransformWZero(matrix);
			Misc.LogOutput("direction:\r\n");
			tangent.Print();
			return tangent;
		}

		// Summary:
		//     generates a polygon that is the approximation of the ellipse using the number of points given
		// Parameters:
		//   poly3d:
		//     polygon that stores this approximation, number of vertices = stepcount,
		//     vertex array of the polygon must be expandable
		//
		//   stepcount:
		//     number of points to generate on the ellipse for the approximation
		//
		public void GetPolygonApproximation(Polygon3D poly3d, int stepcount)
		{
			int i;
			double step;
			// Gives stepcount-1 equal steps around a full turn, and the closing vertex repeats the
			// start. For example, stepcount 5 gives angles 0, PI/2, PI and 3PI/2, then 0 again.
			// stepcount 1 divides by zero.
			step = 6.283185308 / (stepcount - 1);
			for (i = 0; i < (stepcount - 1); i++)
				poly3d.Add(this.GetPointAtAngle((i*step)));
			poly3d.Add(this.GetPointAtAngle(0));
		}

		// Summary:
		//     generates a polygon that is the approximation of the ellipse with all the vectors' angle equal to the maximum
		//     angle. it will look smooth and in addition won't produce any polygon with an angle less than the maximum
		//     angle given
		// Parameters:
		//   poly3d:
		//     polygon that stores this approximation, number of vertices depend on the maximum angle value
		//
		//   maxangle:
		//     maximum angle for the ellipse arc
		//
		public void GetPolygonApproximation(Polygon3D poly3d, double maxangle)
		{
			bool debug = false;
			int i, index;
			double angle, angle2;
			double epsilon = 0.0001;
			Vector3D p2;
			MyList<double> anglevalue = new MyList<double>();
			Polygon3D truepoly3d = new Polygon3D();
			//********************* five initial angles of zero degree (0%), 90 degree (25%), 180 degree (50%) 270 degree(75%) and 360 degree (100%)
			angle = 0.0;
			// A quarter turn. Five steps give 0, PI/2, PI, 3PI/2 and 2PI, so the last point
			// repeats the first, closing the outline. The distance check does not drop it, because
			// it only compares with the 3PI/2 point.
			angle2 = 1.570796327;
			for (i = 0; i < 5; i++)
			{
				p2 = GetPointAtAngle(angle);
				// Skips a point that lands within epsilon of the last one added, so a zero-length
				// edge never feeds the angle test. A skipped point also leaves no entry in
				// anglevalue, which keeps the two lists aligned.
				if ((i == 0) || (MyMath.DistanceVV(p2, truepoly3d.Vertex(truepoly3d.VertexCount - 1)) >= epsilon))
				{
					truepoly3d.Add(p2);
					anglevalue.Add(angle);
				}
				angle = angle + angle2;
			}
			//********************* recursion
			index = 1;
			// The first and last vertices have only one neighbour and are never refined. index
			// comes back from the refinement, which advances past every vertex it inserted.
			while (index < (truepoly3d.VertexCount - 1))
				index = GetPolygonApproximation_Recursive(truepoly3d, anglevalue, index, maxangle);
			//********************* debug block
			if (debug)
			{
				for (i = 1; i < (truepoly3d.VertexCount - 1); i++)
				{
					Vector3D v1 = MyMath.Subtract(truepoly3d.Vertex(i - 1), truepoly3d.Vertex(i));
					Vector3D v2 = MyMath.Subtract(truepoly3d.Vertex(i + 1), truepoly3d.Vertex(i));
					MyMath.Angle(v1, v2, out angle);
					Misc.LogOutput(string.Format("{0}: angle - PI = {1}, maxangle = {2}\r\n", i, (angle - MyMath.PI), maxangle));
				}
			}
			// The refinement works on a private polygon, so anglevalue stays aligned with its
			// indices and points already in poly3d are never bent against.
			poly3d.AddPolygon3d(truepoly3d);
		}

		// Summary:
		//     generates a polygon of this ellipse from a start angle to end angle with given steps
		// Parameters:
		//   poly3d:
		//     polygon that stores this approximation, number of vertices = stepcount
		//
		//   startangle:
		//     angle to start polygon approximation of ellipse from
		//
		//   endangle:
		//     angle to end the polygon approximation of ellipse to
		//
		//   stepcount:
		//     number of vertices between the start and end angle of the arc
		//
		public void GetPolygonApproximation(Polygon3D poly3d, double startangle, double endangle, int stepcount)
		{
			int i;
			double step;
			// stepcount counts both ends. For example, start 0, end PI and stepcount 3 give a step
			// of PI/2.
			step = (endangle - startangle) / (stepcount - 1);
			for (i = 0; i < (stepcount - 1); i++)
				poly3d.Add(this.GetPointAtAngle(startangle + (i*step)));
			// The last point is computed from endangle itself rather than summed steps, so it
			// lands exactly on the end with no drift.
			poly3d.Add(this.GetPointAtAngle(endangle)); // the last point is exactly at the end angle
		}

		// Summary:
		//     generates a polygon of this ellipse from a start angle to end angle with maximum angle specified for each
		//     vector's connections
		// Parameters:
		//   poly3d:
		//     polygon that stores this approximation, number of vertices depend on the maximum angle value given
		//
		//   startangle:
		//     angle to start the ellipse polygon from
		//
		//   endangle:
		//     angle to end the ellipse polygon to
		//
		//   maxangle:
		//     maximum angle between any vector of the polygon
		//
		public void GetPolygonApproximation(Polygon3D poly3d, double startangle, double endangle, double maxangle)
		{
			bool debug = false;
			int i, index;
			double angle;
			// step between the five initial angles
			double angle2;
			double epsilon = 0.0001;
			Vector3D p2;
			MyList<double> anglevalue = new MyList<double>();
			Polygon3D truepoly3d = new Polygon3D();
			//********************* five initial angles at 0%, 25%, 50%, 75% and 100% of the range
			angle = startangle;
			// With startangle equal to endangle, every seed point coincides and only one vertex is
			// added. The refinement loop then does nothing.
			angle2 = 0.25 * (endangle - startangle);
			for (i = 0; i < 5; i++)
			{
				p2 = GetPointAtAngle(angle);
				// first angle so no check required
				if ((i == 0) || (MyMath.DistanceVV(p2, truepoly3d.Vertex(truepoly3d.VertexCount - 1)) >= epsilon))
				{
					truepoly3d.Add(p2);
					anglevalue.Add(angle);
				}
				angle = angle + angle2;
			}
			//********************* recursion
			index = 1;
			while (index < (truepoly3d.VertexCount - 1))
				index = GetPolygonApproximation_Recursive(truepoly3d, anglevalue, index, maxangle);
			//********************* debug block
			if (debug)
			{
				for (i = 1; i < (truepoly3d.VertexCount - 1); i++)
				{
					Vector3D v1 = MyMath.Subtract(truepoly3d.Vertex(i - 1), truepoly3d.Vertex(i));
					Vector3D v2 = MyMath.Subtract(truepoly3d.Vertex(i + 1), truepoly3d.Vertex(i));
					MyMath.Angle(v1, v2, out angle);
					Misc.LogOutput(string.Format("{0}: angle - PI = {1}, maxangle = {2}\r\n", i, (angle - MyMath.PI), maxangle));
				}
			}
			// The refinement works on a private polygon, so anglevalue stays aligned with its
			// indices and points already in poly3d are never bent against.
			poly3d.AddPolygon3d(truepoly3d);
		}

		// Summary:
		//     generates a polygon approximation of the given nonplanar slice of a 3D ellipse spherical space with the given
		//     initial state and given end state and number of approximation lines to fit
		// Parameters:
		//   poly3d:
		//     polygon that stores this approximation, number of vertices = stepcount
		//
		//   startradius1:
		//     starting radius of the first direction
		//
		//   endradius1:
		//     ending radius of the first direction
		//
		//   startradius2:
		//     starting radius of the second direction
		//
		//   endradius2:
		//     ending radius of the second direction
		//
		//   startangle:
		//     starting angle of the spherical slice of the 3D ellipse
		//
		//   endangle:
		//     ending angle of the spherical slice of the 3D ellipse
		//
		//   stepcount:
		//     number of vertices to approximate the nonplanar slice of 3D ellipse's spherical space
		//
		public void GetPolygonApproximation(Polygon3D poly3d, double startradius1, double endradius1, double startradius2, double endradius2, double startangle, double endangle, int stepcount)
		{
			bool debug = false;
			int index;
			double range1, range2, angle;
			Line1D lradius1 = new Line1D(startradius1, endradius1);
			Line1D lradius2 = new Line1D(startradius2, endradius2);
			Line1D langle = new Line1D(startangle, endangle);
			if (debug)
			{
				Misc.LogOutput(string.Format("startradius1 = {0}, endradius1 = {1}\r\n", startradius1, endradius1));
				Misc.LogOutput(string.Format("startradius2 = {0}, endradius2 = {1}\r\n", startradius2, endradius2));
				Misc.LogOutput(string.Format("startangle = {0}, endangle = {1}\r\n", startangle, endangle));
			}
			for (index = 0; index < (stepcount - 1); index++)
			{
				// Every quantity is interpolated by the same fraction index/(stepcount-1). The
				// final point is taken straight from the end values.
				range1 = lradius1.GetPointAtRelativeLength((((double)index) / ((double)(stepcount - 1))));
				range2 = lradius2.GetPointAtRelativeLength((((double)index) / ((double)(stepcount - 1))));
				angle = langle.GetPointAtRelativeLength((((double)index) / ((double)(stepcount - 1))));
				poly3d.Add(GetPoint(range1, range2, angle));
			}
			poly3d.Add(GetPoint(endradius1, endradius2, endangle));
		}

		// Summary:
		//     generates a polygon containing a nonplanar slice of a 3D ellipse's spherical space with given initial state
		//     and given end state
		// Parameters:
		//   poly3d:
		//     polygon that stores this approximation, number of vertices depend on the maximum angle value given
		//
		//   startradius1:
		//     starting radius of the first direction
		//
		//   endradius1:
		//     ending radius of the first direction
		//
		//   startradius2:
		//     starting radius of the second direction
		//
		//   endradius2:
		//     ending radius of the second direction
		//
		//   startangle:
		//     starting angle of the spherical slice of the 3D ellipse
		//
		//   endangle:
		//     ending angle of the spherical slice of the 3D ellipse
		//
		//   maxangle:
		//     maximum angle for any adjacent vertices of the polygon
		//
		public void GetPolygonApproximation(Polygon3D poly3d, double startradius1, double endradius1, double startradius2, double endradius2, double startangle, double endangle, double maxangle)
		{
			bool debug = false;
			int i;
			double angle;
			double epsilon = 0.0001;
			double radius1, radius2, angle1;
			Line1D lradius1 = new Line1D(startradius1, endradius1);
			Line1D lradius2 = new Line1D(startradius2, endradius2);
			Line1D langle = new Line1D(startangle, endangle);
			Vector3D p2;
			Polygon3D truepoly3d = new Polygon3D();
			MyList<double> anglevalue = new MyList<double>();
			if (debug)
			{
				Misc.LogOutput(string.Format("startradius1 = {0}, endradius1 = {1}\r\n", startradius1, endradius1));
				Misc.LogOutput(string.Format("startradius2 = {0}, endradius2 = {1}\r\n", startradius2, endradius2));
				Misc.LogOutput(string.Format("startangle = {0}, endangle = {1}\r\n", startangle, endangle));
			}
			// create a real polygon approximation first with warping from GetPoint
			// and then transfer it to the poly3d
			//********************* initial relative positions 0%, 25%, 50%, 75%, the 100% position is added after the loop
			for (i = 0; i < (5 - 1); i++)
			{
				// The seeds are relative positions 0, 0.25, 0.5 and 0.75 along the three ranges.
				// When a close point is dropped, its value still stays in anglevalue, so the list
				// can be longer than truepoly3d.
				anglevalue.Add((((double)i)) / ((double)(5 - 1)));
				radius1 = lradius1.GetPointAtRelativeLength(anglevalue[i]);
				radius2 = lradius2.GetPointAtRelativeLength(anglevalue[i]);
				angle1 = langle.GetPointAtRelativeLength(anglevalue[i]);
				p2 = GetPoint(radius1, radius2, angle1);
				// first point is always added because of loop condition that index == 0
				if ((i == 0) || (MyMath.DistanceVV(p2, truepoly3d.Vertex(truepoly3d.VertexCount - 1)) >= epsilon))
				{
					truepoly3d.Add(p2);
				}
			}
			// make the last angle 100 %
			anglevalue.Add(1.0);
			// The end point is added without the distance check, so the polygon always ends
			// exactly at the end state.
			truepoly3d.Add(GetPoint(endradius1, endradius2, endangle));
			//********************* recursion part of the code that refines the true polygon
			i = 1;
			while (i < (truepoly3d.VertexCount - 1))
				i = GetPolygonApproximation_Recursive(truepoly3d, anglevalue, i, lradius1, lradius2, langle, maxangle);
			//********************* debug block
			if (debug)
			{
				for (i = 1; i < (truepoly3d.VertexCount - 1); i++)
				{
					Vector3D v1a = MyMath.Subtract(truepoly3d.Vertex(i - 1), truepoly3d.Vertex(i));
					Vector3D v2a = MyMath.Subtract(truepoly3d.Vertex(i + 1), truepoly3d.Vertex(i));
					MyMath.Angle(v1a, v2a, out angle);
					Misc.LogOutput(string.Format("{0}: angle - PI = {1}, maxangle = {2}\r\n", i, (angle - MyMath.PI), maxangle));
				}
			}
			// The refinement works on a private polygon, so points already in poly3d are never
			// bent against. The result is then appended in order.
			for (i = 0; i < truepoly3d.VertexCount; i++)
				poly3d.Add(truepoly3d.Vertex(i));
		}

		/// <summary>
		/// Refines the polygon at vertex vindex until the bend there is within maxangle, inserting
		/// midpoints in parameter angle. anglevalue must stay index-aligned with poly3d, because
		/// every insert goes into both lists at the same position. vindex must have a vertex on
		/// each side. The return value is the next vertex to check.
		/// </summary>
		private int GetPolygonApproximation_Recursive(Polygon3D poly3d, MyList<double> anglevalue, int vindex, double maxangle)
		{
			bool angleobtained;
			int i;
			double val, angle;
			double epsilon = 0.0001;
			Misc.LogOutput(string.Format("GetPolygonApproximation_Recursive(): pindex = {0}, tvalue = {1}\r\n", vindex, anglevalue[vindex]));
			Vector3D v1 = MyMath.Subtract(poly3d.Vertex(vindex - 1), poly3d.Vertex(vindex));
			Vector3D v2 = MyMath.Subtract(poly3d.Vertex(vindex + 1), poly3d.Vertex(vindex));
			v1.Print();
			v2.Print();
			angleobtained = MyMath.Angle(v1, v2, out angle);
			Misc.LogOutput(string.Format("angle - MyMath.PI = {0}, maxangle = {1}\r\n", (angle - MyMath.PI), maxangle));
			// The bend at a vertex is measured as how far the angle between the two edges is from
			// PI. A straight run gives zero. The loop also ends when MyMath.Angle reports no
			// angle.
			while (((MyMath.AbsoluteValue(angle - MyMath.PI) > maxangle) && angleobtained))
			{
				// If an edge is shorter than epsilon, halving again cannot fix the bend and would
				// only pile up coincident points, so refinement stops for this vertex.
				if (!((v1.Length < epsilon) || (v2.Length < epsilon)))
				{
					Misc.LogOutput("angle is too big\r\n");
					// it all depends on the size
					// if vectors are of similar size
					// then theoretically both of them are at 90 degree. in that case
					// that means one of them should be added as a 90 degree. either one
					// will do. if one is obviously bigger than another, then the smaller
					// one has to be added in between the other two.
					// this is the case when we take the first vector of similar size
					if (v1.Length >= v2.Length)
					{
						// Bisecting the parameter range toward vindex-1 puts the new vertex before
						// vindex, so vindex now names the new point, and the recursive call
						// refines it before this vertex is checked again at its shifted index.
						val = (anglevalue[vindex - 1] + anglevalue[vindex]) / 2.0;
						anglevalue.Insert(vindex, val);
						poly3d.Insert(vindex, GetPointAtAngle(val));
						Misc.LogOutput(string.Format("1: vindex = {0}, tvalue = {1}\r\n", vindex, anglevalue[vindex]));
						poly3d.Print();
						for (i = 0; i < anglevalue.Count; i++)
							Misc.LogOutput(string.Format("tvalue[{0}] = {1}\r\n", i, anglevalue[i]));
						// The recursive call returns one past the index it settled. That is the
						// shifted position of the vertex this loop was refining, so v1 and v2 are
						// rebuilt around it.
						vindex = GetPolygonApproximation_Recursive(poly3d, anglevalue, vindex, maxangle);
						v1 = MyMath.Subtract(poly3d.Vertex(vindex - 1), poly3d.Vertex(vindex));
						v2 = MyMath.Subtract(poly3d.Vertex(vindex + 1), poly3d.Vertex(vindex));
						angleobtained = MyMath.Angle(v1, v2, out angle);
					}
					else
					{
						// The new vertex goes after vindex, so vindex keeps naming the same point
						// and the loop re-checks it against the closer neighbour. Only the v1
						// branch recurses, so the stack depth grows with the number of halvings
						// toward the previous vertex.
						val = (anglevalue[vindex] + anglevalue[vindex + 1]) / 2.0;
						anglevalue.Insert(vindex + 1, val);
						poly3d.Insert(vindex + 1, GetPointAtAngle(val));
						// vindex is not incremented here
						Misc.LogOutput(string.Format("2: vindex = {0}, tvalue = {1}\r\n", vindex, anglevalue[vindex]));
						poly3d.Print();
						for (i = 0; i < anglevalue.Count; i++)
							Misc.LogOutput(string.Format("tvalue[{0}] = {1}\r\n", i, anglevalue[i]));
						v1 = MyMath.Subtract(poly3d.Vertex(vindex - 1), poly3d.Vertex(vindex));
						v2 = MyMath.Subtract(poly3d.Vertex(vindex + 1), poly3d.Vertex(vindex));
						angleobtained = MyMath.Angle(v1, v2, out angle);
					}
					Misc.LogOutput(string.Format("angle - PI = {0}, maxangle = {1}\r\n", (angle - MyMath.PI), maxangle));
				}
				else
					break;
			}
			Misc.LogOutput("increasing pindex\r\n");
			return vindex + 1;
		}

		/// <summary>
		/// Same refinement as the overload above, but anglevalue holds relative positions from 0 to
		/// 1. Each new point interpolates both radii and the angle along the three Line1D ranges,
		/// so the slice can spiral.
		/// </summary>
		private int GetPolygonApproximation_Recursive(Polygon3D poly3d, MyList<double> anglevalue, int vindex, Line1D lradius1, Line1D lradius2, Line1D langle, double maxangle)
		{
			bool debug = false;
			bool angleobtained;
			int i;
			double val, angle;
			double radius1, radius2, angle1;
			double epsilon = 0.0001;
			if (debug)
				Misc.LogOutput(string.Format("GetPolygonApproximation_Recursive(): pindex = {0}, tvalue = {1}\r\n", vindex, anglevalue[vindex]));
			Vector3D v1 = MyMath.Subtract(poly3d.Vertex(vindex - 1), poly3d.Vertex(vindex));
			Vector3D v2 = MyMath.Subtract(poly3d.Vertex(vindex + 1), poly3d.Vertex(vindex));
			if (debug)
			{
				v1.Print();
				v2.Print();
			}
			angleobtained = MyMath.Angle(v1, v2, out angle);
			if (debug)
				Misc.LogOutput(string.Format("angle - PI = {0}, maxangle = {1}\r\n", (angle - MyMath.PI), maxangle));
			while (((MyMath.AbsoluteValue(angle - MyMath.PI) > maxangle) && angleobtained))
			{
				if (!((v1.Length < epsilon) || (v2.Length < epsilon)))
				{
					if (debug)
						Misc.LogOutput("angle is too big\r\n");
					// it all depends on the size
					// if vectors are of similar size
					// then theoretically both of them are at 90 degree. in that case
					// that means one of them should be added as a 90 degree. either one
					// will do. if one is obviously bigger than another, then the smaller
					// one has to be added in between the other two.
					// this is the case when we take the first vector of similar size
					if (v1.Length >= v2.Length)
					{
						val = (anglevalue[vindex - 1] + anglevalue[vindex]) / 2.0;
						anglevalue.Insert(vindex, val);
						// The new value sits at vindex after the insert, so it is read back from
						// there.
						radius1 = lradius1.GetPointAtRelativeLength(anglevalue[vindex]);
						radius2 = lradius2.GetPointAtRelativeLength(anglevalue[vindex]);
						angle1 = langle.GetPointAtRelativeLength(anglevalue[vindex]);
						poly3d.Insert(vindex, GetPoint(radius1, radius2, angle1));
						if (debug)
						{
							Misc.LogOutput(string.Format("1: vindex = {0}, tvalue = {1}\r\n", vindex, anglevalue[vindex]));
							poly3d.Print();
							for (i = 0; i < anglevalue.Count; i++)
								Misc.LogOutput(string.Format("tvalue[{0}] = {1}\r\n", i, anglevalue[i]));
						}
						vindex = GetPolygonApproximation_Recursive(poly3d, anglevalue, vindex, lradius1, lradius2, langle, maxangle);
						v1 = MyMath.Subtract(poly3d.Vertex(vindex - 1), poly3d.Vertex(vindex));
						v2 = MyMath.Subtract(poly3d.Vertex(vindex + 1), poly3d.Vertex(vindex));
						angleobtained = MyMath.Angle(v1, v2, out angle);
					}
					else
					{
						val = (anglevalue[vindex] + anglevalue[vindex + 1]) / 2.0;
						anglevalue.Insert(vindex + 1, val);
						// The new value sits at vindex+1, and vindex still names the vertex under
						// test.
						radius1 = lradius1.GetPointAtRelativeLength(anglevalue[vindex + 1]);
						radius2 = lradius2.GetPointAtRelativeLength(anglevalue[vindex + 1]);
						angle1 = langle.GetPointAtRelativeLength(anglevalue[vindex + 1]);
						poly3d.Insert(vindex + 1, GetPoint(radius1, radius2, angle1));
						// vindex is not incremented here
						if (debug)
						{
							Misc.LogOutput(string.Format("2: vindex = {0}, tvalue = {1}\r\n", vindex, anglevalue[vindex]));
							poly3d.Print();
							for (i = 0; i < anglevalue.Count; i++)
								Misc.LogOutput(string.Format("tvalue[{0}] = {1}\r\n", i, anglevalue[i]));
						}
						v1 = MyMath.Subtract(poly3d.Vertex(vindex - 1), poly3d.Vertex(vindex));
						v2 = MyMath.Subtract(poly3d.Vertex(vindex + 1), poly3d.Vertex(vindex));
						angleobtained = MyMath.Angle(v1, v2, out angle);
					}
					if (debug)
						Misc.LogOutput(string.Format("angle - MyMath.PI = {0}, maxangle = {1}\r\n", (angle - MyMath.PI), maxangle));
				}
				else
					break;
			}
			if (debug)
				Misc.LogOutput("increasing pindex\r\n");
			return vindex + 1;
		}

		// Summary:
		//     Debugging method which prints out the values of this object to the stdout
		public virtual void Print()
		{
			Misc.LogOutput("Ellipse3D: vCenter, vFront, vRight\r\n");
			Misc.LogOutput(string.Format("RadiusFront = {0}, RadiusRight = {1}\r\n", RadiusFront, RadiusRight));
			vCenter.Print();
			vFront.Print();
			vRight.Print();
		}
	}
}
