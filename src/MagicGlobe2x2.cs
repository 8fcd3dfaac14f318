/*
 * Sets up a sphere puzzle whose surface carries one texture. Each of the two material sets has an
 * entry given textureindex, spherical texture coordinates are computed on a triangle patch, and
 * every triangle is set to attribute index 1. Unlike the other puzzle constructors here, it does
 * not call InitRemoveCubies or InitStickers.
 */
namespace MyGame {
	using Microsoft.Xna.Framework;
	class MagicGlobe2x2 : MagicPuzzle {
		public MagicGlobe2x2(int textureindex) {
			int Layerindex;
			int i;
			MyList<int> tl;
			InitializationSet initset=new InitializationSet(15);
			initset.symmetrySet=InitializationSet.SymmetrySet.Cube;
			initset.SliceCount=1;
			initset.Kind[0]=0;initset.Value[0]=180;
			initset.RimWidth=0.03;
			initset.StickerHeight=0.01;
			initset.EraseDiameter=0.15;
			initset.solvecriterium=InitializationSet.SolveCriterium.FullShape;
			initset.mouseinterface=InitializationSet.MouseInterface.SwipeLayer;

			Geometry3D geo = new Geo3DSphere(1.0,32,16);
			geo.AddMaterial(0,new Material(new Color(0,0,0),new Color(50,50,50),Color.White));
			Material mat = new Material(new Color(100,0,0),Color.Black,Color.Black);
			mat.textureindex = textureindex;
			geo.AddMaterial(0,mat);	
			// Texture coordinates are assigned to the triangles the patch call returns, before
			// SetMesh runs.
			geo.GetTrianglePatch(0,out tl,1.0);
			geo.SetSphericalTextureCoordinatesForTriangleSet(tl,new Vector3D(0.0,0.0,0.0),new Vector3D(0.0,0.0,1.0),new Vector3D(1.0,0.0,0.0),1.0,true);
			geo.AddMaterial(0,new Material(new Color(100,0,0),Color.Red,Color.Black));	
			
			geo.AddMaterial(1,new Material(Color.Black,new Color(100,100,100),Color.White));	
			mat = new Material(new Color(100,0,0),new Color(0,0,255),Color.Black);
			mat.textureindex = textureindex;
			geo.AddMaterial(1,mat);
			// Every triangle gets attribute index 1, which in both sets is the entry given
			// textureindex.
			for (i = 0;i < geo.TriangleCount;i++) geo.SetTriangleAttributeIndex(i,1);

			geo.SetMesh();

			InitVariables(geo);
			InitLayers(initset,out Layerindex);
			InitCompartmentsAndLayers(initset);
			InitCreateMagicCubies();
		}
	}

	
}
