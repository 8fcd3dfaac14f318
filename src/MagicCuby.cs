/*
 * Represents one movable puzzle piece as an Object3D that remembers two poses, a start pose and an
 * animation pose, each a location plus three axis vectors, and can return to or rotate away from
 * either. SetStickers rebuilds the piece's mesh: each coloured triangle patch is replaced by a
 * raised, inset sticker polygon whose corners come from GetTheOuterLineIntersections, plus
 * attribute-0 wall triangles joining the sticker to the patch boundary. StoreLocationVectors
 * captures the pose that ResetLocationVectors and RotateAroundLineAnimation start from. Save and
 * Load handle the base data and then the eight vectors in one fixed order.
 */
using System;
using System.IO;

namespace MyGame
{
	class MagicCuby: Object3D
	{
		/// <summary>
		/// Start pose: the target of ResetToStartPosition and the frame used by
		/// GetLinearCombinationOfPointRelativeToMagicCubyStart.
		/// </summary>
		public Vector3D LocationStart;
		public Vector3D XUnitStart;
		public Vector3D YUnitStart;
		public Vector3D ZUnitStart;

		/// <summary>
		/// Animation pose, captured by StoreLocationVectors; animation steps restart from it.
		/// </summary>
		public Vector3D LocationAnim;
		public Vector3D XUnitAnim;
		public Vector3D YUnitAnim;
		public Vector3D ZUnitAnim;

		/// <summary>
		/// Leaves all eight vectors null; Load or the caller must assign them before they are used.
		/// </summary>
		public MagicCuby () : base ()
		{
		}

		/// <summary>
		/// Sets both poses to origin location with the standard unit axes.
		/// </summary>
		public MagicCuby (Geometry3D s_geo) : base (s_geo)
	{
			LocationStart = new Vector3D (0, 0, 0);
			XUnitStart = new Vector3D (1, 0, 0);
			YUnitStart = new Vector3D (0, 1, 0);
			ZUnitStart = new Vector3D (0, 0, 1);

			LocationAnim = new Vector3D (0, 0, 0);
			XUnitAnim = new Vector3D (1, 0, 0);
			YUnitAnim = new Vector3D (0, 1, 0);
			ZUnitAnim = new Vector3D (0, 0, 1);
		}

		/// <summary>
		/// Each vector is rebuilt with new Vector3D from the source's, so the two pieces do not
		/// share vector objects.
		/// </summary>
		public MagicCuby (MagicCuby s_magiccuby) : base (s_magiccuby)
	{
			LocationStart = new Vector3D (s_magiccuby.LocationStart);
			XUnitStart = new Vector3D (s_magiccuby.XUnitStart);
			YUnitStart = new Vector3D (s_magiccuby.YUnitStart);
			ZUnitStart = new Vector3D (s_magiccuby.ZUnitStart);

			LocationAnim = new Vector3D (s_magiccuby.LocationAnim);
			XUnitAnim = new Vector3D (s_magiccuby.XUnitAnim);
			YUnitAnim = new Vector3D (s_magiccuby.YUnitAnim);
			ZUnitAnim = new Vector3D (s_magiccuby.ZUnitAnim);
		}

		/// <summary>
		/// All three Copy overloads go through the copy constructor, so the copy keeps both poses
		/// whichever static type the caller asks for.
		/// </summary>
		public override void Copy(out object copy)
		{
			copy = new MagicCuby (this);
		}

		public override void Copy (out Object3D copy)
	{
			copy = new MagicCuby (this);
		}

		public virtual void Copy (out MagicCuby copy)
	{
			copy = new MagicCuby (this);
		}

		/// <summary>
		/// Returns the piece to the pose last stored by StoreLocationVectors, or to the origin pose
		/// set at construction.
		/// </summary>
		public void ResetLocationVectors ()
		{
			InitializeLocationAndOrientation (LocationAnim, XUnitAnim, YUnitAnim, ZUnitAnim);
		}

		/// <summary>
		/// Re-initializes from the animation pose before rotating, so each call's angle is measured
		/// from the stored pose rather than added to the previous call's result.
		/// </summary>
		public void RotateAroundLineAnimation (Line3D line, double angle)
		{
			InitializeLocationAndOrientation (LocationAnim, XUnitAnim, YUnitAnim, ZUnitAnim);
			PerformTransformation (Matrix4D.GetRotationAroundLine (line, angle));
		}

		public void ResetToStartPosition()
		{
			InitializeLocationAndOrientation (LocationStart, XUnitStart, YUnitStart, ZUnitStart);
		}

		/// <summary>
		/// Expresses the point as a combination of the start location and the three start axes;
		/// MyMath returns it through the out parameter.
		/// </summary>
		public Vector3D GetLinearCombinationOfPointRelativeToMagicCubyStart (Vector3D vector)
		{
			Vector3D result;
			MyMath.GetLinearCombinationOfPointRelativeToOriginAnd3Vectors (LocationStart, XUnitStart, YUnitStart, ZUnitStart, vector, out result);
			return result;
		}

		public void SetStickers (double rimwidth, double height, MyList<int> bandagededge)
		{
			int i;
			// Marks triangles absorbed into a sticker; it covers only the original triangles.
			MyArray<bool> coloredSticker = new MyArray<bool> (Geometry.TriangleCount);
			for (i = 0; i < Geometry.TriangleCount; i++)
				coloredSticker [i] = false;

			// count is fixed before the loop, so triangles added for stickers and walls are never
			// revisited as patch seeds.
			int count = Geometry.TriangleCount;
			for (i = 0; i < count; i++)
			{
				// Attribute-0 triangles never seed a sticker; the wall triangles added below also
				// use attribute 0.
				if (Geometry.TriangleAttributeIndex (i) == 0) continue;
				if (coloredSticker [i]) continue;

				Vector3D normal = Geometry.Triangle (i).Normal;

				MyList<int> trianglePatch;
				// Gathers the connected patch around triangle i with tolerance 0.01 and marks all
				// of it, so its other triangles are skipped as seeds.
				Geometry.GetTrianglePatch (i, out trianglePatch, 0.01);
				int j;
				for (j = 0; j < trianglePatch.Count; j++)
					coloredSticker [trianglePatch [j]] = true;
				for (j = trianglePatch.Count-1; j >= 0; j--)
				{
					if (Geometry.TriangleAttributeIndex (trianglePatch [j]) != Geometry.TriangleAttributeIndex (i))
						continue;
				}

				// This in-plane frame around the centroid is used only by the debug projections.
				Plane3D plane = Geometry.Triangle (i).Plane;
				Vector3D Xunit;
				Xunit = MyMath.Subtract (Geometry.Triangle (i).V1, Geometry.Triangle (i).Centroid);
				Xunit.Normalize ();
				Vector3D Yunit = MyMath.Cross (Geometry.Triangle (i).Normal, Xunit);
				Yunit.Normalize ();
				MyList<int> edgevertex;
				// edgevertex holds vertex-index pairs, one per boundary edge; the wall step below
				// relies on each edge starting where the previous one ended.
				Geometry.GetOuterEdgesFromPatch (trianglePatch, out edgevertex);
				if (Misc.debuginteger == 1)
				{
					Misc.LogOutput ("the edge vertices\r\n");
					for (j = 0; j < edgevertex.Count / 2; j++)
					{
						Vector2D coords;
						MyMath.Get2DCoordinatesOfPointProjectionOnPlane (plane, Geometry.Triangle (i).Centroid, Xunit, Yunit, Geometry.Vertex (edgevertex [2 * j]), out coords);
						coords.Print ();
					}
				}
				MyList<Line3D> socle = new MyList<Line3D> (edgevertex.Count / 2);
				for (j = 0; j < edgevertex.Count / 2; j++)
				{
					// Edges listed in bandagededge with the same vertex order stay in place; the
					// rest are shifted by rimwidth, e.g. 0.03, perpendicular to the edge within
					// the face (normal × edge direction).
					socle.Add (new Line3D (Geometry.Vertex (edgevertex [2 * j]), Geometry.Vertex (edgevertex [2 * j + 1])));
					bool foundsegment = false;
					int m;
					for (m = 0; m < bandagededge.Count / 2; m++)
					{
						if (edgevertex [2 * j] == bandagededge [2 * m] && edgevertex [2 * j + 1] == bandagededge [2 * m + 1])
							foundsegment = true;
					}
					if (!foundsegment)
					{
						Vector3D direction = MyMath.Cross (normal, socle [j].Direction);
						direction.Normalize ();
						direction.Multiply (rimwidth);
						socle [j].PerformTransformation (Matrix4D.GetTranslation (direction));
					}
				}
				if (Misc.debuginteger == 1)
				{
					Misc.LogOutput (string.Format("rimwidth = {0}\r\n",rimwidth));
					Misc.LogOutput ("before\r\n");
					for (j = 0; j < socle.Count; j++)
					{
						Misc.LogOutput (string.Format("\r\nline {0} with Length {1}\r\n",j,socle[j].Length));
						Vector2D coords;
						MyMath.Get2DCoordinatesOfPointProjectionOnPlane (plane, Geometry.Triangle (i).Centroid, Xunit, Yunit, socle [j].p1, out coords);
						coords.Print ();
						MyMath.Get2DCoordinatesOfPointProjectionOnPlane (plane, Geometry.Triangle (i).Centroid, Xunit, Yunit, socle [j].p2, out coords);
						coords.Print ();
					}
				}
				MyList<Line3D> outerline2;
				// outerline2 keeps every line as a fallback before short ones are dropped.
				socle.Copy (out outerline2);
				for (j = socle.Count-1; j >= 0; j--)
				{
					// Lines shorter than 2 × rimwidth (under 0.06 for 0.03) are left out of the
					// first attempt; the full set is tried only if that gives no closed outline of
					// at least three corners.
					if (socle[j].Length < 2*rimwidth)
						socle.RemoveAt (j);
				}
				MyList<Vector3D> outervertex;
				if (!GetTheOuterLineIntersections (socle, out outervertex) || outervertex.Count < 3)
				{
					if (!GetTheOuterLineIntersections (outerline2, out outervertex) || outervertex.Count < 3)
					{
						// No sticker outline closes round the patch (a facet narrower than the
						// rim): the patch keeps its flat coloured triangles.
						for (j = 0; j < trianglePatch.Count; j++)
							coloredSticker [trianglePatch [j]] = false;
						continue;
					}
				}
				// Each corner is lifted off the face by height along the normal, e.g. 0.01.
				for (j = 0; j < outervertex.Count; j++)
					outervertex [j] = MyMath.Add (outervertex [j], MyMath.Multiply (height, normal));

				for (j = 0; j < outervertex.Count; j++)
					Geometry.AddVertex (outervertex [j]);
				int attindex = Geometry.TriangleAttributeIndex (trianglePatch [0]);
				// The corners were appended last, so the first one's index is VertexCount minus
				// their number.
				int vertexindexstart = Geometry.VertexCount - outervertex.Count;
				// Fan from the first corner: n corners give n − 2 triangles, which covers the
				// outline when it is convex.
				for (j = 0; j < outervertex.Count - 2; j++)
				{
					Vector2D U = new Vector2D ();
					Vector2D V = new Vector2D ();
					Vector2D W = new Vector2D ();
					int k;
					for (k = 0; k < trianglePatch.Count; k++)
					{
						Vector2D lambdacoordinates = MyMath.GetTriangleCoordinates (Geometry.Triangle (trianglePatch [k]), outervertex [j]);
						// A patch triangle is chosen when corner j lies within height + 0.0001 of
						// its plane and its coordinates fall inside the triangle with 0.0001
						// slack.
						if (MyMath.AbsoluteValue (MyMath.DistancePV (Geometry.Triangle (trianglePatch [k]).Plane, outervertex [j])) < height + 0.0001 &&
							lambdacoordinates.x >= -0.0001 && lambdacoordinates.x <= 1.0001 &&
							lambdacoordinates.y >= -0.0001 && lambdacoordinates.y <= 1.0001 &&
							lambdacoordinates.x + lambdacoordinates.y <= 1.0001)
						{
                            U = Geometry.TriangleTextureCoordinates(trianglePatch[k], 0);
                            V = Geometry.TriangleTextureCoordinates(trianglePatch[k], 1);
                            W = Geometry.TriangleTextureCoordinates(trianglePatch[k], 2);
							break;
						}
					}
					// If no triangle matched, U, V, W stay at their default values, so the
					// sticker takes those coordinates whichever patch triangle is used below.
					if (k == trianglePatch.Count) k = 0;
					Vector2D coords = MyMath.GetTriangleCoordinates (Geometry.Triangle (trianglePatch [k]), Geometry.Vertex (vertexindexstart));
					// UVs are interpolated affinely over the chosen triangle: with U = (0,0), V =
					// (1,0), W = (0,1) and coordinates (0.25, 0.5) the result is (0.25, 0.5).
					Vector2D tvertex1 = new Vector2D (U.x + coords.x*(V.x - U.x) + coords.y*(W.x - U.x),
						U.y + coords.x * (V.y - U.y) + coords.y * (W.y - U.y));
					coords = MyMath.GetTriangleCoordinates (Geometry.Triangle (trianglePatch [k]), Geometry.Vertex (vertexindexstart + j + 1));
					Vector2D tvertex2 = new Vector2D (U.x + coords.x * (V.x - U.x) + coords.y * (W.x - U.x),
						U.y + coords.x * (V.y - U.y) + coords.y * (W.y - U.y));
					coords = MyMath.GetTriangleCoordinates (Geometry.Triangle (trianglePatch [k]), Geometry.Vertex (vertexindexstart + j + 2));
					Vector2D tvertex3 = new Vector2D (U.x + coords.x * (V.x - U.x) + coords.y * (W.x - U.x),
						U.y + coords.x * (V.y - U.y) + coords.y * (W.y - U.y));
					Geometry.AddTriangle (vertexindexstart, vertexindexstart + j + 1, vertexindexstart + j + 2, attindex, tvertex1, tvertex2, tvertex3);
				}
				// Walls: each boundary edge is joined to the sticker corners nearest its start
				// vertex and nearest the next edge's start vertex, wrapping so that with 4 edges,
				// edge 3 pairs with edge 0.
				for (j = 0; j < edgevertex.Count / 2; j++)
				{
					int closestnr = -1;
					double mindist = 100000;
					int k;
					for (k = 0; k < outervertex.Count; k++)
					{
						double dist = MyMath.DistanceVV (Geometry.Vertex (edgevertex [2 * j]), outervertex [k]);
						if (dist < mindist)
						{
							mindist = dist;
							closestnr = k;
						}
					}
					int otherindex = j + 1;
					if (otherindex == edgevertex.Count / 2) otherindex = 0;
					int closestothernr = -1;
					mindist = 100000;
					for (k = 0; k < outervertex.Count; k++)
					{
						double dist = MyMath.DistanceVV (Geometry.Vertex (edgevertex [2 * otherindex]), outervertex [k]);
						if (dist < mindist)
						{
							mindist = dist;
							closestothernr = k;
						}
					}
					// Different nearest corners give a quad of two triangles, the same corner
					// gives one; walls use attribute 0 and zero texture coordinates.
					if (closestnr != closestothernr)
					{
						Geometry.AddTriangle (edgevertex [2 * j], edgevertex [2 * otherindex], vertexindexstart + closestnr, 0,
							new Vector2D (0, 0), new Vector2D (0, 0), new Vector2D (0, 0));
						Geometry.AddTriangle (vertexindexstart + closestothernr, vertexindexstart + closestnr, edgevertex [2 * otherindex], 0,
							new Vector2D (0, 0), new Vector2D (0, 0), new Vector2D (0, 0));
					}
					else
						Geometry.AddTriangle (edgevertex [2 * j], edgevertex [2 * otherindex], vertexindexstart + closestnr, 0,
							new Vector2D (0, 0), new Vector2D (0, 0), new Vector2D (0, 0));
				}
			}

			// Marked originals are removed from the highest index down so pending indices stay
			// valid; patches that got no sticker were unmarked and stay.
			for (i = count - 1; i >= 0; i--)
			{
				if (coloredSticker [i])
					Geometry.RemoveTriangle (i);
			}
			// Bounds and mesh are rebuilt once, after all edits.
			Geometry.SetBoundingBox ();
			Geometry.SetMesh ();

		}

		/// <summary>
		/// Finds the closed outline the lines form and returns its corners in order, or false with
		/// a null list when no loop closes.
		/// </summary>
		private bool GetTheOuterLineIntersections (MyList<Line3D> outerline, out MyList<Vector3D> intersection)
		{
			int i, j;
			// Flattened n × n tables: entry i*n + j means line i links to line j.
			MyArray<bool> forwardlink = new MyArray<bool> (outerline.Count * outerline.Count);
			for (i = 0; i < outerline.Count; i++)
			{
				for (j = 0; j < outerline.Count; j++)
				{
					forwardlink [i * outerline.Count + j] = false;
				}
			}
			MyArray<bool> backwardlink = new MyArray<bool> (outerline.Count * outerline.Count);
			for (i = 0; i < outerline.Count; i++)
			{
				for (j = 0; j < outerline.Count; j++)
				{
					backwardlink [i * outerline.Count + j] = false;
				}
			}
			//find intersections from
			//0 to 0.5 --> backwardlink
			//0.5 to 1 ---> forwardlink
			//because these are not equivalent
			for (i = 0; i < outerline.Count; i++)
			{
				int closestlink = -1;
				int closestforwardlink = -1;
				double left = -1000;
				double right = 1000;
				for (j = 0; j < outerline.Count; j++)
				{
					if (j != i)
					{
						Vector3D A, B;
						double dist, dist2;
						// dist and dist2 are tested as positions along lines i and j on a 0-to-1
						// scale; a result of −1 counts as no crossing.
						double result = MyMath.DistanceLL (outerline [i], outerline [j], out A, out B, out dist, out dist2);
						// Backward link: the largest dist below 0.5; forward link: the smallest
						// above 0.5; both require the crossing to lie within line j. For inset
						// square edges crossing neighbours at 0.1 and 0.9, these are the previous
						// and next lines.
						if (result != -1 && left < dist && dist > -0.0001 && dist < 0.5 && dist2 > -0.0001 && dist2 < 1.0001)
						{
							closestlink = j;
							left = dist;
						}
						if (result != -1 && right > dist && dist < 1.0001 && dist > 0.5 && dist2 > -0.0001 && dist2 < 1.0001)
						{
							closestforwardlink = j;
							right = dist;
						}
						if (Misc.debuginteger == 1)
							Misc.LogOutput (string.Format ("line {0} and {1} intersect at distance = {2} and distance2 = {3}\r\n", i, j, dist, dist2));
					}
				}
				if (closestlink != -1)
					backwardlink [i * outerline.Count + closestlink] = true;
				if (closestforwardlink != -1)
					forwardlink [i * outerline.Count + closestforwardlink] = true;
			}
			if (Misc.debuginteger == 1)
			{
				for (i = 0; i < outerline.Count; i++)
				{
					for (j = 0; j < outerline.Count; j++)
					{
						Misc.LogOutput (string.Format ("backwardlink[{0}][{1}] = {2}\r\n", i, j, backwardlink [i * outerline.Count + j]));
					}
					Misc.LogOutput ("\r\n");
					for (j = 0; j < outerline.Count; j++)
					{
						Misc.LogOutput (string.Format ("forwardlink[{0}][{1}] = {2}\r\n", i, j, forwardlink [i * outerline.Count + j]));
					}
					Misc.LogOutput ("\r\n");
				}
			}
			MyList<int> circularIndex = new MyList<int> ();
			i = 0;
			int numberofsteps = 0; 
			do
			{
				for (j = 0; j < outerline.Count; j++)
				{
					if (forwardlink [i * outerline.Count + j] && backwardlink [j * outerline.Count + i])
					{
						circularIndex.Add (i);
						// j − 1 because i++ follows.
						i = j - 1;
						break;
					}

				}
				i++;
				numberofsteps++;
			}
			while (numberofsteps < outerline.Count * outerline.Count && i < outerline.Count && !(circularIndex.Count != 0 && circularIndex.Count != 1 && circularIndex [0] == circularIndex.LastItem));
			circularIndex.Print ();
			// For four lines, 0→1→2→3→0 gives [0,1,2,3,0], which closes and yields four corners.
			if (!(circularIndex.Count > 1 && circularIndex[0] == circularIndex.LastItem))
			{
				intersection = null;
				return false;
			}
			intersection = new MyList<Vector3D> ();
			// Corner k is the point on line circularIndex[k] closest to the next line, so there is
			// one corner fewer than indices.
			for (i = 0; i < circularIndex.Count - 1; i++)
			{
				Vector3D A, B;
				double dist, dist2;
				MyMath.DistanceLL (outerline [circularIndex [i]], outerline [circularIndex [i + 1]], out A, out B, out dist, out dist2);
				intersection.Add (A);
			}
			intersection.Print ();
			return true;
		}

		/// <summary>
		/// New vectors, so later moves of the piece leave the stored pose unchanged.
		/// </summary>
		public void StoreLocationVectors ()
		{
			LocationAnim = new Vector3D(Location);
			XUnitAnim = new Vector3D (X);
			YUnitAnim = new Vector3D (Y);
			ZUnitAnim = new Vector3D (Z);
		}

		#region Saving and Loading as required by Object3D

		/// <summary>
		/// Order must match Load: base data, the four start vectors, then the four animation
		/// vectors.
		/// </summary>
		public override void Save (BinaryWriter writer)
		{
			base.Save (writer);
			LocationStart.Save (writer);
			XUnitStart.Save (writer);
			YUnitStart.Save (writer);
			ZUnitStart.Save (writer);
			LocationAnim.Save (writer);
			XUnitAnim.Save (writer);
			YUnitAnim.Save (writer);
			ZUnitAnim.Save (writer);
		}

		/// <summary>
		/// Each vector is created before loading, so a piece built with the parameterless
		/// constructor can be loaded.
		/// </summary>
		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			LocationStart = new Vector3D ();
			LocationStart.Load (reader);
			XUnitStart = new Vector3D ();
			XUnitStart.Load (reader);
			YUnitStart = new Vector3D ();
			YUnitStart.Load (reader);
			ZUnitStart = new Vector3D ();
			ZUnitStart.Load (reader);
			LocationAnim = new Vector3D ();
			LocationAnim.Load (reader);
			XUnitAnim = new Vector3D ();
			XUnitAnim.Load (reader);
			YUnitAnim = new Vector3D ();
			YUnitAnim.Load (reader);
			ZUnitAnim = new Vector3D ();
			ZUnitAnim.Load (reader);
		}

		/// <summary>
		/// Prints the start frame and the current frame; the animation frame is not printed.
		/// </summary>
		public override void Print ()
		{
			LocationStart.Print ();
			XUnitStart.Print ();
			YUnitStart.Print ();
			ZUnitStart.Print ();
			Location.Print ();
			X.Print ();
			Y.Print ();
			Z.Print ();
		}

		#endregion
	}

}
