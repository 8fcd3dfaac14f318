/*
 * Sets up a cube-symmetric puzzle on a unit box with seven-entry material sets, then runs the
 * MagicPuzzle initialisation calls from InitVariables through InitStickers in order.
 */
namespace MyGame {
	using Microsoft.Xna.Framework;
	class DinoCube : MagicPuzzle {
		public DinoCube() {
			int Layerindex;
			InitializationSet initset=new InitializationSet(15);
			initset.symmetrySet=InitializationSet.SymmetrySet.Cube;
			initset.SliceCount=1;
			initset.Kind[0]=1;initset.Value[0]=120;
			initset.RimWidth=0.03;
			initset.StickerHeight=0.01;
			initset.EraseDiameter=0.15;
			initset.solvecriterium=InitializationSet.SolveCriterium.FlatColorTexture;
			
			// The trailing values 1 to 6 are the same numbers as material entries 1 to 6
			// registered below.
			Geometry3D geo = new Geo3DBox(1.0,1.0,1.0,
						1,2,3,4,5,6);
						
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(0),Misc.color[0],Color.White));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(1),Misc.color[1],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(2),Misc.color[2],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(3),Misc.color[3],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(4),Misc.color[4],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(5),Misc.color[5],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(6),Misc.color[6],Color.Black));	
			
			// Set 1 differs from set 0 only in entry 0, which uses Misc.highcolor[0].
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(0),Misc.highcolor[0],Color.White));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(1),Misc.color[1],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(2),Misc.color[2],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(3),Misc.color[3],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(4),Misc.color[4],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(5),Misc.color[5],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(6),Misc.color[6],Color.Black));	

			// SetMesh follows the last material and comes before InitVariables.
			geo.SetMesh();

			InitVariables(geo);
			InitLayers(initset,out Layerindex);
			// StickerSizeThreshold is never set in this constructor, so the value passed here is
			// whatever InitializationSet starts with.
			InitRemoveCubies(initset.EraseDiameter,initset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initset);
			InitCreateMagicCubies();
			InitStickers(initset);
		}
	}
}
