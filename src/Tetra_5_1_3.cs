/*
 * Builds a tetrahedral puzzle in its constructor with one wall-kind cut set, a tetrahedron of size
 * 1.0f and two five-entry material sets, then runs the shared MagicPuzzle Init sequence. It
 * assigns neither mouseinterface nor IsShapeShiftingPuzzle, so both keep what InitializationSet
 * holds.
 */
namespace MyGame
{
	class Tetra_5_1_3 : MagicPuzzle
	{

		#region Constructor

		public Tetra_5_1_3()
			: base()
		{
			int MaxSliceIndex;

			//Master Pyramorphix
			InitializationSet initializationset = new InitializationSet(15);
			initializationset.symmetrySet = InitializationSet.SymmetrySet.Tetrahedron;

			//wall cuts
			initializationset.SliceCount = 1; // number of sets of cuts
			initializationset.Kind[0] = 0; // cut type Wall, Vertex, Edge, Orth, See: LayerData with ENUM_CutPlanes
			// Value 240 is the largest any puzzle class here passes; the others range from 58 to
			// 180.
			initializationset.Value[0] = 240; // the Value is the cutting plane belt, 72 corresponds to 36 degrees since the rotation axes of Vert layers and turn by 36 degrees


			//the usual
			initializationset.RimWidth = 0.03;
			initializationset.StickerHeight = 0.01;
			initializationset.EraseDiameter = 0.15;
			initializationset.StickerSizeThreshold = 0.01;

			initializationset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

			// Four trailing numbers, 1 to 4, so each material set below has five entries, indices
			// 0 to 4.
			Geometry3D geometry = new Geo3DTetrahedron(1.0f, 1, 2, 3, 4);
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
			 // Set 1 repeats set 0 except entry 0, which uses Misc.highcolor[0].
			 geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
geometry.SetMesh();
InitVariables(geometry);
			InitLayers(initializationset, out MaxSliceIndex);

			// Removal, compartment, magic cuby and sticker setup follow in the same order as every
			// other puzzle constructor here.
			InitRemoveCubies(initializationset.EraseDiameter, initializationset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationset);
			InitCreateMagicCubies();
			InitStickers(initializationset);
		}

		#endregion

	}
}
