/*
 * Builds an octahedral puzzle in its constructor: it fills an InitializationSet with octahedron
 * symmetry and one edge-kind cut set, creates an octahedron with two nine-entry material sets, and
 * then runs the MagicPuzzle Init calls in the same order as the other puzzle classes here.
 */
namespace MyGame
{
	class Octa_4_3_3 : MagicPuzzle
	{

		#region Constructor

		public Octa_4_3_3()
			: base()
		{
			int MaxSliceIndex;

			//An odd shaped octahedron with 8,6,12 Pieces. rainbow octakd
			InitializationSet initializationset = new InitializationSet(15);
			initializationset.symmetrySet = InitializationSet.SymmetrySet.Octahedron;

			//edge layers
			initializationset.SliceCount = 1; // number of sets of cuts
			// Kind 2 matches Dodeca_1_4_5, but Value here is 180 rather than 58; SliceCount 1
			// means only entry 0 is filled.
			initializationset.Kind[0] = 2; // cut type Wall, Vertex, Edge, Orth, See: LayerData with ENUM_CutPlanes
			initializationset.Value[0] = 180; // the Value is the cutting plane belt, 72 corresponds to 36 degrees since the rotation axes of Vert layers and turn by 36 degrees

			//the usual
			initializationset.RimWidth = 0.03;
			initializationset.StickerHeight = 0.01;
			initializationset.EraseDiameter = 0.15;
			initializationset.StickerSizeThreshold = 0.01;

			initializationset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			// ClickLayer input, as in both dodecahedral classes.
			initializationset.mouseinterface = InitializationSet.MouseInterface.ClickLayer;


			// Size 1.0f with trailing numbers 1 to 8, so each material set below holds nine
			// entries, indices 0 to 8.
			Geometry3D geometry = new Geo3DOctahedron(1.0f, 1, 2, 3, 4, 5, 6, 7, 8);
			// Set 0: index 0 pairs with White, indices 1 to 8 with Black, each built from
			// Misc.GetAmbientColor(i) and Misc.color[i].
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(7), Misc.color[7], Microsoft.Xna.Framework.Color.Black));geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(8), Misc.color[8], Microsoft.Xna.Framework.Color.Black));
			 // Set 1 differs from set 0 only in entry 0, which takes Misc.highcolor[0].
			 geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(7), Misc.color[7], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(8), Misc.color[8], Microsoft.Xna.Framework.Color.Black));
geometry.SetMesh();
InitVariables(geometry);
			InitLayers(initializationset, out MaxSliceIndex);

			// The removal step receives EraseDiameter 0.15 and StickerSizeThreshold 0.01 directly,
			// before compartments, magic cubies and stickers are set up from the same
			// initializationset.
			InitRemoveCubies(initializationset.EraseDiameter, initializationset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationset);
			InitCreateMagicCubies();
			InitStickers(initializationset);
		}

		#endregion

	}
}
