/*
 * Keeps an open path of 2D vertices together with a cumulative-length table, where entry i is the
 * distance travelled along the edges from vertex 0 to vertex i. Every vertex-changing override
 * first calls the base polygon, then resizes the table and recomputes it from the first affected
 * index to the end. Lookups map a distance, or a fraction of the total length, onto that table.
 * The map is clamped, reflected or wrapped according to the modulo mode, then searched to find the
 * edge or neighbouring vertex, and for point lookups the point on that edge.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace MyGame
{
	class OrderedPolygon2D : Polygon2D
	{
		/// <summary>
		/// Always holds one entry per vertex; -1.0 marks a slot that has not been computed yet.
		/// </summary>
		MyList<double> lengthatvertex;
		ModuloType modulotype;
		
		public ModuloType moduloType { get {return modulotype;} set {modulotype = value;} }

		/// <summary>
		/// The total path length is the last cumulative entry, so this needs at least one vertex.
		/// </summary>
		public double Length { get {return lengthatvertex[VertexCount-1];} }
		
		public OrderedPolygon2D() : base()
		{
			moduloType = ModuloType.Border;
			lengthatvertex = new MyList<double>();
		}
		
		/// <summary>
		/// Vertices are re-added one by one rather than copied with the table, so the table is
		/// rebuilt through Add.
		/// </summary>
		public OrderedPolygon2D(OrderedPolygon2D s_orderedpolygon)
		{
			lengthatvertex = new MyList<double>();
			
			moduloType = s_orderedpolygon.moduloType;
			
			for (int i = 0; i < s_orderedpolygon.VertexCount; ++i)
				Add(s_orderedpolygon.Vertex(i));
		}

		public override void Copy(out object copy)
		{
			copy = new OrderedPolygon2D(this);
		}
		
		public override void Copy(out Polygon2D copy)
		{
			copy = new OrderedPolygon2D(this);
		}
		
		public virtual void Copy(out OrderedPolygon2D copy)
		{
			copy = new OrderedPolygon2D(this);
		}
	
		public double GetLengthAtVertex(int pointindex)
		{
			return lengthatvertex[pointindex];
		}

		/// <summary>
		/// Recomputes every entry from startindex to the end, each as the previous entry plus
		/// LengthEdge of the previous index; entries before startindex must already be correct.
		/// </summary>
		void SetLengthAtVertex(int startindex)
		{
			if (startindex == 0)
				lengthatvertex[startindex] = 0.0;
			else
				lengthatvertex[startindex] = lengthatvertex[startindex-1] + LengthEdge(startindex-1);
			
			for (int i = startindex+1; i < VertexCount; i++)
				lengthatvertex[i] = lengthatvertex[i-1] + LengthEdge(i-1);
		}
		
		public override int Add(Vector2D newvertex)
		{
			int i = base.Add(newvertex);
			
			// The placeholder only grows the table to match the vertex count; SetLengthAtVertex
			// then overwrites it.
			lengthatvertex.Add(-1.0);
			
			SetLengthAtVertex(i);
			
			return i;
		}
		
		public override void Insert(int index, Vector2D newvertex)
		{
			base.Insert(index, newvertex);
			
			// The placeholder is appended at the end, not at index, because every entry from index
			// onward is rewritten next, so the position of the new slot does not matter.
			lengthatvertex.Add(-1.0);
			
			SetLengthAtVertex(index);
		}
		
		public void InsertNoLengthRecalc(int index, Vector2D newvertex)
		{
			base.Insert(index, newvertex);
					
			// Entries from index onward stay stale until a recalculating call starts at or before
			// index.
			lengthatvertex.Add(-1.0);
		}
		
		public override bool Remove(Vector2D vertex)
		{
			bool successful = base.Remove(vertex);
			
			// A vertex that is not in the polygon leaves the table as it is.
			if (!successful) return successful;
			
			lengthatvertex.RemoveLast();
			
			// The removed position is not known here, so the whole table is rebuilt, if any is left.
			if (lengthatvertex.Count > 0)
				SetLengthAtVertex(0);
			
			return successful;
		}
		
		public override void RemoveAt(int index)
		{
			base.RemoveAt(index);
			
			// Dropping the last slot keeps one entry per vertex; when the last vertex itself was
			// removed, the earlier entries are unchanged and nothing is recomputed.
			lengthatvertex.RemoveLast();
			
			if (index < lengthatvertex.Count)
				SetLengthAtVertex(index);
		}

		public override void RemoveLast()
		{
			RemoveAt(VertexCount - 1);
		}

		public override void Clear()
		{
			base.Clear();
			
			lengthatvertex.Clear();
		}
		
		public Vector2D GetPointAtRelativeLength(double length)
		{
			int i;
			double d;
			
			return GetPointAtRelativeLength(length, out i, out d);
		}

		public Vector2D GetPointAtRelativeLength(double rellength, out int lindex, out double modulolength)
		{
			// A rellength of 0.5 on a path of length 10 becomes 5; values outside 0 to 1 go
			// through the modulo mode.
			double length = rellength*Length;
			
			modulolength = GetModuloLength(length);
			
			lindex = GetEdgeIndex(modulolength);
			
			// The second argument is the distance past the start vertex of the found edge.
			return GetPointAtEdgeLength(lindex, modulolength - lengthatvertex[lindex]);
		}

		public Vector2D GetPointAtLength(double length)
		{
			int i;
			double d;
			
			return GetPointAtLength(length, out i, out d);
		}
		
		public Vector2D GetPointAtLength(double length, out int lindex, out double modulolength)
		{
			modulolength = GetModuloLength(length);
			
			lindex = GetEdgeIndex(modulolength);
			
			return GetPointAtEdgeLength(lindex, modulolength - lengthatvertex[lindex]);
		}
		
		public override void SetVertex(int index, Vector2D newvertex)
		{
			base.SetVertex(index, newvertex);
			
			SetLengthAtVertex(index);
		}
		
		public void SetVertexNoLengthRecalc(int index, Vector2D newvertex)
		{
			base.SetVertex(index, newvertex);
		}
		
		/// <summary>
		/// Worked values for total length 10: Border clamps 23 to 10 and -3 to 0; Loop wraps 23 to
		/// 3 and -3 to 7. For BackAndForth, 13 gives i=0, which is even, so 10-3=7 (heading back).
		/// 23 gives i=1, which is odd, so it stays 3 (forward again). -3 reflects to 3.
		/// </summary>
		public double GetModuloLength(double length)
		{
			int i;
			double len0, len1;
			double modulolength = 0.0;
				
			if (length >= 0.0)
			{
				if (length <= lengthatvertex[VertexCount-1])
				{
					modulolength = length;
				}
				else
				{
					if (moduloType == OrderedPolygon2D.ModuloType.Border)
					{
						return lengthatvertex[VertexCount-1];
					}
					else if (moduloType == OrderedPolygon2D.ModuloType.BackAndForth)
					{
						len0 = lengthatvertex[VertexCount-1];
						len1 = length - lengthatvertex[VertexCount-1];
						i = (int)(len1/len0);
						modulolength = len1 - len0*i;

						if ((i & 1) == 0)
							modulolength = lengthatvertex[VertexCount-1] - modulolength;
					}
					else
					if (moduloType == OrderedPolygon2D.ModuloType.Loop)
					{
						len0 = lengthatvertex[VertexCount-1];
						len1 = length - lengthatvertex[VertexCount-1];
						i = (int)(len1/len0);
						modulolength = len1 - len0*i;
					}
				}
			}
			else
			{
				if (moduloType == OrderedPolygon2D.ModuloType.Border)
				{
					return 0.0;
				}
				else if (moduloType == OrderedPolygon2D.ModuloType.BackAndForth)
				{
					len0 = lengthatvertex[VertexCount-1];
					len1 = -length;
					i = (int)(len1/len0);
					modulolength = len1 - len0*i;

					if ((i & 1) != 0)
						modulolength = lengthatvertex[VertexCount-1] - modulolength;
				}
				else
				if (moduloType == OrderedPolygon2D.ModuloType.Loop)
				{
					len0 = lengthatvertex[VertexCount-1];
					len1 = -length;
					i = (int)(len1/len0);
					modulolength = len1 - len0*i;

					modulolength = lengthatvertex[VertexCount-1] - modulolength;
				}
			}
			
			return modulolength;
		}

		/// <summary>
		/// Finds k with lengthatvertex[k] &lt;= modulolength &lt;= lengthatvertex[k+1], skipping
		/// zero-length edges. It starts at the middle edge and halves the step, never below 1.
		/// Running off either end clamps to the first or last edge. Example with table [0,2,5,9,10]
		/// and 6: start at k=1 ([2,5]), step 1 to k=2 ([5,9]), return 2.
		/// </summary>
		public int GetEdgeIndex(double modulolength)
		{
			int delta = VertexCount/2;
			
			int indexnearer = VertexCount/2-1;
			
			double lengthnearer = lengthatvertex[indexnearer];
			double lengthnext = lengthatvertex[indexnearer+1];
			
			while (modulolength < lengthnearer || modulolength > lengthnext || lengthnearer == lengthnext)
			{
				delta = delta / 2;
				
				if (delta == 0) delta = 1;
			
				if (modulolength < lengthnearer)
					indexnearer -= delta;
				else
					indexnearer += delta;
			
				if (indexnearer < 0)
				{
					indexnearer = 0; break;
				}
				if (indexnearer >= VertexCount-1)
				{
					indexnearer = VertexCount-2; break;
				}
				
				lengthnearer = lengthatvertex[indexnearer];
				lengthnext = lengthatvertex[indexnearer+1];
			}
			
			return indexnearer;
		}

		/// <summary>
		/// Binary search returning the vertex at modlen or the one before it. With table
		/// [0,2,5,9,10] and 6: a=2 has l=5 and 6&gt;5, so a becomes 3; 5&lt;6&lt;9 there, so it
		/// returns 2. The a++ and a-- nudges force the search to move when the midpoint repeats.
		/// </summary>
		public int GetFirstVertexIndexAtOrBeforeLength(double length)
		{
			int a0 = 0;
			int a1 = VertexCount;
			int a = (a0 + a1)/2;
			
			double l, lprev;
			
			double modlen = GetModuloLength(length);
			
			while (true)
			{
				l = GetLengthAtVertex(a);
				
				if (a == 0) lprev = l; else lprev = GetLengthAtVertex(a-1);
				
				if (modlen == l) return a;
				
				if (modlen > lprev && modlen < l) return a-1;
				
				if (modlen == lprev) return a-1;
				
				if (modlen > l)
				{
					a0 = a;
					
					int aprev = a;
					
					a = (a0 + a1)/2;
					
					if (a == aprev) a++;
				}
				
				if (modlen < lprev)
				{
					a1 = a-1;
					
					int aprev = a;
					
					a = (a0 + a1)/2;
					
					if (a == aprev) a--;
				}
			}
		}

		/// <summary>
		/// Mirror of the search above; with the same table and 6, a=2 finds 5&lt;6&lt;9 and returns
		/// 3.
		/// </summary>
		public int GetFirstVertexIndexAtOrAfterLength(double length)
		{
			int a0 = 0;
			int a1 = VertexCount;
			int a = (a0 + a1)/2;
			
			double l, lnext;
			
			double modlen = GetModuloLength(length);
			
			while (true)
			{
				l = GetLengthAtVertex(a);
				
				if (a == VertexCount-1) lnext = l; else lnext = GetLengthAtVertex(a+1);
				
				if (modlen == l) return a;
				
				if (modlen > l && modlen < lnext) return a+1;
				
				if (modlen == lnext) return a+1;
				
				if (modlen < l)
				{
					a1 = a;
					
					int aprev = a;
					
					a = (a0 + a1)/2;
					
					if (a == aprev) a--;
				}
				
				if (modlen > lnext)
				{
					a0 = a+1;
					
					int aprev = a;
					
					a = (a0 + a1)/2;
					
					if (a == aprev) a++;
				}
			}
		}
		
		public override void Print()
		{
			Misc.LogOutput("OrderedPolygon2D:\r\n");
			
			base.Print();
			
			Misc.LogOutput(string.Format("moduloType = {0}\r\n", moduloType));
			Misc.LogOutput(string.Format("lengthatvertex.Count = {0}\r\n", lengthatvertex.Count));
			
			lengthatvertex.Print();
		}
		
		/// <summary>
		/// Chooses how GetModuloLength treats distances beyond either end: Border clamps,
		/// BackAndForth reflects, Loop wraps.
		/// </summary>
		public enum ModuloType {Border, BackAndForth, Loop}
	}
}
