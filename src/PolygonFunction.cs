/*
 * Models a piecewise-linear function y(x) as an ordered polygon whose vertices run in ascending x,
 * with evaluation, numeric derivative, integral and primitive. GetY first maps x into the vertex
 * domain through GetModuloX according to moduloType. It then finds the enclosing segment with the
 * binary search in GetVertexIndexAtOrBeforeX and interpolates along that edge. Derivative,
 * integral and primitive all sample GetY at fixed steps, shortening the final step to land exactly
 * on the domain end. The transform methods rewrite every vertex with SetVertexNoLengthRecalc and
 * finish with one SetVertex call on vertex 0.
 */
namespace MyGame
{
	class PolygonFunction : OrderedPolygon2D
	{
		public PolygonFunction()
		{
			// Border clamps any x outside the vertex range to the nearest end x.
			moduloType = ModuloType.Border;
		}
		public PolygonFunction(PolygonFunction src_function)
		{
			moduloType = src_function.moduloType;
			// Only moduloType and the vertices are carried over to the copy.
			for (int i = 0; i < src_function.VertexCount; i++) Add(src_function.Vertex(i));
		}
		public override void Copy(out object copy) { copy = new PolygonFunction(this); }
		public override void Copy(out Polygon2D copy) { copy = new PolygonFunction(this); }
		public override void Copy(out OrderedPolygon2D copy) { copy = new PolygonFunction(this); }
		public virtual void Copy(out PolygonFunction copy) { copy = new PolygonFunction(this); }
		public bool IsFunction() { return false; }
		public double GetY(double x)
		{
			int index;
			double mx = GetModuloX(x);
			index = GetVertexIndexAtOrBeforeX(mx);
			// The edge fraction is (mx - x_i) / (x_{i+1} - x_i); for an edge (0,0)-(2,4) and x =
			// 0.5 this is 0.25, giving y = 1.
			return GetPointAtEdgeRelativeLength(index, (mx - Vertex(index).x) / (Vertex(index+1).x - Vertex(index).x)).y;
		}
		public void GetX(double y, MyList<double> intersection)
		{
		}
		public double GetModuloX(double x)
		{
			int nummulti;
			double d, dmulti, dmodulo;
			// With domain [0,10] and x = -3, BackAndForth mirrors to 3 (nummulti is 0, even),
			// while Loop wraps to 10 - 3 = 7; x = -13 gives nummulti 1, so both yield 7.
			if (x < Vertex(0).x)
			{
				if (moduloType == ModuloType.Border)
				{
					return Vertex(0).x;
				}
				else if (moduloType == ModuloType.BackAndForth)
				{
					dmulti = Vertex(VertexCount-1).x - Vertex(0).x;
					d = Vertex(0).x - x;
					nummulti = (int)(d / dmulti);
					dmodulo = d - dmulti * nummulti;
					if (nummulti % 2 == 0) x = Vertex(0).x + dmodulo;
					else x = Vertex(VertexCount - 1).x - dmodulo;
				}
				else if (moduloType == ModuloType.Loop)
				{
					dmulti = Vertex(VertexCount - 1).x - Vertex(0).x;
					d = Vertex(0).x - x;
					nummulti = (int)(d / dmulti);
					dmodulo = d - dmulti * nummulti;
					x = Vertex(VertexCount - 1).x - dmodulo;
				}
			}
			// After the left-side branches x is already inside the domain, so at most one side is
			// remapped; x = 13 on [0,10] gives 7 for BackAndForth and 3 for Loop.
			if (x > Vertex(VertexCount - 1).x)
			{
				if (moduloType == ModuloType.Border)
				{
					return Vertex(VertexCount - 1).x;
				}
				else if (moduloType == ModuloType.BackAndForth)
				{
					dmulti = Vertex(VertexCount - 1).x - Vertex(0).x;
					d = x - Vertex(VertexCount - 1).x;
					nummulti = (int)(d / dmulti);
					dmodulo = d - dmulti * nummulti;
					if (nummulti % 2 == 0) x = Vertex(VertexCount - 1).x - dmodulo;
					else x = Vertex(0).x + dmodulo;
				}
				else if (moduloType == ModuloType.Loop)
				{
					dmulti = Vertex(VertexCount - 1).x - Vertex(0).x;
					d = x - Vertex(VertexCount - 1).x;
					nummulti = (int)(d / dmulti);
					dmodulo = d - dmulti * nummulti;
					x = Vertex(0).x + dmodulo;
				}
			}
			return x;
		}
		public double GetDomainLength()
		{
			return Vertex(VertexCount - 1).x - Vertex(0).x;
		}
		public double GetCoDomainLength()
		{
			int i;
			double min, max;
			// Because edges are straight, the y extremes of the whole function occur at vertices,
			// so scanning vertices alone suffices.
			min = Vertex(0).y; max = min;
			for (i = 1; i < VertexCount; i++)
			{
				min = MyMath.Min(min, Vertex(i).y);
				max = MyMath.Max(max, Vertex(i).y);
			}
			return max - min;
		}
		public void Translate(Vector2D vtrans)
		{
			for (int i = 0; i < VertexCount; i++)
			{
				Vector2D v = new Vector2D(Vertex(i));
				v.Add(vtrans);
				SetVertexNoLengthRecalc(i, v);
			}
			SetVertex(0, Vertex(0));
		}
		public void MultiplyXCoordinatesWithFactor(double factor)
		{
			for (int i = 0; i < VertexCount; i++)
			{
				Vector2D v = new Vector2D(Vertex(i));
				v.x *= factor;
				SetVertexNoLengthRecalc(i, v);
			}
			// A negative factor reverses x order, so the array is reversed to restore the
			// ascending x that GetVertexIndexAtOrBeforeX relies on.
			if (factor < 0.0) varray.Reverse();
			SetVertex(0, Vertex(0));
		}
		public void MultiplyYCoordinatesWithFactor(double factor)
		{
			for (int i = 0; i < VertexCount; i++)
			{
				Vector2D v = new Vector2D(Vertex(i));
				v.y *= factor;
				SetVertexNoLengthRecalc(i, v);
			}
			SetVertex(0, Vertex(0));
		}
		public double GetRateOfChange(double x, double stepsize) //problem: rate of change at edges
		{
			// Forward difference; past the last vertex GetY follows moduloType, so the result near
			// the end depends on that mode.
			return (GetY(x + stepsize) - GetY(x)) / stepsize;
		}
		public void GetDerivative(out PolygonFunction fderivative, double stepsize)
		{
			double x;
			fderivative = new PolygonFunction();
			x = FirstVertex.x;
			fderivative.Add(new Vector2D(x, GetRateOfChange(x, stepsize)));
			// The loop ends only when x is clamped to LastVertex.x, so stepsize must be positive;
			// on [0,1] with step 0.3 samples are 0, 0.3, 0.6, 0.9, 1.0.
			while (true)
			{
				x += stepsize;
				if (x > LastVertex.x) x = LastVertex.x; //move last step back
				fderivative.Add(new Vector2D(x, GetRateOfChange(x, stepsize)));
				if (x == LastVertex.x) break;
			}
		}
		public void GetDerivative(out PolygonFunction fderivative, int numberofsteps)
		{
			// The domain length is split evenly into numberofsteps intervals.
			GetDerivative(out fderivative, GetDomainLength() / numberofsteps);
		}
		public double GetIntegration(double xstart, double xend, double stepsize) //trapeze method
		{
			double y1, y2, x, xnext, integration;
			integration = 0.0;
			x = xstart;
			// Trapezoid rule; the loop terminates only if stepsize is positive and xstart does not
			// exceed xend.
			while (true)
			{
				xnext = x + stepsize;
				if (xnext > xend) xnext = xend;
				y1 = GetY(x);
				y2 = GetY(xnext);
				integration += 0.5 * (xnext - x) * (y1 + y2);
				if (xnext == xend) break;
				x = xnext;
			}
			return integration;
		}
		public double GetIntegration(double xstart, double xend, int numberofsteps)
		{
			return GetIntegration(xstart, xend, (xend - xstart) / numberofsteps);
		}
		public void GetPrimitive(out PolygonFunction fprimitive, double ystart, double stepsize) //trapeze method
		{
			double y1, y2, x, xnext, yprim;
			fprimitive = new PolygonFunction();
			yprim = ystart;
			x = FirstVertex.x;
			// Each added point holds ystart plus the trapezoid area accumulated from FirstVertex.x
			// to that x.
			fprimitive.Add(new Vector2D(x, yprim));
			while (true)
			{
				xnext = x + stepsize;
				if (xnext > LastVertex.x) xnext = LastVertex.x; //move last step back
				y1 = GetY(x);
				y2 = GetY(xnext);
				yprim += 0.5 * (xnext - x) * (y1 + y2);
				fprimitive.Add(new Vector2D(xnext, yprim));
				if (xnext == LastVertex.x) break;
				x = xnext;
			}
		}
		public void GetPrimitive(out PolygonFunction fprimitive, double ystart, int numberofsteps)
		{
			GetPrimitive(out fprimitive, ystart, GetDomainLength() / numberofsteps);
		}
		public int GetVertexIndexAtOrBeforeX(double x) //binary search
		{
			int divider, index;
			double vx1, vx2;
			// Needs at least two vertices; with x values 0..4 and x = 3.5 the index moves 1, 2, 3
			// and stops on segment [3,4].
			divider = VertexCount / 2; // start divider at center
			index = VertexCount / 2 - 1;
			vx1 = Vertex(index).x; vx2 = Vertex(index + 1).x;
			while (((x < vx1) || (x > vx2)) || (vx1 == vx2))
			{
				// The step halves each round but never falls below 1, and the loop also continues
				// past zero-width segments.
				divider /= 2;
				if (divider == 0) divider = 1;
				if (x < vx1) index -= divider; else index += divider;
				// Out-of-range x stops at the first or last segment of nonzero width.
				if (index < 0) { for (index = 0; index < VertexCount - 2 && Vertex(index).x == Vertex(index + 1).x; index++) ; break; }
				if (index > VertexCount - 2) { for (index = VertexCount - 2; index > 0 && Vertex(index).x == Vertex(index + 1).x; index--) ; break; }
				vx1 = Vertex(index).x; vx2 = Vertex(index + 1).x;
			}
			return index;
		}
		public override void Print()
		{
			Misc.LogOutput("PolygonFunction:\r\n");
			base.Print();
		}
	} //PolygonFunction
	/// <summary>
	/// Base distribution whose copies are fresh instances and whose GenerateInteger returns 0; its
	/// members are virtual for derived classes to override.
	/// </summary>
	class IntegerDistribution : CopyPrintInterface
	{
		public virtual void Copy(out object s_object) { s_object = new IntegerDistribution(); }
		public virtual void Copy(out IntegerDistribution s_object) { s_object = new IntegerDistribution(); }
		public virtual int GenerateInteger() { return 0; } //any method
		public virtual void Print() { Misc.LogOutput("IntegerDistribution:\r\n"); }
	} //IntegerDistribution
}
