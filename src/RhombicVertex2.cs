/*
 * Sets up a cube-symmetric puzzle on a rhombic dodecahedron with twelve face values and
 * thirteen-entry material sets. It then runs the same six MagicPuzzle initialisation calls, in the
 * same order, as the other sticker puzzles.
 */
namespace MyGame {
	using Microsoft.Xna.Framework;
	
	class RhombicVertex2 : MagicPuzzle {
		public RhombicVertex2() {
			int Layerindex;
			InitializationSet initset=new InitializationSet(15);
			initset.symmetrySet=InitializationSet.SymmetrySet.Cube;
			initset.SliceCount=1;
			// Slice 0 is the only one configured, with Kind 1 and Value 150.
			initset.Kind[0]=1;initset.Value[0]=150;
			initset.RimWidth=0.03;
			initset.StickerHeight=0.01;
			initset.EraseDiameter=0.15;
			initset.StickerSizeThreshold=0.01;
			// mouseinterface is never set in this constructor, so the value InitializationSet
			// starts with is what gets passed on.
			initset.solvecriterium=InitializationSet.SolveCriterium.FlatColorTexture;
			
			// Face values 1 to 12 are the same numbers as material entries 1 to 12 below.
			Geometry3D geo = new Geo3DRhombicDodecahedron(1.0,
						1,2,3,4,5,6,7,8,9,10,11,12);
						
			// Set 0 has entries 0 to 12 from Misc.GetAmbientColor(k) and Misc.color[k]; only entry
			// 0 uses White as its third colour.
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(0),Misc.color[0],Color.White));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(1),Misc.color[1],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(2),Misc.color[2],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(3),Misc.color[3],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(4),Misc.color[4],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(5),Misc.color[5],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(6),Misc.color[6],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(7),Misc.color[7],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(8),Misc.color[8],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(9),Misc.color[9],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(10),Misc.color[10],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(11),Misc.color[11],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(12),Misc.color[12],Color.Black));	
			
			// Set 1 matches set 0 except entry 0, which takes Misc.highcolor[0].
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(0),Misc.highcolor[0],Color.White));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(1),Misc.color[1],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(2),Misc.color[2],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(3),Misc.color[3],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(4),Misc.color[4],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(5),Misc.color[5],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(6),Misc.color[6],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(7),Misc.color[7],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(8),Misc.color[8],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(9),Misc.color[9],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(10),Misc.color[10],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(11),Misc.color[11],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(12),Misc.color[12],Color.Black));	

			// Called after all materials are in place and before the geometry goes to
			// InitVariables.
			geo.SetMesh();

			InitVariables(geo);
			InitLayers(initset,out Layerindex);
			// InitRemoveCubies gets EraseDiameter and StickerSizeThreshold from initset, both set
			// above.
			InitRemoveCubies(initset.EraseDiameter,initset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initset);
			InitCreateMagicCubies();
			InitStickers(initset);
		}
	}
}
