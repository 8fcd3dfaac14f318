/*
 * Sets up a dodecahedron puzzle with twelve face values and thirteen-entry material sets. It then
 * runs the MagicPuzzle initialisation calls in order: variables, layers, cubie removal,
 * compartments and layers, cubie creation, stickers.
 */
namespace MyGame {
	using Microsoft.Xna.Framework;
	class MegaMinx : MagicPuzzle {
		public MegaMinx() {
			int Layerindex;
			InitializationSet initset=new InitializationSet(15);
			initset.symmetrySet=InitializationSet.SymmetrySet.Dodecahedron;
			initset.SliceCount=1;
			initset.Kind[0]=0;initset.Value[0]=63;
			initset.RimWidth=0.03;
			initset.StickerHeight=0.01;
			initset.EraseDiameter=0.15;
			// Set here and passed to InitRemoveCubies together with EraseDiameter.
			initset.StickerSizeThreshold=0.01;
			initset.solvecriterium=InitializationSet.SolveCriterium.FlatColorTexture;
			// Chooses click-based layer control, a value carried along with initset.
			initset.mouseinterface=InitializationSet.MouseInterface.ClickLayer;
			
			// Face values 1 to 12 are the same numbers as material entries 1 to 12 below, and
			// entry 0 is also registered in each set.
			Geometry3D geo = new Geo3DDodecahedron(2.0,
						1,2,3,4,5,6,7,8,9,10,11,12);
						
			// Set 0 has entries 0 to 12, each built from Misc.GetAmbientColor(k) and
			// Misc.color[k], with a White third colour for entry 0 and Black for the others.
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
			
			// Set 1 matches set 0 entry for entry except entry 0, which uses Misc.highcolor[0].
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

			// SetMesh runs after all 26 materials are added and before InitVariables takes the
			// geometry.
			geo.SetMesh();

			InitVariables(geo);
			InitLayers(initset,out Layerindex);
			// The erase diameter and size threshold set above are passed on here by value.
			InitRemoveCubies(initset.EraseDiameter,initset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initset);
			InitCreateMagicCubies();
			InitStickers(initset);
		}
	}
}
