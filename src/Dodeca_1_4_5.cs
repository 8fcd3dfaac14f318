/*
 * Builds a dodecahedral puzzle with a single edge-kind cut set in its constructor: it fills an
 * InitializationSet, creates a dodecahedron of size 2.0f with two thirteen-entry material sets,
 * and passes them through the MagicPuzzle Init calls in the same order every puzzle class here
 * uses. Apart from Kind and Value it is identical to Dodeca_1_1_7.
 */
namespace MyGame
{
	class Dodeca_1_4_5 : MagicPuzzle
	{

		#region Constructor

		public Dodeca_1_4_5()
			: base()
		{
			int MaxSliceIndex;

			//Master kilominx
			InitializationSet initializationset = new InitializationSet(15);
			// Dodecahedron symmetry goes with the Geo3DDodecahedron created below, as in
			// Dodeca_1_1_7.
			initializationset.symmetrySet = InitializationSet.SymmetrySet.Dodecahedron;

			//Rainbow, Kind = face
			initializationset.SliceCount = 1; // number of sets of cuts
			// Against Dodeca_1_1_7 only this pair changes: Kind 2 instead of 0 and Value 58
			// instead of 180; 58 is the smallest Value any puzzle class here passes.
			initializationset.Kind[0] = 2; // cut type Wall, Vertex, Edge, Orth, See: LayerData with ENUM_CutPlanes
			initializationset.Value[0] = 58; // the Value is the cutting plane belt, 

			//The rest should make no difference, but if it does, try with default value first.
			initializationset.RimWidth = 0.03;
			initializationset.StickerHeight = 0.01;
			initializationset.EraseDiameter = 0.15;
			initializationset.StickerSizeThreshold = 0.01;

			initializationset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			// ClickLayer is assigned explicitly; classes that skip this line keep whatever
			// InitializationSet holds.
			initializationset.mouseinterface = InitializationSet.MouseInterface.ClickLayer;

			// Twelve trailing numbers, 1 to 12, line up with material indices 1 to 12 below; index
			// 0 is the extra entry.
			Geometry3D geometry = new Geo3DDodecahedron(2.0f, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
			// Thirteen materials in set 0, one per index 0 to 12; only index 0 takes White as its
			// third color.
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(7), Misc.color[7], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(8), Misc.color[8], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(9), Misc.color[9], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(10), Misc.color[10], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(11), Misc.color[11], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(12), Misc.color[12], Microsoft.Xna.Framework.Color.Black));
			 // Set 1 copies set 0 except entry 0, which uses Misc.highcolor[0] in place of
			 // Misc.color[0].
			 geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(7), Misc.color[7], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(8), Misc.color[8], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(9), Misc.color[9], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(10), Misc.color[10], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(11), Misc.color[11], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(12), Misc.color[12], Microsoft.Xna.Framework.Color.Black));
geometry.SetMesh();
InitVariables(geometry);
			// InitLayers comes after InitVariables has the meshed geometry and writes
			// MaxSliceIndex through its out parameter.
			InitLayers(initializationset, out MaxSliceIndex);

			// The cuby removal step takes the two size values from the set, while the next calls
			// work on compartments, magic cubies and stickers in that order.
			InitRemoveCubies(initializationset.EraseDiameter, initializationset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationset);
			InitCreateMagicCubies();
			InitStickers(initializationset);
		}
		
		#endregion
	}
}
