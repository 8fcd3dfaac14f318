/*
 * Provides static numeric and geometric routines: scalar helpers, one-shot random draws, and
 * vector and matrix arithmetic in 2D, 3D, 4D and n dimensions. It also covers distance,
 * intersection, containment and angle tests for lines, segments, polygons, triangles, planes,
 * boxes, cylinders and spheres, plus conversions between Cartesian, in-plane 2D, cylindrical and
 * spherical coordinates. Its only state is one static MyMathPrecision reached through MMP, and
 * tolerances such as precisionDistanceVV or precisionIntersectionLL come from whatever object MMP
 * holds at call time. Higher-level routines are layered on a few primitives (DistanceVV,
 * IntersectionLL, IntersectionPL, DistanceLV and RelativeDistanceOfPointOnLine), and several 2D
 * distance routines lift their input to z = 0 and call the 3D overloads. Failures show up either
 * as a false or -1 result or as a Misc.LogOutput message followed by a call to Misc.Exit.
 */
using System;

namespace MyGame
{

	class MyMath
	{

		/// <summary>
		/// Used as the wraparound period 2*PI in the cylinder, sphere and angle code below.
		/// </summary>
		public const double PI = 3.141592654;		
		/// <summary>
		/// Static, so one MyMathPrecision instance is shared by every caller; replacing it through
		/// MMP changes the tolerances seen by all later calls.
		/// </summary>
		private static MyMathPrecision precision;

		/// <summary>
		/// Plain accessor with no validation; no method below keeps its own copy of the precision
		/// object across calls, so a new value takes effect on the next lookup.
		/// </summary>
		public static MyMathPrecision MMP
		{
		  get{return precision;}
		  set{precision = value;}
		}
		/// <summary>
		/// Negates only values below zero, so -0.0 and NaN come back unchanged.
		/// </summary>
		public static double AbsoluteValue(double value)
		{
			if (value < 0)
				return -value;
			else
				return value;
		}

		/// <summary>
		/// Wraps value into the band that starts at min and has width max - min, by adding or
		/// subtracting whole widths; max must exceed min because the width is the divisor. Example
		/// with min = -PI, max = PI and value = 4: dist = 4 + PI ≈ 7.14, step = (int)(7.14 / 6.28)
		/// = 1, result 4 - 6.28 ≈ -2.28. Values already inside [min, max) return untouched.
		/// </summary>
		public static double Modulo(double min, double max, double value)
		{
			int step;
			double dist;

			if (value >= max)
			{
				dist = value - min;
				// The cast truncates toward zero, so step counts whole widths; value == max gives
				// step 1 and maps exactly onto min.
				step = (int)(dist/(max-min));

				return (value - step*(max-min));
			}
			else if (value < min)
			{
				// Below min the distance is measured from max: value = -4 in the same band gives
				// dist = PI + 4 ≈ 7.14, step 1 and result -4 + 6.28 ≈ 2.28.
				dist = max - value;
				step = (int)(dist/(max-min));
				return value + step*(max-min);
			}
			else
				return value;
		}

		/// <summary>
		/// NaN fails both comparisons and yields 0; IntersectionTT compares these signs to decide
		/// whether all vertices lie on one side of a plane.
		/// </summary>
		public static int GetSignOfValue(double value)
		{
			if (value > 0)
				return 1;
			else if (value < 0)
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Rearranges itemarray in place into the permutation whose rank in lexicographic order of
		/// the starting arrangement is permutationindex, reading the index as digits of the
		/// factorial number system. Trace with [a, b, c] and index 3: facident starts at 2, k = 0
		/// gives digit 3 / 2 % 3 = 1, so b moves to the front giving [b, a, c]. facident becomes 1,
		/// k = 1 gives digit 3 / 1 % 2 = 1, so c moves to slot 1 giving [b, c, a]. Each digit is
		/// taken modulo its base, so an index of n! or more wraps around.
		/// </summary>
		public static void GetPermutation(MyArray<int> itemarray, int permutationindex)
		{

			int j,k,tmp;
			int permutationindextemp = permutationindex;
			int items = itemarray.Length;
			// For empty or single-element arrays the loop below never runs, and GetFaculty(-1) or
			// GetFaculty(0) simply returns 1.
			int facident = GetFaculty(items-1);

			for (k=0;k<items-1;k++)
			{	
				// kth is the digit for position k, i.e. how many of the items not yet placed to
				// skip; the % strips the higher digits because permutationindextemp itself is
				// never reduced.
				int kth = permutationindextemp / facident % (items - k) ;

				tmp = itemarray[k+kth];
				// Shifting the items between k and k + kth one slot right keeps the unplaced items
				// in their relative order, which is what makes the ranking lexicographic.
				for (j = k + kth; j > k; --j)
				{
					itemarray[j]	= itemarray[j-1];
				}	

				itemarray[k] = tmp;
				// Moves on to the next smaller factorial; on the last pass the divisor is 1, so no
				// division by zero occurs for two or more items.
				facident /= (items-k-1);
			}
		}


		/// <summary>
		/// Multiplies 2 through faculty, so any argument of 1 or less, negatives included, returns
		/// 1. The int product passes int.MaxValue from 13! on and, in C#'s default unchecked
		/// context, wraps without an exception.
		/// </summary>
		public static int GetFaculty(int faculty)
		{
			int i;
			int fac = 1;

			for (i=2 ; i <= faculty ; i++)
				fac *= i;

			return fac;
		}

		/// <summary>
		/// The band is closed on both ends, so x equal to ±precision counts as zero; a negative
		/// precision makes the band empty and the result always false.
		/// </summary>
		public static bool IsZero(double x, double precision)
		{
			if (x >= -precision && x <= precision)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Both bounds are inclusive and their order is not normalized: with leftbound greater than
		/// rightbound no value qualifies.
		/// </summary>
		public static bool IsInInterval(double leftbound, double rightbound, double value)
		{
			if (value >= leftbound && value <= rightbound)
				return true;
			else
				return false;
		}

		/// <summary>
		/// On ties these Max and Min overloads return val2; for doubles a NaN in val1 loses and a
		/// NaN in val2 is returned, since every comparison involving NaN is false.
		/// </summary>
		public static double Max(double val1, double val2)
		{
			if (val1 > val2)
				return val1;
			else
				return val2;
		}

		public static double Min(double val1, double val2)
		{
			if (val1 < val2)
				return val1;
			else
				return val2;
		}

		public static int Max(int val1, int val2)
		{
			if (val1 > val2)
				return val1;
			else
				return val2;
		}

		public static int Min(int val1, int val2)
		{
			if (val1 < val2)
				return val1;
			else
				return val2;
		}

		public static long Max(long val1, long val2)
		{
			if (val1 > val2)
				return val1;
			else
				return val2;
		}

		public static long Min(long val1, long val2)
		{
			if (val1 < val2)
				return val1;
			else
				return val2;
		}

		/// <summary>
		/// Each of these wrappers builds a fresh distribution object and draws a single value from
		/// it; nothing is kept between calls.
		/// </summary>
		public static int GetBernoulliTest(double p)
		{
			BernoulliDistribution bern = new BernoulliDistribution(p);

			return (bern.GenerateInteger());
		}

		public static int GetBinomialTest(int n, double p)
		{
			BinomialDistribution binom = new BinomialDistribution(n, p);

			return (binom.GenerateInteger());
		}

		/// <summary>
		/// GetRandomUnitVector2D and GetRandomUnitVector3D call this with min 0 and max stepcount -
		/// 1 and map the result onto [-1, 1].
		/// </summary>
		public static int GetRandomInteger(int min, int max)
		{
			UniformDistributionInteger unid = new UniformDistributionInteger(min, max);

			return (unid.GenerateInteger());
		}

		public static int GetNormalDistributedInteger(double mean, double sigma)
		{
			NormalDistributionInteger normalint = new NormalDistributionInteger(mean, sigma);

			return (normalint.GenerateInteger());
		}

		public static double GetNormalDistributedDouble(double mean, double sigma)
		{
			NormalDistributionDouble normalint = new NormalDistributionDouble(mean, sigma);

			return (normalint.GenerateDouble());
		}

		public static double GetExponentialDistributedDouble(double lambda)
		{
			ExponentialDistributionDouble exp = new ExponentialDistributionDouble(lambda);

			return (exp.GenerateDouble());
		}

		public static double GetRandomDouble(double min, double max)
		{
			UniformDistributionDouble unid = new UniformDistributionDouble(min,max);

			return (unid.GenerateDouble());
		}

		/// <summary>
		/// Draws a direction from a stepcount by stepcount lattice evenly spaced over the square
		/// [-1, 1]², rejects points too close to the origin, and normalizes the survivor. stepcount
		/// below 2 is refused because stepcount = 1 would make the spacing 2.0 / 0.
		/// </summary>
		public static Vector2D GetRandomUnitVector2D(int stepcount)
		{
			int x,y;
			double step;
			Vector2D vResult = new Vector2D(0,0);

			if (stepcount < 2)
			{
				Misc.LogOutput("Fatal Error: GetRandomUnitVector2D(): stepcount<2\n");
				Misc.Exit();
			}

			// The zero-length start vector forces at least one draw. With an odd stepcount the
			// central lattice point maps to (0, 0), which cannot be normalized, so the loop
			// redraws; with stepcount = 3 the spacing is 1.0 and index 1 maps to -1 + 1 * 1 = 0.
			while (vResult.Length < 0.0001)
			{
				x = GetRandomInteger(0, stepcount-1);
				y = GetRandomInteger(0, stepcount-1);
			
				// The spacing makes index 0 map to -1 and index stepcount - 1 map to exactly +1.
				step = 2.0/(stepcount-1);

				vResult = new Vector2D(-1.0 + (double)(x) * step, -1.0 + (double)(y) * step);
			}

			vResult.Normalize();

			return vResult;
		}

		/// <summary>
		/// Same lattice-and-reject scheme as the 2D version, over a cube of stepcount³ points.
		/// </summary>
		public static Vector3D GetRandomUnitVector3D(int stepcount)
		{
			int x,y,z;
			double step;
			Vector3D vResult = new Vector3D(0,0,0);

			if (stepcount < 2)
			{
				Misc.LogOutput("Fatal Error: GetRandomUnitVector3D(): stepcount<2\n");
				Misc.Exit();
			}

			while (vResult.Length < 0.0001)
			{

				x = GetRandomInteger(0, stepcount-1);
				y = GetRandomInteger(0, stepcount-1);
				z = GetRandomInteger(0, stepcount-1);

				step = 2.0/(stepcount-1);

				vResult = new Vector3D(-1.0 + (double)(x) * step, -1.0 + (double)(y) * step, -1.0 + (double)(z) * step);
			}

			vResult.Normalize();

			return vResult;
		}

		/// <summary>
		/// The 2D arithmetic helpers below allocate their results and leave their arguments
		/// unmodified.
		/// </summary>
		public static double Dot(Vector2D v1, Vector2D v2)
		{
			return (v1.x*v2.x + v1.y*v2.y);
		}

		public static Vector2D Add(Vector2D v1, Vector2D v2)
		{
			Vector2D temp = new Vector2D();

			temp.x = v1.x + v2.x;
			temp.y = v1.y + v2.y;

			return temp;
		}

		/// <summary>
		/// Linear combination sc1·v1 + sc2·v2; for example 0.5, a, 0.5, b gives the midpoint of a
		/// and b.
		/// </summary>
		public static Vector2D Add(double sc1, Vector2D v1, double sc2, Vector2D v2)
		{
			Vector2D temp = new Vector2D();

			temp.x = sc1*v1.x + sc2*v2.x;
			temp.y = sc1*v1.y + sc2*v2.y;

			return temp;
		}

		public static Vector2D Subtract(Vector2D v1, Vector2D v2)
		{
			Vector2D temp = new Vector2D();

			temp.x = v1.x - v2.x;
			temp.y = v1.y - v2.y;

			return temp;
		}

		public static Vector2D Multiply(double factor, Vector2D v)
		{
			Vector2D temp = new Vector2D();

			temp.x = factor * v.x;
			temp.y = factor * v.y;

			return temp;
		}

		/// <summary>
		/// Treats v as a column vector with the first index of m as the row: result.x = m00·x +
		/// m01·y.
		/// </summary>
		public static Vector2D MultiplyMV(Matrix2D m, Vector2D v)
		{
			Vector2D temp = new Vector2D();

			temp.x = v.x*m.m00 + v.y*m.m01;
			temp.y = v.x*m.m10 + v.y*m.m11;

			return temp;
		}

		/// <summary>
		/// Standard product m1·m2, so MultiplyMV(MultiplyMM(a, b), v) applies b first and a second.
		/// </summary>
		public static Matrix2D MultiplyMM(Matrix2D m1, Matrix2D m2)
		{
			Matrix2D msolution = new Matrix2D();

			msolution.m00 = m1.m00 * m2.m00 + m1.m01 * m2.m10;
			msolution.m01 = m1.m00 * m2.m01 + m1.m01 * m2.m11;

			msolution.m10 = m1.m10 * m2.m00 + m1.m11 * m2.m10;
			msolution.m11 = m1.m10 * m2.m01 + m1.m11 * m2.m11;

			return msolution;
		}

		/// <summary>
		/// Uses the clamped segment distance, so points beyond either end count only when within
		/// tolerance of that end point; the comparison is strict.
		/// </summary>
		public static bool IsPointOnLineSegment(Line2D line, Vector2D point)
		{
			double lambda;
			Vector2D vclosest;

			if (DistanceLSV(line, point, out vclosest, out lambda) < MMP.precisionIsPointOnLineSegment)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Scans edges 0 through VertexCount - 2, so the last vertex must repeat the first for the
		/// closing edge to be tested. edgeindex reports the nearest edge even when false is
		/// returned, and stays -1 for fewer than two vertices; on equal distances the lower index
		/// wins because the comparison is strict.
		/// </summary>
		public static bool IsPointOnPolygonEdge(Polygon2D poly, Vector2D point, out int edgeindex)
		{
			edgeindex = -1;
			bool debug = false;

			if (debug)
				Misc.LogOutput("IsPointOnPolygonEdge()\r\n");

			double mindist, temp;
			int i;
			double lambda;
			Vector2D vclosest;

			// Starting minimum; an edge farther away than this is never recorded.
			mindist = 1000000;
			for (i=0 ; i < poly.VertexCount-1 ; i++)
			{
				temp = DistanceLSV(poly.Edge(i), point, out vclosest, out lambda);
				if (debug)
					Misc.LogOutput(string.Format("edge {0}: dist = {1}\r\n", i, temp));
				if (temp < mindist)
				{
					mindist = temp;
					edgeindex = i;
				}
			}

			if (mindist < MMP.precisionIsPointOnPolygonEdge)
				return true;
			else
				return false;
		}

		///<summary>
		///This method assumes IsClosed == true as a precondition.
		///</summary>
		public static bool IsPointInsidePolygon(Polygon2D poly, Vector2D point)
		{
			// Counts where the boundary crosses the horizontal line through point and applies the
			// even-odd rule to the crossings left of point; points on an edge or on a crossing
			// count as inside. Trace with the closed square (0,0), (2,0), (2,2), (0,2), (0,0) and
			// point (1,1): edge 1 gives x = 2 and edge 3 gives x = 0, exactly one lies left of x =
			// 1, and the odd count returns true.
			double precision = MMP.precisionIsPointInsidePolygon;
			bool debug = false;
			int i, j, k, l;
			int smallerxvalues;
			int edgeindex;
			double leftx, rightx, ddist, ddistsecond;
			MyArray<double> xvalue;
			Vector2D vleftbound, vrightbound;
			Vector2D vclosest, vclosestsecond;


			// An open polygon yields false here rather than reaching the Misc.Exit paths.
			if (!(poly.IsClosed))
				return false;

			// check if point lies on one of the polygon's edges, return true the case
			if (IsPointOnPolygonEdge(poly, point, out edgeindex))
				return true;




			// Collects the x positions of the crossings found during the walk below.
			xvalue = new MyArray<double>(poly.VertexCount);

			// leftx and rightx are the polygon's x extent; the horizontal reference line built
			// from them reaches one unit past it on both sides.
			leftx = 1000000;
			for (i=0 ; i < poly.VertexCount ; i++)
			{
				if (poly.Vertex(i).x < leftx)
					leftx = poly.Vertex(i).x;
			}

			rightx = -1000000;
			for (i=0 ; i < poly.VertexCount ; i++)
			{
				if (poly.Vertex(i).x > rightx)
					rightx = poly.Vertex(i).x;
			}

			// The reference line through point, used for the parallel test and for intersecting
			// edges that are not parallel to it.
			vleftbound = new Vector2D(leftx-1,point.y);
			vrightbound = new Vector2D(rightx+1,point.y);



			// find first vertex whose y-value is not equal to point.y 
			i = 0;
			// Starting at a vertex strictly off the horizontal line keeps the walk from beginning
			// in the middle of a run of on-line vertices.
			while (IsZero(poly.Vertex(i).y - point.y, precision))
			{
				i++;
			}

			int intersectioncount = 0;
			bool pintersection = false;

			// j = index of first vertex that has a different y-value than point.y, 
			j = i;
			// The walk goes once around the boundary from vertex i back to i; pintersection is set
			// on the first pass only, to get past the j == i condition before j has moved.
			while ((j != i) || !(pintersection))
			{
				pintersection = true;

				// if j is the polyvertexcount -1 (the last vertex, start with vertex 0 again)

				if (j == poly.VertexCount-1)
				{
					// Wrapping from the last vertex to 0 examines no edge; when the last vertex
					// repeats vertex 0, as in the polygons IsPointInsideTriangle builds, no edge
					// is skipped.
					j = 0;
				}
				else
				{
					k = j+1;

					// Vertex k is off the line, so edge j–k is a crossing only if j and k lie
					// strictly on opposite sides beyond precision; an edge that touches from one
					// side adds nothing.
					if (!IsZero(poly.Vertex(k).y - point.y, precision))
					{
						if (		
							(poly.Vertex(j).y < point.y - precision) && (poly.Vertex(k).y > point.y + precision) 
							||
							(poly.Vertex(j).y > point.y + precision) && (poly.Vertex(k).y < point.y - precision)
						   )
						{
							// AreParallelLL returns 1 only for a near-zero angle, in which case
							// the midpoint of the edge's end x values is used. Otherwise the
							// closest point of the two lines, which for crossing lines in the
							// plane is their intersection, supplies the x.
							if (AreParallelLL(poly.Edge(j), new Line2D(vleftbound, vrightbound)) == 1)
							{
								// parallel lines andy == andy
								xvalue[intersectioncount] = (poly.Vertex(j).x + poly.Vertex(k).x) / 2.0;
								intersectioncount++;
							}
							else
							{
								DistanceLL(poly.Edge(j), new Line2D(vleftbound, vrightbound), out vclosest, out vclosestsecond, 
												out ddist, out ddistsecond);
								xvalue[intersectioncount] = vclosest.x;
								intersectioncount++;
							}
						}
					}
					else
					{
						// search the next vertex that has a different y-value than point.y
						l = k;
						// Vertex k lies on the line, so l walks forward, wrapping at VertexCount,
						// to the first vertex off the line; returning to k means no such vertex
						// was found all the way round.
						while (IsZero(poly.Vertex(l).y - point.y, precision))
						{
							l++;
							if (l == poly.VertexCount)
								l = 0;

							if (l == k)
							{
								Misc.LogOutput("Fatal Error: IsPointInsidePolygon: k == j\r\n");
								Misc.Exit();
							}
						}
						// if both vertices lie on different sides of point.y, 
						// generate a new xvalue
						if (		
							(poly.Vertex(j).y < point.y - precision) && (poly.Vertex(l).y > point.y + precision) 
							||
							(poly.Vertex(j).y > point.y + precision) && (poly.Vertex(l).y < point.y - precision)
						   )
						{
							// l steps back to the last on-line vertex of the run; the crossing x
							// is the midpoint between the run's first vertex k and that last one.
							// A run entered and left from the same side adds nothing.
							l--;
							if (l < 0)
								l = poly.VertexCount-1;

							xvalue[intersectioncount] = (poly.Vertex(k).x + poly.Vertex(l).x) / 2.0;
							intersectioncount++;
						}
						else
						{
							l--;
							if (l < 0)
								l = poly.VertexCount-1;
						}


						// set j to l
						j = l;
					}
					// With j set to the run's last vertex, this increment resumes the walk at the
					// first vertex after the run.
					j++;
				}
			}
					if (debug)
					{
						Misc.LogOutput(string.Format("hallo intersectioncount = {0}, precision = {1}\r\n", intersectioncount, precision));
						for (i = 0; i < intersectioncount; i++)
						{
							Misc.LogOutput(string.Format("xvalue[{0}] = {1}\r\n", i, xvalue[i]));
						}
					}

					// Counts crossings strictly left of point; a crossing within precision of
					// point.x means point lies on the boundary and returns true at once.
					smallerxvalues = 0;
					for (i = 0; i < intersectioncount; i++)
					{
						if (xvalue[i] < point.x)
							smallerxvalues++;
						if (IsZero(xvalue[i] - point.x, precision))
						{
							return true;
						}
					}

					if (debug)
						Misc.LogOutput(string.Format("smallerxvalues = {0}, smallerxvalues%2 = {1}\r\n", smallerxvalues, smallerxvalues%2));

					// Even-odd rule: an odd number of crossings to the left means inside.
					if (smallerxvalues%2 == 0)
						return false;
					else
						return true;
		}


		/// <summary>
		/// Returns -1 when either direction is shorter than precisionAngle, 1 when the unsigned
		/// angle between the directions is within precisionAreParallelLL of zero, and 0 otherwise.
		/// Opposite directions give an angle near PI and therefore 0, unlike the 3D overload, which
		/// accepts both.
		/// </summary>
		public static int AreParallelLL(Line2D line1, Line2D line2)
		{
			bool result;
			double angle;
			result = Angle(line1.Direction, line2.Direction, out angle);
			if (!(result))
				return -1;

			if (IsZero(angle, MMP.precisionAreParallelLL))
				return 1;
			else
				return 0;

		}

		/// <summary>
		/// In-circle test on the 4x4 matrix with rows (1, x, y, x² + y²) for the three vertices and
		/// the point, taking a negative Determinant as inside. For the counterclockwise triangle
		/// (0,0), (1,0), (0,1) and point (0.25, 0.25) the determinant is -0.375, so the result is
		/// true. Listing the vertices clockwise flips the sign, and a point exactly on the circle
		/// gives 0 and false.
		/// </summary>
		public static bool IsPointInsideOuterCircleOfTriangle(Triangle2D triangle, Vector2D point)
		{
			double det;
			Matrix4D incircle;

			incircle = new Matrix4D();

			incircle.m00 = 1.0;
			incircle.m01 = triangle.V1.x;
			incircle.m02 = triangle.V1.y;
			incircle.m03 = triangle.V1.x * triangle.V1.x + triangle.V1.y * triangle.V1.y;

			incircle.m10 = 1.0;
			incircle.m11 = triangle.V2.x;
			incircle.m12 = triangle.V2.y;
			incircle.m13 = triangle.V2.x * triangle.V2.x + triangle.V2.y * triangle.V2.y;

			incircle.m20 = 1.0;
			incircle.m21 = triangle.V3.x;
			incircle.m22 = triangle.V3.y;
			incircle.m23 = triangle.V3.x * triangle.V3.x + triangle.V3.y * triangle.V3.y;

			incircle.m30 = 1.0;
			incircle.m31 = point.x;
			incircle.m32 = point.y;
			incircle.m33 = point.x * point.x + point.y * point.y;

			det = incircle.Determinant;

			if (det >= 0.0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Repeats V1 as a fourth vertex so the ring is closed, as the polygon test requires;
		/// points on an edge count as inside.
		/// </summary>
		public static bool IsPointInsideTriangle(Triangle2D triangle, Vector2D point)
		{
			bool result;
			Polygon2D copoly;
			copoly = new Polygon2D();
			copoly.Add(triangle.V1);
			copoly.Add(triangle.V2);
			copoly.Add(triangle.V3);
			copoly.Add(triangle.V1);

			result = IsPointInsidePolygon(copoly, point);
			
			return (result);

		}

		/// <summary>
		/// Distances below precisionDistanceVV are snapped to exactly 0, which lets callers such as
		/// IntersectionTL and IntersectionTT test coincidence with == 0.
		/// </summary>
		public static double DistanceVV(Vector2D point1, Vector2D point2)
		{
			double dist =  Math.Sqrt((point1.x-point2.x)*(point1.x-point2.x) + (point1.y-point2.y)*(point1.y-point2.y));

			if (dist < MMP.precisionDistanceVV)
				return 0;
			else
				return dist;
		}


		/// <summary>
		/// Distance to the unbounded line through p1 and p2, computed by the 3D overload at z = 0.
		/// It returns -1 for a line shorter than precisionDistanceLV, and dist receives the
		/// relative position of the foot point.
		/// </summary>
		public static double DistanceLV(Line2D line, Vector2D point, out Vector2D closestpoint, out double dist)
		{
			double value;

			Line3D line3d = new Line3D(new Vector3D(line.p1.x, line.p1.y, 0), new Vector3D(line.p2.x, line.p2.y, 0));
			Vector3D point3d = new Vector3D(point.x, point.y, 0);
			Vector3D result3d;

			value = DistanceLV(line3d, point3d, out result3d, out dist);
			closestpoint = new Vector2D(result3d.x, result3d.y);

			return (value);
		}

		/// <summary>
		/// Finds the closest point on the segment by building the perpendicular through point,
		/// intersecting it with the line, and clamping to an end point when the foot falls outside.
		/// For the segment (0,0)–(2,0) and point (3,1) the foot is (3,0) at relative position 1.5,
		/// so closestpoint becomes p2 and the result is √2. When clamped, dist is set to exactly 0
		/// or 1.
		/// </summary>
		public static double DistanceLSV(Line2D line, Vector2D point, out Vector2D closestpoint, out double dist)
		{

			Vector2D linedir, linenormal, pointonnormal;

			linedir = line.Direction;
			// Rotating the direction by 90 degrees gives a normal of the same length; a degenerate
			// segment therefore reaches IntersectionLL's Misc.Exit path.
			linenormal = new Vector2D(-linedir.y, linedir.x);
			pointonnormal = Add(point, linenormal);

			Line2D linevert = new Line2D(point, pointonnormal);

			IntersectionLL(line, linevert, out closestpoint);
			// Negative means the foot lies before p1 and above 1 past p2;
			// RelativeDistanceOfPointOnLine explains how the sign is chosen.
			dist = RelativeDistanceOfPointOnLine(line, closestpoint);

			if (dist < 0)
			{
				closestpoint = new Vector2D(line.p1);
				dist = 0;
				return (DistanceVV(point, closestpoint));
			}
			else if (dist > 1)
			{
				closestpoint = new Vector2D(line.p2);
				dist = 1;
				return (DistanceVV(point, closestpoint));
			}
			else
				return (DistanceVV(point, closestpoint));
		}

		/// <summary>
		/// Lifts both lines to z = 0 and uses the 3D line–line distance, including its -1 result
		/// for short or parallel lines.
		/// </summary>
		public static double DistanceLL(Line2D line1, Line2D line2, out Vector2D closestpoint1, out Vector2D closestpoint2, out double dist1, out double dist2)
		{
			double value;
			
			Line3D line3d1 = new Line3D(new Vector3D(line1.p1.x, line1.p1.y, 0), new Vector3D(line1.p2.x, line1.p2.y, 0));
			Line3D line3d2 = new Line3D(new Vector3D(line2.p1.x, line2.p1.y, 0), new Vector3D(line2.p2.x, line2.p2.y, 0));
			Vector3D result3d1, result3d2;

			value = DistanceLL(line3d1, line3d2, out result3d1, out result3d2, out dist1, out dist2);
			closestpoint1 = new Vector2D(result3d1.x, result3d1.y);
			closestpoint2 = new Vector2D(result3d2.x, result3d2.y);

			return (value);
		}


		/// <summary>
		/// Lifted form of the 3D DistanceLLS: line is treated as unbounded, linesegment as bounded
		/// by its end points.
		/// </summary>
		public static double DistanceLLS(Line2D line, Line2D linesegment, out Vector2D closestpoint1, out Vector2D closestpoint2, out double distL, out double distLS)
		{
			double value;
			
			Line3D line31 = new Line3D(new Vector3D(line.p1.x, line.p1.y, 0), new Vector3D(line.p2.x, line.p2.y, 0));
			Line3D line32 = new Line3D(new Vector3D(linesegment.p1.x, linesegment.p1.y, 0), new Vector3D(linesegment.p2.x, linesegment.p2.y, 0));
			Vector3D result31, result32;

			value = DistanceLLS(line31, line32, out result31, out result32, out distL, out distLS);
			closestpoint1 = new Vector2D(result31.x, result31.y);
			closestpoint2 = new Vector2D(result32.x, result32.y);

			return (value);
		}

		/// <summary>
		/// Distance between two bounded segments in the plane, measured around the intersection of
		/// their carrier lines. Each segment is described by its midpoint, unit direction and
		/// length, and positions along it are measured from the intersection, giving the intervals
		/// [lambda1, lambda2] and [gamma1, gamma2]. If both intervals contain zero the segments
		/// cross; otherwise two candidate point pairs are formed and the closer pair wins. Parallel
		/// carriers use end-point distances instead.
		/// </summary>
		public static double DistanceLSLS(Line2D linesegment1, Line2D linesegment2, out Vector2D closestpoint1, out Vector2D closestpoint2, out double dist1, out double dist2)
		{
			bool intersects;
			double distc1, distc2, lambda1, lambda2, gamma1, gamma2, lambdamin, gammamin, ldlld, length1, length2, lambdacalc, gammacalc, distcandidate1, distcandidate2;
			Vector2D x1, x2, t1, t2;
			Vector2D candidate11, candidate12, candidate21, candidate22;

			x1 = Multiply(0.5, Add(linesegment1.p1, linesegment1.p2));
			x2 = Multiply(0.5, Add(linesegment2.p1, linesegment2.p2));
			t1 = Subtract(linesegment1.p2, linesegment1.p1);
			length1 = t1.Length;
			t1.Normalize();
			t2 = Subtract(linesegment2.p2, linesegment2.p1);
			length2 = t2.Length;
			t2.Normalize();

			// The Print and LogOutput calls in this method run on every call, not behind a debug
			// flag.
			x1.Print();
			x2.Print();
			t1.Print();
			t2.Print();

			Vector2D tempintersection;
			// IntersectionLL returns false for parallel lines; its point is the crossing of the
			// unbounded lines and may lie outside both segments.
			intersects = IntersectionLL(linesegment1, linesegment2, out tempintersection);
			if (!intersects)
			{

				// parallel lines
				Misc.LogOutput(" linesegments are parallel\r\n");

				Vector2D dummycandidate;
				double tempdist, xdist;

				// Parallel case: the smallest of the four distances from an end point of one
				// segment to the other segment gives the result and the matching point pair.
				xdist = DistanceLSV(linesegment1, linesegment2.p1, out dummycandidate, out ldlld);
				closestpoint1 = new Vector2D(dummycandidate);
				closestpoint2 = new Vector2D(linesegment2.p1);

				Misc.LogOutput(string.Format("paralleldist = {0}\r\n", xdist));

				tempdist = DistanceLSV(linesegment1, linesegment2.p2, out dummycandidate, out ldlld);

				Misc.LogOutput(string.Format("paralleldisttemp = {0}\r\n", tempdist));

				if (tempdist < xdist)
				{
					closestpoint1 = new Vector2D(dummycandidate);
					closestpoint2 = new Vector2D(linesegment2.p2);
					xdist = tempdist;
				}

				tempdist = DistanceLSV(linesegment2, linesegment1.p1, out dummycandidate, out ldlld);

				Misc.LogOutput(string.Format("paralleldisttemp = {0}\r\n", tempdist));

				if (tempdist < xdist)
				{
					closestpoint1 = new Vector2D(linesegment1.p1);
					closestpoint2 = new Vector2D(dummycandidate);
					xdist = tempdist;
				}

				tempdist = DistanceLSV(linesegment2, linesegment1.p2, out dummycandidate, out ldlld);

				Misc.LogOutput(string.Format("paralleldisttemp = {0}\r\n", tempdist));

				if (tempdist < xdist)
				{
					closestpoint1 = new Vector2D(linesegment1.p2);
					closestpoint2 = new Vector2D(dummycandidate);
					xdist = tempdist;
				}
				closestpoint1.Print();
				closestpoint2.Print();
				// dist1 and dist2 report where the chosen points sit along their segments.
				dist1 = RelativeDistanceOfPointOnLine(linesegment1, closestpoint1);
				dist2 = RelativeDistanceOfPointOnLine(linesegment2, closestpoint2);

				Misc.LogOutput(string.Format("paralleldist = {0}\r\n", xdist));
				return xdist;
			}


			tempintersection.Print();

			// distc1 and distc2 are the distances from the intersection to each midpoint, signed
			// below by RelativeDistanceOfPointOnLine.
			distc1 = Subtract(tempintersection, x1).Length;
			distc2 = Subtract(tempintersection, x2).Length;

			if (RelativeDistanceOfPointOnLine(linesegment1, tempintersection) > 0)
				distc1 *= -1.0;
			if (RelativeDistanceOfPointOnLine(linesegment2, tempintersection) > 0)
				distc2 *= -1.0;

			Misc.LogOutput(string.Format("distc1 = {0}, distc2 = {1}\r\n", distc1, distc2));

			// Each interval spans half the segment length on either side of its distc, and a
			// negative product below means the interval contains zero. Example: (-1,0)–(1,0) and
			// (0,-1)–(0,1) meet at their shared midpoint, so distc1 = distc2 = 0, both intervals
			// are [-1, 1], both products are negative, and 0 is returned.
			lambda1 = distc1 - length1/2.0;
			lambda2 = distc1 + length1/2.0;
			gamma1 = distc2 - length2/2.0;
			gamma2 = distc2 + length2/2.0;

			Misc.LogOutput(string.Format("lambda1 = {0}, lambda2 = {1}\r\n", lambda1, lambda2));
			Misc.LogOutput(string.Format("gamma1 = {0}, gamma2 = {1}\r\n", gamma1, gamma2));

			// different
			if ((lambda1*lambda2 < 0) && (gamma1*gamma2 < 0))
			{
				closestpoint1 = new Vector2D(tempintersection);
				closestpoint2 = new Vector2D(tempintersection);
				dist1 = RelativeDistanceOfPointOnLine(linesegment1, tempintersection);
				dist2 = RelativeDistanceOfPointOnLine(linesegment2, tempintersection);
				Misc.LogOutput("distance = 0\r\n");
				return 0;
			}
			else
			{
				// The end of each interval nearest the intersection is the starting value for the
				// two candidate pairs.
				if (AbsoluteValue(lambda1) < AbsoluteValue(lambda2))
					lambdamin = lambda1;
				else
					lambdamin = lambda2;
				if (AbsoluteValue(gamma1) < AbsoluteValue(gamma2))
					gammamin = gamma1;
				else
					gammamin = gamma2;

				Misc.LogOutput(string.Format("lambdamin = {0}, gammamin = {1}\r\n", lambdamin, gammamin));

				// Cosine between the unit directions, used to carry a position on one line over to
				// the other by projection.
				ldlld = Dot(t1, t2);

				gammacalc = gammamin;
				lambdacalc =  gammacalc * ldlld;

				Misc.LogOutput(string.Format("before: lambdacalc = {0}, gammacalc = {1}\r\n", lambdacalc, gammacalc));

				if (!(IsInInterval(lambda1, lambda2, lambdacalc)))
				{
					if (AbsoluteValue(lambda1-lambdacalc) < AbsoluteValue(lambda2-lambdacalc))
						lambdacalc = lambda1;
					else
						lambdacalc = lambda2;
				}

				Misc.LogOutput(string.Format("after: lambdacalc = {0}, gammacalc = {1}\r\n", lambdacalc, gammacalc));

				candidate11 = new Vector2D(tempintersection);
				candidate11.Add(lambdacalc, t1);
				candidate12 = new Vector2D(tempintersection);
				candidate12.Add(gammacalc, t2);

				candidate11.Print();
				candidate12.Print();

				distcandidate1 = DistanceVV(candidate11, candidate12);


				// Candidate 2 does the reverse: in the same example lambdamin = -1 projects to
				// gammacalc 0, inside [-1, 1], so the pair (2,0) and (3,0) at distance 1 is formed
				// and wins.
				lambdacalc = lambdamin;
				gammacalc =  lambdacalc * ldlld;

				Misc.LogOutput(string.Format("before: lambdacalc = {0}, gammacalc = {1}\r\n", lambdacalc, gammacalc));

				if (!(IsInInterval(gamma1, gamma2, gammacalc)))
				{
					if (AbsoluteValue(gamma1-gammacalc) < AbsoluteValue(gamma2-gammacalc))
						gammacalc = gamma1;
					else
						gammacalc = gamma2;
				}
				
				Misc.LogOutput(string.Format("after: lambdacalc = {0}, gammacalc = {1}\r\n", lambdacalc, gammacalc));

				candidate21 = new Vector2D(tempintersection);
				candidate21.Add(lambdacalc, t1);
				candidate22 = new Vector2D(tempintersection);
				candidate22.Add(gammacalc, t2);

				candidate21.Print();
				candidate22.Print();
				
				distcandidate2 = DistanceVV(candidate21, candidate22);

				Misc.LogOutput(string.Format("distcandidate1 = {0}, distcandidate2 = {1}\r\n", distcandidate1, distcandidate2));

				// On equal distances candidate 2 is taken because the comparison is strict.
				if (distcandidate1 < distcandidate2)
				{
					closestpoint1 = new Vector2D(candidate11);
					closestpoint2 = new Vector2D(candidate12);
					dist1 = RelativeDistanceOfPointOnLine(linesegment1, candidate11);
					dist2 = RelativeDistanceOfPointOnLine(linesegment2, candidate12);

					return (distcandidate1);
				}
				else
				{
					closestpoint1 = new Vector2D(candidate21);
					closestpoint2 = new Vector2D(candidate22);
					dist1 = RelativeDistanceOfPointOnLine(linesegment1, candidate21);
					dist2 = RelativeDistanceOfPointOnLine(linesegment2, candidate22);

					return (distcandidate2);
				}
			}
		}

		/// <summary>
		/// Relative position of point along p1→p2, as its distance from p1 divided by the segment
		/// length. The sign is negative only when point is farther from p2 than from p1 and also
		/// farther from p2 than the segment is long. For (0,0)–(4,0), (1,0) gives 0.25, (6,0) gives
		/// 1.5 and (-2,0) gives -0.5. Off the line the result is a ratio of distances, not a
		/// projection; p1 equal to p2 makes dist3 zero and the division yields infinity or NaN.
		/// </summary>
		public static double RelativeDistanceOfPointOnLine(Line2D line, Vector2D point)
		{
			double dist1 = DistanceVV(line.p1, point);
			double dist2 = DistanceVV(line.p2, point);
			
			double dist3 = DistanceVV(line.p1, line.p2);

			if ((dist2 > dist1) && (dist2 > dist3))
				return (-1.0*dist1/dist3);
			else
				return (dist1/dist3);
		}

		/// <summary>
		/// Linear scan returning the smallest distance and the first index reaching it; an empty
		/// set returns 1e12 with closestindex -1.
		/// </summary>
		public static double DistancePointSetV(MyList<Vector2D> pointset, Vector2D point, out int closestindex)
		{
			closestindex = -1;

			int i;
			double dist;
			double mindist = 1000000000000.0;

			for (i = 0; i < pointset.Count; i++)
			{
				dist = DistanceVV(pointset[i],point);
				if (dist < mindist)
				{
					mindist = dist;
					closestindex = i;
				}
			}

			return mindist;
		}

		///<summary>
		///This function can determine a valid edgeindex. It's the index of that edge 
		///of the polygon which is closest to the point. closestpoint doesn't have to be
		///the projection of the point onto the polygon, because the polygon needn't be closed.
		///</summary>
		public static double DistancePolygonV(Polygon2D poly, Vector2D point, out Vector2D closestpoint, out int edgeindex)
		{
			// dist serves both as the out argument and as the receiver of the returned distance;
			// the assignment happens after the call, so only the distance is compared. For fewer
			// than two vertices, edgeindex stays -1 and closestpoint keeps the Vector2D created
			// here.
			edgeindex = -1;
			closestpoint = new Vector2D();

			int i;
			double dist;
			double mindist = 1000000;
			Vector2D vclosest;

			for (i = 0; i < poly.VertexCount-1; i++)
			{
				dist = DistanceLSV(poly.Edge(i), point, out vclosest, out dist);
				if (dist < mindist)
				{
					edgeindex = i;
					mindist = dist;	
					closestpoint = vclosest;
				}
			}

			return mindist;
		}

		/// <summary>
		/// Counts where line meets the triangle's boundary, returning 0, 1 or 2. A hit within the
		/// DistanceVV tolerance of a vertex is snapped onto that vertex, so a line through a
		/// corner, found on both adjacent edges, yields identical coordinates and is counted once.
		/// The method returns 2 as soon as the second slot receives a point that differs from the
		/// first.
		/// </summary>
		public static int IntersectionTL(Triangle2D triangle, Line2D line, out Vector2D intersection1, out Vector2D intersection2)
		{
			intersection1 = new Vector2D();
			intersection2 = new Vector2D();

			bool intersects1, intersects2, intersects3;

			// templateinsersection is the point the next hit is written to: intersection1, then
			// intersection2.
			Vector2D templateinsersection = intersection1;
			Vector2D hit;

			int intersectioncount = 0;

			// IntersectionLL gives the crossing with the unbounded edge line; IsPointOnLineSegment
			// then keeps only points on the edge itself.
			intersects1 = IntersectionLL(triangle.Edge1, line, out hit);
			if ((intersects1) && (IsPointOnLineSegment(triangle.Edge1, hit)))
			{
				templateinsersection.x = hit.x;
				templateinsersection.y = hit.y;
				if (DistanceVV(templateinsersection, triangle.V1) == 0)
				{
					templateinsersection.x = triangle.V1.x;
					templateinsersection.y = triangle.V1.y;
				}
				else if (DistanceVV(templateinsersection, triangle.V2) == 0)
				{
					templateinsersection.x = triangle.V2.x;
					templateinsersection.y = triangle.V2.y;
				}				
				
				templateinsersection = intersection2;
				intersectioncount++;
			}

			intersects2 = IntersectionLL(triangle.Edge2, line, out hit);
			if ((intersects2) && (IsPointOnLineSegment(triangle.Edge2, hit)))
			{
				templateinsersection.x = hit.x;
				templateinsersection.y = hit.y;
				if (DistanceVV(templateinsersection, triangle.V2) == 0)
				{
					templateinsersection.x = triangle.V2.x;
					templateinsersection.y = triangle.V2.y;
				}
				else if (DistanceVV(templateinsersection, triangle.V3) == 0)
				{
					templateinsersection.x = triangle.V3.x;
					templateinsersection.y = triangle.V3.y;
				}

				// The slot has moved to intersection2 only if edge 1 produced a hit; otherwise
				// this hit filled intersection1 and the slot moves on now.
				if (templateinsersection == intersection2)
				{
					if (!((intersection1.x == intersection2.x) && (intersection1.y == intersection2.y)))
						return 2;
				}
				else
				{
					templateinsersection = intersection2;
					intersectioncount++;
				}
			}

			intersects3 = IntersectionLL(triangle.Edge3, line, out hit);
			if ((intersects3) && (IsPointOnLineSegment(triangle.Edge3, hit)))
			{
				templateinsersection.x = hit.x;
				templateinsersection.y = hit.y;
				if (DistanceVV(templateinsersection, triangle.V1) == 0)
				{
					templateinsersection.x = triangle.V1.x;
					templateinsersection.y = triangle.V1.y;
				}
				else if (DistanceVV(templateinsersection, triangle.V3) == 0)
				{
					templateinsersection.x = triangle.V3.x;
					templateinsersection.y = triangle.V3.y;
				}

				// Edge 3 follows the same rule, except that when the slot is still intersection1
				// its hit only raises the count, to 1.
				if (templateinsersection == intersection2)
				{
					if (!((intersection1.x == intersection2.x) && (intersection1.y == intersection2.y)))
						return 2;
				}
				else
					intersectioncount++;					
			}

			return (intersectioncount);
		}

		/// <summary>
		/// Intersects the two unbounded lines through p1 and p2 of each argument. Each line is
		/// written as a·x + b·y + c = 0 with the coefficient of its dominant axis fixed at -1, and
		/// the 2x2 system is then solved by elimination or, when a coefficient is near zero,
		/// directly. Parallel lines return false. A line shorter than precisionIntersectionLL in
		/// both components, or a solution that fails the residual check, is logged and Misc.Exit is
		/// called.
		/// </summary>
		public static bool IntersectionLL(Line2D line1, Line2D line2, out Vector2D intersection)
		{
			double a1, b1, c1;
			double a2, b2, c2;

			double precision = MMP.precisionIntersectionLL;

			// compute the line equations a*x + b*y + c = 0 of both lines
			double dx1 = line1.p2.x - line1.p1.x;
			double dy1 = line1.p2.y - line1.p1.y;
			// For |dx| > |dy| the line becomes y = a·x + c with |a| < 1, otherwise x = b·y + c
			// with |b| ≤ 1, so the division is always by the larger component. Example:
			// (0,0)–(2,2) has |dx| = |dy| and takes the second form with a = -1, b = 1, c = 0.
			if (AbsoluteValue(dx1) > AbsoluteValue(dy1))
			{
				// The dominant component lying within precision means both do, so the line is too
				// short to define a direction.
				if (IsZero(dx1, precision))
				{
					Misc.LogOutput(string.Format("1: line1 is too short to compute a intersection dy/dx = {0}\r\n", dy1/dx1));
					Misc.Exit();
				}
				a1 = dy1 / dx1;
				b1 = -1.0;
				c1 = line1.p1.y - a1 * line1.p1.x;
			}
			else
			{
				if (IsZero(dy1, precision))
				{
					Misc.LogOutput("2: line1 is too short to compute a intersection\r\n");
					line1.p1.Print();
					line1.p2.Print();
					Misc.Exit();
				}
				a1 = -1.0;
				b1 = dx1 / dy1;
				c1 = line1.p1.x - b1 * line1.p1.y;
			}

			double dx2 = line2.p2.x - line2.p1.x;
			double dy2 = line2.p2.y - line2.p1.y;
			if (AbsoluteValue(dx2) > AbsoluteValue(dy2))
			{
				if (IsZero(dx2, precision))
				{
					Misc.LogOutput("1: line2 is too short to compute a intersection\r\n");
					Misc.Exit();
				}
				a2 = dy2 / dx2;
				b2 = -1.0;
				c2 = line2.p1.y - a2 * line2.p1.x;
			}
			else
			{
				if (IsZero(dy2, precision))
				{
					Misc.LogOutput("1: line2 is too short to compute a intersection\r\n");
					Misc.Exit();
				}
				a2 = -1.0;
				b2 = dx2 / dy2;
				c2 = line2.p1.x - b2 * line2.p1.y;
			}


			double x, y;
			x = 0;
			y = 0;

			intersection = new Vector2D(0,0);
			

			if (!(IsZero(a1, precision)) && !(IsZero(a2, precision)) && !(IsZero(b1, precision)) && !(IsZero(b2, precision)))
			{
				// if dx1, dx2, dy1 and dy2 are no elements near 0
				if (AbsoluteValue(Min(a1, a2)) > AbsoluteValue(Min(b1, b2)))					
				{
					// lets eliminate a1 and a2
					double ratio;

					// Every coefficient passed the non-zero test, so dividing by a2 is allowed; an
					// exactly zero remaining denominator means proportional equations, i.e.
					// parallel lines.
					ratio = a1 / a2;

					if (b1-ratio*b2 == 0)
						return false;


					y = -1 * (c1 - ratio * c2) / (b1 - ratio * b2 );
					x = (-c1 - b1 * y) / a1;
				
				}
				else
				{
					// lets eliminate b1 and b2
					double ratio;

					// Example: line1 (0,0)–(2,2) gives a1 = -1, b1 = 1, c1 = 0, and line2
					// (0,2)–(2,0) gives a2 = -1, b2 = -1, c2 = 2. Since |Min(a1, a2)| = 1 is not
					// greater than |Min(b1, b2)| = 1, this branch runs with ratio -1, giving x =
					// -(0 + 2) / (-1 - 1) = 1 and y = (0 + 1) / 1 = 1.
					ratio = b1 / b2;

					if (a1-ratio*a2 == 0)
						return false;
				
					x = -1 * (c1 - ratio * c2) / (a1 - ratio * a2 );
					y = (-c1 - a1 * x) / b1;
				}
			}
			else
			{
				// A near-zero a means a nearly horizontal line (b = -1), a near-zero b a nearly
				// vertical one (a = -1); two lines of the same kind are parallel and return false.
				if (IsZero(a1, precision) && IsZero(a2, precision))
					return false;
				if (IsZero(b1, precision) && IsZero(b2, precision))
					return false;
						// if a1 is a zero element
				if ( IsZero(a1, precision) && !IsZero(b2, precision) )
				{
					y = -c1 / b1;
					x = (-c2 - b2 * y ) / a2;
				}
						// if b1 is a zero element
				else if (IsZero(b1, precision) && !IsZero(a2, precision))
				{
					x = -c1 / a1;
					y = (-c2 - a2 * x) / b2;
				}
				// if a2 is a zero element
				else if (IsZero(a2, precision) && !IsZero(b1, precision))
				{
					y = -c2 / b2;
					x = (-c1 - b1 * y) / a1;
				}
				// if b2 is a zero element
				else if (IsZero(b2, precision) && !IsZero(a1, precision))
				{
					x = -c2 / a2;
					y = (-c1 - a1 * x) / b1;
				}
				else
				{
					// Reached when one line is nearly horizontal and the other nearly vertical,
					// for example a1 and b2 both near zero; each equation then fixes one
					// coordinate on its own.
					if (IsZero(a1, precision))
						y = -c1 / b1;
					else
						x = -c1 / a1;

					if (IsZero(a2, precision))
						y = -c2 / b2;

					else
						x = -c2 / a2;
				}
			}

			intersection = new Vector2D(x, y);

			// The solution must satisfy both equations within precision, which catches a
			// numerically broken elimination.
			if (!(IsZero(a1*x+b1*y+c1, precision) && IsZero(a2*x+b2*y+c2, precision)))
			{
				Misc.LogOutput("Fatal Error1:\r\n");
				line1.p1.Print();
				line1.p2.Print();
				line2.p1.Print();
				line2.p2.Print();
				Misc.LogOutput(string.Format("1: {0}, {1}, {2}\r\n", a1,b1,c1));
				Misc.LogOutput(string.Format("2: {0}, {1}, {2}\r\n", a2,b2,c2));
				Misc.LogOutput(string.Format("x = {0}, y = {1}\r\n", x, y));
				Misc.LogOutput(string.Format("a1*x + b1*y + c1 = {0}\r\n", a1*x+b1*y+c1));
				Misc.LogOutput(string.Format("a2*x + b2*y + c2 = {0}\r\n", a2*x+b2*y+c2));
				Misc.Exit();
			}

			return true;
		}

		/// <summary>
		/// Appends to intersection, which is not cleared first, one entry for each edge 0 …
		/// VertexCount - 2 whose distance to the unbounded line is 0 after DistanceVV's snapping;
		/// the entry is the point on line. A crossing through a shared vertex is found on both
		/// adjacent edges and then appears twice.
		/// </summary>
		public static int IntersectionPolygonL(Polygon2D poly, Line2D line, MyList<Vector2D> intersection)
		{
			int i;
			int intersectioncount = 0;

			double dist1, dist2;
			Vector2D closestpoint1, closestpoint2;
			for (i = 0; i < poly.VertexCount-1; i++)
			{
				if (DistanceLLS(line, poly.Edge(i), out closestpoint1, out closestpoint2, out dist1, out dist2) == 0)
				{
					intersection.Add(closestpoint1);
					intersectioncount++;
				}
			}
			return intersectioncount;
		}

		/// <summary>
		/// Returns false when no edge touches the line; otherwise it returns the touching point
		/// nearest v, taking the first one on ties.
		/// </summary>
		public static bool IntersectionPolygonL(Polygon2D poly, Line2D line, Vector2D v, out Vector2D intersectionclosesttov)
		{
			intersectionclosesttov = new Vector2D();
			int linesegindex;

			MyList<Vector2D> intersection = new MyList<Vector2D>();

			if (IntersectionPolygonL(poly, line, intersection) == 0)
				return false;
			DistancePointSetV(intersection, v, out linesegindex);
			intersectionclosesttov = intersection[linesegindex];

			return true;
		}

		/// <summary>
		/// Returns the sum of the two unit vectors without normalizing it: its length is 2·cos(θ/2)
		/// for the angle θ between them, and it is zero for opposite vectors.
		/// </summary>
		public static Vector2D GetBisector(Vector2D v1, Vector2D v2)
		{
			Vector2D vTemp1 = new Vector2D(v1);
			vTemp1.Normalize();
			Vector2D vTemp2 = new Vector2D(v2);
			vTemp2.Normalize();

			return Add(vTemp1, vTemp2);
		}

		/// <summary>
		/// Unsigned angle in [0, PI] from the clamped cosine; returns false with angle 0 when
		/// either vector is shorter than precisionAngle.
		/// </summary>
		public static bool Angle(Vector2D v1, Vector2D v2, out double angle)
		{
			angle = 0;

			if ((v1.Length < MMP.precisionAngle) || (v2.Length < MMP.precisionAngle))
				return false;

			double cosangle = Dot(v1,v2) / (v1.Length * v2.Length);

			// make sure cosangle is not like 1.0000000001
			if (cosangle > 1.0)
				cosangle = 1.0;
			if (cosangle < -1.0)
				cosangle = -1.0;

			angle = Math.Acos(cosangle);

			return true;
		}

		/// <summary>
		/// Turns the unsigned angle into a signed one: v1 is rotated about +z by the angle, and if
		/// the result does not land within precisionAngleWRTZ of v2 the angle is negated. The
		/// comparison is between points: v2 itself and the rotated v1, which keeps v1's length.
		/// </summary>
		public static bool AngleWRTZ(Vector2D v1, Vector2D v2, out double angle)
		{
			bool result;
			Vector3D vresult;

			result = Angle(v1, v2, out angle);

			if (!result)
				return false;

			vresult = new Vector3D(v1.x, v1.y, 0);

			vresult = RotateVectorAroundVector(vresult, new Vector3D(0,0,1), angle);


			if (DistanceVV(v2, new Vector2D(vresult.x, vresult.y)) > MMP.precisionAngleWRTZ)
			{
				angle = -angle;
			}

			return (true);
		}

		/// <summary>
		/// Returns (s, t) with point = V1 + s·(V2 − V1) + t·(V3 − V1), solved from the 2x2 normal
		/// equations; the point is inside exactly when s ≥ 0, t ≥ 0 and s + t ≤ 1. For the triangle
		/// (0,0), (2,0), (0,2) and point (0.5, 1): dot00 = 4, dot01 = 0, dot02 = 1, dot11 = 4,
		/// dot12 = 2 and invDenom = -16, so s = 0.25 and t = 0.5.
		/// </summary>
		public static Vector2D GetTriangleCoordinates(Triangle2D triangle, Vector2D point)
		{
			double dot00, dot01, dot02, dot11, dot12, invDenom;
			Vector2D u, v, w, vsolution;


			u = Subtract(triangle.V2, triangle.V1);
			v = Subtract(triangle.V3, triangle.V1);
			w = Subtract(point, triangle.V1);
 
			dot00 = Dot(u, u);
			dot01 = Dot(u, v);
			dot02 = Dot(u, w);
			dot11 = Dot(v, v);
			dot12 = Dot(v, w);
 
			// invDenom holds dot01² − dot00·dot11, the negated Gram determinant, and both
			// numerators carry the same negation; a degenerate triangle makes it zero and the
			// divisions yield infinity or NaN.
			invDenom = dot01 * dot01 - dot00 * dot11;
			
			vsolution = new Vector2D((dot01 * dot12 - dot11 * dot02)/invDenom, (dot01 * dot02 - dot00 * dot12)/invDenom);

			return (vsolution);
		}

		/// <summary>
		/// Asks the triangle for the index of its longest edge and passes that index to
		/// GetBaseAndHeight; the returned length itself is discarded.
		/// </summary>
		public static void GetTriangleLongestEdgePlusRespectiveHeight(Triangle2D triangle,
			out double baselength, out double height)
		{
			int longestindex;
			triangle.GetLongestEdgeLength(out longestindex);
			triangle.GetBaseAndHeight(longestindex, out baselength, out height);
		}

        /// <summary>
        /// The 3D counterparts of the 2D helpers also allocate their results and leave their
        /// arguments as they are.
        /// </summary>
        public static Vector3D Multiply(double factor, Vector3D v)
		{
			Vector3D temp = new Vector3D();

			temp.x = factor * v.x;
			temp.y = factor * v.y;
			temp.z = factor * v.z;
			
			return temp;
		}

		public static Vector3D Add(Vector3D v1, Vector3D v2)
		{
			Vector3D temp = new Vector3D();

			temp.x = v1.x + v2.x;
			temp.y = v1.y + v2.y;
			temp.z = v1.z + v2.z;
			
			return temp;
		}

		public static Vector3D Subtract(Vector3D v1, Vector3D v2)
		{
			Vector3D temp = new Vector3D();

			temp.x = v1.x - v2.x;
			temp.y = v1.y - v2.y;
			temp.z = v1.z - v2.z;
			
			return temp;
		}


		public static Vector3D Add(double sc1, Vector3D v1, double sc2, Vector3D v2)
		{
			Vector3D temp = new Vector3D();

			temp.x = sc1*v1.x + sc2*v2.x;
			temp.y = sc1*v1.y + sc2*v2.y;
			temp.z = sc1*v1.z + sc2*v2.z;

			return temp;
		}

		public static double Dot(Vector3D v1, Vector3D v2)
		{
			return (v1.x*v2.x + v1.y*v2.y + v1.z*v2.z);
		}

		/// <summary>
		/// Right-handed cross product: Cross((1,0,0), (0,1,0)) = (0,0,1). Its length |v1|·|v2|·sin
		/// θ is what several parallelism tests below compare with a tolerance.
		/// </summary>
		public static Vector3D Cross(Vector3D v1, Vector3D v2)
		{
			Vector3D temp = new Vector3D();

			temp.x = v1.y*v2.z - v1.z*v2.y ;
			temp.y = v1.z*v2.x - v1.x*v2.z ;
			temp.z = v1.x*v2.y - v1.y*v2.x ;

			return temp;
		}

		/// <summary>
		/// Returns a vector perpendicular to v: random lattice directions are drawn until one lies
		/// at least 0.0001 from the line through the origin along v, and that direction minus its
		/// foot on the line is returned. The result is not normalized; its length is at least
		/// 0.0001.
		/// </summary>
		public static Vector3D GetRandomOrthogonal(Vector3D v)
		{
			double tinydist = 0.0001;
			double dist;
			Vector3D vRand, vClosest;

			Plane3D tempplane = new Plane3D(v, new Vector3D(0,0,0));

			// The zero start vector lies on the line, so the loop always draws at least once.
			vRand = new Vector3D(0,0,0);
			while (DistanceLV(new Line3D(new Vector3D(0,0,0), v), vRand, out vClosest, out dist) < tinydist)
			{
				// With stepcount 10 the lattice coordinates are -1 + k·2/9, none of them zero, so
				// the origin is never drawn.
				vRand = GetRandomUnitVector3D(10);
			}

			return Subtract(vRand, vClosest);
		}

		/// <summary>
		/// Column-vector convention with the first index of m as the row, as in the 2D version.
		/// </summary>
		public static Vector3D MultiplyMV(Matrix3D m, Vector3D v)
		{
			Vector3D temp = new Vector3D();

			temp.x = v.x*m.m00 + v.y*m.m01 + v.z*m.m02;
			temp.y = v.x*m.m10 + v.y*m.m11 + v.z*m.m12;
			temp.z = v.x*m.m20 + v.y*m.m21 + v.z*m.m22;

			return temp;
		}

		public static Matrix3D MultiplyMM(Matrix3D m1, Matrix3D m2)
		{
			Matrix3D msolution = new Matrix3D();

			msolution.m00 = m1.m00 * m2.m00 + m1.m01 * m2.m10 + m1.m02 * m2.m20;
			msolution.m01 = m1.m00 * m2.m01 + m1.m01 * m2.m11 + m1.m02 * m2.m21;
			msolution.m02 = m1.m00 * m2.m02 + m1.m01 * m2.m12 + m1.m02 * m2.m22;

			msolution.m10 = m1.m10 * m2.m00 + m1.m11 * m2.m10 + m1.m12 * m2.m20;
			msolution.m11 = m1.m10 * m2.m01 + m1.m11 * m2.m11 + m1.m12 * m2.m21;
			msolution.m12 = m1.m10 * m2.m02 + m1.m11 * m2.m12 + m1.m12 * m2.m22;

			msolution.m20 = m1.m20 * m2.m00 + m1.m21 * m2.m10 + m1.m22 * m2.m20;
			msolution.m21 = m1.m20 * m2.m01 + m1.m21 * m2.m11 + m1.m22 * m2.m21;
			msolution.m22 = m1.m20 * m2.m02 + m1.m21 * m2.m12 + m1.m22 * m2.m22;

			return msolution;
		}

		/// <summary>
		/// 3D form of the clamped segment test, with a strict comparison against
		/// precisionIsPointOnLineSegment.
		/// </summary>
		public static bool IsPointOnLineSegment(Line3D line, Vector3D point)
		{
			double lambda;
			Vector3D vclosest;

			if (DistanceLSV(line, point, out vclosest, out lambda) < MMP.precisionIsPointOnLineSegment)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns -1 if either line is shorter than precisionAreParallelLL. The cross product of
		/// the unit directions has length sin θ, so both parallel and opposite directions give 1;
		/// otherwise 0.
		/// </summary>
		public static int AreParallelLL(Line3D line1, Line3D line2)
		{
			Vector3D temp1, temp2, temp3;
			
			if (line1.Length < MMP.precisionAreParallelLL)
			{
				return -1;
			}

			if (line2.Length < MMP.precisionAreParallelLL)
			{
				return -1;
			}

			temp1 = new Vector3D(line1.Direction);
			temp2 = new Vector3D(line2.Direction);
			temp1.Normalize();
			temp2.Normalize();

			temp3 = Cross(temp1, temp2);
			if (temp3.Length < MMP.precisionAreParallelLL)
				return 1;
			else
				return 0;
		}  

		/// <summary>
		/// Compares the unit normals by their difference, so only planes whose normals point the
		/// same way count as parallel; opposite normals give a difference of length 2 and false.
		/// </summary>
		public static bool AreParallelPP(Plane3D plane1, Plane3D plane2)
		{
			Vector3D vres;

			Vector3D temp1 = plane1.Normal;
			Vector3D temp2 = plane2.Normal;

			temp1.Normalize();
			temp2.Normalize();


			vres = Subtract(temp1,temp2);
			
			
			if (vres.Length < MMP.precisionAreParallelPP)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Reports equality when the normalized coefficients a, b, c and p agree within
		/// precisionAreEqualPP after both normals are made to point the same way. Normalize and
		/// Invert are invoked on the caller's plane objects.
		/// </summary>
		public static bool AreEqualPP(Plane3D plane1, Plane3D plane2)
		{
			double dist1a, dist1b, dist1c, dist1d;
			Vector3D vres, vorigin, vabove;

			plane1.Normalize();
			plane2.Normalize();

			// check on the plane-normals, if both normals point in a similar direction
			
			Vector3D tempnormal1 = plane1.Normal;
			// A point on plane1 is found as the foot of the origin's normal line, and stepping one
			// normal length from it gives a point on plane1's positive side. If plane2 rates that
			// point negative, plane2 is inverted, so planes differing only in sign compare equal.
			vorigin = new Vector3D(0,0,0);
			IntersectionPL(plane1, new Line3D(vorigin, tempnormal1), out vres);
			vabove = Add(vres, tempnormal1);
			if (DistancePV(plane2, vabove) < 0)	// distance should be positive
				plane2.Invert();

			dist1a = plane1.a - plane2.a;
			if (dist1a < 0)
				dist1a *= -1;
			dist1b = plane1.b - plane2.b;
			if (dist1b < 0)
				dist1b *= -1;
			dist1c = plane1.c - plane2.c;
			if (dist1c < 0)
				dist1c *= -1;
			dist1d = plane1.p - plane2.p;
			if (dist1d < 0)
				dist1d *= -1;
			
			if ((dist1a < MMP.precisionAreEqualPP) && (dist1b < MMP.precisionAreEqualPP) && (dist1c < MMP.precisionAreEqualPP) && (dist1d < MMP.precisionAreEqualPP))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Tests whether point lies in a planar 3D polygon. Vertices 0, 1 and j that span a plane
		/// are picked, points farther from that plane than precisionIsPointInsidePolygon are
		/// rejected, and then all vertices and the point are mapped to 2D coordinates in the plane
		/// for the 2D polygon test. At least three vertices are required, and the list is expected
		/// to repeat its first vertex at the end, as the 2D test needs a closed ring.
		/// </summary>
		public static bool IsPointInside3DFlatPolygon(Polygon3D poly, Vector3D point)
		{
			bool pip;
			int i, j;
			Vector2D point2d;

			if (poly.VertexCount < 3)
			{
				Misc.LogOutput("fatal error: poly.GetVertexCount() < 3\r\n");
				Misc.Exit();
			}

			// j moves on while the line from vertex 1 to vertex j is parallel to edge 0, i.e.
			// vertex j is collinear with it, or while vertex j coincides with vertex 0 or 1.
			j = 2;
			// find the vertices 0, 1, j (j > 1) that span a plane
			while ((AreParallelLL(poly.Edge(0), new Line3D(poly.Vertex(1), poly.Vertex(j))) == 1) || 
				(DistanceVV(poly.Vertex(0), poly.Vertex(j)) < MMP.precisionIsPointInsidePolygon) || 
				(DistanceVV(poly.Vertex(1), poly.Vertex(j)) < MMP.precisionIsPointInsidePolygon) )
			{
				j++;
			}

			// search for a plane that goes through all vertices of the polygon
			Plane3D plane = new Plane3D(poly.Vertex(0), poly.Vertex(1), poly.Vertex(j));
			plane.Normalize();

			// checking, if point lays on the computed plane, if not, return false
			if (AbsoluteValue(DistancePV(plane, point)) > MMP.precisionIsPointInsidePolygon)
			{
				return false;
			}

			// project the polygon onto a plane (changing coordinates from 3D to 2D)
			Polygon2D poly2d = new Polygon2D();
			// The 2D frame has its origin at vertex 0, x along edge 0 and y = normal × x, which
			// lies in the plane and is perpendicular to x.
			Vector3D origin = new Vector3D(poly.Vertex(0));
			Vector3D xvector = Subtract(poly.Vertex(1), origin);
			Vector3D yvector = Cross(plane.Normal, xvector);

			for (i = 0; i < poly.VertexCount; i++)
			{
				Vector3D ptemp = new Vector3D(poly.Vertex(i));
				// Get2DCoordinatesOfPointProjectionOnPlane normalizes xvector and yvector in
				// place, so from the second call on it receives unit vectors.
				Get2DCoordinatesOfPointProjectionOnPlane(plane, origin, xvector, yvector, ptemp, out point2d);
				poly2d.Add(point2d);
			}
			Vector3D ptemp2 = point;
			Get2DCoordinatesOfPointProjectionOnPlane(plane, origin, xvector, yvector, ptemp2, out point2d);
			pip = IsPointInsidePolygon(poly2d, point2d);
			return pip;
		}

		public static bool IsPointInsideTriangle(Triangle3D triangle, Vector3D point)
		{
			bool result;
			Polygon3D copoly;
			copoly = new Polygon3D();
			copoly.Add(triangle.V1);
			copoly.Add(triangle.V2);
			copoly.Add(triangle.V3);
			copoly.Add(triangle.V1);

			result = IsPointInside3DFlatPolygon(copoly, point);
			
			return (result);

		}

		/// <summary>
		/// True when the triangles share an edge that they traverse in opposite cyclic directions,
		/// i.e. their vertex orders agree across the shared edge. Example: t1 = (A, B, C) and t2 =
		/// (B, A, D) share A–B, which t1 runs A→B and t2 runs B→A, so the V1 == t2.V2 and V2 ==
		/// t2.V1 branch returns true. t2 = (A, B, D) runs that edge the same way and yields false.
		/// Vertex identity is whatever Vector3D.Equals decides.
		/// </summary>
		public static bool AreTrianglesAligned(Triangle3D triangle1, Triangle3D triangle2)
		{
			if (triangle1.V1.Equals(triangle2.V1))
			{
				if (triangle1.V2.Equals(triangle2.V3))
				{
					return true;
				}
				else if (triangle1.V3.Equals(triangle2.V2))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (triangle1.V1.Equals(triangle2.V2))
			{
				if (triangle1.V2.Equals(triangle2.V1))
				{
					return true;
				}
				else if (triangle1.V3.Equals(triangle2.V3))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (triangle1.V1.Equals(triangle2.V3))
			{
				if (triangle1.V2.Equals(triangle2.V2))
				{
					return true;
				}
				else if (triangle1.V3.Equals(triangle2.V1))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (triangle1.V2.Equals(triangle2.V1))
			{
				if (triangle1.V3.Equals(triangle2.V3))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (triangle1.V2.Equals(triangle2.V2))
			{
				if (triangle1.V3.Equals(triangle2.V1))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (triangle1.V2.Equals(triangle2.V3))
			{
				if (triangle1.V3.Equals(triangle2.V2))
				{
					return true;
				}
				else
				{
					return false;
				}					
			}
			else
				return false;
		}

		/// <summary>
		/// Matches each vertex of triangle1 against triangle2: index1, index2 and index3 receive 4,
		/// 5 or 6 for a match with triangle2.V1, V2 or V3, or stay -1. The triangles count as
		/// neighbours when at least two of triangle1's vertices matched, which also holds for
		/// identical triangles. GetBisectingPlane and AngleTT decode these codes to find
		/// triangle2's unshared vertex.
		/// </summary>
		public static bool AreTrianglesNeighbours(Triangle3D triangle1, Triangle3D triangle2, out int index1, out int index2, out int index3)
		{
			index1 = -1;
			index2 = -1;
			index3 = -1;

			if (triangle1.V1.Equals(triangle2.V1))
			{
				index1 = 4; //V1 in vectorarray
			}
			else if (triangle1.V1.Equals(triangle2.V2))
			{
				index1 = 5;
			}
			else if (triangle1.V1.Equals(triangle2.V3))
			{
				index1 = 6;
			}

			if (triangle1.V2.Equals(triangle2.V1))
			{
				index2 = 4;
			}
			else if (triangle1.V2.Equals(triangle2.V2))
			{
				index2 = 5;
			}
			else if (triangle1.V2.Equals(triangle2.V3))
			{
				index2 = 6;
			}

			if (triangle1.V3.Equals(triangle2.V1))
			{
				index3 = 4;
			}
			else if (triangle1.V3.Equals(triangle2.V2))
			{
				index3 = 5;
			}
			else if (triangle1.V3.Equals(triangle2.V3))
			{
				index3 = 6;
			}

			if ((index1 > 0) && (index2 > 0))
			{
				return true;
			}
			else if ((index1 > 0) && (index3 > 0))
			{
				return true;
			}
			else if ((index2 > 0) && (index3 > 0))
			{
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Geometric variant returning a bit mask: 1, 2 and 4 mark triangle1's Edge1, Edge2 and
		/// Edge3 as touching an edge of triangle2. For each edge of triangle1, the first edge of
		/// triangle2 with an end point within precisionAreTrianglesNeighbours of it is examined.
		/// The bit is set unless all four relative positions, of triangle2's end points on
		/// triangle1's edge and vice versa, fall outside [0, 1]. The code pairs Edge1 with V1 and
		/// V2, Edge2 with V2 and V3, Edge3 with V3 and V1.
		/// </summary>
		public static int AreTrianglesNeighbours(Triangle3D triangle1, Triangle3D triangle2)
		{
			int result = 0;
			double tempdist, tempdist2, param1, param2, param3, param4;
			Vector3D temppoint;
			bool judgement;

			if (IsZero(DistanceLSV(triangle1.Edge1, triangle2.V1, out temppoint, out tempdist),  MMP.precisionAreTrianglesNeighbours) ||
				IsZero(DistanceLSV(triangle1.Edge1, triangle2.V2, out temppoint, out tempdist2), MMP.precisionAreTrianglesNeighbours))
			{
				param1 = RelativeDistanceOfPointOnLine(triangle1.Edge1, triangle2.V1);
				param2 = RelativeDistanceOfPointOnLine(triangle1.Edge1, triangle2.V2);
				param3 = RelativeDistanceOfPointOnLine(triangle2.Edge1, triangle1.V1);
				param4 = RelativeDistanceOfPointOnLine(triangle2.Edge1, triangle1.V2);
				// judgement is true only when no end point falls within the other edge's [0, 1]
				// range; a single inside value, for example param1 = 0.5, makes the pair count as
				// touching.
				judgement = ((param1 < 0) || (param1 > 1)) && ((param2 < 0) || (param2 > 1)) && 
					((param3 < 0) || (param3 > 1)) && ((param4 < 0) || (param4 > 1));

				if (!judgement) result++;
			}
			else if (IsZero(DistanceLSV(triangle1.Edge1, triangle2.V2, out temppoint, out tempdist),  MMP.precisionAreTrianglesNeighbours) ||
				IsZero(DistanceLSV(triangle1.Edge1, triangle2.V3, out temppoint, out tempdist2), MMP.precisionAreTrianglesNeighbours))
			{
				param1 = RelativeDistanceOfPointOnLine(triangle1.Edge1, triangle2.V2);
				param2 = RelativeDistanceOfPointOnLine(triangle1.Edge1, triangle2.V3);
				param3 = RelativeDistanceOfPointOnLine(triangle2.Edge2, triangle1.V1);
				param4 = RelativeDistanceOfPointOnLine(triangle2.Edge2, triangle1.V2);
				judgement = ((param1 < 0) || (param1 > 1)) && ((param2 < 0) || (param2 > 1)) && 
					((param3 < 0) || (param3 > 1)) && ((param4 < 0) || (param4 > 1));
				
				if (!judgement) result++;
			}
			else if (IsZero(DistanceLSV(triangle1.Edge1, triangle2.V3, out temppoint, out tempdist),  MMP.precisionAreTrianglesNeighbours) ||
				IsZero(DistanceLSV(triangle1.Edge1, triangle2.V1, out temppoint, out tempdist2), MMP.precisionAreTrianglesNeighbours))
			{
				param1 = RelativeDistanceOfPointOnLine(triangle1.Edge1, triangle2.V3);
				param2 = RelativeDistanceOfPointOnLine(triangle1.Edge1, triangle2.V1);
				param3 = RelativeDistanceOfPointOnLine(triangle2.Edge3, triangle1.V1);
				param4 = RelativeDistanceOfPointOnLine(triangle2.Edge3, triangle1.V2);
				judgement = ((param1 < 0) || (param1 > 1)) && ((param2 < 0) || (param2 > 1)) && 
					((param3 < 0) || (param3 > 1)) && ((param4 < 0) || (param4 > 1));

				if (!judgement) result++;
			}

			if (IsZero(DistanceLSV(triangle1.Edge2, triangle2.V1, out temppoint, out tempdist),  MMP.precisionAreTrianglesNeighbours) ||
				IsZero(DistanceLSV(triangle1.Edge2, triangle2.V2, out temppoint, out tempdist2), MMP.precisionAreTrianglesNeighbours))
			{
				param1 = RelativeDistanceOfPointOnLine(triangle1.Edge2, triangle2.V1);
				param2 = RelativeDistanceOfPointOnLine(triangle1.Edge2, triangle2.V2);
				param3 = RelativeDistanceOfPointOnLine(triangle2.Edge1, triangle1.V2);
				param4 = RelativeDistanceOfPointOnLine(triangle2.Edge1, triangle1.V3);
				judgement = ((param1 < 0) || (param1 > 1)) && ((param2 < 0) || (param2 > 1)) && 
					((param3 < 0) || (param3 > 1)) && ((param4 < 0) || (param4 > 1));
				
				if (!judgement) result+=2;
			}
			else if (IsZero(DistanceLSV(triangle1.Edge2, triangle2.V2, out temppoint, out tempdist),  MMP.precisionAreTrianglesNeighbours) ||
				IsZero(DistanceLSV(triangle1.Edge2, triangle2.V3, out temppoint, out tempdist2), MMP.precisionAreTrianglesNeighbours))
			{
				param1 = RelativeDistanceOfPointOnLine(triangle1.Edge2, triangle2.V2);
				param2 = RelativeDistanceOfPointOnLine(triangle1.Edge2, triangle2.V3);
				param3 = RelativeDistanceOfPointOnLine(triangle2.Edge2, triangle1.V2);
				param4 = RelativeDistanceOfPointOnLine(triangle2.Edge2, triangle1.V3);
				judgement = ((param1 < 0) || (param1 > 1)) && ((param2 < 0) || (param2 > 1)) && 
					((param3 < 0) || (param3 > 1)) && ((param4 < 0) || (param4 > 1));

				if (!judgement) result+=2;
			}
			else if (IsZero(DistanceLSV(triangle1.Edge2, triangle2.V3, out temppoint, out tempdist),  MMP.precisionAreTrianglesNeighbours) ||
				IsZero(DistanceLSV(triangle1.Edge2, triangle2.V1, out temppoint, out tempdist2), MMP.precisionAreTrianglesNeighbours))
			{
				param1 = RelativeDistanceOfPointOnLine(triangle1.Edge2, triangle2.V3);
				param2 = RelativeDistanceOfPointOnLine(triangle1.Edge2, triangle2.V1);
				param3 = RelativeDistanceOfPointOnLine(triangle2.Edge3, triangle1.V2);
				param4 = RelativeDistanceOfPointOnLine(triangle2.Edge3, triangle1.V3);
				judgement = ((param1 < 0) || (param1 > 1)) && ((param2 < 0) || (param2 > 1)) && 
					((param3 < 0) || (param3 > 1)) && ((param4 < 0) || (param4 > 1));

				if (!judgement) result+=2;
			}

			if (IsZero(DistanceLSV(triangle1.Edge3, triangle2.V1, out temppoint, out tempdist),  MMP.precisionAreTrianglesNeighbours) ||
				IsZero(DistanceLSV(triangle1.Edge3, triangle2.V2, out temppoint, out tempdist2), MMP.precisionAreTrianglesNeighbours))
			{
				param1 = RelativeDistanceOfPointOnLine(triangle1.Edge3, triangle2.V1);
				param2 = RelativeDistanceOfPointOnLine(triangle1.Edge3, triangle2.V2);
				param3 = RelativeDistanceOfPointOnLine(triangle2.Edge1, triangle1.V3);
				param4 = RelativeDistanceOfPointOnLine(triangle2.Edge1, triangle1.V1);
				judgement = ((param1 < 0) || (param1 > 1)) && ((param2 < 0) || (param2 > 1)) && 
					((param3 < 0) || (param3 > 1)) && ((param4 < 0) || (param4 > 1));

				if (!judgement) result+=4;
			}
			else if (IsZero(DistanceLSV(triangle1.Edge3, triangle2.V2, out temppoint, out tempdist),  MMP.precisionAreTrianglesNeighbours) ||
				IsZero(DistanceLSV(triangle1.Edge3, triangle2.V3, out temppoint, out tempdist2), MMP.precisionAreTrianglesNeighbours))
			{
				param1 = RelativeDistanceOfPointOnLine(triangle1.Edge3, triangle2.V2);
				param2 = RelativeDistanceOfPointOnLine(triangle1.Edge3, triangle2.V3);
				param3 = RelativeDistanceOfPointOnLine(triangle2.Edge2, triangle1.V3);
				param4 = RelativeDistanceOfPointOnLine(triangle2.Edge2, triangle1.V1);
				judgement = ((param1 < 0) || (param1 > 1)) && ((param2 < 0) || (param2 > 1)) && 
					((param3 < 0) || (param3 > 1)) && ((param4 < 0) || (param4 > 1));

				if (!judgement) result+=4;
			}
			else if (IsZero(DistanceLSV(triangle1.Edge3, triangle2.V3, out temppoint, out tempdist),  MMP.precisionAreTrianglesNeighbours) ||
				IsZero(DistanceLSV(triangle1.Edge3, triangle2.V1, out temppoint, out tempdist2), MMP.precisionAreTrianglesNeighbours))
			{
				param1 = RelativeDistanceOfPointOnLine(triangle1.Edge3, triangle2.V3);
				param2 = RelativeDistanceOfPointOnLine(triangle1.Edge3, triangle2.V1);
				param3 = RelativeDistanceOfPointOnLine(triangle2.Edge3, triangle1.V3);
				param4 = RelativeDistanceOfPointOnLine(triangle2.Edge3, triangle1.V1);
				judgement = ((param1 < 0) || (param1 > 1)) && ((param2 < 0) || (param2 > 1)) && 
					((param3 < 0) || (param3 > 1)) && ((param4 < 0) || (param4 > 1));

				if (!judgement) result+=4;
			}

			return result;
		}

		/// <summary>
		/// Inclusive box test with each half width enlarged by precisionIsPointInsideAABox, so
		/// points up to that tolerance outside still count.
		/// </summary>
		public static bool IsPointInsideAABox(AxisAlignedBox3D box, Vector3D point)
		{
			double precision = MMP.precisionIsPointInsideAABox;

			if ((point.x < box.centroid.x - box.xhalfwidth - precision)
				|| (point.x > box.centroid.x + box.xhalfwidth + precision))
				return false;

			if ((point.y < box.centroid.y - box.yhalfwidth - precision)
				|| (point.y > box.centroid.y + box.yhalfwidth + precision))
				return false;

			if ((point.z < box.centroid.z - box.zhalfwidth - precision)
				|| (point.z > box.centroid.z + box.zhalfwidth + precision))
				return false;

			return true;
		}

		/// <summary>
		/// vmin becomes the lower box corner and vmax the upper one. A segment with both ends
		/// beyond the same face is rejected first. After that, only a crossing of some face plane
		/// counts, so a segment lying wholly inside the box returns false.
		/// </summary>
		public static bool DoesLineIntersectAABox(Line3D line, AxisAlignedBox3D box)
		{
			Vector3D vmin = new Vector3D(box.centroid);
			vmin.Subtract(new Vector3D(box.xhalfwidth, box.yhalfwidth, box.zhalfwidth));
			
			Vector3D vmax = new Vector3D(box.centroid);
			vmax.Add(new Vector3D(box.xhalfwidth, box.yhalfwidth, box.zhalfwidth));

			
			if ((line.p1.x < vmin.x) && (line.p2.x < vmin.x)
				||(line.p1.y < vmin.y) && (line.p2.y < vmin.y)
				||(line.p1.z < vmin.z) && (line.p2.z < vmin.z)
				||(line.p1.x > vmax.x) && (line.p2.x > vmax.x))
				return false;
			if ((line.p1.y > vmax.y) && (line.p2.y > vmax.y)
				||(line.p1.z > vmax.z) && (line.p2.z > vmax.z))
				return false;

			// Each face helper requires a strict sign change of the end points' offsets from the
			// face plane, so a segment that merely ends on a face, with an offset of exactly zero,
			// is not counted by that face.
			if (DoesLineIntersectLowerXFace(vmin,vmax,line) || DoesLineIntersectHigherXFace(vmin, vmax, line)
				||DoesLineIntersectLowerYFace(vmin,vmax,line) || DoesLineIntersectHigherYFace(vmin, vmax, line)
				||DoesLineIntersectLowerZFace(vmin,vmax,line) || DoesLineIntersectHigherZFace(vmin, vmax, line))
			{
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Same snapping to 0 below precisionDistanceVV as the 2D overload.
		/// </summary>
		public static double DistanceVV(Vector3D point1, Vector3D point2)
		{
			double dist = Math.Sqrt((point1.x-point2.x)*(point1.x-point2.x) + 
							(point1.y-point2.y)*(point1.y-point2.y) + 
							(point1.z-point2.z)*(point1.z-point2.z));

			if (dist < MMP.precisionDistanceVV)
				return 0;
			else
				return dist;
		}

		/// <summary>
		/// Distance between the unbounded lines. The plane through line1 that contains the common
		/// perpendicular direction is pierced by line2 exactly at line2's closest point, and
		/// DistanceLV then drops that point onto line1. Example: (0,0,0)–(1,0,0) and
		/// (0,0,1)–(0,1,1) give the plane y = 0, closestpoint2 = (0,0,1), closestpoint1 = (0,0,0)
		/// and distance 1. Returns -1 for lines shorter than precisionDistanceLL, for parallel
		/// lines and when the plane intersection fails.
		/// </summary>
		public static double DistanceLL(Line3D line1, Line3D line2, out Vector3D closestpoint1, out Vector3D closestpoint2, out double dist1, out double dist2)
		{
			closestpoint1 = new Vector3D();
			closestpoint2 = new Vector3D();
			dist1 = 0;
			dist2 = 0;

			bool debug = false;

			if (debug)
			{
				Misc.LogOutput("DistanceLL:\r\n");
				line1.Print();
				line2.Print();
			}


			// input checking
			if (line1.Length < MMP.precisionDistanceLL || line2.Length < MMP.precisionDistanceLL)
			{
				// This message is logged even when debug is false.
				Misc.LogOutput(string.Format("-1 on spot 1: length1 = {0}, length2 = {1}\r\n", line1.Length, line2.Length));
				if (debug)
				{
					line2.Print();
				}
				return -1;
			}
			
			if (AreParallelLL(line1, line2)==1)
			{
				if (debug)
				{
					Misc.LogOutput("Warning: Lines are parrallel\r\n");
					line1.Print();
					line2.Print();
				}
				return -1;
			}

			Vector3D vtemp;
			Plane3D pl;
			bool intersects;
			double dist;

			// The cross product is perpendicular to both lines; adding it to line1.p1 gives a
			// third point off line1, so the three points span a plane.
			vtemp = Cross(line1.Direction, line2.Direction);
			vtemp.Normalize();
			vtemp = Add(vtemp, line1.p1); // point 3 of plane
			pl = new Plane3D(line1.p1, line1.p2, vtemp);
			pl.Normalize();
			intersects = IntersectionPL(pl, line2, out closestpoint2);

			if (!intersects)
			{
				if (debug)
				{
					Misc.LogOutput("1: GetLineLineDistance failure: i == -1\r\n");
					pl = new Plane3D(line1.p1, line1.p2, vtemp);
					pl.Print();
					line1.Print();
					line2.Print();
					vtemp.Print();
				}
				return -1;
			}

			dist = DistanceLV(line1, closestpoint2, out closestpoint1, out dist1);

			if (dist == -1)
			{
				if (debug)
					Misc.LogOutput("-1 on spot 3\r\n");
				return -1;
			}

			// dist1 comes from DistanceLV and dist2 from the relative position of closestpoint2 on
			// line2.
			dist2 = RelativeDistanceOfPointOnLine(line2, closestpoint2);
			return (dist);
		}

		/// <summary>
		/// Distance from the unbounded line1 to the segment line2. Near-parallel input uses the
		/// closer end point of line2. Otherwise the plane holding line1 and the common
		/// perpendicular decides: with both end points strictly on one side, an end point is
		/// closest; if they straddle or touch it, DistanceLL's result for the unbounded lines
		/// applies.
		/// </summary>
		public static double DistanceLLS(Line3D line1, Line3D line2, out Vector3D closestpoint1, out Vector3D closestpoint2, out double dist1, out double dist2)
		{
			double tempdist1a, tempdist1b, tempdist1c, tempdist2c;

			Vector3D commonperpendicular = Cross(line1.Direction, line2.Direction);
			// The cross product is not normalized here, so the parallel threshold scales with both
			// lengths: lines of length 2 and 3 at angle θ give 6·sin θ.
			if (commonperpendicular.Length < MMP.precisionDistanceLLS)
			{
				Vector3D vres1, vres2;

				tempdist1a = DistanceLV(line1, line2.p1, out vres1, out tempdist1c);
				tempdist1b = DistanceLV(line1, line2.p2, out vres2, out tempdist2c);

				// On equal distances p2 is chosen; dist2 is set to 0 or 1 to mark which end point
				// was taken.
				if (tempdist1a < tempdist1b)
				{
					closestpoint1 = vres1;
					closestpoint2 = line2.p1;
					dist1 = tempdist1c;
					dist2 = 0;
					return (tempdist1a);
				}
				else
				{
					closestpoint1 = vres2;
					closestpoint2 = line2.p2;
					dist1 = tempdist2c;
					dist2 = 1;
					return (tempdist1b);
				}
			}

			// The plane holds line1 and the common perpendicular; if the segment does not cross it,
			// the closest point of the segment is one of its end points.
			Vector3D tempplanenormal = Cross(commonperpendicular, line1.Direction);

			Plane3D pl = new Plane3D(tempplanenormal, line1.p1);

			tempdist1a = DistancePV(pl, line2.p1);
			tempdist1b = DistancePV(pl, line2.p2);

			// A product of exactly 0, meaning an end point on the plane, falls through to
			// DistanceLL.
			if (tempdist1a * tempdist1b > 0)
			{
				Vector3D vres1, vres2;

				tempdist1a = DistanceLV(line1, line2.p1, out vres1, out tempdist1c);
				tempdist1b = DistanceLV(line1, line2.p2, out vres2, out tempdist2c);

				if (tempdist1a < tempdist1b)
				{
					closestpoint1 = vres1;
					closestpoint2 = line2.p1;
					dist1 = tempdist1c;
					dist2 = 0;
					return (tempdist1a);
				}
				else
				{
					closestpoint1 = vres2;
					closestpoint2 = line2.p2;
					dist1 = tempdist2c;
					dist2 = 1;
					return (tempdist1b);
				}
			}
			else
				return (DistanceLL(line1, line2, out closestpoint1, out closestpoint2, out dist1, out dist2));
		}

		/// <summary>
		/// Clamps the foot from DistanceLV to the nearer end point when it lies outside the
		/// segment; unlike the 2D overload, dist keeps the unclamped relative position. A line
		/// shorter than precisionDistanceLV makes DistanceLV return -1 with dist 0, and that -1 is
		/// passed through unchanged.
		/// </summary>
		public static double DistanceLSV(Line3D line, Vector3D point, out Vector3D closestpoint, out double dist)
		{
			double dd = DistanceLV(line, point, out closestpoint, out dist);
			if (dist < 0)
			{
				closestpoint = new Vector3D(line.p1);
				dd = DistanceVV(point, closestpoint);
			}
			else if (dist > 1)
			{
				closestpoint = new Vector3D(line.p2);
				dd = DistanceVV(point, closestpoint);
			}
			return (dd);
		}

		/// <summary>
		/// Foot of the perpendicular from point to the unbounded line, found by intersecting the
		/// line with the plane through point that has the line's direction as normal. Example:
		/// (0,0,0)–(4,0,0) and point (1,2,0) give the plane x = 1, foot (1,0,0), dist 0.25 and
		/// distance 2. Returns -1 for a line shorter than precisionDistanceLV; a failed
		/// intersection is logged and Misc.Exit is called.
		/// </summary>
		public static double DistanceLV(Line3D line, Vector3D point, out Vector3D closestpoint, out double dist)
		{
			bool intersects;
			double linelength = DistanceVV(line.p1, line.p2);
			dist = 0;
			closestpoint = new Vector3D();

			if (linelength < MMP.precisionDistanceLV)
			{
				return -1;
			}

			Vector3D vtemp = Subtract(line.p1, line.p2);
			Plane3D pl = new Plane3D( vtemp, point);
			pl.Normalize();
			intersects = IntersectionPL(pl, line, out closestpoint);

			if (!intersects)
			{
				Misc.LogOutput("Exit(0): GetLinePointDistance failure: i == -1\r\n");
				Misc.Exit();
			}

			dist = RelativeDistanceOfPointOnLine(line, closestpoint);

			return (DistanceVV(point, closestpoint));
		}


		/// <summary>
		/// Signed distance, positive on the side the normal (a, b, c) points to. The value is
		/// divided by the normal's length, so planes need not be normalized first; a zero normal
		/// yields infinity or NaN.
		/// </summary>
		public static double DistancePV(Plane3D plane, Vector3D point)
		{
			double normallength = Math.Sqrt(plane.a * plane.a + plane.b * plane.b + plane.c * plane.c);
			return (plane.a * point.x + plane.b * point.y + plane.c * point.z + plane.p) / normallength;
		}

		/// <summary>
		/// Same sign rule as the 2D overload, with line.Length as the segment length.
		/// </summary>
		public static double RelativeDistanceOfPointOnLine(Line3D line, Vector3D point)
		{
			double dist1 = DistanceVV(line.p1, point);
			double dist2 = DistanceVV(line.p2, point);
			
			if ((dist2 > dist1) && (dist2 > line.Length))
				return (-1.0*dist1/line.Length);
			else
				return (dist1/line.Length);
		}

		///<summary>
		///This function can determine a valid edgeindex. It's the index of that edge 
		///of the polygon which is closest to the point. closestpoint doesn't have to be
		///the projection of the point onto the polygon, because the polygon needn't be closed.
		///</summary>
		public static double DistancePolygonV(Polygon3D poly, Vector3D point, out Vector3D closestpoint, out int edgeindex)
		{
			// 3D twin of the 2D DistancePolygonV, with the same double use of dist for the out
			// argument and the returned distance.
			edgeindex = -1;
			closestpoint = new Vector3D();

			int i;
			double dist;
			double mindist = 1000000;
			Vector3D vclosest;

			for (i = 0; i < poly.VertexCount-1; i++)
			{
				dist = DistanceLSV(poly.Edge(i), point, out vclosest, out dist);
				if (dist < mindist)
				{
					edgeindex = i;
					mindist = dist;	
					closestpoint = vclosest;
				}
			}

			return mindist;
		}

		/// <summary>
		/// Nearest vertex by straight distance; vindex stays -1 for an empty polygon or when every
		/// distance reaches 1e9.
		/// </summary>
		public static double DistancePolygonVV(Polygon3D poly, Vector3D point, out int vindex)
		{
			vindex = -1;

			int i;
			double dist;
			double mindist = 1000000000.0;

			for (i = 0; i < poly.VertexCount; i++)
			{
				dist = DistanceVV(poly.Vertex(i),point);
				if (dist < mindist)
				{
					vindex = i;
					mindist = dist;	
				}
			}

			return mindist;
		}

		/// <summary>
		/// Picks a point on plane1 by solving its equation with two coordinates set to zero, using
		/// the first of a, b, c whose size exceeds precisionDistancePP, then follows plane1's
		/// normal to plane2. Example: a = 1, b = c = 0, p = -2 gives temp1 = (2, 0, 0). If the
		/// normal line misses plane2, temp3 is the new Vector3D that IntersectionPL assigns on
		/// failure.
		/// </summary>
		public static double DistancePP(Plane3D plane1, Plane3D plane2)
		{
			double precision = MMP.precisionDistancePP;
			Vector3D temp1, temp2, temp3;

			if ((plane1.a > precision) || (plane1.a < -precision))
				temp1 = new Vector3D(-plane1.p / plane1.a , 0, 0 );
			else if ((plane1.b > precision) || (plane1.b < -precision))
				temp1 = new Vector3D(0, -plane1.p / plane1.b, 0);
			else 
				temp1 = new Vector3D(0, 0, -plane1.p / plane1.c);

			// temp1 = any point lying on the first given plane
			temp2 = Add(temp1, plane1.Normal);

			IntersectionPL(plane2, new Line3D(temp1,temp2), out temp3);
			
			// remember: the two points temp1 and temp3 lie on a line that stands perpendicular
			// on both planes. thus, we have an easy computable distance

			return (DistanceVV(temp1, temp3));
		}

		///<summary>
		///Remark: input line segments should be limited, otherwise the behaviour of this
		///function becomes incalculable.
		///</summary>
		public static double DistanceLSLS(Line3D line1, Line3D line2, out Vector3D closestpoint1, out Vector3D closestpoint2, out double dist1, out double dist2)
		{
			// Splits the 3D segment distance into two perpendicular parts and combines them by
			// Pythagoras: the gap between line2 and the plane through line1 parallel to line2, and
			// a 2D segment distance computed inside that plane. Near-parallel segments use the
			// four end-point distances instead. As in the 2D version, the Print and LogOutput
			// calls run on every call.
			dist1 = -1;
			dist2 = -1;
			closestpoint1 = new Vector3D();
			closestpoint2 = new Vector3D();

			double lineintersectiondistance, distancebetweenlinesegments6, distancebetweenlinesegments7;
			Vector2D temppoint1line1, temppoint2line1;
			Vector3D centerofline1, centerofline2, directionofline1, directionofline2,
				pointoninterestinglineline1, pointoninterestinglineline2, directionofintersectionpline1;

			Plane3D normtreffpktplane;

			centerofline1 = Multiply(0.5, Add(line1.p1, line1.p2));
			centerofline2 = Multiply(0.5, Add(line2.p1, line2.p2));
			directionofline1 = line1.Direction;
			directionofline1.Normalize();
			directionofline2 = line2.Direction;
			directionofline2.Normalize();

			double dot12 = Dot(directionofline1, directionofline2);

			centerofline1.Print();
			centerofline2.Print();
			directionofline1.Print();
			directionofline2.Print();
			Misc.LogOutput(string.Format("dot12 = {0}\r\n", dot12));

			// dot12 is the cosine between the unit directions, so dot12² − 1 near zero means
			// parallel or opposite directions.
			if (IsZero(dot12 * dot12 - 1, MMP.precisionDistanceLSLS))
			{

				Misc.LogOutput(" linesegments are parallel\r\n");

				Vector3D dummycandidate;
				double xdist, tempdist;

				xdist = DistanceLSV(line1, line2.p1, out dummycandidate, out tempdist);

				closestpoint1 = new Vector3D(dummycandidate);
				closestpoint2 = new Vector3D(line2.p1);

				Misc.LogOutput(string.Format("paralleldist = {0}\r\n", xdist));

				tempdist = DistanceLSV(line1, line2.p2, out dummycandidate, out tempdist);

				Misc.LogOutput(string.Format("paralleldisttemp = {0}\r\n", tempdist));

				if (tempdist < xdist)
				{
					closestpoint1 = new Vector3D(dummycandidate);
					closestpoint2 = new Vector3D(line2.p2);
					xdist = tempdist;
				}

				tempdist = DistanceLSV(line2, line1.p1, out dummycandidate, out tempdist);

				Misc.LogOutput(string.Format("paralleldisttemp = %lf\r\n", tempdist));

				if (tempdist < xdist)
				{
					closestpoint1 = new Vector3D(line1.p1);
					closestpoint2 = new Vector3D(dummycandidate);
					xdist = tempdist;
				}

				tempdist = DistanceLSV(line2, line1.p2, out dummycandidate, out tempdist);

				Misc.LogOutput(string.Format("paralleldisttemp = %lf\r\n", tempdist));

				if (tempdist < xdist)
				{
					closestpoint1 = new Vector3D(line1.p2);
					closestpoint2 = new Vector3D(dummycandidate);
					xdist = tempdist;
				}

				closestpoint1.Print();
				closestpoint2.Print();
				dist1 = RelativeDistanceOfPointOnLine(line1, closestpoint1);
				dist2 = RelativeDistanceOfPointOnLine(line2, closestpoint2);

				Misc.LogOutput(string.Format("paralleldist = {0}\r\n", xdist));
				return xdist;
			}

			// Closest points of the unbounded lines, measured from the midpoints. With unit
			// directions d1, d2 and c = dot12, the two formulas solve the conditions that the
			// connecting vector is perpendicular to both lines; for c = 0 they reduce to lambda =
			// dif·d1 and mu = -dif·d2.
			Vector3D dif = Subtract(centerofline2, centerofline1);
			double lambda = (Dot(dif, directionofline1) - Dot(dif, directionofline2) * dot12) / (1.0 - dot12 * dot12);
			double mu = -(Dot(dif, directionofline2) - Dot(dif, directionofline1) * dot12) / (1.0 - dot12 * dot12);

			pointoninterestinglineline1 = new Vector3D(centerofline1);
			pointoninterestinglineline1.Add(lambda, directionofline1);
			pointoninterestinglineline2 = new Vector3D(centerofline2);
			pointoninterestinglineline2.Add(mu, directionofline2);

			// The vector between the two closest points is the common perpendicular; its length is
			// the gap used in the final sum.
			directionofintersectionpline1 = Subtract(pointoninterestinglineline2, pointoninterestinglineline1);

			// The plane through line1's p1 and p2 and p1 + d2 contains line1 and is parallel to
			// line2, so projecting both segments onto it removes the perpendicular gap.
			normtreffpktplane = new Plane3D(line1.p1, line1.p2, Add(line1.p1, directionofline2));


			Misc.LogOutput(string.Format("lambda = {0}, mu = {1}\r\n", lambda, mu));
			pointoninterestinglineline1.Print();
			pointoninterestinglineline2.Print();
			normtreffpktplane.Print();

			Vector3D origin, vxdir, vydir;

			// In-plane frame: origin at line1's closest point, x along d1, y = normal × d1; the
			// coordinates are signed distances along these unit axes.
			origin = new Vector3D(pointoninterestinglineline1);
			vxdir = new Vector3D(directionofline1);
			vydir = Cross(normtreffpktplane.Normal,directionofline1);
			vydir.Normalize();

			vxdir.Print();
			vydir.Print();

			Vector2D dd1, dd2, dd3, dd4;
			
			Get2DCoordinatesOfPointProjectionOnPlane(normtreffpktplane, origin, vxdir, vydir, line1.p1, out dd1);
			Get2DCoordinatesOfPointProjectionOnPlane(normtreffpktplane, origin, vxdir, vydir, line1.p2, out dd2);
			Get2DCoordinatesOfPointProjectionOnPlane(normtreffpktplane, origin, vxdir, vydir, line2.p1, out dd3);
			Get2DCoordinatesOfPointProjectionOnPlane(normtreffpktplane, origin, vxdir, vydir, line2.p2, out dd4);

			
			Misc.LogOutput("calculate the 2d subproblem:\r\n");

			// Only the 2D distance is used; the closest points found there are not converted back,
			// so closestpoint1, closestpoint2, dist1 and dist2 keep the values assigned at the
			// start on this path.
			lineintersectiondistance = DistanceLSLS(new Line2D(dd1, dd2), new Line2D(dd3, dd4),  out temppoint1line1, out temppoint2line1, out distancebetweenlinesegments6, out distancebetweenlinesegments7);

			Misc.LogOutput(string.Format("vresult.Length = {0}, distance = {1}, totaldist = {2}\r\n", directionofintersectionpline1.Length, lineintersectiondistance, Math.Sqrt(directionofintersectionpline1.Length*directionofintersectionpline1.Length + lineintersectiondistance * lineintersectiondistance)));

			// Example: a perpendicular gap of 3 and an in-plane distance of 4 give √(9 + 16) = 5.
			return (Math.Sqrt(directionofintersectionpline1.Length*directionofintersectionpline1.Length + lineintersectiondistance * lineintersectiondistance));
		}

		/// <summary>
		/// Minimum of the clamped distances to the three edges. It is measured to the boundary, so
		/// a point inside the triangle gets its distance to the nearest edge, not 0. The out
		/// argument edgedist is overwritten by each returned distance.
		/// </summary>
		public static double DistanceTV(Triangle3D triangle, Vector3D point)
		{
			double edgedist, dist;
			dist = 1000000;
			Vector3D vTemp;

			edgedist = DistanceLSV(triangle.Edge1, point, out vTemp, out edgedist);
			dist = edgedist;

			edgedist = DistanceLSV(triangle.Edge2, point, out vTemp, out edgedist);
			if (edgedist < dist)
				dist = edgedist;

			edgedist = DistanceLSV(triangle.Edge3, point, out vTemp, out edgedist);
			if (edgedist < dist)
				dist = edgedist;

			return (dist);
		}

		///<summary>
		///Cylindrical system for cylinders that stand upright.
		///</summary>
		public static double DistanceCV(Cylinder cylinder, Vector3D vector, out Vector3D vclosest)
		{
			// Distance from vector to the lateral surface around the unbounded axis line from
			// vCenter along vUp; the end caps are not considered. The result is unsigned: outside
			// it is the distance to the axis minus Radius, inside Radius minus that distance.
			// vclosest starts as the foot on the axis and is pushed out to the surface along the
			// radial direction.
			double length, lambda;
			double extradistance = MMP.precisionDistanceCV;

			Vector3D vbottom = new Vector3D(cylinder.vCenter);
			Vector3D vtop = new Vector3D(vbottom);
			vtop.Add(cylinder.vUp);


			length = DistanceLV(new Line3D(vbottom,vtop), vector, out vclosest, out lambda);

			// if the point lies outside the cylinder
			if (length >= cylinder.Radius)
			{
				// distance between vector and the surface of the cylinder
				length -= cylinder.Radius;

				// compute of the point on the surface of the cyclinder
				Vector3D vsubtract = Subtract(vector,vclosest);
				vsubtract.Normalize();
				vclosest.Add(cylinder.Radius, vsubtract);
			}
			else if (length < cylinder.Radius)
			{
				length = cylinder.Radius - length;
				if(DistanceVV(vector,vclosest)>extradistance)
				{
					Vector3D vsubtract = Subtract(vector,vclosest);
					vsubtract.Normalize();
					vclosest.Add(cylinder.Radius, vsubtract);
				}
			}

			return (length);
		}

		public static double DistanceSV(Sphere3D sphere, Vector3D vector, out Vector3D vclosest)
		{
			vclosest = Subtract(vector, sphere.Center);
			vclosest.Normalize();
			vclosest.Multiply(sphere.Radius);
			vclosest.Add(sphere.Center);

			return (DistanceVV(vector, vclosest));
		}

		public static double DistanceVVOnCylinderSurface(Cylinder cylinder, Vector3D vector1, Vector3D vector2)
		{
			double height1, height2, angle1, angle2;
			Vector3D vsurface1, vsurface2;

			DistanceCV(cylinder, vector1, out vsurface1);
			DistanceCV(cylinder, vector2, out vsurface2);
			cylinder.GetCylindricalCoordinates(vsurface1, out angle1, out height1);
			cylinder.GetCylindricalCoordinates(vsurface2, out angle2, out height2);

			if (angle1 <= angle2)
			{
				if ((angle2-angle1) > MyMath.PI)
					angle1 += 2.0 * MyMath.PI;
			}
			else
			{
				if ((angle1-angle2) > MyMath.PI)
					angle2 += 2.0 * MyMath.PI;
			}

			if (angle1 > angle2)
			{
				Misc.Swap<double>(ref angle1,ref angle2);
				Misc.Swap<double>(ref height1,ref height2);
				Misc.Swap(ref vsurface1, ref vsurface2);
			}

			return (Math.Sqrt((height2-height1)*(height2-height1)+(angle2-angle1)*cylinder.Radius*(angle2-angle1)*cylinder.Radius));
		}

		///<summary>
		///Computes the intersection between a plane and the straight line through the two points of line.
		///</summary>
		public static bool IntersectionPL(Plane3D plane, Line3D line, out Vector3D intersection)
		{
			double lambda = plane.a*(line.p1.x - line.p2.x) + plane.b*(line.p1.y - line.p2.y) + plane.c*(line.p1.z - line.p2.z);

			if (IsZero(lambda, MMP.precisionIntersectionPL))
			{
				intersection = new Vector3D();
				return (false);
			}

			lambda = (plane.a*line.p1.x + plane.b*line.p1.y + plane.c*line.p1.z + plane.p) / lambda;
			
			intersection = new Vector3D(0,0,0);
		
			// compute the intersection in its Vector-form
			intersection.x = line.p1.x + lambda*(line.p2.x - line.p1.x);
			intersection.y = line.p1.y + lambda*(line.p2.y - line.p1.y);
			intersection.z = line.p1.z + lambda*(line.p2.z - line.p1.z);

			return (true);
		}

		///<summary>
		///This method additionally to IntersectionPL() computes the denominator of the formula that
		///delivers us the intersection between a plane and a line. The denominator is interpreted as
		///an indication how a plane is turned towards the line.
		///</summary>
		public static bool IntersectionPL(Plane3D plane, Line3D line, out Vector3D intersection, out double denominator)
		{
			denominator = plane.a*(line.p1.x - line.p2.x) + plane.b*(line.p1.y - line.p2.y) + plane.c*(line.p1.z - line.p2.z);

			if (IsZero(denominator, MMP.precisionIntersectionPL))
			{
				intersection = null;
				return (false);
			}

			
			double lambda = (plane.a*line.p1.x + plane.b*line.p1.y + plane.c*line.p1.z + plane.p) / denominator;

			intersection = new Vector3D(0,0,0);
		
			// compute the intersection in its Vector-form
			intersection.x = line.p1.x + lambda*(line.p2.x - line.p1.x);
			intersection.y = line.p1.y + lambda*(line.p2.y - line.p1.y);
			intersection.z = line.p1.z + lambda*(line.p2.z - line.p1.z);

			return (true);
		}

		///<summary>
		///Remark: this method checks for intersections between a plane and a line seqment.
		///</summary>
		public static bool IntersectionPLS(Plane3D plane, Line3D line, out Vector3D intersection, out double denominator)
		{
			denominator = 0;
			intersection = null;

			// test, if the points are on opposite sides of the plane
			if (DistancePV(plane, line.p1) > MMP.precisionIntersectionPLS && DistancePV(plane, line.p2) > MMP.precisionIntersectionPLS 
				|| DistancePV(plane, line.p1) < -1 * MMP.precisionIntersectionPLS && DistancePV(plane, line.p2) < -1 * MMP.precisionIntersectionPLS)
				return (false);

			// find intersection point
			return IntersectionPL(plane, line, out intersection, out denominator);
		}

		///<summary>
		///Computes two points on the intersecting line of the planes plane1 and plane2. If the
		///planes don't intersect, the function returns false, otherwise true.
		///</summary>
		public static bool IntersectionPP(Plane3D plane1, Plane3D plane2, out Vector3D point1, out Vector3D point2)
		{
			point1 = new Vector3D();
			point2 = new Vector3D();
			int zerocoordinate;
			double var1, var2, var3, var4, var5, var6, var7, var8, ratio;

			// compute the direction of the intersecting line and check if the normals are parallel to each other
			Vector3D vTemp1;
			vTemp1 = Cross(plane1.Normal, plane2.Normal);

			if (vTemp1.Length < MMP.precisionIntersectionPP)
				return false;
			else
			{
				vTemp1.Normalize();
			}

			// The intersection line is cut with the coordinate plane of a component above 0.5 of
			// the unit direction, in size. That keeps the remaining 2x2 system well conditioned.
			if (AbsoluteValue(vTemp1.x) > 0.5)
			{
				// find a point of the intersecting line with x = 0
				zerocoordinate = 0;
				var1 = vTemp1.y / vTemp1.x;
				var2 = vTemp1.z / vTemp1.x;
				var3 = plane1.b;
				var4 = plane1.c;
				var5 = plane1.p;
				var6 = plane2.b;
				var7 = plane2.c;
				var8 = plane2.p;
			}
			else if (AbsoluteValue(vTemp1.y) > 0.5)
			{
				// find a point of the intersecting line with y = 0
				zerocoordinate = 1;
				var1 = vTemp1.x / vTemp1.y;
				var2 = vTemp1.z / vTemp1.y;
				var3 = plane1.a;
				var4 = plane1.c;
				var5 = plane1.p;
				var6 = plane2.a;
				var7 = plane2.c;
				var8 = plane2.p;
			}
			else
			{
				// find a point of the intersecting line with z = 0
				zerocoordinate = 2;
				var1 = vTemp1.x / vTemp1.z;
				var2 = vTemp1.y / vTemp1.z;
				var3 = plane1.a;
				var4 = plane1.b;
				var5 = plane1.p;
				var6 = plane2.a;
				var7 = plane2.b;
				var8 = plane2.p;
			}

			// compute a point 1 that lies on the line of the (not limited) intersection: solve
			// var3*var1 + var4*var2 + var5 = 0 and var6*var1 + var7*var2 + var8 = 0
			if (var3 != 0)
			{
				ratio = var6/var3;
				// check if there's a pair of parallel planes, if so, return false
				if ((var7 - ratio * var4) == 0) 
				{
					return (false);
				}
				var2 = -1.0 * (var8 - ratio*var5)/(var7 - ratio * var4);
				var1 = (-1.0 * var5 - var4 * var2) / var3;
			}
			else if (var4 != 0)
			{
				ratio = var7 / var4;
				// check if there's a pair of parallel planes, if so, return false
				if ((var6 - ratio * var3) == 0) 
				{
					return (false);
				}
				var1 = -1.0 * (var8 - ratio*var5)/(var6 - ratio *var3);
				var2 = (-1.0 * var5 - var3 *var1) / var4;
			}
			else
				return (false);

			if (zerocoordinate == 0)
				point1 = new Vector3D(0,var1,var2);
			else if (zerocoordinate == 1)
				point1 = new Vector3D(var1,0,var2);
			else
				point1 = new Vector3D(var1,var2,0);

			point2 = Add(point1, vTemp1);

			return (true);
		}

		///<summary>
		///Remark: the plane normals should be normalized. The tested line should be part of a triangle. The
		///return value of the function indicats, if the triangle was hit.
		///</summary>
		public static bool IntersectionTL(Triangle3D triangle, Line3D line, out Vector3D intersection)
		{
			double dd11, dd12, dd22, dd1p, dd2p, invDenom;
			double u, v;
			Vector3D v1, v2, vp;

			// first search for the intersection of the plane and the line
			bool intersects = IntersectionPL(triangle.Plane, line, out intersection);
			if (!intersects)
				return (false);

			// now determine, if the intersecting point is inside our triangle

			v1 = Subtract(triangle.V2,triangle.V1);
			v2 = Subtract(triangle.V3,triangle.V1);
			vp = Subtract(intersection, triangle.V1);

			dd11 = Dot(v1, v1);
			dd12 = Dot(v1, v2);
			dd1p = Dot(v1, vp);
			dd22 = Dot(v2, v2);
			dd2p = Dot(v2, vp);

			invDenom = dd12 * dd12 - dd11 * dd22;
			u = (dd12 * dd2p - dd22 * dd1p) / invDenom;
			v = (dd12 * dd1p - dd11 * dd2p) / invDenom;

			if ((u < -MMP.precisionIntersectionTL) || (u > 1+MMP.precisionIntersectionTL))
				return (false);

			if ((v < -MMP.precisionIntersectionTL) || (u + v > 1+MMP.precisionIntersectionTL))
				return (false);
			
			return true;
		}

		///<summary>
		///Input two 3D Triangles. They are tested for intersections. The edges of each triangle are
		///intersected with the plane of the other triangle; the overlap of both resulting segments
		///yields the line vlineintersect1, vlineintersect2.
		///</summary>
		public static bool IntersectionTT(Triangle3D triangle1, Triangle3D triangle2, out Vector3D vlineintersect1, out Vector3D vlineintersect2)
		{
			vlineintersect1 = null;
			vlineintersect2 = null;

			double precision = MMP.precisionIntersectionTT;

			bool debug = false;

			int succescount1, succescount2;
			double signfactor1a, signfactor1b, signfactor1c, signfactor2a, signfactor2b, signfactor2c, denominator1, denominator2, denominator3,
				denominator4, denominator5, denominator6, dist1a, dist2a;
			Vector3D candidatevector11, candidatevector21, tempvector, extravector1, extravector2;

			Plane3D pseudonormalt1 = new Plane3D(triangle1.Plane);
			pseudonormalt1.Normalize();
			signfactor1a = DistancePV(pseudonormalt1, triangle2.V1);
			signfactor1b = DistancePV(pseudonormalt1, triangle2.V2);
			signfactor1c = DistancePV(pseudonormalt1, triangle2.V3);

			if (IsZero(signfactor1a, precision))
				signfactor1a = 0;
			if (IsZero(signfactor1b, precision))
				signfactor1b = 0;
			if (IsZero(signfactor1c, precision))
				signfactor1c = 0;

			Plane3D pseudonormalt2;

			if ((GetSignOfValue(signfactor1a) == GetSignOfValue(signfactor1b)) && 
				(GetSignOfValue(signfactor1a) == GetSignOfValue(signfactor1c)))
			{
				return (false);
			}
			else
			{
				pseudonormalt2 = new Plane3D(triangle2.Plane);
				pseudonormalt2.Normalize();
				signfactor2a = DistancePV(pseudonormalt2, triangle1.V1);
				signfactor2b = DistancePV(pseudonormalt2, triangle1.V2);
				signfactor2c = DistancePV(pseudonormalt2, triangle1.V3);

				if (IsZero(signfactor2a, precision))
					signfactor2a = 0;
				if (IsZero(signfactor2b, precision))
					signfactor2b = 0;
				if (IsZero(signfactor2c, precision))
					signfactor2c = 0;

				if ((GetSignOfValue(signfactor2a) == GetSignOfValue(signfactor2b)) && 
					(GetSignOfValue(signfactor2a) == GetSignOfValue(signfactor2c)))
				{
					return (false);
				}

				if ((signfactor2a == 0) && (signfactor2b == 0) && (signfactor2c==0))
				{
					return (false);
				}

				if ((signfactor1a == 0) && (signfactor1b == 0) && (signfactor1c==0))
				{
					return (false);
				}
			}

			// cross the edges of triangle2 with normalized plane of triangle1 (pseudonormalt1)
			succescount2 = 0;

			candidatevector11 = new Vector3D();
			candidatevector21 = new Vector3D();
			extravector1 = new Vector3D();
			extravector2 = new Vector3D();

			if (IntersectionPLS(pseudonormalt1, triangle2.Edge1, out tempvector, out denominator4))  //(edge (V1,V2))
			{
				if (debug)
				{
					Misc.LogOutput("2.1: IntersectionPLS == true\r\n");
					Misc.LogOutput(string.Format("denominator4 = {0}\r\n", denominator4));
					tempvector.Print();
					Misc.LogOutput("Intersection accepted as nr 1\r\n");
					
				}
				extravector1 = new Vector3D(tempvector);
				succescount2++;
			}

			if (IntersectionPLS(pseudonormalt1, triangle2.Edge2, out tempvector, out denominator5))
			{
				if (debug)
				{
					Misc.LogOutput("2.2: IntersectionPLS == true\r\n");
					Misc.LogOutput(string.Format("denominator5 = {0}\r\n", denominator5));
					tempvector.Print();
				}
				if (succescount2 == 0)
				{
					if (debug)
						Misc.LogOutput("Intersection accepted as nr 1\r\n");
					extravector1 = new Vector3D(tempvector);
					succescount2++;
				}
				else
				{
					if (debug)
						Misc.LogOutput("Intersection accepted as nr 2\r\n");
					extravector2 = new Vector3D(tempvector);
					succescount2++;
				}
			}

			if (IntersectionPLS(pseudonormalt1, triangle2.Edge3, out tempvector, out denominator6))
			{
				if (debug)
				{
					Misc.LogOutput("2.3: IntersectionPLS == true\r\n");
					Misc.LogOutput(string.Format("denominator6 = {0}\r\n", denominator6));
					tempvector.Print();
				}
				if (succescount2 == 0)
				{
					if (debug)
						Misc.LogOutput("Intersection accepted as nr 1\r\n");
					extravector1 = new Vector3D(tempvector);
					succescount2++;
				}
				else if (succescount2 == 1)
				{
					if (debug)
						Misc.LogOutput("Intersection accepted as nr 2\r\n");
					extravector2 = new Vector3D(tempvector);
					succescount2++;
				}
				else
				{
					if (AbsoluteValue(denominator4) < AbsoluteValue(denominator5))
					{
						if (AbsoluteValue(denominator6) > AbsoluteValue(denominator4))
						{
							if (debug)
								Misc.LogOutput("Intersection accepted as nr 1\r\n");
							extravector1 = new Vector3D(tempvector);
							succescount2++;
						}
					}
					else
					{
						if (AbsoluteValue(denominator6) > AbsoluteValue(denominator5))
						{
							if (debug)
								Misc.LogOutput("Intersection accepted as nr 2\r\n");
							extravector2 = new Vector3D(tempvector);
							succescount2++;
						}
					}
				}
			}

			// cross the edges of triangle1 with normalized plane of triangle2 (pseudonormalt2)
			succescount1 = 0;


			if (IntersectionPLS(pseudonormalt2, triangle1.Edge1, out tempvector, out denominator1))  //(edge (V1,V2))
			{
				if (debug)
				{
					Misc.LogOutput("1.1: IntersectionPLS == true\r\n");
					Misc.LogOutput(string.Format("denominator1 = {0}\r\n", denominator1));
					tempvector.Print();
					Misc.LogOutput("Intersection accepted as nr 1\r\n");
				}
				candidatevector11 = new Vector3D(tempvector);
				succescount1++;
			}

			if (IntersectionPLS(pseudonormalt2, triangle1.Edge2, out tempvector, out denominator2))
			{
				if (debug)
				{
					Misc.LogOutput("1.2: IntersectionPLS == true\r\n");
					Misc.LogOutput(string.Format("denominator2 = {0}\r\n", denominator2));
					tempvector.Print();
				}
				if (succescount1 == 0)
				{
					if (debug)
						Misc.LogOutput("Intersection accepted as nr 1\r\n");
					candidatevector11 = new Vector3D(tempvector);
					succescount1++;
				}
				else
				{
					if (debug)
						Misc.LogOutput("Intersection accepted as nr 2\r\n");
					candidatevector21 = new Vector3D(tempvector);
					succescount1++;
				}
			}

			if (IntersectionPLS(pseudonormalt2, triangle1.Edge3, out tempvector, out denominator3))
			{
				if (debug)
				{
					Misc.LogOutput("1.3: IntersectionPLS == true\r\n");
					Misc.LogOutput(string.Format("denominator3 = {0}\r\n", denominator3));
					tempvector.Print();
				}
				if (succescount1 == 0)
				{
					if (debug)
						Misc.LogOutput("Intersection accepted as nr 1\r\n");
					candidatevector11 = new Vector3D(tempvector);
					succescount1++;
				}
				else if (succescount1 == 1)
				{
					if (debug)
						Misc.LogOutput("Intersection accepted as nr 2\r\n");
					candidatevector21 = new Vector3D(tempvector);
					succescount1++;
				}
				else
				{
					if (AbsoluteValue(denominator1) < AbsoluteValue(denominator2))
					{
						if (AbsoluteValue(denominator3) > AbsoluteValue(denominator1))
						{
							if (debug)
								Misc.LogOutput("Intersection accepted as nr 1\r\n");
							candidatevector11 = new Vector3D(tempvector);
							succescount1++;
						}
					}
					else
					{
						if (AbsoluteValue(denominator3) > AbsoluteValue(denominator2))
						{
							if (debug)
								Misc.LogOutput("Intersection accepted as nr 2\r\n");
							candidatevector21 = new Vector3D(tempvector);
							succescount1++;
						}
					}
				}
			}

			if ((succescount1 == 0) || (succescount2 == 0))
			{
				Misc.LogOutput("Fatal Error: IntersectionTT(): succescount1 == 0 || succescount2 == 0\r\n");
				Misc.Exit();
			}

			if (succescount1 == 1)
			{
				candidatevector21 = new Vector3D(candidatevector11);
			}

			if (succescount2 == 1)
			{
				extravector2 = new Vector3D(extravector1);
			}
			if (debug)
			{
				Misc.LogOutput("the intersection vectors:\r\n");
				Misc.LogOutput(string.Format("succescount1 = {0}\r\n", succescount1));
				candidatevector11.Print();
				candidatevector21.Print();
				Misc.LogOutput(string.Format("succescount2 = {0}\r\n", succescount2));
				extravector1.Print();
				extravector2.Print();
			}

			if (DistanceVV(candidatevector11, candidatevector21) < DistanceVV(extravector1, extravector2))
			{
				tempvector = new Vector3D(candidatevector11);
				candidatevector11 = new Vector3D(extravector1);
				extravector1 = new Vector3D(tempvector);
				tempvector = new Vector3D(candidatevector21);
				candidatevector21 = new Vector3D(extravector2);
				extravector2 = new Vector3D(tempvector);
			}


			if (DistanceVV(candidatevector11, candidatevector21) > 0)
			{
				dist1a = RelativeDistanceOfPointOnLine(new Line3D(candidatevector11,candidatevector21),extravector1);
				dist2a = RelativeDistanceOfPointOnLine(new Line3D(candidatevector11,candidatevector21),extravector2);
				if (dist1a > dist2a)
				{
					
					tempvector = new Vector3D(extravector1);
					extravector1 = new Vector3D(extravector2);
					extravector2 = new Vector3D(tempvector);
				}
				dist1a = RelativeDistanceOfPointOnLine(new Line3D(candidatevector11,candidatevector21),extravector1);
				dist2a = RelativeDistanceOfPointOnLine(new Line3D(candidatevector11,candidatevector21),extravector2);

				if ((dist1a > 1) || (dist2a < 0))
				{
					return (false);
				}
				else if ((dist1a <= 0) && (dist2a >= 1))
				{
					vlineintersect1 = new Vector3D(candidatevector11);
					vlineintersect2 = new Vector3D(candidatevector21);
					return (true);
				}
				else if ((dist1a >= 0) && (dist2a <= 1))
				{
					vlineintersect1 = new Vector3D(extravector1);
					vlineintersect2 = new Vector3D(extravector2);
					return (true);
				}
				else if ((dist1a >= 0) && (dist1a <= 1) && (dist2a >= 1))
				{
					vlineintersect1 = new Vector3D(extravector1);
					vlineintersect2 = new Vector3D(candidatevector21);
					return (true);
				}
				else if ((dist1a <= 0) && (dist2a >= 0) && (dist2a <= 1))
				{
					vlineintersect1 = new Vector3D(candidatevector11);
					vlineintersect2 = new Vector3D(extravector2);
					return (true);
				}
				else
				{
					Misc.LogOutput(string.Format("Fatal error: 1: IntersectionTT() program shouldn't reach this line, reldist3 = {2}, reldist4 = {3}\r\n",dist1a,dist2a));
					Misc.Exit();
				}

			}
			else
			{
				if (DistanceVV(candidatevector11, extravector1) == 0)
				{
					vlineintersect1 = new Vector3D(candidatevector11);
					vlineintersect2 = new Vector3D(candidatevector11);
					return (true);
				}
			}

			return (false);
		}

		///<summary>
		///this method assumes that the result will be one triangle. It's used in combination
		///with 90% generated rings
		///</summary>
		public static int CutPolygonWithPlane(Plane3D plane, Polygon3D sourcepolygon, out Polygon3D despolygon)
		{
			int i, intersectioncount;
			int firstcutedge, secondcutedge;
			double param;
			Vector3D vintersection;

			Vector3D intersection1 = new Vector3D();
			Vector3D intersection2 = new Vector3D();
			despolygon = new Polygon3D();
			intersectioncount = 0;

			firstcutedge = -1;
			secondcutedge = -1;

			// calculate intersectionpoint
			for (i=0 ; i < sourcepolygon.VertexCount-1 ; i++)
			{
				if (IntersectionPL(plane, sourcepolygon.Edge(i), out vintersection))
				{
					param = RelativeDistanceOfPointOnLine(sourcepolygon.Edge(i), vintersection);
					if ((param >= 0) && (param <= 1))
					{
						if (intersectioncount == 0)
						{
							firstcutedge = i;
							intersection1 = vintersection;
						}
						if (intersectioncount == 1)
						{
							secondcutedge = i;
							intersection2 = vintersection;
						}
						intersectioncount++;
						if (intersectioncount == 2)
							break;
					}
				}
			}


			for (i = 0; i < sourcepolygon.VertexCount; i++)
			{
				if (DistancePV(plane, sourcepolygon.Vertex(i)) > MMP.precisionCutPolygonWithPlane)
					despolygon.Add(new Vector3D(sourcepolygon.Vertex(i)));

				if (i == firstcutedge)
				{
					despolygon.Add(new Vector3D(intersection1));
					continue;
				}
				else if (i == secondcutedge)
				{
					if (DistanceVV(intersection1, intersection2) < MMP.precisionCutPolygonWithPlane)
						break;

					despolygon.Add(new Vector3D(intersection2));
				}
			}
		
			return (despolygon.VertexCount);
		}

		public static Line3D GetBisectorLine(Line3D line1, Line3D line2)
		{
			Vector3D commonpoint, dir1, dir2;

			// The points are compared by value, since Line3D keeps copies of its end points.
			if (line1.p1.Equals(line2.p1))
			{
				commonpoint = line1.p1;
				dir1 = Subtract(line1.p2, commonpoint);
				dir2 = Subtract(line2.p2, commonpoint);
			}
			else if (line1.p1.Equals(line2.p2))
			{
				commonpoint = line1.p1;
				dir1 = Subtract(line1.p2, commonpoint);
				dir2 = Subtract(line2.p1, commonpoint);
			}
			else if (line1.p2.Equals(line2.p1))
			{
				commonpoint = line1.p2;
				dir1 = Subtract(line1.p1, commonpoint);
				dir2 = Subtract(line2.p2, commonpoint);
			}
			else
			{
				commonpoint = line1.p2;
				dir1 = Subtract(line1.p1, commonpoint);
				dir2 = Subtract(line2.p1, commonpoint);
			}


			return (new Line3D(commonpoint, Add(commonpoint, GetBisector(dir1, dir2))));
		}

		///<summary>
		///The purpose of this function is to get a bisector plane between two 3D vectors in space. 
		///This plane goes through the origin. If the vectors are parallel, the plane with
		///normal v2 through the origin is returned.
		///</summary>
		public static Plane3D GetBisectingPlane(Vector3D v1, Vector3D v2)
		{
			double angle;

			Vector3D vorigin = new Vector3D(0,0,0);
			Plane3D p1 = new Plane3D(v1, vorigin);
			Plane3D p2 = new Plane3D(v2, vorigin);

			AnglePlaneNormalPlaneNormal(p1, p2, out angle);

			if (IsZero(angle, MMP.precisionGetBisectingPlane) || IsZero(angle - PI, MMP.precisionGetBisectingPlane))
				return (p2);


			// compute bisector p0/n
			Vector3D vNormal = GetBisector(v1, v2);
			Vector3D vPoint = Cross(vNormal, v1);


			Plane3D pTempRes = new Plane3D(vorigin, vNormal, vPoint);
			if (DistancePV(pTempRes, v2) < 0)
				pTempRes.Invert();
			return (pTempRes);
		}

		///<summary>
		///The function assumes that the given triangles are neighbours. For neighboured triangles it
		///computes the bisecting plane, otherwise it returns null.
		///</summary>
		public static Plane3D GetBisectingPlane(Triangle3D triangle1, Triangle3D triangle2)
		{
			int index1, index2, index3;
			double tempdist;
			Vector3D v1, v3, v4, nvPointonLine1, nvPointonLine2, nvSourceVector, nvDestVector;
			Plane3D pTempRes;
			v1 = new Vector3D();
			v3 = new Vector3D();
			v4 = new Vector3D();
			nvPointonLine1 = new Vector3D();
			nvPointonLine2 = new Vector3D();
			nvSourceVector = new Vector3D();
			nvDestVector = new Vector3D();

			if (!AreTrianglesNeighbours(triangle1, triangle2, out index1, out index2, out index3))
				return null;

			if (index1 != -1)
			{
				v1 = new Vector3D(triangle1.V1);

				if (index2 != -1)
				{
					v3 = new Vector3D(triangle1.V2);
					v4 = new Vector3D(triangle1.V3);

					if (((index1 == 4) && (index2 == 5)) || ((index1 == 5) && (index2 == 4)))
					{
						nvDestVector = new Vector3D(triangle2.V3);
					}
					else if (((index1 == 5) && (index2 == 6)) || ((index1 == 6) && (index2 == 5)))
					{
						nvDestVector = new Vector3D(triangle2.V1);
					}
					else 
						nvDestVector = new Vector3D(triangle2.V2);
				}
				else
				{
					v3 = new Vector3D(triangle1.V3);
					v4 = new Vector3D(triangle1.V2);

					if (((index1 == 4) && (index3 == 5))|| ((index1 == 5) && (index3 == 4)))
					{
						nvDestVector = new Vector3D(triangle2.V3);
					}
					else if (((index1 == 5) && (index3 == 6)) || ((index1 == 6) && (index3 == 5)))
					{
						nvDestVector = new Vector3D(triangle2.V1);
					}
					else
						nvDestVector = new Vector3D(triangle2.V2);
				}
			}
			else
			{
				v1 = new Vector3D(triangle1.V2);
				v3 = new Vector3D(triangle1.V3);
				v4 = new Vector3D(triangle1.V1);

				
				if (((index2 == 4) && (index3 == 5)) || ((index2 == 5) && (index3 == 4)))
				{
					nvDestVector = new Vector3D(triangle2.V3);
				}	
				else if (((index2 == 5) && (index3 == 6)) || ((index2 == 6) && (index3 == 5)))
				{
					nvDestVector = new Vector3D(triangle2.V1);
				}
				else
					nvDestVector = new Vector3D(triangle2.V2);
			}

			DistanceLV(new Line3D(v1,v3), v4, out nvPointonLine1, out tempdist);
			DistanceLV(new Line3D(v1,v3), nvDestVector, out nvPointonLine2, out tempdist);
			nvSourceVector = Subtract(v4, nvPointonLine1);
			nvDestVector = Subtract(nvDestVector, nvPointonLine2);

			pTempRes = GetBisectingPlane(nvSourceVector, nvDestVector);
			pTempRes.PerformTransformation(Matrix4D.GetTranslation(v1));
			return (pTempRes);
		}

		///<summary>
		///In this method, plane is treated as an AAB-Plane.
		///</summary>
		public static bool PlaneSeperationTestAABoxToBox(AxisAlignedBox3D box1, Box3D box2)
		{
			int i;
			double precision = MMP.precisionPlaneSeperationTestAABoxToBox;
			double faceposition;
			MyArray<Vector3D> vbox2 = new MyArray<Vector3D>(8);

			box2.GetCornerVertices(vbox2);

			// firstly, the AA-box-plane, x-parallel and xhalfwidth above the centroid
			faceposition = box1.centroid.x + box1.xhalfwidth;
			for (i=0 ; i < 8 ; i++)
			{
				if (vbox2[i].x < faceposition + precision)
					break;
			}
			if (i == 8)
				return (true);

			// secondly, the AA-box-plane, x-parallel and xhalfwidth below the centroid
			faceposition = box1.centroid.x - box1.xhalfwidth;
			for (i=0 ; i < 8 ; i++)
			{
				if (vbox2[i].x > faceposition - precision)
					break;
			}
			if (i == 8)
				return (true);

			// thirdly, the AA-box-plane, y-parallel and yhalfwidth above the centroid
			faceposition = box1.centroid.y + box1.yhalfwidth;
			for (i=0 ; i < 8 ; i++)
			{
				if (vbox2[i].y < faceposition + precision)
					break;
			}
			if (i == 8)
				return (true);

			// fourthly, the AA-box-plane, y-parallel and yhalfwidth below the centroid
			faceposition = box1.centroid.y - box1.yhalfwidth;
			for (i=0 ; i < 8 ; i++)
			{
				if (vbox2[i].y > faceposition - precision)
					break;
			}
			if (i == 8)
				return (true);

			// fifthly, the AA-box-plane, z-parallel and zhalfwidth above the centroid
			faceposition = box1.centroid.z + box1.zhalfwidth;
			for (i=0 ; i < 8 ; i++)
			{
				if (vbox2[i].z < faceposition + precision)
					break;
			}
			if (i == 8)
				return (true);

			// sixthly, the AA-box-plane, z-parallel and zhalfwidth below the centroid
			faceposition = box1.centroid.z - box1.zhalfwidth;
			for (i=0 ; i < 8 ; i++)
			{
				if (vbox2[i].z > faceposition - precision)
					break;
			}

			if (i == 8)
				return (true);
				
			return (false);
		}

		///<summary>
		///Input: two 3D-boxes: an AxisAlignedBox3D and a Box3D.
		///Method: if there are no seperating planes with respect to both, it returns true else false.
		///</summary>
		public static bool DoesAABoxIntersectBox(AxisAlignedBox3D box1, Box3D box2)
		{

			Box3D orientedbox1 = new Box3D(box1);
			if (PlaneSeperationTestAABoxToBox(box1, box2) || 
				PlaneSeperationTestBoxToBox(box2, orientedbox1))
				return (false);
			else
				return (true);
		}

		public static bool PlaneSeperationTestBoxToBox(Box3D box1, Box3D box2)
		{
			int i;
			double precision = MMP.precisionPlaneSeperationTestBoxToBox;
			Vector3D vtemp;

			MyArray<Vector3D> vbox2 = new MyArray<Vector3D>(8);
			box2.GetCornerVertices(vbox2);

			// XPlane planezeroed
			Plane3D oPlaneZeroed = new Plane3D(box1.unitcoor[0],box1.centroid);
			oPlaneZeroed.PerformTransformation(Matrix4D.GetTranslation(box1.unitcoor[0]));

			for (i=0 ; i < 8 ; i++)
			{
				if (DistancePV(oPlaneZeroed, vbox2[i]) < precision)
					break;
			}
			if (i == 8)
				return (true);

			vtemp = new Vector3D(box1.unitcoor[0]);
			vtemp.Multiply(-1);
			oPlaneZeroed = new Plane3D(vtemp,box1.centroid);
			oPlaneZeroed.PerformTransformation(Matrix4D.GetTranslation(vtemp));

			for (i=0 ; i < 8 ; i++)
			{
				if (DistancePV(oPlaneZeroed, vbox2[i]) < precision)
					break;
			}
			if (i == 8)
				return (true);

			// YPlane planezeroed
			oPlaneZeroed = new Plane3D(box1.unitcoor[1],box1.centroid);
			oPlaneZeroed.PerformTransformation(Matrix4D.GetTranslation(box1.unitcoor[1]));

			for (i=0 ; i < 8 ; i++)
			{
				if (DistancePV(oPlaneZeroed, vbox2[i]) < precision)
					break;
			}
			if (i == 8)
				return (true);

			vtemp = new Vector3D(box1.unitcoor[1]);
			vtemp.Multiply(-1);
			oPlaneZeroed = new Plane3D(vtemp,box1.centroid);
			oPlaneZeroed.PerformTransformation(Matrix4D.GetTranslation(vtemp));

			for (i=0 ; i < 8 ; i++)
			{
				if (DistancePV(oPlaneZeroed, vbox2[i]) < precision)
					break;
			}
			if (i == 8)
				return (true);

			// ZPlane planezeroed
			oPlaneZeroed = new Plane3D(box1.unitcoor[2],box1.centroid);
			oPlaneZeroed.PerformTransformation(Matrix4D.GetTranslation(box1.unitcoor[2]));

			for (i=0 ; i < 8 ; i++)
			{
				if (DistancePV(oPlaneZeroed, vbox2[i]) < precision)
					break;
			}
			if (i == 8)
				return (true);

			vtemp = new Vector3D(box1.unitcoor[2]);
			vtemp.Multiply(-1);
			oPlaneZeroed = new Plane3D(vtemp,box1.centroid);
			oPlaneZeroed.PerformTransformation(Matrix4D.GetTranslation(vtemp));

			for (i=0 ; i < 8 ; i++)
			{
				if (DistancePV(oPlaneZeroed, vbox2[i]) < precision)
					break;
			}
			if (i == 8)
				return (true);

			return (false);
		}

		///<summary>
		///Input: two 3D-boxes.
		///Method: if there are no seperating planes with respect to both, it returns true else false.
		///</summary>
		public static bool DoesBoxIntersectBox(Box3D box1, Box3D box2)
		{
			if (PlaneSeperationTestBoxToBox(box1, box2) || PlaneSeperationTestBoxToBox(box2, box1))
				return (false);
			else
				return (true);
		}

		///<summary>
		///Remark: plane == 3D; point == 3D; des == 2D
		///The origin vector denotes the center of the coordinate system (desired) on the
		///given plane we want to project our point with coordinates 3d onto 2D coordinates
		///that denote the position relative to origin on the plane. Input are 3 Vectors3D
		///(origin, vector and vectory for the desired coordinate system), a plane (normal
		///must be normalized), the point which coordinates have to be converted to the coordinate
		///system. desired is a Vector2D, because the new coordinates lie in the given plane.
		///</summary>
		public static bool Get2DCoordinatesOfPointProjectionOnPlane(Plane3D plane, Vector3D origin, Vector3D xvector, Vector3D yvector, Vector3D point, out Vector2D des)
		{
			bool normalpossible;
			double checkvalue;
			double precision = MMP.precisionGet2DCoordinatesOfPointProjectionOnPlane;

			des = new Vector2D();

			normalpossible = xvector.Normalize();
			if (!normalpossible)
				return (false);

			normalpossible = yvector.Normalize();
			if (!normalpossible)
				return (false);

			Vector3D pcentervector = plane.Normal;
			normalpossible = pcentervector.Normalize();
			if (!normalpossible)
				return (false);

			plane.Normalize();

			Vector3D vTest;

			vTest = Cross(xvector, pcentervector);
			checkvalue = vTest.Length;
			if ((checkvalue < 1 - precision) || (checkvalue > 1 + precision))
				return (false);

			vTest = Cross(yvector, pcentervector);
			checkvalue = vTest.Length;
			if ((checkvalue < 1 - precision) || (checkvalue > 1 + precision))
				return (false);

			vTest = Cross(xvector, yvector);
			checkvalue = vTest.Length;
			if ((checkvalue < 1 - precision) || (checkvalue > 1 + precision))
				return (false);

			checkvalue = DistancePV(plane, origin);
			if ((checkvalue < -precision) || (checkvalue > precision))
				return (false);

			// project point onto the plane
			Vector3D pointprojection;
			
			ProjectionPointOnPlane(plane, point, out pointprojection);

			Vector3D plusx = Add(origin, xvector);
			Vector3D plusy = Add(origin, yvector);

			double resultx, resulty;
			Vector3D dummy;

			
			// compute distance from result to the coordinate base
			DistanceLV(new Line3D(origin, plusx), pointprojection, out dummy, out resultx);
			DistanceLV(new Line3D(origin, plusy), pointprojection, out dummy, out resulty);
			
			des = new Vector2D(resultx, resulty);

			return true;
		}

		///<summary>
		///Remark: see Get2DCoordinatesOfPointProjectionOnPlane. Returns the 3D vector that stands in the
		///specified 2D relation(point2D) to the given origin vector on a given plane.
		///</summary>
		public static bool Get3DCoordinatesOf2DPointOnPlane(Plane3D plane, Vector3D origin, Vector3D xvector, Vector3D yvector, Vector2D point2D, out Vector3D des)
		{
			bool normalpossible;
			double checkvalue;
			double precision = MMP.precisionGet3DCoordinatesOf2DPointOnPlane;

			des = new Vector3D();

			normalpossible = xvector.Normalize();
			if (!normalpossible)
				return (false);

			normalpossible = yvector.Normalize();
			if (!normalpossible)
				return (false);

			Vector3D pcentervector = plane.Normal;
			normalpossible = pcentervector.Normalize();
			if (!normalpossible)
				return (false);

			plane.Normalize();

			Vector3D vTest;

			vTest = Cross(xvector, pcentervector);
			checkvalue = vTest.Length;
			if ((checkvalue < 1 - precision) || (checkvalue > 1 + precision))
				return (false);

			vTest = Cross(yvector, pcentervector);
			checkvalue = vTest.Length;
			if ((checkvalue < 1 - precision) || (checkvalue > 1 + precision))
				return (false);

			vTest = Cross(xvector, yvector);
			checkvalue = vTest.Length;
			if ((checkvalue < 1 - precision) || (checkvalue > 1 + precision))
				return (false);

			checkvalue = DistancePV(plane, origin);
			if ((checkvalue < -precision) || (checkvalue > precision))
				return (false);

			des.x = origin.x + point2D.x * xvector.x + point2D.y * yvector.x;
			des.y = origin.y + point2D.x * xvector.y + point2D.y * yvector.y;
			des.z = origin.z + point2D.x * xvector.z + point2D.y * yvector.z;

			return (true);
		}

		///<summary>
		///This method projects the given 3D vectors onto the plane and transforms them into
		///2D coordinates relative to a coordinate system spanned in that plane. vectorcount is
		///the number of vectors in v3D and v2D.
		///</summary>
		public static void ProjectVectorsOnPlaneAndTransformTo2DVectors(Plane3D plane, MyArray<Vector3D> v3D, MyArray<Vector2D> v2D, int vectorcount)
		{
			// SELECT origin FOR PLANE AND base-vectors FOR
			int i = 0;
			while ((i < vectorcount-1) && 
				(DistanceVV(v3D[i],v3D[i+1]) < MMP.precisionProjectVectorsOnPlaneAndTransformTo2DVectors))
			{
				i++;
			}

			if (i == vectorcount-1)
			{
				Misc.LogOutput("fatal error: all edges of 3D polygon were smaller than 0.0001\r\n");
				Misc.Exit();
			}

			Vector3D oX = new Vector3D(v3D[i]);
			Vector3D v = Subtract(v3D[i+1], oX);

			// compute a vector in the 3d plane that stands orthogonal to the vector v
			// compute y-vector with the plane-normal as cross product partner
			Vector3D n = plane.Normal;
			Vector3D w = Cross(n, v);

			Vector3D temp;
			Vector2D result2d;

			for (i=0 ; i<vectorcount ; i++)
			{
				temp = new Vector3D(v3D[i]);
				Get2DCoordinatesOfPointProjectionOnPlane(plane, oX, v, w, temp, out result2d);

				v2D[i] = result2d;
			}
		}

		public static void ProjectionPointOnPlane(Plane3D plane, Vector3D point, out Vector3D projection)
		{
			Vector3D vTemp;
			Vector3D n = plane.Normal;
			vTemp = Add(point, n);

			IntersectionPL(plane, new Line3D(point,vTemp), out projection);
		}

		///<summary>
		///Method: Transforms an input vertex coordinate system into another one.
		///</summary>
		public static int GetLinearCombinationOfPointRelativeToOriginAnd3Vectors(Vector3D origin, Vector3D v1, Vector3D v2, Vector3D v3, Vector3D point, out Vector3D linearcomb)
		{
			Matrix4D trans = Matrix4D.GetTransformation(origin,v1,v2,v3);

			linearcomb = new Vector3D(point);
			linearcomb.InverseTransformWOne(trans);

			return (1);
		}

		///<summary>
		///Method: computes the bisector vector between two given vectors v1 and v2.
		///</summary>
		public static Vector3D GetBisector(Vector3D v1, Vector3D v2)
		{
			Vector3D vTemp1 = new Vector3D(v1);
			vTemp1.Normalize();
			Vector3D vTemp2 = new Vector3D(v2);
			vTemp2.Normalize();

			return Add(vTemp1, vTemp2);
		}


		public static Vector3D RotateVectorAroundVector(Vector3D vsource, Vector3D axis, double angle)
		{
			Vector3D vtemp = new Vector3D(vsource);
			Vector3D axistemp = new Vector3D(axis);
			axistemp.Normalize();
			Matrix3D rotation = new Matrix3D();

			rotation.SetRotation(axistemp, angle);
			
			return MultiplyMV(rotation, vtemp);
		}

		public static Vector3D RotateVectorAroundLine(Vector3D vsource, Line3D line, double angle)
		{
			double distance;
			Vector3D vclosestpoint;

			DistanceLV(line, vsource, out vclosestpoint, out distance);

			Vector3D axistemp = Subtract(line.p2, line.p1);
			axistemp.Normalize();
			Vector3D vres = new Vector3D(vsource);
			vres = Subtract(vres, vclosestpoint);
			vres = RotateVectorAroundVector(vres, axistemp, angle);
			vres = Add(vres, vclosestpoint);

			return vres;
		}

		public static bool Angle(Vector3D v1, Vector3D v2, out double angle)
		{
			angle = 0;

			// compute only, if both vectors have a certain length
			if (v1.Length < MMP.precisionAngle || v2.Length < MMP.precisionAngle)
				return false;

			double cosangle = Dot(v1,v2)/(v1.Length * v2.Length);

			// make sure cosangle is not like 1.0000000001
			if (cosangle > 1.0)
			{	
				cosangle = 1.0;
			}
			if (cosangle < -1.0)
				cosangle = -1.0;

			angle = Math.Acos(cosangle);

			return true;
		}

		///<summary>
		///Method: computes the angle between a Line3D and a Plane3D
		///</summary>
		public static bool AnglePL(Plane3D plane, Line3D line, out double angle)
		{
			angle = 0;
			double l1, l2;

			Vector3D vtemp2 = line.Direction;
			Vector3D vtemp1 = plane.Normal;
			l1 = vtemp1.Length;
			l2 = vtemp2.Length;

			if (l1 == 0 || l2 == 0)
			{
				Misc.LogOutput("GetPlaneLineAngle: l1 == 0 || l2 == 0\r\n");
				return (false);
			}

			angle = Math.Asin(Dot(vtemp1,vtemp2)/(l1*l2));

			if (angle < 0)
				angle *= -1;

			return (true);
		}

		///<summary>
		///Methods: computes the planeplaneangle between two Plane3D's.
		///</summary>
		public static bool AnglePP(Plane3D plane1, Plane3D plane2, out double angle)
		{
			bool result;
			result = AnglePlaneNormalPlaneNormal(plane1, plane2, out angle);

			if (!result)
				return (false);

			// the returning angle shouldn't be bigger than half of PI
			if (angle > MyMath.PI / 2.0)
				angle = MyMath.PI - angle;

			return (true);
		}

		///<summary>
		///Method: computes the angle between the normals of two Plane3D's.
		///</summary>
		public static bool AnglePlaneNormalPlaneNormal(Plane3D plane1, Plane3D plane2, out double angle)
		{
			bool result1,result2;

			Vector3D vNormal1 = new Vector3D(plane1.Normal);
			Vector3D vNormal2 = new Vector3D(plane2.Normal);


			result1 = vNormal1.Normalize();
			result2 = vNormal2.Normalize();
			
			if (!result1 || !result2)
			{
				Misc.LogOutput("Fatal Error: GetPlanePlaneAngle: val1 == 0 || val2 == 0\r\n");
				Misc.Exit();
			}

			return (Angle(vNormal1, vNormal2, out angle));
		}

		///<summary>
		///Remark: It isn't the angle between the triangle1-plane and the triangle2-plane, its the
		///angle between the vectors that stand perpendicular on the common edge inside each triangle.
		///</summary>
		public static bool AngleTT(Triangle3D triangle1, Triangle3D triangle2, out double angle)
		{
			angle = 0;
			int index1, index2, index3;
			double tempdist;
			Vector3D v1, v3, v4, nvPointonLine1, nvPointonLine2, nvSourceVector, nvDestVector;
			v1 = new Vector3D();
			v3 = new Vector3D();
			v4 = new Vector3D();
			nvPointonLine1 = new Vector3D();
			nvPointonLine2 = new Vector3D();
			nvSourceVector = new Vector3D();
			nvDestVector = new Vector3D();

			if (!AreTrianglesNeighbours(triangle1, triangle2, out index1, out index2, out index3))
				return (false);

			if (index1 != -1)
			{
				v1 = new Vector3D(triangle1.V1);

				if (index2 != -1)
				{
					v3 = new Vector3D(triangle1.V2);
					v4 = new Vector3D(triangle1.V3);

					if (((index1 == 4) && (index2 == 5)) || ((index1 == 5) && (index2 == 4)))
					{
						nvDestVector = new Vector3D(triangle2.V3);
					}
					else if (((index1 == 5) && (index2 == 6)) || ((index1 == 6) && (index2 == 5)))
					{
						nvDestVector = new Vector3D(triangle2.V1);
					}
					else 
						nvDestVector = new Vector3D(triangle2.V2);
				}
				else
				{
					v3 = new Vector3D(triangle1.V3);
					v4 = new Vector3D(triangle1.V2);

					if (((index1 == 4) && (index3 == 5))|| ((index1 == 5) && (index3 == 4)))
					{
						nvDestVector = new Vector3D(triangle2.V3);
					}
					else if (((index1 == 5) && (index3 == 6)) || ((index1 == 6) && (index3 == 5)))
					{
						nvDestVector = new Vector3D(triangle2.V1);
					}
					else
						nvDestVector = new Vector3D(triangle2.V2);
				}
			}
			else
			{
				v1 = new Vector3D(triangle1.V2);
				v3 = new Vector3D(triangle1.V3);
				v4 = new Vector3D(triangle1.V1);

				
				if (((index2 == 4) && (index3 == 5)) || ((index2 == 5) && (index3 == 4)))
				{
					nvDestVector = new Vector3D(triangle2.V3);
				}	
				else if (((index2 == 5) && (index3 == 6)) || ((index2 == 6) && (index3 == 5)))
				{
					nvDestVector = new Vector3D(triangle2.V1);
				}
				else
					nvDestVector = new Vector3D(triangle2.V2);
			}

			DistanceLV(new Line3D(v1,v3), v4, out nvPointonLine1, out tempdist);
			DistanceLV(new Line3D(v1,v3), nvDestVector, out nvPointonLine2, out tempdist);
			nvSourceVector = Subtract(v4, nvPointonLine1);
			nvDestVector = Subtract(nvDestVector, nvPointonLine2);

			return (Angle(nvSourceVector, nvDestVector, out angle));
		}

		///<summary>
		///Computes the angle between two aligned neighboured triangles in the range 0 to 2PI.
		///</summary>
		public static bool PositiveAngleTT(Triangle3D triangle1, Triangle3D triangle2, out double angle)
		{
			angle = 0;
			Vector3D v1, v2, v3;
			double precision = MMP.precisionPositiveAngleTT;
			Plane3D pl1, pl2;

			if (!AreTrianglesAligned(triangle1, triangle2))
				return (false);

			pl1 = new Plane3D(triangle1.Plane);
			pl2 = GetBisectingPlane(triangle1, triangle2);

			if (!AngleTT(triangle1, triangle2, out angle))
				return (false);

			// project the three points of Triangle1 onto the bisecting plane
			ProjectionPointOnPlane(pl2, triangle1.V1, out v1);
			ProjectionPointOnPlane(pl2, triangle1.V2, out v2);
			ProjectionPointOnPlane(pl2, triangle1.V3, out v3);

			// if one of the projected points lies below the plane of triangle1,
			// the angle is measured from the other side
			if ((DistancePV(pl1, v1) < -precision) || (DistancePV(pl1, v2) < -precision) 
				|| (DistancePV(pl1, v3) < -precision))
			{
				angle = 2*PI - angle;
			}

			return true;
		}

		///<summary>
		///Input: An axis, 2 vectors. If v1 or v2 are parallel to the axis the function fails.
		///Output: The funtions computes the angle between v1 and v2 with respect to the axis. The axis
		///doesn't has to be a unit normal vector. The angle zero is right on v1, the
		///angle is then computed positively counter-clockwise.
		///</summary>
		public static bool AngleWRTAxis(Vector3D axis, Vector3D v1, Vector3D v2, out double angle)
		{
			bool result;
			double precision = MMP.precisionAngleWRTAxis;
			Vector3D vResult1;
			Vector3D vResult2;
			Vector3D vAxis = new Vector3D(axis);
			vAxis.Normalize();

			Plane3D plnormal = new Plane3D(vAxis, new Vector3D(0,0,0));

			ProjectionPointOnPlane(plnormal, v1, out vResult1);
			ProjectionPointOnPlane(plnormal, v2, out vResult2);

			vResult1.Normalize();
			vResult2.Normalize();

			result = Angle(vResult1, vResult2, out angle);

			if (!result)
				return false;

			vResult1 = RotateVectorAroundVector(vResult1, vAxis, angle);

			// check, if v2 == vresult1 accurately
			if (DistanceVV(vResult1, vResult2) > precision)
			{
				angle = -angle;
			}

			return true;
		}

		///<summary>
		///Computes the barycentric coordinates of the projection of point onto the plane of the triangle.
		///</summary>
		public static Vector2D GetTriangleCoordinates(Triangle3D triangle, Vector3D point)
		{
			double dot00, dot01, dot02, dot11, dot12, invDenom;

			// project the point onto the plane
			Plane3D plane = new Plane3D(triangle.Plane);
			plane.Normalize();

			Vector3D point3d;
			ProjectionPointOnPlane(plane, point, out point3d);

			Vector3D u, v, w;

			Vector2D vResult;

			u = Subtract(triangle.V2, triangle.V1);
			v = Subtract(triangle.V3, triangle.V1);
			w = Subtract(point3d, triangle.V1);

			// Compute barycentric coordinates (u | v | w)
			dot00 = Dot(u, u);
			dot01 = Dot(u, v);
			dot02 = Dot(u, w);
			dot11 = Dot(v, v);
			dot12 = Dot(v, w);
			invDenom = dot01 * dot01 - dot00 * dot11;

			vResult = new Vector2D((dot01 * dot12 - dot11 * dot02)/invDenom, (dot01 * dot02 - dot00 * dot12)/invDenom);

			return (vResult);
		}

		///<summary>
		///This method returns the base - the longest side of the given triangle plus the corresponding height.
		///</summary>
		public static void GetTriangleLongestEdgePlusRespectiveHeight(Triangle3D triangle,
			out double baselength, out double height)
		{
			int longestindex;
			triangle.GetLongestEdgeLength(out longestindex);
			triangle.GetBaseAndHeight(longestindex, out baselength, out height);
		}

		///<summary>
		///This methods finds the number of polygon edges that a given point is on. It uses
		///the precision described in the MyMathPrecision-class and returns the number of polygon edges.
		///</summary>
		public static int GetNumberOfPolygonEdgesPointIsOn(Polygon3D poly, Vector3D point)
		{


			int i;
			int matchcount = 0;

			double distance;
			Vector3D closestpoint;

			for (i = 0; i < poly.VertexCount-1; i++)
			{
				distance = DistanceLSV(poly.Edge(i), point, out closestpoint, out distance);
				if (distance < MMP.precisionGetNumberOfPolygonEdgesPointIsOn)
					matchcount++;
			}
			return (matchcount);
		}

		///<summary>
		///This method refines the edge over and over again. The results are vertices stored
		///in vrefined. The number of stored elements dependends on refinesteps.
		///</summary>
		public static void GetRefinedTriangleVertices(Triangle3D triangle, out MyList<Vector3D> vrefined, int refinesteps)
		{
			vrefined = new MyList<Vector3D>();

			int i, j;
			Vector3D vbase, vtemp;
			Vector3D vedgestp_down = triangle.Edge1.Direction;
			Vector3D vedgestp_side = Subtract(triangle.V3, triangle.V1);

			vedgestp_down.Multiply(1.0/refinesteps);
			vedgestp_side.Multiply(1.0/refinesteps);

			vbase = new Vector3D(triangle.V1);

			for (i = 0; i <= refinesteps; i++)
			{
				vtemp = new Vector3D(vbase);

				for (j = 0; j <= refinesteps-i; j++)
				{
					vrefined.Add(new Vector3D(vtemp));
					vtemp.Add(vedgestp_down);
				}
				vbase.Add(vedgestp_side);
			}
		}

		///<summary>
		///This method uses the vertices refined by GetRefinedTriangleVertices to form
		///triangles of these comp. They're stored in vtrianglerefined as vertices. Therefor
		///every 3 following vertices in vtrianglerefined form a triangle.
		///</summary>
		public static void GetRefinedTriangles(Triangle3D triangle, out MyList<Vector3D> vtrianglerefined, int refinesteps)
		{
			int i, j;
			int index, rowlength;
			MyList<Vector3D> vrefined;

			GetRefinedTriangleVertices(triangle, out vrefined, refinesteps);
			
			vtrianglerefined = new MyList<Vector3D>();
			index = 0;
			rowlength = refinesteps+1;
			for (i = 0; i < refinesteps; i++)
			{
				for (j = 0; j < refinesteps-i; j++)
				{
					vtrianglerefined.Add(vrefined[index+j]);
					vtrianglerefined.Add(vrefined[index+j+1]);
					vtrianglerefined.Add(vrefined[index+rowlength+j]);

					if (j < refinesteps-i-1)
					{
						vtrianglerefined.Add(vrefined[index+j+1]);
						vtrianglerefined.Add(vrefined[index+rowlength+j+1]);
						vtrianglerefined.Add(vrefined[index+rowlength+j]);
					}
				}
				index += rowlength;
				rowlength--;
			}
		}

		///<summary>
		///This method finds the centroid of a given triangle patch. Please,
		///use only the neighboured triangles of one triangle patch, otherwise
		///results will be useless.
		///</summary>
		public static Vector3D GetCentroidOfTrianglePatch(MyList<Triangle3D> triangle)
		{
			int j;
			double areatemp, areasum;
			Triangle3D triangletemp;
			Vector3D vlinearcoordinates, vcentroid;
			Vector3D vn = new Vector3D(0,0,0);

			areasum = 0;			
			for (j = 0; j < triangle.Count; j++)
			{
				triangletemp = triangle[j];
				Vector3D vresult = Subtract(triangletemp.V1, triangletemp.V2);
				Vector3D vmult = Subtract(triangletemp.V3, triangletemp.V2);
				vresult = Cross(vresult, vmult);
				areatemp = vresult.Length;
	
				vlinearcoordinates = new Vector3D(triangletemp.V1);
				vlinearcoordinates = Add(vlinearcoordinates, triangletemp.V2);
				vlinearcoordinates = Add(vlinearcoordinates, triangletemp.V3);
				vlinearcoordinates = Multiply(1.0/3.0, vlinearcoordinates);		
			
				// compute vn|=|vn + lambda*v|
				vn = Add(1.0, vn, areatemp, vlinearcoordinates);
				areasum += areatemp;
			}

			vcentroid = Multiply(1.0/areasum, vn);

			return (vcentroid);
		}

		///<summary>
		///Method: Adds cylindrical coordinates (radius,angle,height), the angle is kept between -PI and PI.
		///</summary>
		public static void AddCylindricalCoordinates(double radius1, double angle1, double height1, 
			double radius2, double angle2, double height2, 
			out double desradius, out double desangle, out double desheight)
		{

			desradius = radius1 + radius2;
			desangle = angle1 + angle2;
			desheight = height1 + height2;
			desangle = Modulo(-1.0 * PI, PI, desangle);
		}

		///<summary>
		///Method: computes cylindrical coordinates of a cartesian vector.
		///</summary>
		public static void GetCylindricalCoordinatesFromCartesian(Vector3D vcartesian, Vector3D axiscenter, Vector3D axisdirection, Vector3D vFront, out double radius, out double equatorangle, out double axisheight)
		{
			Vector3D dir = new Vector3D(axisdirection);
			dir.Normalize();
			Vector3D foot;
			radius = DistanceLV(new Line3D(axiscenter,Add(axiscenter,dir)), vcartesian, out foot, out axisheight);
			AngleWRTAxis(axisdirection, vFront, Subtract(vcartesian,foot), out equatorangle);
		}

		///<summary>
		///Method: computes cartesian coordinates for given cylindrical coordinates.
		///</summary>
		public static Vector3D GetCartesianCoordinatesFromCylindrical(Vector3D axiscenter, Vector3D axisdirection, Vector3D vFront, double radius, double equatorangle, double axisheight)
		{
			// point on center line of cylinder
			Vector3D cartesian = new Vector3D(axiscenter);

			// front direction
			Vector3D dir = new Vector3D(vFront);
			dir.Normalize();

			// add radius displacement vector
			cartesian.Add(radius,dir);

			// rotate the points around the center line
			cartesian = RotateVectorAroundLine(cartesian, new Line3D(axiscenter, Add(axiscenter, axisdirection)), equatorangle);

			// unit center line vector
			dir = new Vector3D(axisdirection);
			dir.Normalize();
			cartesian.Add(axisheight, dir);

			return cartesian;
		}

		///<summary>
		///This method provides the direction to go when moving from one point to another
		///on the surface of a Cylinder. The direction is a unit vector. It will be found
		///using the Cylinder metric.
		///</summary>
		public static Vector3D GetTangentDirectionCoordinates(Cylinder cylinder, Vector3D vstart, Vector3D vend, Cylinder.Direction direction, int extrarotations)
		{
			bool debug = false;
			double startangle, startheight, endangle, endheight, dangle, dheight, dradius, dangledash, dheightdash;

			if (debug)
			{
				Misc.LogOutput("GetTangentDirectionCoordinates()\r\n");
				cylinder.Print();
				vstart.Print();
				vend.Print();
				Misc.LogOutput(string.Format("direction = {0}\r\n", direction));
			}

			cylinder.GetCylindricalCoordinates(vstart, out startangle, out startheight);
			cylinder.GetCylindricalCoordinates(vend, out endangle, out endheight);

			if (debug)
			{
				Misc.LogOutput(string.Format("startangle = {0}, startheight = {0}\r\n", startangle, startheight));
				Misc.LogOutput(string.Format("endangle = {0}, endheight = {0}\r\n", endangle, endheight));
			}


			// change the angle coordinates of start and end points according to the direction
			if (direction == Cylinder.Direction.Closest)
			{
				if (startangle <= endangle)
				{
					if ((endangle-startangle) > MyMath.PI)
						startangle += 2.0 * MyMath.PI;
				}
				else
				{
					if ((startangle-endangle) > MyMath.PI)
						endangle += 2.0 * MyMath.PI;
				}

				if (endangle <= startangle)
					endangle -= 2.0 * MyMath.PI * extrarotations;
				else
					endangle += 2.0 * MyMath.PI * extrarotations;
			}
			else if(direction == Cylinder.Direction.Clockwise)
			{
				if (endangle > startangle)
					endangle -= 2.0 * MyMath.PI;
				endangle -= 2.0 * MyMath.PI * extrarotations;
			}
			else //CounterClockwise
			{
				if (startangle > endangle)
					startangle -= 2.0 * MyMath.PI;
				endangle += 2.0 * MyMath.PI * extrarotations;
			}

			if (debug)
			{
				Misc.LogOutput("corrected:\r\n");
				Misc.LogOutput(string.Format("startangle = {0}, startheight = {1}\r\n", startangle, startheight));
				Misc.LogOutput(string.Format("endangle = {0}, endheight = {1}\r\n", endangle, endheight));
			}

			Vector2D directionvector = new Vector2D(endangle - startangle, endheight - startheight);
			directionvector.Normalize();

			directionvector.Multiply(0.000001);

			dangle = directionvector.x;
			dheight = directionvector.y;

			AddCylindricalCoordinates(cylinder.Radius, startangle, startheight, 0, dangle, dheight, 
				out dradius, out dangledash, out dheightdash);


			Vector3D vres = Subtract(cylinder.GetCartesianCoordinates(dangledash, dheightdash), cylinder.GetCartesianCoordinates(startangle, startheight));
			vres.Normalize();

			return vres;
		}

		///<summary>
		///Method: computes the normalized direction from vstart to vend in cylindrical coordinates.
		///The step towards vend is increased until a difference in the cylindrical coordinates is found.
		///</summary>
		public static void GetCylindricalDirectionCoordinates(Cylinder cylinder, Vector3D vstart, Vector3D vend, out double dradius, out double dangle, out double dheight)
		{
			bool debug = false;
			double startradius, startangle, startheight, endradius, endangle, endheight, stepsize;
			double precision = MMP.precisionGetCylindricalDirectionCoordinates;

			Vector3D direction = Subtract(vend,vstart);
			direction.Normalize();

			stepsize = 0.01;

			// increase the stepsize until there's a difference in the cylindrical coordinates
			Vector3D test;
			if (debug)
				Misc.LogOutput("dv attempts:\r\n");
			while (true)
			{
				test = new Vector3D(vstart);
				test.Add(stepsize, direction);

				if (debug)
				{
					Misc.LogOutput(string.Format("stepsize = {0}: ", stepsize));
					test.Print();
				}

				cylinder.GetCylindricalCoordinates(vstart, out startradius, out startangle, out startheight);
				cylinder.GetCylindricalCoordinates(test, out endradius, out endangle, out endheight);

				if (DistanceVV(new Vector3D(startradius,startangle,startheight), new Vector3D(endradius,endangle,endheight)) > precision)
					break;

				stepsize *= 10;
				if (stepsize == 1)
					break;
			}

			if (startangle <= endangle)
			{
				if ((endangle-startangle) > MyMath.PI)
					startangle += 2.0 * MyMath.PI;
			}
			else
			{
				if ((startangle-endangle) > MyMath.PI)
					endangle += 2.0 * MyMath.PI;
			}

			if (debug)
			{
				Misc.LogOutput(string.Format("startradius = {0}, startangle = {1}, startheight = {2}\r\n", startradius, startangle, startheight));
				Misc.LogOutput(string.Format("dvradius = {0}, dvangle = {1}, dvheight = {2}\r\n", endradius, endangle, endheight));
			}

			test = new Vector3D(endradius-startradius, endangle-startangle, endheight-startheight);
			if (debug)
				test.Print();
			test.Normalize();
			dradius = test.x;
			dangle = test.y;
			dheight = test.z;
		}

		///<summary>
		///Method: receives a polygon of cylindrical points representing a path on the surface of a
		///cylinder and appends its cartesian representation to polycart. Between two points the
		///interval is halved until the angle of the cartesian step is not bigger than maxangle.
		///</summary>
		public static void TransformPolygonCoordinatesFromCylindricalToCartesian(Cylinder cylinder, Polygon3D polycyl, Polygon3D polycart, double maxangle)
		{
			bool debug = false;
			bool dontinsertit;
			int index2, j;
			double angle;
			Vector3D vold, vnew2, vmid, vthis, vcart1, vcart2, vtest;


			
			if (debug)
				Misc.LogOutput("TransformPolygonCoordinatesFromCylindricalToCartesian():\r\n");

			vtest = cylinder.GetCartesianCoordinates(polycyl.Vertex(0).x, polycyl.Vertex(0).y, polycyl.Vertex(0).z);


			if ((polycart.VertexCount == 0) || (!(vtest.Equals(polycart.LastVertex))))
				polycart.Add(vtest);
			index2 = polycart.VertexCount;

			vnew2 = polycyl.Vertex(0);
			for (j = 1; j < polycyl.VertexCount; j++)
			{
				dontinsertit = false;

				vold = vnew2;
				vnew2 = polycyl.Vertex(j);
				vmid = Add(vold,vnew2);
				vmid.Multiply(0.5);
				vthis = polycart.Vertex(index2-1);

				while (true)
				{
					vcart1 = cylinder.GetCartesianCoordinates(vmid.x, vmid.y, vmid.z);
					vcart2 = cylinder.GetCartesianCoordinates(vnew2.x, vnew2.y, vnew2.z);

					bool anglecomputed = Angle(Subtract(vcart1,vthis), Subtract(vcart2,vthis),out angle);

					if (debug)
					{
						Misc.LogOutput("vcyl: old, new1 and new2\r\n");
						vold.Print(); 
						vmid.Print(); 
						vnew2.Print();
						Misc.LogOutput("vcart: old, new1 and new2\r\n");
						vthis.Print(); 
						vcart1.Print(); 
						vcart2.Print();
						Misc.LogOutput(string.Format("angle = {0}\r\n", angle));
					}

					if (!anglecomputed)
						break;

					// if the angle is too big..
					if (angle > maxangle)
					{
						// go on with the division of mid and new2
						vnew2 = vmid;
						vmid = Add(vold, vnew2);
						vmid.Multiply(0.5);

						dontinsertit = true;
						continue;
					}
					else
						break;
				}
				polycart.Add(vcart2);

				if (debug)
				{
					Misc.LogOutput(string.Format("this new passed: {0} ", index2));
					vcart2.Print();
				}

				index2++;

				// if we couldn't do without a middle-point..
				if (dontinsertit)
					j--;
			}


		}

		///<summary>
		///Method: computes the distance between two 3d vectors on the surface of a sphere.
		///</summary>
		public static double DistanceVVOnSphereSurface(Sphere3D sphere, Vector3D vector1, Vector3D vector2)
		{
			// angle has domain between 0 and 180 degrees
			double angle;
			Vector3D vsurface1, vsurface2, vdir1, vdir2;

			DistanceSV(sphere, vector1, out vsurface1);
			DistanceSV(sphere, vector2, out vsurface2);
			vdir1 = Subtract(vsurface1, sphere.Center);
			vdir2 = Subtract(vsurface2, sphere.Center);

			Angle(vdir1, vdir2, out angle);


			return angle/(2.0*PI) * sphere.Circumference;
		}

		///<summary>
		///Adds two pairs of spherical coordinate angles.
		///</summary>
		public static void AddSphericalCoordinateAngles(double equatorangle1, double meridianangle1, 
			double equatorangle2, double meridianangle2,
			out double desequatorangle, out double desmeridianangle)
		{
			double h;
			AddSphericalCoordinates(0,equatorangle1,meridianangle1,0,equatorangle2,meridianangle2,
				out h,out desequatorangle,out desmeridianangle);
		}

		///<summary>
		///Computes the sum of spherical coordinates. Angles are measured in radiant; the resulting
		///meridian angle is kept between -PI/2 and PI/2.
		///</summary>
		public static void AddSphericalCoordinates(double radius1, 
			double equatorangle1, double meridianangle1,
			double radius2, 
			double equatorangle2, double meridianangle2,
			out double desradius, 
			out double desequatorangle, out double desmeridianangle)
		{
			double a, b;
			
			desradius = radius1 + radius2;
			desequatorangle = equatorangle1 + equatorangle2;
			desmeridianangle = meridianangle1 + meridianangle2;

			Misc.LogOutput(string.Format("start: {0}, {1}, {2}\r\n", desradius, desequatorangle, desmeridianangle));
	
			if (desmeridianangle > 3.0*PI/2.0)
			{
				b = desmeridianangle + PI/2.0;
				a = (int)(b/(2.0*PI));
				desmeridianangle = desmeridianangle - 2.0*PI*a;
			}
			else if (desmeridianangle < - 3.0*PI/2.0)
			{
				b = desmeridianangle - PI/2.0;
				a = (int)(b/(-2.0*PI));
				desmeridianangle = desmeridianangle + 2.0*PI*a;
			}
			
			Misc.LogOutput(string.Format("halfway: {0}, {1}, {2}\r\n", desradius, desequatorangle, desmeridianangle));
			
			if (desmeridianangle > PI/2.0)
			{
				desmeridianangle = PI/2.0 - (desmeridianangle - PI/2.0);
				desequatorangle = desequatorangle + PI;
			}
			else if (desmeridianangle < -PI/2.0)
			{
				desmeridianangle = -PI/2.0 + (-desmeridianangle - PI/2.0);
				desequatorangle = desequatorangle + PI;
			}
			
			Misc.LogOutput(string.Format("final: {0}, {1}, {2}\r\n", desradius, desequatorangle, desmeridianangle));

		}

		///<summary>
		///Computes spherical coordinates of a cartesian coordinate, given a spherical center point
		///and two directional vectors for up and front direction.
		///</summary>
		public static void GetSphericalCoordinatesFromCartesian(Vector3D vcartesian, 
			Vector3D center, Vector3D vUp, Vector3D vFront,
			out double radius, out double equatorangle, out double meridianangle)
		{
			double dist;
			
			Vector3D dir = new Vector3D(vUp);
			dir.Normalize();
			Vector3D foot;
			DistanceLV(new Line3D(center, Add(center,dir)), vcartesian, out foot, out dist);

			// computes radius
			radius = DistanceVV(center, vcartesian);
	
			// computes the equatorial angle
			AngleWRTAxis(vUp, vFront, Subtract(vcartesian,foot), out equatorangle);
			
			// compute the meridian angle
			Angle(Subtract(center, vcartesian), Subtract(foot, vcartesian), out meridianangle);
		
			if (dist < 0)
				meridianangle = -meridianangle;
		}

		///<summary>
		///Computes cartesian coordinates for given spherical coordinates.
		///</summary>
		public static Vector3D GetCartesianCoordinatesFromSpherical(Vector3D center, Vector3D vUp, Vector3D vFront, double radius, double equatorangle, double meridianangle)
		{
			Vector3D normalvcross;
			Vector3D res;

			vFront.Normalize();
			vUp.Normalize();

			normalvcross  = Cross(vUp, vFront);
			normalvcross.Normalize();

			// vFront, normalvcross , vUp, span the refrence Cartesian Coordinate System
			Matrix4D trans = Matrix4D.GetTransformation(center, vFront, normalvcross, vUp);

			meridianangle = PI/2.0 - meridianangle;

			res = new Vector3D(radius*Math.Sin(meridianangle)*Math.Cos(equatorangle),
				radius*Math.Sin(meridianangle)*Math.Sin(equatorangle),radius*Math.Cos(meridianangle));
			res.TransformWOne(trans);
			
			return (res);
		}

		///<summary>
		///This method assumes v1 and v2 to be two vectors on the surface of a sphere and computes
		///the tangent direction at v1 along the great circle through both vectors.
		///</summary>
		public static Vector3D GetTangentDirectionCoordinates(Sphere3D sphere, Vector3D v1, Vector3D v2)
		{
			double angle1, angle2;
			Ellipse3D greatcircle;

			greatcircle = new Ellipse3D(GetGreatCircle(sphere, v1, v2));
			
			
			angle1 = greatcircle.GetAngleAtPoint(v1);
			angle2 = greatcircle.GetAngleAtPoint(v2);
			Misc.LogOutput(string.Format("angle1 = {0}, angle2 = {1}\r\n", angle1, angle2));
			sphere.Print();
			greatcircle.Print();
			
			Vector3D vResult = new Vector3D(greatcircle.GetTangentVector(v1));

			Misc.LogOutput("vresult:\r\n");
			vResult.Print();

			return vResult;
		}

		///<summary>
		///greatest circle of both vectors.
		///</summary>
		public static Ellipse3D GetGreatCircle(Sphere3D sphere, Vector3D vector1, Vector3D vector2)
		{
			double angle;
			Vector3D vsurface1, vsurface2, vdir1, vdir2, vnormal3d;

			DistanceSV(sphere, vector1, out vsurface1);
			DistanceSV(sphere, vector2, out vsurface2);
			vdir1 = Subtract(vsurface1, sphere.Center);
			vdir2 = Subtract(vsurface2, sphere.Center);

			Angle(vdir1, vdir2, out angle);

			if ((angle < MMP.precisionGetGreatCircle) || IsZero(PI - angle, MMP.precisionGetGreatCircle))
			{
				return new Ellipse3D(sphere.Center, vdir1, GetRandomOrthogonal(vdir1), sphere.Radius, sphere.Radius);
			}

			vnormal3d = Cross(vdir1, vdir2);
			return new Ellipse3D(sphere.Center, vdir1, Cross(vnormal3d, vdir1), sphere.Radius,sphere.Radius);
		}

		public static Vector4D MultiplyMV(Matrix4D m, Vector4D v)
		{
			Vector4D temp = new Vector4D();

			temp.x = v.x*m.m00 + v.y*m.m01 + v.z*m.m02 + v.w*m.m03;
			temp.y = v.x*m.m10 + v.y*m.m11 + v.z*m.m12 + v.w*m.m13;
			temp.z = v.x*m.m20 + v.y*m.m21 + v.z*m.m22 + v.w*m.m23;
			temp.w = v.x*m.m30 + v.y*m.m31 + v.z*m.m32 + v.w*m.m33;

			return temp;
		}

		public static Vector4D MultiplyVM(Vector4D v, Matrix4D m)
		{
			Vector4D temp = new Vector4D();

			temp.x = v.x*m.m00 + v.y*m.m10 + v.z*m.m20 + v.w*m.m30;
			temp.y = v.x*m.m01 + v.y*m.m11 + v.z*m.m21 + v.w*m.m31;
			temp.z = v.x*m.m02 + v.y*m.m12 + v.z*m.m22 + v.w*m.m32;
			temp.w = v.x*m.m03 + v.y*m.m13 + v.z*m.m23 + v.w*m.m33;

			return temp;
		}

		public static Matrix4D MultiplyMM(Matrix4D m1, Matrix4D m2)
		{
			Matrix4D msolution = new Matrix4D();

			msolution.m00 = m1.m00 * m2.m00 + m1.m01 * m2.m10 + m1.m02 * m2.m20 + m1.m03 * m2.m30;
			msolution.m01 = m1.m00 * m2.m01 + m1.m01 * m2.m11 + m1.m02 * m2.m21 + m1.m03 * m2.m31;
			msolution.m02 = m1.m00 * m2.m02 + m1.m01 * m2.m12 + m1.m02 * m2.m22 + m1.m03 * m2.m32;
			msolution.m03 = m1.m00 * m2.m03 + m1.m01 * m2.m13 + m1.m02 * m2.m23 + m1.m03 * m2.m33;

			msolution.m10 = m1.m10 * m2.m00 + m1.m11 * m2.m10 + m1.m12 * m2.m20 + m1.m13 * m2.m30;
			msolution.m11 = m1.m10 * m2.m01 + m1.m11 * m2.m11 + m1.m12 * m2.m21 + m1.m13 * m2.m31;
			msolution.m12 = m1.m10 * m2.m02 + m1.m11 * m2.m12 + m1.m12 * m2.m22 + m1.m13 * m2.m32;
			msolution.m13 = m1.m10 * m2.m03 + m1.m11 * m2.m13 + m1.m12 * m2.m23 + m1.m13 * m2.m33;

			msolution.m20 = m1.m20 * m2.m00 + m1.m21 * m2.m10 + m1.m22 * m2.m20 + m1.m23 * m2.m30;
			msolution.m21 = m1.m20 * m2.m01 + m1.m21 * m2.m11 + m1.m22 * m2.m21 + m1.m23 * m2.m31;
			msolution.m22 = m1.m20 * m2.m02 + m1.m21 * m2.m12 + m1.m22 * m2.m22 + m1.m23 * m2.m32;
			msolution.m23 = m1.m20 * m2.m03 + m1.m21 * m2.m13 + m1.m22 * m2.m23 + m1.m23 * m2.m33;

			msolution.m30 = m1.m30 * m2.m00 + m1.m31 * m2.m10 + m1.m32 * m2.m20 + m1.m33 * m2.m30;
			msolution.m31 = m1.m30 * m2.m01 + m1.m31 * m2.m11 + m1.m32 * m2.m21 + m1.m33 * m2.m31;
			msolution.m32 = m1.m30 * m2.m02 + m1.m31 * m2.m12 + m1.m32 * m2.m22 + m1.m33 * m2.m32;
			msolution.m33 = m1.m30 * m2.m03 + m1.m31 * m2.m13 + m1.m32 * m2.m23 + m1.m33 * m2.m33;

			return msolution;
		}

		public static M4DMult MultiplyMM(M4DMult m1, M4DMult m2)
		{
			M4DMult msolution = new M4DMult();

			if (m1.multBehaviour == M4DMult.MultBehaviour.Normal)
			{
				msolution.m00 = m1.m00 * m2.m00 + m1.m01 * m2.m10 + m1.m02 * m2.m20 + m1.m03 * m2.m30;
				msolution.m01 = m1.m00 * m2.m01 + m1.m01 * m2.m11 + m1.m02 * m2.m21 + m1.m03 * m2.m31;
				msolution.m02 = m1.m00 * m2.m02 + m1.m01 * m2.m12 + m1.m02 * m2.m22 + m1.m03 * m2.m32;
				msolution.m03 = m1.m00 * m2.m03 + m1.m01 * m2.m13 + m1.m02 * m2.m23 + m1.m03 * m2.m33;

				msolution.m10 = m1.m10 * m2.m00 + m1.m11 * m2.m10 + m1.m12 * m2.m20 + m1.m13 * m2.m30;
				msolution.m11 = m1.m10 * m2.m01 + m1.m11 * m2.m11 + m1.m12 * m2.m21 + m1.m13 * m2.m31;
				msolution.m12 = m1.m10 * m2.m02 + m1.m11 * m2.m12 + m1.m12 * m2.m22 + m1.m13 * m2.m32;
				msolution.m13 = m1.m10 * m2.m03 + m1.m11 * m2.m13 + m1.m12 * m2.m23 + m1.m13 * m2.m33;

				msolution.m20 = m1.m20 * m2.m00 + m1.m21 * m2.m10 + m1.m22 * m2.m20 + m1.m23 * m2.m30;
				msolution.m21 = m1.m20 * m2.m01 + m1.m21 * m2.m11 + m1.m22 * m2.m21 + m1.m23 * m2.m31;
				msolution.m22 = m1.m20 * m2.m02 + m1.m21 * m2.m12 + m1.m22 * m2.m22 + m1.m23 * m2.m32;
				msolution.m23 = m1.m20 * m2.m03 + m1.m21 * m2.m13 + m1.m22 * m2.m23 + m1.m23 * m2.m33;

				msolution.m30 = m1.m30 * m2.m00 + m1.m31 * m2.m10 + m1.m32 * m2.m20 + m1.m33 * m2.m30;
				msolution.m31 = m1.m30 * m2.m01 + m1.m31 * m2.m11 + m1.m32 * m2.m21 + m1.m33 * m2.m31;
				msolution.m32 = m1.m30 * m2.m02 + m1.m31 * m2.m12 + m1.m32 * m2.m22 + m1.m33 * m2.m32;
				msolution.m33 = m1.m30 * m2.m03 + m1.m31 * m2.m13 + m1.m32 * m2.m23 + m1.m33 * m2.m33;
			}
			else if (m1.multBehaviour == M4DMult.MultBehaviour.TranslationOnly)
			{
				msolution.m00 = m2.m00;
				msolution.m01 = m2.m01;
				msolution.m02 = m2.m02;
				msolution.m03 = m1.m00 * m2.m03 + m1.m01 * m2.m13 + m1.m02 * m2.m23 + m1.m03 * m2.m33;

				msolution.m10 = m2.m10;
				msolution.m11 = m2.m11;
				msolution.m12 = m2.m12;
				msolution.m13 = m1.m10 * m2.m03 + m1.m11 * m2.m13 + m1.m12 * m2.m23 + m1.m13 * m2.m33;

				msolution.m20 = m2.m20;
				msolution.m21 = m2.m21;
				msolution.m22 = m2.m22;
				msolution.m23 = m1.m20 * m2.m03 + m1.m21 * m2.m13 + m1.m22 * m2.m23 + m1.m23 * m2.m33;

				msolution.m30 = m2.m30;
				msolution.m31 = m2.m31;
				msolution.m32 = m2.m32;
				msolution.m33 = m1.m30 * m2.m03 + m1.m31 * m2.m13 + m1.m32 * m2.m23 + m1.m33 * m2.m33;
			}
			else if (m1.multBehaviour == M4DMult.MultBehaviour.OrientationOnly)
			{
				msolution.m00 = m1.m00 * m2.m00 + m1.m01 * m2.m10 + m1.m02 * m2.m20 + m1.m03 * m2.m30;
				msolution.m01 = m1.m00 * m2.m01 + m1.m01 * m2.m11 + m1.m02 * m2.m21 + m1.m03 * m2.m31;
				msolution.m02 = m1.m00 * m2.m02 + m1.m01 * m2.m12 + m1.m02 * m2.m22 + m1.m03 * m2.m32;
				msolution.m03 = m2.m03;

				msolution.m10 = m1.m10 * m2.m00 + m1.m11 * m2.m10 + m1.m12 * m2.m20 + m1.m13 * m2.m30;
				msolution.m11 = m1.m10 * m2.m01 + m1.m11 * m2.m11 + m1.m12 * m2.m21 + m1.m13 * m2.m31;
				msolution.m12 = m1.m10 * m2.m02 + m1.m11 * m2.m12 + m1.m12 * m2.m22 + m1.m13 * m2.m32;
				msolution.m13 = m2.m13;

				msolution.m20 = m1.m20 * m2.m00 + m1.m21 * m2.m10 + m1.m22 * m2.m20 + m1.m23 * m2.m30;
				msolution.m21 = m1.m20 * m2.m01 + m1.m21 * m2.m11 + m1.m22 * m2.m21 + m1.m23 * m2.m31;
				msolution.m22 = m1.m20 * m2.m02 + m1.m21 * m2.m12 + m1.m22 * m2.m22 + m1.m23 * m2.m32;
				msolution.m23 = m2.m23;
				
				msolution.m30 = m1.m30 * m2.m00 + m1.m31 * m2.m10 + m1.m32 * m2.m20 + m1.m33 * m2.m30;
				msolution.m31 = m1.m30 * m2.m01 + m1.m31 * m2.m11 + m1.m32 * m2.m21 + m1.m33 * m2.m31;
				msolution.m32 = m1.m30 * m2.m02 + m1.m31 * m2.m12 + m1.m32 * m2.m22 + m1.m33 * m2.m32;
				msolution.m33 = m2.m33;
			}

			msolution.multBehaviour = m2.multBehaviour;
			return msolution;
		}

		public static bool Multiply(out VectornD vdes, double factor, VectornD vsrc)
		{
			Misc.LogOutput("Multiply(Vectornd)\r\n");
			vdes = new VectornD(vsrc.Dimension);

			for (int i = 0; i < vsrc.Dimension; i++)
				vdes.X[i] = factor * vsrc.X[i];
			return (true);
		}

		public static bool Add(out VectornD vdes, VectornD vsrc1, VectornD vsrc2)
		{
			int i;

			if (vsrc1.Dimension != vsrc2.Dimension)
			{
				Misc.LogOutput("Fatal Error: AddVectorsN: vsrc1.Dimension != vsrc2.Dimension\r\n");
				Misc.Exit();
			}

			vdes = new VectornD(vsrc1.Dimension);

			for (i = 0; i < vsrc1.Dimension; i++)
				vdes.X[i] = vsrc1.X[i] + vsrc2.X[i];

			return (true);
		}

		public static bool Subtract(out VectornD vdes, VectornD vsrc1, VectornD vsrc2)
		{
			int i;

			if (vsrc1.Dimension != vsrc2.Dimension)
			{
				Misc.LogOutput("Fatal Error: Subtract VectornD: vsrc1.Dimension != vsrc2.Dimension\r\n");
				Misc.Exit();
			}

			vdes = new VectornD(vsrc1.Dimension);

			for (i = 0; i < vsrc1.Dimension; i++)
				vdes.X[i] = vsrc1.X[i] - vsrc2.X[i];

			return (true);
		}

		public static bool AreEqualMM(MatrixnD matrix1, MatrixnD matrix2)
		{
			int i, j;
			bool result;

			result = matrix1.AreDimensionsEqual(matrix2);
			if (!result)
			{
				Misc.LogOutput("Fatal Error: AreEqual: matrix1.AreDimensionsEqual(matrix2) == false\r\n");
				Misc.Exit();
			}

			for (i = 0; i < matrix1.nRows; i++)
			{
				for (j = 0; j < matrix1.nCols; j++)
				{
					result = IsZero(matrix1.m[i][j] - matrix2.m[i][j], MMP.precisionAreEqualMM);
					if (!(result))
						return (false);
				}
			}

			return (true);
		}

		///<summary>
		///multiply a mxn-matrix with a n-vector => m-vector
		///</summary>
		public static bool MultiplyMV(out VectornD vdes, MatrixnD msrc, VectornD vsrc)
		{
			int i, j;

			if (msrc.nCols != vsrc.Dimension)
			{
				Misc.LogOutput("Fatal Error: MultiplyMatrixVector: msrc.nCols != vsrc.Dimension\r\n");
				Misc.Exit();
			}

			vdes = new VectornD(msrc.nRows);

			for (i = 0; i < msrc.nRows; i++)
			{
				vdes.X[i] = 0;
				for (j = 0; j < msrc.nCols; j++)
				{
					vdes.X[i] = vdes.X[i] + msrc.m[i][j] * vsrc.X[j];
				}
			}

			return (true);
		}

		///<summary>
		///multiply a mxn-matrix with a nxl-matrix => mxl-matrix
		///</summary>
		public static bool MultiplyMM(out MatrixnD mdes, MatrixnD msrc1, MatrixnD msrc2)
		{
			int i, j, k, mu, n1, n2;

			if (msrc1.nCols != msrc2.nRows)
			{
				Misc.LogOutput("Fatal Error: MultiplyMatrices: srcmatrix1.nCols != srcmatrix2.nRows\r\n");
				Misc.Exit();
			}

			n1 = msrc1.nRows;
			mu = msrc2.nCols;
			n2 = msrc2.nRows;

			mdes = new MatrixnD(msrc1.nRows, msrc2.nCols);

			for (i = 0; i < n1; i++)
			{
				for (j = 0; j < mu; j++)
				{
					mdes.m[i][j] = 0;
					for (k = 0; k < n2; k++)
					{
						mdes.m[i][j] = mdes.m[i][j] + msrc1.m[i][k] * msrc2.m[k][j];
					}
				}
			}

			return true;
		}

		public static void SolveSystemMVV(MatrixnD matrix, out VectornD vdes, VectornD vsrc)
		{
			bool debug = false;
			int i, dimension;
			VectornD vresult, vresult2;
			MatrixnD mresult, mresult2;
			
			GaussianElimination(matrix, vsrc, out mresult, out vresult);

			if (debug)
			{
				mresult.Print();
				vresult.Print();
			}

			mresult.Rotate180();
			vresult.Rotate180();

			if (debug)
			{
				Misc.LogOutput("after rotation 180\r\n");
				mresult.Print();
				vresult.Print();
			}

			GaussianElimination(mresult, vresult, out mresult2, out vresult2);

			if (debug)
			{
				Misc.LogOutput("after 2nd GE old\r\n");
				mresult.Print();
				vresult.Print();
				Misc.LogOutput("after 2nd GE new\r\n");
				mresult2.Print();
				vresult2.Print();
			}

			vdes = new VectornD(vresult2.Dimension);
			dimension = vdes.Dimension;

			for (i = 0; i < dimension; i++)
			{
				vdes.X[i] = vresult2.X[dimension-1-i] / mresult2.m[dimension-1-i][dimension-1-i];
			}
		}

		///<summary>
		///Remark: vsrc is the vectorsolution of the linear equation formed by the matrixcoefficients.
		///</summary>
		public static void GaussianElimination(MatrixnD msrc, VectornD vsrc, out MatrixnD mdes, out VectornD vdes)
		{
			bool debug = false;
			int i,j,k;
			double multiple;

			if (debug)
				Misc.LogOutput("GaussianElimination Start!!\r\n");

			vdes = new VectornD(vsrc);
			mdes = new MatrixnD(msrc);

			if (debug)
				vsrc.Print();

			if (!(msrc.IsMatrixSquare()))
			{
				Misc.LogOutput("Fatal Error: GaussianElimination: msrc.IsMatrixSquare() == false\r\n");
				Misc.Exit();
			}
			if (vsrc.Dimension != msrc.nRows)
			{
				Misc.LogOutput("Fatal Error: GaussianElimination: vsrc.Dimension != msrc.nRows\r\n");
				Misc.Exit();
			}

			k = msrc.nRows;
			for (i = 0; i < k; i++)
			{
				if (debug)
				{
					mdes.Print();
					vdes.Print();
					Misc.LogOutput("\nvsrc check!!\r\n");
					vsrc.Print();
				}

				// pivoting if necessary
				if (mdes.m[i][i] == 0)
				{
					for (j = i+1; j < k; j++)
					{
						if (mdes.m[j][i] != 0)
						{
							mdes.SwapRows(i, j);
							vdes.SwapElements(i, j);
							break;
						}
					}
				}
				if (mdes.m[i][i] == 0)
				{
					Misc.LogOutput("Fatal Error: GaussianElimination(): mdes.GetElement(i,i) == 0\r\n");
					Misc.Exit();
				}

				if (debug)
				{
					Misc.LogOutput("\nafter pivoting\r\n");
					mdes.Print();
					vdes.Print();
				}

				// eliminate i-th variable in all following rows
				for (j = i+1; j < k; j++)
				{
					// is j-th element of i-th column not already 0?
					if (mdes.m[j][i] != 0)
					{
						multiple = -mdes.m[j][i]/mdes.m[i][i];

						mdes.AddMultipleOfRowToRow(j, multiple, i);
						vdes.AddMultipleOfElementToElement(j, multiple, i);
					}
				}
			}

			if (debug)
			{
				Misc.LogOutput("\nvsrc check!!\r\n");
				vsrc.Print();
			}
			if (debug)
				Misc.LogOutput("\nGaussianElimination End!!\r\n");
		}

		private static bool DoesLineIntersectLowerXFace(Vector3D vbox1, Vector3D vbox2, Line3D line)
		{
			double tempp1, tempp2;
			double precision = MMP.precisionDoesLineIntersectLowerXFace;

			tempp1 = line.p1.x - vbox1.x;
			tempp2 = line.p2.x - vbox1.x;

			if (tempp1*tempp2 >= 0)
				return false;

			if (IsZero(tempp1-tempp2, precision))
				return false;

			Vector3D vres = Subtract(line.p2, line.p1);
			vres = Multiply(-tempp1/(tempp2-tempp1), vres);
			vres.Add(line.p1);

			if ((vres.y > vbox1.y - precision) && (vres.y < vbox2.y + precision) &&
				(vres.z > vbox1.z - precision) && (vres.z < vbox2.z + precision))
			{
				return (true);
			}
			else
				return (false);
		}

		private static bool DoesLineIntersectHigherXFace(Vector3D vbox1, Vector3D vbox2, Line3D line)
		{
			double tempp1, tempp2;
			double precision = MMP.precisionDoesLineIntersectHigherXFace;

			tempp1 = line.p1.x - vbox2.x;
			tempp2 = line.p2.x - vbox2.x;

			if (tempp1*tempp2 >= 0)
				return false;

			if (IsZero(tempp1-tempp2, precision))
				return false;

			Vector3D vres = Subtract(line.p2, line.p1);
			vres = Multiply(-tempp1/(tempp2-tempp1), vres);
			vres.Add(line.p1);

			if ((vres.y > vbox1.y - precision) && (vres.y < vbox2.y + precision) &&
				(vres.z > vbox1.z - precision) && (vres.z < vbox2.z + precision))
			{
				return (true);
			}
			else
				return (false);
		}

		private static bool DoesLineIntersectLowerYFace(Vector3D vbox1, Vector3D vbox2, Line3D line)
		{
			double tempp1, tempp2;
			double precision = MMP.precisionDoesLineIntersectLowerYFace;

			tempp1 = line.p1.y - vbox1.y;
			tempp2 = line.p2.y - vbox1.y;

			if (tempp1*tempp2 >= 0)
				return false;

			if (IsZero(tempp1-tempp2, precision))
				return false;

			Vector3D vres = Subtract(line.p2, line.p1);
			vres = Multiply(-tempp1/(tempp2-tempp1), vres);
			vres.Add(line.p1);

			if ((vres.x > vbox1.x - precision) && (vres.x < vbox2.x + precision) &&
				(vres.z > vbox1.z - precision) && (vres.z < vbox2.z + precision))
			{
				return (true);
			}
			else
				return (false);
		}

		private static bool DoesLineIntersectHigherYFace(Vector3D vbox1, Vector3D vbox2, Line3D line)
		{
			double tempp1, tempp2;
			double precision = MMP.precisionDoesLineIntersectHigherYFace;

			tempp1 = line.p1.y - vbox2.y;
			tempp2 = line.p2.y - vbox2.y;

			if (tempp1*tempp2 >= 0)
				return false;

			if (IsZero(tempp1-tempp2, precision))
				return false;

			Vector3D vres = Subtract(line.p2, line.p1);
			vres = Multiply(-tempp1/(tempp2-tempp1), vres);
			vres.Add(line.p1);

			
			if ((vres.x > vbox1.x - precision) && (vres.x < vbox2.x + precision) &&
				(vres.z > vbox1.z - precision) && (vres.z < vbox2.z + precision))
			{
				return (true);
			}
			else
				return (false);
		}

		private static bool DoesLineIntersectLowerZFace(Vector3D vbox1, Vector3D vbox2, Line3D line)
		{
			double tempp1, tempp2;
			double precision = MMP.precisionDoesLineIntersectLowerZFace;

			tempp1 = line.p1.z - vbox1.z;
			tempp2 = line.p2.z - vbox1.z;

			if (tempp1*tempp2 >= 0)
				return false;

			if (IsZero(tempp1-tempp2, precision))
				return false;

			Vector3D vres = Subtract(line.p2, line.p1);
			vres = Multiply(-tempp1/(tempp2-tempp1), vres);
			vres.Add(line.p1);

			if ((vres.x > vbox1.x - precision) && (vres.x < vbox2.x + precision) &&
				(vres.y > vbox1.y - precision) && (vres.y < vbox2.y + precision))
			{
				return (true);
			}
			else
				return (false);
		}

		private static bool DoesLineIntersectHigherZFace(Vector3D vbox1, Vector3D vbox2, Line3D line)
		{
			double tempp1, tempp2;
			double precision = MMP.precisionDoesLineIntersectHigherZFace;

			tempp1 = line.p1.z - vbox2.z;
			tempp2 = line.p2.z - vbox2.z;

			if (tempp1*tempp2 >= 0)
				return false;

			if (IsZero(tempp1-tempp2, precision))
				return false;

			Vector3D vres = Subtract(line.p2, line.p1);
			vres = Multiply(-tempp1/(tempp2-tempp1), vres);
			vres.Add(line.p1);

			if ((vres.x > vbox1.x - precision) && (vres.x < vbox2.x + precision) &&
				(vres.y > vbox1.y - precision) && (vres.y < vbox2.y + precision))
			{
				return (true);
			}
			else
				return (false);
		}

	}
}
