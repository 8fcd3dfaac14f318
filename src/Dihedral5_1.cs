/*
 * Sets up a puzzle on a five-sided dihedral body. It fills an InitializationSet, builds a
 * Geo3DDihedral with two material sets, and passes both through the MagicPuzzle initialisation
 * calls in a fixed order. The geometry has all materials added and SetMesh called before
 * InitVariables receives it. The initset, or values from it, then feed the later calls.
 */
namespace MyGame {
	using Microsoft.Xna.Framework;
	class Dihedral5_1 : MagicPuzzle {
		public Dihedral5_1() {
			int Layerindex;
			// Only slice index 0 is given Kind and Value, matching SliceCount 1.
			InitializationSet initset=new InitializationSet(15);
			initset.symmetrySet=InitializationSet.SymmetrySet.Dihedral;
			initset.DihedralSideCount=5;
			initset.SliceCount=1;
			initset.Kind[0]=1;initset.Value[0]=180;
			initset.RimWidth=0.03;
			initset.StickerHeight=0.01;
			initset.EraseDiameter=0.15;
			initset.StickerSizeThreshold=0.01;
			initset.solvecriterium=InitializationSet.SolveCriterium.FlatColorTexture;
			initset.mouseinterface=InitializationSet.MouseInterface.ClickLayer;
			// Marks this puzzle as not shape-shifting, a value passed on with initset.
			initset.IsShapeShiftingPuzzle=false;
			
			// The 5 here repeats DihedralSideCount above; 0.5 is passed to the geometry as given.
			Geometry3D geo = new Geo3DDihedral(5,0.5);
						
			// Set 0 receives 17 entries, 0 to 16, each built from Misc.GetAmbientColor(k) and
			// Misc.color[k]. Only entry 0 has White as its third colour; the rest use Black.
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
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(13),Misc.color[13],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(14),Misc.color[14],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(15),Misc.color[15],Color.Black));	
			geo.AddMaterial(0,new Material(Misc.GetAmbientColor(16),Misc.color[16],Color.Black));	
			
			// Set 1 repeats set 0 entry for entry, except that entry 0 takes Misc.highcolor[0]
			// instead of Misc.color[0], so the two sets differ only in that first entry.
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
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(13),Misc.color[13],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(14),Misc.color[14],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(15),Misc.color[15],Color.Black));	
			geo.AddMaterial(1,new Material(Misc.GetAmbientColor(16),Misc.color[16],Color.Black));	

			// Called once every material is added and before the geometry is handed on.
			geo.SetMesh();

			InitVariables(geo);
			// Layerindex receives InitLayers' out value.
			InitLayers(initset,out Layerindex);
			// Erase diameter and sticker size threshold come straight from initset; the other
			// calls take initset itself or nothing.
			InitRemoveCubies(initset.EraseDiameter,initset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initset);
			InitCreateMagicCubies();
			InitStickers(initset);
		}
	}
}
