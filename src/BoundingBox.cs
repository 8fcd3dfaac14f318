/*
 * Builds and queries a spatial tree over the triangles of a Geometry3D. The public constructor
 * lists every triangle and wraps them in a padded axis-aligned box. While a node holds more than
 * TriangleThreshold triangles, it cuts its set with an x plane, then y planes, then z planes into
 * eight possibly overlapping sets, and each set becomes a child through the private constructor. A
 * node whose cut would duplicate too many triangles stays a leaf, and only leaves keep triangle
 * indices. Queries for line hits, point location, edge neighbours, shared vertices and box overlap
 * descend only into nodes whose box contains the probe, while Save and Load write and read the
 * tree in pre-order.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{

	/// <summary>
	/// Invariant enforced when a node is built: every listed triangle has all three vertices inside
	/// AABB, and every triangle of Geometry whose three vertices lie inside AABB is listed. A break
	/// is logged and Misc.Exit is called.
	/// </summary>
	class BoundingBox : CopyPrintInterface
	{
		/////////////
		// Members //
		/////////////

		public MyList<int> triangleindex;	// length = number of triangles in geometry
		/// <summary>
		/// Padded box around this node's triangle vertices. Child boxes are computed from subsets
		/// of the parent's triangles, so they never reach outside the parent's box.
		/// </summary>
		AxisAlignedBox3D aab;
		Geometry3D geometry;
		/// <summary>
		/// Null for a leaf. Otherwise the children are ordered +x before -x, then +y before -y,
		/// then +z before -z, so index 5 is the -x, +y, -z part.
		/// </summary>
		MyList<BoundingBox> bb;				// length = 8; indicating octants
		int triangle_threshold;				// at max so many triangles are in a boundingbox in a leaf node
		/// <summary>
		/// Smallest share of triangles each side of a cutting plane should get. FindSplittingPoint
		/// moves the plane until both shares reach it or 16 tries are used.
		/// </summary>
		double balance_threshold;
		/// <summary>
		/// Stop rule for splitting: a node stays a leaf when its eight child sets together hold at
		/// least MaxFactor times its own count.
		/// </summary>
		double max_factor;

		public AxisAlignedBox3D AABB { get { return aab; } private set { aab=value; } }
		public Geometry3D Geometry { get { return geometry; } private set { geometry=value; } }
		public MyList<BoundingBox> BBChild { get { return bb; } private set { bb=value; } }
		public bool HasChildren { get { if (BBChild==null) return false; else return true; } }
		/// <summary>
		/// Inner nodes built by the constructors report 0 because their list is null, and loaded
		/// inner nodes report 0 from an empty list.
		/// </summary>
		public int TriangleCount { get { if (triangleindex==null) return 0; else return triangleindex.Count; } }
		public int TriangleThreshold { get { return triangle_threshold; } private set { triangle_threshold=value; } }
		public double BalanceThreshold { get { return balance_threshold; } private set { balance_threshold=value; } }
		public double MaxFactor { get { return max_factor; } private set { max_factor=value; } }

		// Constructor
		
		public BoundingBox() { }

		/// <summary>
		/// Root constructor: lists every triangle of geo, then runs the same build as the private
		/// constructor with the whole geometry as the candidate set. The three thresholds are
		/// handed unchanged to every child.
		/// </summary>
		public BoundingBox(Geometry3D geo, int tthreshold, double bthreshold, double mfactor)
		{
			bool DEBUG_PRINT=false;

			if (DEBUG_PRINT) Misc.LogOutput("BoundingBox Creation\r\n");
			this.Geometry=geo;
			this.TriangleThreshold=tthreshold;
			this.BalanceThreshold=bthreshold;
			this.MaxFactor=mfactor;
			BBChild=null;
			triangleindex=new MyList<int>();
			if (geometry.TriangleCount>0)
				for (int i=0;i<geo.TriangleCount;i++)
					triangleindex.Add(i);
			
			// Get bounding box
			AxisAlignedBox3D aab3;
			GetCentroidAndAxisWidths(triangleindex,out aab3);
			AABB=aab3;
            // Both checks log and call Misc.Exit on a broken invariant. For the root they hold by
            // construction, since every triangle is listed and the box is computed from all of
            // them.
            CheckIfAll3VerticesOfAllTrianglesAreInsideAABB();
            CheckIfTriangleFitsInsideAABBItActuallyIsInsideTriangleIndex();

			if (DEBUG_PRINT)
			{
				Misc.LogOutput(string.Format("level 0: triangles {0}: \r\n",triangleindex.Count));
				AABB.Print();
			}

			// Decide if we have children, and make them if necessary
			if (!(triangleindex.Count>TriangleThreshold)) return;

            // Fourteen slots hold the three cut levels: 0-1 after the x cut, 2-5 after the y cuts
            // and 6-13 after the z cuts. Only 6-13 become children.
            int numberchildren=14;
			int[] splitindex=new int[numberchildren];
			MyList<MyList<int>> tset=new MyList<MyList<int>>();
			for (int i=0;i<numberchildren;i++) tset.Add(new MyList<int>());
			int current;
			int write1;
			int write2;
            int axisindex;
			Plane3D tmpplane;

            // Level 0
			current =-1;
			write1  = 0;
			write2  = 1;
			axisindex=0;
			// Plane 0 is perpendicular to x. Split puts triangles touching or on its positive side
			// into tset[0] and those touching or on its negative side into tset[1], so a crossing
			// triangle lands in both.
			tmpplane=FindSplittingPoint(triangleindex,axisindex,out splitindex[write1],out splitindex[write2]);
			Split(triangleindex,tset[write1],tset[write2],tmpplane);

			// Level 1
			current =0;
			write1	= 2;
            write2	= 3;
            axisindex=1;
			// Each y cut refines one x half: slot 0 feeds slots 2 and 3, and slot 1 feeds slots 4
			// and 5.
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);
			
			current =1;
			write1	= 4;
            write2	= 5;
            axisindex=1;
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);
			
			// Level 2
			current =2;
            write1	= 6;
            write2	= 7;
            axisindex=2;
			// Each z cut refines one of slots 2-5 into a pair, giving the eight final sets 6-13 in
			// the order BBChild uses.
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);
			
			current =3;
			write1	= 8;
            write2	= 9;
			axisindex=2;
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);
			
			current =4;
			write1	= 10;
            write2	= 11;
			axisindex=2;
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);
			
			current =5;
			write1	= 12;
            write2	= 13;
			axisindex=2;
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);

			// cleanup tset 
			// check for triangle in the triangle list but not inside any aabb
			AxisAlignedBox3D tmpaab;
			Triangle3D tmpt;
			// Adds every triangle of the whole geometry that lies fully inside a final set's box.
			// The child constructor demands exactly this: it stops the program when a triangle
			// inside its box is missing from its list.
			for (int level=6;level<14;level++)
			{
				GetCentroidAndAxisWidths(tset[level],out tmpaab);
				for (int j=0;j<geo.TriangleCount;j++)
				{
					tmpt=geo.Triangle(j);
					if (MyMath.IsPointInsideAABox(tmpaab,tmpt.V1) && MyMath.IsPointInsideAABox(tmpaab,tmpt.V2) && MyMath.IsPointInsideAABox(tmpaab,tmpt.V3) && !tset[level].IsPresent(j))
						tset[level].Add(j);
				}
			}

			// debug
			if (DEBUG_PRINT)
			{
				for (int i=6;i<14;i++)
				{
					Misc.LogOutput(string.Format("{0}: count = {1}\r\n",i,tset[i].Count));
					for (int j=0;j<tset[i].Count;j++)
						Misc.LogOutput(string.Format("{0} ",tset[i][j]));
					Misc.LogOutput("\r\r\n" );
				}
			}
			// debug

			// Do we keep going or do we stop?
			int tsum=0;
			// Straddling triangles are counted once per set, so tsum can exceed the node's count.
			// With 100 triangles and MaxFactor 2.0, a sum of 200 or more keeps this node a leaf
			// and no children are built.
			for (int i=6;i<14;i++)
				tsum+=tset[i].Count;
			if (tsum>=MaxFactor*triangleindex.Count) return;

            // Children share the geometry and thresholds, and each repeats the whole build on its
            // own set. Recursion ends when a set holds at most TriangleThreshold triangles or the
            // MaxFactor rule stops it.
            bb = new MyList<BoundingBox>();
            for (int i = 0; i < 8; i++)
            {
                bb.Add(new BoundingBox(geometry, tset[i+6], tthreshold, bthreshold, MaxFactor));
            }

			// From here the node is inner: queries go through BBChild, and GetTriangleIndex
			// reports a fatal error.
			triangleindex=null; // we don't need this anymore
			if (DEBUG_PRINT) Misc.LogOutput(string.Format("EXIT: level {0}: trianglecount = {1}\r\n",0,triangleindex.Count));
			if (DEBUG_PRINT) Print();
		}
		 
		//
		// Private BoundingBox constructor
		//
		private BoundingBox(Geometry3D geo, MyList<int> s_tindex, int tthreshold, double bthreshold, double mfactor)
		{
			bool DEBUG_PRINT=false;
			
			// Child constructor: the same build as the root, but starting from the set handed down
			// by the parent instead of from all triangles.
			this.Geometry=geo;
			this.TriangleThreshold=tthreshold;
			this.BalanceThreshold=bthreshold;
			this.MaxFactor=mfactor;
			BBChild=null;
			AxisAlignedBox3D aab3;
			GetCentroidAndAxisWidths(s_tindex,out aab3);
			AABB=aab3;
			// get boundingbox, for debugging
			if (DEBUG_PRINT)
			{
				Misc.LogOutput(string.Format("\nlevel ...: triangles %d\r\n",s_tindex.Count));
				AABB.Print();
			}
			
			// copy triangle indices
			triangleindex=new MyList<int>(MyMath.Max(1,s_tindex.Count));	// count > 0
			if (s_tindex.Count>0)
				for (int i=0;i<s_tindex.Count;i++)
					triangleindex.Add(s_tindex[i]);
            CheckIfAll3VerticesOfAllTrianglesAreInsideAABB();
			// The parent's cleanup step is what lets the second check pass for a child.
			CheckIfTriangleFitsInsideAABBItActuallyIsInsideTriangleIndex();
			
			// Do we keep going or do we stop?
			if (!(triangleindex.Count>TriangleThreshold)) return;

			
			int numberchildren=14;
			int[] splitindex=new int[numberchildren];
			MyList<MyList<int>> tset=new MyList<MyList<int>>();
			for (int i=0;i<numberchildren;i++) tset.Add(new MyList<int>());
			int current;
			int write1;
			int write2;
            int axisindex=0;
			Plane3D tmpplane;
			
			// Level 0
			current =-1;
			write1  = 0;
			write2  = 1;
			axisindex=0;
			tmpplane=FindSplittingPoint(triangleindex,axisindex,out splitindex[write1],out splitindex[write2]);
			Split(triangleindex,tset[write1],tset[write2],tmpplane);
			
			// Level 1
			current =0;
			write1	= 2;
			write2	= 3;
			axisindex=1;
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);
			
			current =1;
			write1	= 4;
			write2	= 5;
			axisindex=1;
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);
			
			// Level 2
			current =2;
			write1	= 6;
			write2	= 7;
			axisindex=2;
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);
			
			current =3;
			write1	= 8;
			write2	= 9;
			axisindex=2;
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);
			
			current =4;
			write1	= 10;
			write2	= 11;
			axisindex=2;
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);
			
			current =5;
			write1	= 12;
			write2	= 13;
			axisindex=2;
			tmpplane=FindSplittingPoint(tset[current],axisindex,out splitindex[write1],out splitindex[write2]);
			Split(tset[current],tset[write1],tset[write2],tmpplane);
			
			// cleanup tset 
			// check for triangle in the triangle list but not inside any aabb
			AxisAlignedBox3D tmpaab;
			Triangle3D tmpt;
			// Scanning only the parent's own set is enough. A child box is built from a subset of
			// these triangles, so it lies inside this node's box, and every triangle fully inside
			// this box is already in s_tindex by the check above.
			for (int level=6;level<14;level++)
			{
				GetCentroidAndAxisWidths(tset[level],out tmpaab);
				for (int j=0;j<s_tindex.Count;j++)
				{
					tmpt=geo.Triangle(s_tindex[j]);
					if (MyMath.IsPointInsideAABox(tmpaab,tmpt.V1) && MyMath.IsPointInsideAABox(tmpaab,tmpt.V2) && MyMath.IsPointInsideAABox(tmpaab,tmpt.V3) && !tset[level].IsPresent(s_tindex[j]))
						tset[level].Add(s_tindex[j]);
				}
			}
			
			// debug
			if (DEBUG_PRINT)
			{
				for (int i=6;i<13;i++)
				{
					Misc.LogOutput(string.Format("{0}: count = {1}\r\n",i,tset[i].Count));
					for (int j=0;j<tset[i].Count;j++)
						Misc.LogOutput(string.Format("{0} ",tset[i][j]));
					Misc.LogOutput("\r\n");
				}
			}
			// debug
			
			// Do we keep going or do we stop?
			int tsum=0;
			for (int i=6;i<14;i++)
				tsum+=tset[i].Count;
			if (DEBUG_PRINT) Misc.LogOutput(string.Format("totaltrianglecount = {0}\r\n",tsum));
			// Same MaxFactor stop rule as the root; triangleindex here has the same count as
			// s_tindex.
			if (tsum>=MaxFactor*triangleindex.Count) return;
			
			BBChild=new MyList<BoundingBox>();
			for (int i=0;i<8;i++)
			{
				if (DEBUG_PRINT) Misc.LogOutput(string.Format("next: triangles {0}\r\n",tset[i+6].Count));
				BBChild.Add(new BoundingBox(geometry,tset[i+6],TriangleThreshold,BalanceThreshold,MaxFactor));
			}
			
			this.triangleindex=null; // we don't need this anymore
			if (DEBUG_PRINT)
				Misc.LogOutput(string.Format("EXIT: level ...: trianglecount = {0}\r\n",triangleindex.Count));
			return;
		}

		//
		// Copy Constructor
		//
		public BoundingBox(BoundingBox s_boundingbox)
		{
			// copy private properties
			AABB=new AxisAlignedBox3D(s_boundingbox.AABB);
			Geometry=s_boundingbox.Geometry; // don't make a copy, only take the reference
			
			if (s_boundingbox.BBChild!=null)
			{
				MyList<BoundingBox> newlist;
				// Child nodes come from MyList.Copy, and a null index list stays null, so the copy
				// keeps the leaf or inner shape of the source.
				s_boundingbox.BBChild.Copy(out newlist);
				BBChild=newlist;
			}
			else BBChild=null;
			
			if (s_boundingbox.triangleindex!=null)
			{
				// Leaf indices go into a fresh list, so Add or Remove on the copy leaves the
				// source's list unchanged.
				triangleindex=new MyList<int>(s_boundingbox.TriangleCount);
				for (int i=0;i<s_boundingbox.TriangleCount;i++)
					triangleindex.Add(s_boundingbox.GetTriangleIndex(i));
			}
			else triangleindex=null;
			
			TriangleThreshold=s_boundingbox.TriangleThreshold;
			BalanceThreshold=s_boundingbox.BalanceThreshold;
			MaxFactor=s_boundingbox.MaxFactor;
		}
		
		// Copy
		public virtual void Copy(out object copy)
		{
			// Both overloads build a new node with the copy constructor; this one returns it typed
			// as object.
			copy=new BoundingBox(this);
		}
		public virtual void Copy(out BoundingBox copy)
		{
			copy=new BoundingBox(this);		
		}
		
		//
		// BoundingBox
		//
		
		// these are both in world coordinates
		public static bool DoBoundingBoxesIntersect(MyList<BoundingBox> bbarray, int pairindex, Matrix4D transform2to1)
		{
			bool doesintersect;
			
			// bbarray is a work list of node pairs: pair p is stored at positions 2p and 2p+1.
			BoundingBox bb1=bbarray[pairindex*2];
			BoundingBox bb2=bbarray[pairindex*2+1];
			
			Box3D tmpbox=new Box3D(bb1.AABB);
			// bb1's box passes through Box3D and back, so tmpaabb is a fresh axis-aligned copy.
			// Only bb2's box is moved, by transform2to1, before the overlap test.
			AxisAlignedBox3D tmpaabb=new AxisAlignedBox3D((AxisAlignedBox3D)tmpbox);
			Box3D tmpbox2=new Box3D(bb2.AABB);
			
			Misc.LogOutput("before\r\n");
			tmpaabb.Print();
			tmpbox2.Print();
			tmpbox2.PerformTransformation(transform2to1);
			Misc.LogOutput("after\r\n");
			tmpaabb.Print();
			tmpbox2.Print();
            doesintersect = MyMath.DoesAABoxIntersectBox(tmpaabb,tmpbox2);
			
			// Disjoint boxes end the test at once and leave this pair in bbarray.
			if (!doesintersect) return false;
			
			Misc.LogOutput(string.Format("trianglecount1 = {0}, trianglecount2 = {1}\r\n",bb1.TriangleCount,bb2.TriangleCount));
			
			// Now go recursive on the children, if any; two leaves need no further test
			if (bb1.BBChild==null && bb2.BBChild==null)
			{
				return doesintersect;
			}
			// When only one node of the pair has children, neither branch runs and the box overlap
			// alone decides the result.
			if (bb1.BBChild!=null && bb2.BBChild!=null)
			{
				// The pair's second box moves to pairindex*2 when its first is removed.
				bbarray.RemoveAt(pairindex*2);
				bbarray.RemoveAt(pairindex*2);
				// Only bb1 is refined: each of its eight children is paired with the whole bb2 and
				// appended as the last pair. Count/2-1 is that pair's index, so a list of 6
				// entries gives pair 2.
				for (int i=0;i<8;i++)
				{
					bbarray.Add(bb1.BBChild[i]);
					bbarray.Add(bb2);
					// A recursive call removes its pair only when both of its nodes have children.
					// Pairs that failed the test or reached a leaf stay in bbarray after the call.
					bool tmp=DoBoundingBoxesIntersect(bbarray,bbarray.Count/2-1,transform2to1);
					if (tmp) doesintersect=true;
				}
			}
			return doesintersect;
		}
		
		// 
		// Dynamic stuff Add
		
		public bool AddTriangle(int tindex)
		{
			bool DEBUG_PRINT=false;
			bool tmp;
			bool result;
			
			// check if the added triangle is within the bounds of the aab
			if (DEBUG_PRINT) Misc.LogOutput("AddTriangle()\r\n");
			// tindex must already be a valid triangle of Geometry, since its vertices are read
			// from there. A triangle with any vertex outside this box is refused, and boxes never
			// grow, so nothing outside the root box can be added.
			Triangle3D trianglenew=Geometry.Triangle(tindex);
			if (!MyMath.IsPointInsideAABox(AABB,trianglenew.V1)) return false;
			if (!MyMath.IsPointInsideAABox(AABB,trianglenew.V2)) return false;
			if (!MyMath.IsPointInsideAABox(AABB,trianglenew.V3)) return false;
			
			// go recursively down to deal with children
			result=false;
			// An inner node offers the triangle to all eight children, so it may be stored in
			// several leaves. The result is true if any child accepted it.
			if (bb!=null)
			{
				for (int i=0;i<8;i++)
				{
					tmp=BBChild[i].AddTriangle(tindex);
					if (tmp) result=true;
				}
			}
			else
			{
				result=true;
				if (DEBUG_PRINT) Misc.LogOutput("tindex fits\r\n");
				// Leaves take the index without a duplicate check and are never split here, so a
				// leaf can grow past TriangleThreshold.
				triangleindex.Add(tindex);
			}
			return result;
		}
		
		// 
		// Dynamic stuff Remove
		public void RemoveTriangle(int tindex)
		{
			bool DEBUG_PRINT=false;
			if (DEBUG_PRINT) Misc.LogOutput("RemoveTriangle()\r\n");
			// The descent follows the triangle's current vertices in Geometry. It reaches the
			// leaves holding the triangle only while those vertices still lie inside the boxes it
			// was filed under.
			Triangle3D trianglenew=Geometry.Triangle(tindex);
			if (!MyMath.IsPointInsideAABox(AABB,trianglenew.V1)) return;		
			if (!MyMath.IsPointInsideAABox(AABB,trianglenew.V2)) return;
			if (!MyMath.IsPointInsideAABox(AABB,trianglenew.V3)) return;
			if (bb!=null)
			{
				for (int i=0;i<8;i++)
					BBChild[i].RemoveTriangle(tindex);
			}
			else
			{
				// Each leaf drops only its first matching entry, calling OverwriteWithLast at that
				// position.
				for (int i=0;i<triangleindex.Count;i++)
				{
					if (triangleindex[i]==tindex)
					{
						triangleindex.OverwriteWithLast(i);
						if (DEBUG_PRINT) Misc.LogOutput("tindex deleted\r\n");
						break;
					}
				}
			}
		}
		
		// 
		// Get Triangle from triangleindex
		public int GetTriangleIndex(int tindex)
		{
			// tindex is a position in this node's list, not a triangle number. A node whose list
			// is null, an inner node built by the constructors, logs a fatal error and calls
			// Misc.Exit.
			if (triangleindex==null)
			{
				Misc.LogOutput("Fatal Error: GetTriangleIndex(int tindex): triangleindex == null\r\n");
				Misc.Exit();
			}
			return triangleindex[tindex];
		}
		
		// 
		// Line Intersection
		public bool DoesLineIntersect(Line3D line, out int tindex, out Vector3D intersection)
		{
			
			// The out values start as no hit: tindex -1 and intersection null.
			tindex=-1;
			intersection=null;
			
			// check line against aab, if no intersection, abort
			if (!MyMath.DoesLineIntersectAABox(line,AABB)) return false;
			
			bool doesintersect;
			double newdistance;
			// Hits are ranked by distance from line.p1. A hit at 1e7 or farther still makes the
			// result true but leaves tindex at -1 and intersection null.
			double distance=10000000;//10^7
			Vector3D newintersection;
			
			// now check if the line intersects one of the children (if any)
			if (bb!=null)
			{
				int newtindex=-1;
				newintersection=new Vector3D();
				doesintersect=false;
				for (int i=0;i<8;i++)
				{
					// Each child returns its own nearest hit, and the closest over all children
					// wins. A triangle held by two leaves is found twice at the same distance.
					if (BBChild[i].DoesLineIntersect(line,out newtindex,out newintersection))
					{
						doesintersect=true;
						newdistance=MyMath.DistanceVV(line.p1,newintersection);
						// The strict comparison keeps the first hit found on ties: the lower child
						// index or the earlier list position.
						if (newdistance<distance)
						{
							tindex=newtindex;
							distance=newdistance;
							intersection=new Vector3D(newintersection); // new() plus copy constructor call
						}
					}
				}
			}
			else
			{
				doesintersect=false;
				for (int i=0;i<triangleindex.Count;i++)
				{
					if (MyMath.IntersectionTL(Geometry.Triangle(triangleindex[i]),line,out newintersection))
					{
						doesintersect=true;
						newdistance=MyMath.DistanceVV(line.p1,newintersection);
						if (newdistance<distance)
						{
							distance=newdistance;
							tindex=triangleindex[i];
							intersection=new Vector3D(newintersection); // new() plus copy constructor call
						}
					}
				}
			}
			return doesintersect;
		}
		
		// 
		// IsPointOnGeometry3D
		//
		public bool IsPointOnGeometry3D(Vector3D point, out int tindex)
		{
			
			tindex=-1;
			// The first match wins. Children are tried in order 0-7 and leaves scan their list in
			// order, so a point on a shared edge gets whichever triangle is reached first.
			if (!MyMath.IsPointInsideAABox(AABB,point)) return false;
			
			// now check if the point lies in one of the children (if any)
			if (bb!=null)
			{
				for (int i=0;i<8;i++)
					if (BBChild[i].IsPointOnGeometry3D_Recursive(point,out tindex))
						return true;
			}
			else
			{
				for (int i=0;i<triangleindex.Count;i++)
				{
					if (MyMath.IsPointInsideTriangle(Geometry.Triangle(triangleindex[i]),point))
					{
						tindex=triangleindex[i];
						return true;
					}
				}
			}
			return false;
		}

		//
		// GetAllIntersectionsLineGeometry3D
		//
		public void GetAllIntersectionsLineGeometry3D(Line3D line, out MyList<Vector3D> intersection)
		{
			// init
			intersection=new MyList<Vector3D>();
			
			// check line against aab, if no intersection, abort
			if (!MyMath.DoesLineIntersectAABox(line,AABB)) return;
			
			// now check if the line intersects one of the children (if any)
			Vector3D newintersection;
			// Every hit is appended with no duplicate check, so a triangle held by several leaves
			// adds its intersection once per leaf.
			if (bb!=null)
			{
				for (int i=0;i<8;i++)
					BBChild[i].GetAllIntersectionsLineGeometry3D_Recursive(line,intersection);
			}
			else
			{
				for (int i=0;i<triangleindex.Count;i++)
				{
					if (MyMath.IntersectionTL(Geometry.Triangle(triangleindex[i]),line,out newintersection))
					{
						intersection.Add(newintersection);
					}
				}
			}
		}
		
		//
		// Get neighbour triangles
		//
		public void GetNeighbour(int tindex, out MyList<int> neighbour)
		{
			// init
			neighbour=new MyList<int>();
			MyList<int> neighbour1;
			GetNeighbourAtEdge(tindex,0,out neighbour1);
			MyList<int> neighbour2;
			GetNeighbourAtEdge(tindex,1,out neighbour2);
			MyList<int> neighbour3;
			GetNeighbourAtEdge(tindex,2,out neighbour3);
			
			// Results are interleaved by edge: slot 3k is the k-th neighbour at edge 0, 3k+1 at
			// edge 1 and 3k+2 at edge 2, with -1 filling gaps. For example, edge lists [5], [] and
			// [7,9] give 5,-1,7,-1,-1,9.
			for (int i=0;
				 i<neighbour1.Count || i<neighbour2.Count || i<neighbour3.Count;
				 i++)
			{
				if (i<neighbour1.Count) neighbour.Add(neighbour1[i]); else neighbour.Add(-1);
				if (i<neighbour2.Count) neighbour.Add(neighbour2[i]); else neighbour.Add(-1);
				if (i<neighbour3.Count) neighbour.Add(neighbour3[i]); else neighbour.Add(-1);
			}
		}
		// Possible there is no neighbour
		public void GetNeighbourAtEdge(int tindex, int edgenumber, out MyList<int> neighbour)
		{
			neighbour=new MyList<int>();	// so it might be empty...
			// Edge 0 joins V1 and V2, edge 1 joins V2 and V3, and edge 2 joins V3 and V1. Any
			// other number is a fatal error.
			GetNeighbourAtEdge_Recursive(tindex,edgenumber,neighbour);
		}
		
		//
		// Gets all triangles into tset that are connected with vertex
		//
		public void GetAllTrianglesWithVertex(Vector3D vertex, out MyList<int> tset)
		{
			// init
			tset=new MyList<int>();	// may be empty
			// Only leaves whose box contains vertex are searched, and a triangle is added once
			// even when several leaves hold it.
			GetAllTrianglesWithVertex_Recursive(vertex,tset);
		}
		
		public void GetAllTrianglesWithTwoVertices(Vector3D vertex1, Vector3D vertex2, out MyList<int> tset)
		{
			// init
			tset=new MyList<int>(); // so it might be empty...
			// Finds triangles with an edge joining vertex1 and vertex2 in either order. Unlike the
			// edge-neighbour search, the triangle owning that edge is not excluded.
			GetAllTrianglesWithTwoVertices_Recursive(vertex1,vertex2,tset);
		}
		
		public void GetTriangle(int tindex)
		{
			// Debug search: logs each child entered and prints every leaf that holds tindex, which
			// can be more than one.
			if (BBChild!=null)
			{
				for (int i=0;i<8;i++)
				{
					Misc.LogOutput(string.Format("Entering BB {0}\r\n",i));
					BBChild[i].GetTriangle(tindex);
				}
			} 
			else
			{
				for (int i=0;i<triangleindex.Count;i++)
					if (triangleindex[i]==tindex)
					{
						Misc.LogOutput(string.Format("Triangle {0} spotted in boundingbox\r\n",tindex));
						Print();
					}
			}
		}
		
		// Save and Load
		public void Save(System.IO.BinaryWriter writer)
		{
			// Pre-order layout: the box, a has-children flag, then the child count and the
			// children, then the index count and the indices, then TriangleThreshold as int and
			// BalanceThreshold and MaxFactor as doubles. Load reads the same order.
			AABB.Save(writer);
			if (BBChild!=null) {
				writer.Write(true);
				writer.Write(BBChild.Count);
				for (int i=0;i<BBChild.Count;i++)
					BBChild[i].Save(writer);
			} else {
				writer.Write(false); // no children
			}
			// Inner nodes write a count of 0 here, since TriangleCount is 0 when the list is null.
			writer.Write(TriangleCount);
			for (int i=0;i<TriangleCount;i++)
				writer.Write(triangleindex[i]);
			writer.Write(TriangleThreshold);
			writer.Write(BalanceThreshold);
			writer.Write(MaxFactor);
		}
		public void Load(System.IO.BinaryReader reader, Geometry3D geo)
		{
			AABB=new AxisAlignedBox3D();
			AABB.Load(reader);
			// The geometry is not stored in the stream. geo must be the geometry the tree was
			// saved with, or the indices name other triangles.
			Geometry=geo;
			if (reader.ReadBoolean()) {
				BBChild=new MyList<BoundingBox>();
				int size=reader.ReadInt32();
				for (int i=0;i<size;i++) {
					// Children come from the parameterless constructor and fill themselves from
					// the stream in saved order.
					BBChild.Add(new BoundingBox());
					BBChild[i].Load(reader,geo);
				}
			}
			int trianglecount=reader.ReadInt32();
			// Every loaded node gets a list, so loaded inner nodes hold an empty list rather than
			// null.
			triangleindex=new MyList<int>();
			for (int i=0;i<trianglecount;i++)
				triangleindex.Add(reader.ReadInt32());
			TriangleThreshold=reader.ReadInt32();
			BalanceThreshold=reader.ReadDouble();
			MaxFactor=reader.ReadDouble();
		}
		
		//
		// Print for debugging
		//
		
		public virtual void Print()
		{
			int i;
			
			// Count triangles
			int trianglecount=0;
			// For an inner node the total sums leaf counts through Print(1). Triangles stored in
			// several leaves are counted once per leaf, so the total can exceed
			// Geometry.TriangleCount.
			if (BBChild!=null)
			{
				BBChild.Print();
				for (i=0;i<8;i++)
				{
					trianglecount+=BBChild[i].Print(1);
				}
				
			} 
			else
			{
				trianglecount=triangleindex.Count;
				// A leaf root prints depth 0 and its box as a min,max pair per axis; bbcount is
				// printed as 8 in every case.
				Misc.LogOutput(string.Format("depth {0}: bbcount = {1}, tcount = {2},   ({3},{4}) ({5},{6}) ({7},{8})\r\n", 0,8,triangleindex.Count,
		             AABB.centroid.x-AABB.xhalfwidth,
		             AABB.centroid.x+AABB.xhalfwidth,
		             AABB.centroid.y-AABB.yhalfwidth,
		             AABB.centroid.y+AABB.yhalfwidth,
		             AABB.centroid.z-AABB.zhalfwidth,
		             AABB.centroid.z+AABB.zhalfwidth)); 
			}
			
			Misc.LogOutput(string.Format("total geometry triangles: {0}\ntotal boundingbox triangles: {1}\r\n", Geometry.TriangleCount, trianglecount));
		}
		
		//
		// Private methods below
		//
		
		// only gets called for non-leaf nodes
		private Plane3D FindSplittingPoint(MyList<int> tindex, int axisindex, out int up, out int down)
		{
			int trycounter;
			// Determine boundary in the axisindex direction (this we cut first)
			// Then take plane parallel to the perpendicular plane as split
			int i;
			double balance1;
			double balance2;
			double width;
			AxisAlignedBox3D locaab;
			// The plane starts through the centroid of this set's own box, perpendicular to the
			// chosen axis: 0 for x, 1 for y, anything else for z.
			GetCentroidAndAxisWidths(tindex,out locaab);
			if (axisindex == 0) width = 2 * locaab.xhalfwidth;
			else
				if (axisindex == 1) width = 2 * locaab.yhalfwidth;
				else width = 2 * locaab.zhalfwidth;
			// define normal n
			Vector3D normal;
			if (axisindex == 0) normal = new Vector3D(1, 0, 0);
				else if (axisindex == 1) normal = new Vector3D(0, 1, 0);
					else normal = new Vector3D(0,0,1);
			// define plane3d
			Plane3D tmpplane = new Plane3D(normal, locaab.centroid);
			tmpplane.Normalize();
			// 1d line
			normal.Multiply(width);
			Vector3D vtest1 = MyMath.Subtract(locaab.centroid,normal);
			Vector3D vtest2 = MyMath.Add(locaab.centroid, normal);
			// Orients the plane so its positive side faces the +axis direction, which is the side
			// Split sends to its first list.
			if (MyMath.DistancePV(tmpplane,vtest2) < 0) tmpplane.Invert();
			
			// count triangles up and down, adjust if needed
			trycounter=0;			
			// Both balances start at 0, so the first pass measures the centroid plane without
			// moving it.
			balance1 = 0;
			balance2 = 0;
			do
			{
				// Each correction halves the step before moving, shifting the plane into the
				// larger side. With width 8 and too many triangles above, the plane moves by 4,
				// then 2, then 1 along +axis.
				if (balance1 > balance_threshold)
				{
					normal.Multiply(0.5);
					tmpplane.PerformTransformation(Matrix4D.GetTranslation(normal));
				}
				else
					if (balance2 > balance_threshold)
					{
						normal.Multiply(0.5);
						tmpplane.PerformTransformation(Matrix4D.GetTranslation(MyMath.Multiply(-1, normal)));
					}
				up = 0;
				down = 0;
				for (i=0; i < tindex.Count; i++)
				{
					Triangle3D tmptriangle = Geometry.Triangle(tindex[i]);
					if (MyMath.DistancePV(tmpplane, tmptriangle.V1) >= 0 || MyMath.DistancePV(tmpplane, tmptriangle.V2) >= 0
				    	|| MyMath.DistancePV(tmpplane, tmptriangle.V3) >= 0) up = up + 1;
					if (MyMath.DistancePV(tmpplane, tmptriangle.V1) <= 0 || MyMath.DistancePV(tmpplane, tmptriangle.V2) <= 0
				    	|| MyMath.DistancePV(tmpplane, tmptriangle.V3) <= 0) down = down + 1;
				}
				// A triangle touching or crossing the plane counts on both sides, so up+down can
				// exceed tindex.Count while the two shares sum to 1. For example, up 7 and down 5
				// give 0.58 and 0.42. An empty set makes both 0/0, which is NaN, and the loop ends
				// after one pass.
				balance1 = ((double)up / (double)(up + down));
				balance2 = ((double)down/(double)(up + down));
				trycounter++;

			} while ((balance1 < balance_threshold || balance2 < balance_threshold) && trycounter < 16);
				
			// The counts from the last pass leave through up and down.
			return tmpplane;
		}

		// only gets called for non-leaf nodes
		// triangles on both sides of the plane go into each list
		private void Split(MyList<int> tindex, MyList<int> newtindex1, MyList<int> newtindex2, Plane3D plane)
		{
			// Only appends, and a triangle with a single vertex exactly on the plane goes into
			// both lists even if its other vertices are on one side.
			for (int i=0;i<tindex.Count;i++)
			{
				Triangle3D triangle=Geometry.Triangle(tindex[i]);
				if (MyMath.DistancePV(plane,triangle.V1)>=0 || MyMath.DistancePV(plane,triangle.V2)>=0
					|| MyMath.DistancePV(plane,triangle.V3)>=0 ) newtindex1.Add(tindex[i]);
				if (MyMath.DistancePV(plane,triangle.V1)<=0 || MyMath.DistancePV(plane,triangle.V2)<=0
					|| MyMath.DistancePV(plane,triangle.V3)<=0 ) newtindex2.Add(tindex[i]);
			}
		}

		/// <summary>
		/// Scans every triangle of the whole geometry, not only this node's list. A triangle with
		/// all three vertices inside AABB that is missing from triangleindex is logged along with
		/// the box and the list, then Misc.Exit is called.
		/// </summary>
		private void CheckIfTriangleFitsInsideAABBItActuallyIsInsideTriangleIndex()
		{
			// check if triangle fits in aab
			for (int i=0;i<Geometry.TriangleCount;i++)
			{
				Triangle3D trianglenew=Geometry.Triangle(i);
				if (MyMath.IsPointInsideAABox(AABB,trianglenew.V1) && MyMath.IsPointInsideAABox(AABB,trianglenew.V2) &&             
					MyMath.IsPointInsideAABox(AABB,trianglenew.V3) && !triangleindex.IsPresent(i))
				{
					Misc.LogOutput(string.Format("Fatal Error: v1,v2,v3 are inside AABB But: triangleindex.IsPresent({0}) == false\r\n",i));
					AABB.Print();
					trianglenew.Print();
					Misc.LogOutput(string.Format("triangleindex: {0}\r\n",triangleindex.Count));
					for (int j=0;j<triangleindex.Count;j++)
						Misc.LogOutput(string.Format("{0} ",triangleindex[j]));
					Misc.LogOutput("\r\n");
					Misc.Exit();
				}
			}
		}

		/// <summary>
		/// Reverse check: every listed triangle needs all three vertices inside AABB, else a fatal
		/// error. A null list, as on an inner node, passes.
		/// </summary>
		private void CheckIfAll3VerticesOfAllTrianglesAreInsideAABB()
		{
			if (triangleindex ==null) return;
			for (int i=0;i<triangleindex.Count;i++)
			{
				Triangle3D triangle=Geometry.Triangle(triangleindex[i]);
				if (!MyMath.IsPointInsideAABox(AABB,triangle.V1))
				{
					Misc.LogOutput("Fatal Error: MyMath.IsPointInsideAABox(AABB,v1,0) == false\r\n");
					AABB.Print();
					triangle.V1.Print();
					Misc.Exit();
				}
				if (!MyMath.IsPointInsideAABox(AABB,triangle.V2))
				{
					Misc.LogOutput("Fatal Error: MyMath.IsPointInsideAABox(AABB,v2,0) == false\r\n");
					AABB.Print();
					triangle.V2.Print();
					Misc.Exit();
				}
				if (!MyMath.IsPointInsideAABox(AABB,triangle.V3))
				{
					Misc.LogOutput("Fatal Error: MyMath.IsPointInsideAABox(AABB,v3,0) == false\r\n");
					AABB.Print();
					triangle.V3.Print();
					Misc.Exit();
				}
			}
		}
		
		/// <summary>
		/// Builds the box from the min and max of all vertices of the listed triangles: x values 2
		/// to 6 give centroid x 4 and half width 2 plus 1e-5. The ±1e7 start values mean
		/// coordinates must lie inside that range. An empty list gives centroid (0,0,0) with half
		/// widths of -1e7+1e-5.
		/// </summary>
		private void GetCentroidAndAxisWidths(MyList<int> tindex, out AxisAlignedBox3D aab)
		{
			// get minimum and maximum vertices from tindex -> create centroid
			int i;
			double maxx=-10000000;
			double maxy=-10000000;
			double maxz=-10000000;
			double minx=+10000000;
			double miny=+10000000;
			double minz=+10000000;
			for (i=0;i<tindex.Count;i++)
			{
				Triangle3D t=Geometry.Triangle(tindex[i]);
				if (t.V1.x<minx) minx=t.V1.x;
				if (t.V1.x>maxx) maxx=t.V1.x;
				if (t.V1.y<miny) miny=t.V1.y;
				if (t.V1.y>maxy) maxy=t.V1.y;
				if (t.V1.z<minz) minz=t.V1.z;
				if (t.V1.z>maxz) maxz=t.V1.z;
				if (t.V2.x<minx) minx=t.V2.x;
				if (t.V2.x>maxx) maxx=t.V2.x;
				if (t.V2.y<miny) miny=t.V2.y;
				if (t.V2.y>maxy) maxy=t.V2.y;
				if (t.V2.z<minz) minz=t.V2.z;
				if (t.V2.z>maxz) maxz=t.V2.z;
				if (t.V3.x<minx) minx=t.V3.x;
				if (t.V3.x>maxx) maxx=t.V3.x;
				if (t.V3.y<miny) miny=t.V3.y;
				if (t.V3.y>maxy) maxy=t.V3.y;
				if (t.V3.z<minz) minz=t.V3.z;
				if (t.V3.z>maxz) maxz=t.V3.z;
			}
			aab=new AxisAlignedBox3D();
			aab.centroid=new Vector3D((maxx+minx)/2,(maxy+miny)/2,(maxz+minz)/2);
			// the +1e-5 is to be sure that we enclose the triangle
			aab.xhalfwidth=MyMath.Max(aab.centroid.x-minx,maxx-aab.centroid.x);
            aab.yhalfwidth=MyMath.Max(aab.centroid.y-miny,maxy-aab.centroid.y);
            aab.zhalfwidth=MyMath.Max(aab.centroid.z-minz,maxz-aab.centroid.z);
            aab.xhalfwidth += 1e-5;
            aab.yhalfwidth += 1e-5;
            aab.zhalfwidth += 1e-5;
		}
		
		/// <summary>
		/// Same search as IsPointOnGeometry3D, used for the children.
		/// </summary>
		private bool IsPointOnGeometry3D_Recursive(Vector3D point, out int tindex)
		{
			int i;
			tindex=-1;
			if (!MyMath.IsPointInsideAABox(AABB,point)) return false;
			
			// now check if the point lies in one of the children (if any)
			if (BBChild!=null)
			{
				for ( i=0;i<8;i++)
					if (BBChild[i].IsPointOnGeometry3D_Recursive(point,out tindex))
						return true;
			}
			else
			{
				for ( i=0;i<triangleindex.Count;i++)
				{
					if (MyMath.IsPointInsideTriangle(Geometry.Triangle(triangleindex[i]),point))
					{
						tindex=triangleindex[i];
						return true;
					}
				}
			}
			return false;
		}

		// this gets all geometry intercepts of the line and stores them in list intersection
		private void GetAllIntersectionsLineGeometry3D_Recursive(Line3D line, MyList<Vector3D> intersection)
		{
			// Appends into the caller's list instead of creating one, so all leaves fill a single
			// result.
			int i;
			// check line against aab, if no intersection, abort
			if (!MyMath.DoesLineIntersectAABox(line,AABB)) return;
			
			// now check if the line intersects one of the children (if any)
			Vector3D newintersection;
			if (BBChild!=null)
			{
				for (i=0;i<8;i++)
					BBChild[i].GetAllIntersectionsLineGeometry3D_Recursive(line,intersection);
			}
			else
			{
				for (i=0;i<triangleindex.Count;i++)
				{
					if (MyMath.IntersectionTL(Geometry.Triangle(triangleindex[i]),line,out newintersection))
					{
						intersection.Add(newintersection);
					}
				}
			}
		}

		/// <summary>
		/// Public, so callers may gather into a list they already hold; IsPresent skips entries
		/// already there.
		/// </summary>
		public void GetNeighbourAtEdge_Recursive(int tindex, int edgenumber, MyList<int> neighbour)
		{
			bool DEBUG_PRINT=false;

			int i;

			Vector3D vtest1=null;
			Vector3D vtest2=null;

			if (DEBUG_PRINT) Misc.LogOutput(string.Format("GetNeighbourAtEdge: {0}, {1}\r\n",tindex,edgenumber));
			
			Triangle3D triangle=Geometry.Triangle(tindex);
			// Sets the shared MyMath.MMP box-test precision to 0.0 and does not restore it, so the
			// value stays 0.0 after this call for anything that reads it later.
			MyMath.MMP.precisionIsPointInsideAABox=0.0;
			if (edgenumber==0)
			{
				// A leaf can hold a neighbour across this edge only if its box contains both edge
				// vertices, so other branches are skipped.
				if (!MyMath.IsPointInsideAABox(AABB,triangle.V1)) return;
				if (!MyMath.IsPointInsideAABox(AABB,triangle.V2)) return;
			}
			else
			if (edgenumber==1)
			{
				if (!MyMath.IsPointInsideAABox(AABB,triangle.V2)) return;
				if (!MyMath.IsPointInsideAABox(AABB,triangle.V3)) return;
			}
			else
			if (edgenumber==2)
			{
				if (!MyMath.IsPointInsideAABox(AABB,triangle.V3)) return;
				if (!MyMath.IsPointInsideAABox(AABB,triangle.V1)) return;
			}
			else
			{
				Misc.LogOutput("Fatal Error: GetNeighbourAtEdge() 1: edgenumber is not 0,1 or 2\r\n");
				Misc.Exit();
			}
			
			if (BBChild!=null)
			{
				for (i=0;i<8;i++)
				{
					BBChild[i].GetNeighbourAtEdge_Recursive(tindex,edgenumber,neighbour);
				}
			}
			else
			{
				if (DEBUG_PRINT) Misc.LogOutput("no children boxes\r\n");
				for (i=0;i<triangleindex.Count;i++)
				{
					// The triangle itself is skipped, so it is never reported as its own
					// neighbour.
					if (triangleindex[i]==tindex) continue;				
					Triangle3D trianglenew=Geometry.Triangle(triangleindex[i]);
					if (edgenumber == 0) // 0 1 2
					{
						// take two vertices and create two new vertices
						vtest1=new Vector3D(triangle.V1);
						vtest2=new Vector3D(triangle.V2);
					}
						else if (edgenumber == 1)
						{
							vtest1=new Vector3D(triangle.V2);
							vtest2=new Vector3D(triangle.V3);
						}
						else if (edgenumber == 2)
						{
							vtest1=new Vector3D(triangle.V3);
							vtest2=new Vector3D(triangle.V1);
						}
						else
						{
							Misc.LogOutput("Fatal Error: GetNeighbourAtEdge() 2: edgenumber is not 0,1 or 2\r\n");
							Misc.Exit();
						}

					if (DEBUG_PRINT)
					{
							Misc.LogOutput("vtest1, vtest2\r\n");
							vtest1.Print();
							vtest2.Print();
							Misc.LogOutput("v4, triangle2.V2, triangle2.V3\r\n");
							trianglenew.Print();
					}
					// Each of the other triangle's three edges is compared with the probe edge in
					// both directions, so neighbours with opposite winding match too. If the probe
					// edge is (a,b), a triangle whose V3,V1 are b,a matches.
					if ((trianglenew.V1.Equals(vtest1) && trianglenew.V2.Equals(vtest2)) || (trianglenew.V2.Equals(vtest1) && trianglenew.V1.Equals(vtest2)))
					{
						// IsPresent keeps a triangle filed in several leaves from being listed
						// twice.
						if (!neighbour.IsPresent(triangleindex[i])) neighbour.Add(triangleindex[i]);
					}
					if ((trianglenew.V2.Equals(vtest1) && trianglenew.V3.Equals(vtest2)) || (trianglenew.V3.Equals(vtest1) && trianglenew.V2.Equals(vtest2)))
					{
						if (!neighbour.IsPresent(triangleindex[i])) neighbour.Add(triangleindex[i]);
					}
					if ((trianglenew.V3.Equals(vtest1) && trianglenew.V1.Equals(vtest2)) || (trianglenew.V1.Equals(vtest1) && trianglenew.V3.Equals(vtest2)))
					{
						if (!neighbour.IsPresent(triangleindex[i])) neighbour.Add(triangleindex[i]);
					}
				}					
			}
		}
		
		public void GetAllTrianglesWithVertex_Recursive(Vector3D vertex, MyList<int> tset)
		{
			bool DEBUG_PRINT=false;
			int i;
			
			// not an explicit check on vertex == V1 or vertex == V2 or vertex == V3!
			if (DEBUG_PRINT) Misc.LogOutput("GetAllTrianglesWithVertex()\r\n");
			// Only leaves whose box contains vertex are searched.
			if (!MyMath.IsPointInsideAABox(AABB,vertex)) return;
			
			if (BBChild!=null)
			{
				for (i=0;i<8;i++)
				{
					BBChild[i].GetAllTrianglesWithVertex_Recursive(vertex,tset);
				}
			}
			else
			{
				if (DEBUG_PRINT) Misc.LogOutput("no children boxes\r\n");
				for (i=0;i<triangleindex.Count;i++)
				{
					Triangle3D trianglenew=Geometry.Triangle(triangleindex[i]);
					if (trianglenew.V1.Equals(vertex) || trianglenew.V2.Equals(vertex) || trianglenew.V3.Equals(vertex))
					{
						if (!tset.IsPresent(triangleindex[i])) tset.Add(triangleindex[i]);
					}
				}
			}
		}
		
		public void GetAllTrianglesWithTwoVertices_Recursive(Vector3D vertex1, Vector3D vertex2, MyList<int> tset)
		{
			bool DEBUG_PRINT=false;
			int i;
			
            if (DEBUG_PRINT) Misc.LogOutput("GetAllTrianglesWithTwoVertices()\r\n");
			// Both points must lie in the box, so only leaves that hold the whole edge are
			// searched.
			if (!MyMath.IsPointInsideAABox(AABB,vertex1)) return;
			if (!MyMath.IsPointInsideAABox(AABB,vertex2)) return;
			if (BBChild!=null)
			{
				for (i=0;i<8;i++)
				{
					BBChild[i].GetAllTrianglesWithTwoVertices_Recursive(vertex1, vertex2,tset);
				}
			}
			else
			{
				if (DEBUG_PRINT) Misc.LogOutput("no children boxes\r\n");
				for (i=0;i<triangleindex.Count;i++)
				{
					Triangle3D trianglenew=Geometry.Triangle(triangleindex[i]);
					if ((trianglenew.V1.Equals(vertex1) && trianglenew.V2.Equals(vertex2)) ||
					    (trianglenew.V2.Equals(vertex1) && trianglenew.V1.Equals(vertex2)))
					{
						if (!tset.IsPresent(triangleindex[i])) tset.Add(triangleindex[i]);
					}
					if ((trianglenew.V2.Equals(vertex1) && trianglenew.V3.Equals(vertex2)) ||
					    (trianglenew.V3.Equals(vertex1) && trianglenew.V2.Equals(vertex2)))
					{
						if (!tset.IsPresent(triangleindex[i])) tset.Add(triangleindex[i]);
					}
					if ((trianglenew.V3.Equals(vertex1) && trianglenew.V1.Equals(vertex2)) ||
					    (trianglenew.V1.Equals(vertex1) && trianglenew.V3.Equals(vertex2)))
					{
						if (!tset.IsPresent(triangleindex[i])) tset.Add(triangleindex[i]);
					}
				}
			}
		}
		
		// 
		// Print
		//
		// for debugging print all aabb and all triangles inside them
		// return trianglecount
		private int Print(int level)
		{
			// Depth rises by one per level below the node that started printing. The return value
			// is the sum of leaf list lengths below this node.
			int i;
			int trianglecount=0;
			if (BBChild!=null)
			{
				for (i=0;i<8;i++)
				{
					trianglecount+=BBChild[i].Print(level+1);
				}				
			}
			else
			{
				trianglecount=triangleindex.Count;
				Misc.LogOutput(string.Format("depth {0}: bbcount = {1}, tcount = {2}\r\n({3},{4}) ({5},{6}) ({7},{8})\r\n\r\n",level,8,triangleindex.Count,
		             AABB.centroid.x-AABB.xhalfwidth,
		             AABB.centroid.x+AABB.xhalfwidth,
		             AABB.centroid.y-AABB.yhalfwidth,
		             AABB.centroid.y+AABB.yhalfwidth,
		             AABB.centroid.z-AABB.zhalfwidth,
		             AABB.centroid.z+AABB.zhalfwidth)); 
			}
			return trianglecount;
		}
	}
}
