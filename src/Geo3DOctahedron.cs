/*
 * Builds an octahedron centred on the origin with six vertices at plus and minus length/2 on each
 * axis. Eight triangles each take one vertex from each axis pair plus their own face value, and
 * all texture coordinates are (0,0).
 */
namespace MyGame {
	class Geo3DOctahedron : Geometry3D
			{

		double length;
		
		/// <summary>
		/// Both shorter constructors pass 0 for all eight face values; this one also uses length
		/// 1.0.
		/// </summary>
		public Geo3DOctahedron() : this (1.0,0,0,0,0,0,0,0,0) {
			
		}
				
		public Geo3DOctahedron(double size) : this(size,0,0,0,0,0,0,0,0) {
			
		}
		
		public Geo3DOctahedron(double new_length,
				int face0,
				int face1,
				int face2,
				int face3,
				int face4,
				int face5,
				int face6,
				int face7)
				{
			Vector2D t=new Vector2D(0.0,0.0);
			Vector3D v;
			
			length=new_length;
						
			// Vertex indices 0 to 5 are +x, −x, +y, −y, +z, −z in that order, and the triangles
			// below use these numbers.
			v=new Vector3D();
			v.x=length/2;
			v.y=0.0;
			v.z=0.0;
			AddVertex(v);
			
			v=new Vector3D();
			v.x=-length/2;
			v.y=0.0;
			v.z=0.0;
			AddVertex(v);
			
			v=new Vector3D();
			v.x=0.0;
			v.y=length/2;
			v.z=0.0;
			AddVertex(v);
			
			v=new Vector3D();
			v.x=0.0;
			v.y=-length/2;
			v.z=0.0;
			AddVertex(v);
			
			v=new Vector3D();
			v.x=0.0;
			v.y=0.0;
			v.z=length/2;
			AddVertex(v);
			
			v=new Vector3D();
			v.x=0;
			v.y=0.0;
			v.z=-length/2;
			AddVertex(v);
			
			// Each triangle is wound so that (b−a)×(c−a) points away from the origin; for vertices
			// 0, 2, 4 and h = length/2 this gives (h², h², h²).
			AddTriangle(0,5,2,face0,t,t,t);
			AddTriangle(0,2,4,face1,t,t,t);
			AddTriangle(1,2,5,face2,t,t,t);
			AddTriangle(1,4,2,face3,t,t,t);
			AddTriangle(0,3,5,face4,t,t,t);
			AddTriangle(0,4,3,face5,t,t,t);
			AddTriangle(1,5,3,face6,t,t,t);
			AddTriangle(1,3,4,face7,t,t,t);

			SetBoundingBox();
			SetMesh();
		}		
	}
}
