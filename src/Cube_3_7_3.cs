namespace MyGame
{
	/// <summary>
	/// Cube-symmetry puzzle with three cut sets, one each of Kind 0, 1 and 2.
	/// </summary>
	class Cube_3_7_3 : MagicPuzzle
	{

		#region Constructor

		public Cube_3_7_3()
			: base()
		{
			// Filled by InitLayers. Nothing later in this constructor reads it.
			int MaxSliceIndex;

			//Master Revcube - anylength
			InitializationSet initializationset = new InitializationSet(15);
			initializationset.symmetrySet = InitializationSet.SymmetrySet.Cube;


			//3 sets of cuts
			initializationset.SliceCount = 3; // number of sets of cuts
			initializationset.Kind[0] = 0; // cut type Wall, Vertex, Edge, Orth, See: LayerData with ENUM_CutPlanes
			// Index 0 and index 2 share the value 120 but have different kinds, so they are
			// different cut sets.
			initializationset.Value[0] = 120; // the Value is the cutting plane belt, 72 corresponds to 36 degrees since the rotation axes of Vert layers and turn by 36 degrees
			initializationset.Kind[1] = 1; // cut type Wall, Vertex, Edge, Orth, See: LayerData with ENUM_CutPlanes
			initializationset.Value[1] = 160; // the Value is the cutting plane belt, 72 corresponds to 36 degrees since the rotation axes of Vert layers and turn by 36 degrees
			initializationset.Kind[2] = 2; // cut type Wall, Vertex, Edge, Orth, See: LayerData with ENUM_CutPlanes
			// The Kind 2 set is at index 2. The first two sets match Cube_3_4_6.
			initializationset.Value[2] = 120; // the Value is the cutting plane belt, 72 corresponds to 36 degrees since the rotation axes of Vert layers and turn by 36 degrees

			//the usual suspects
			initializationset.RimWidth = 0.03;
			initializationset.StickerHeight = 0.01;
			initializationset.EraseDiameter = 0.15;
			initializationset.StickerSizeThreshold = 0.01;

			// mouseinterface is not set, so it keeps the default from InitializationSet(15).
			initializationset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;



			// A unit cube. Face numbers 1 to 6 pair with material entries 1 to 6.
			Geometry3D geometry = new Geo3DBox(1.0f, 1.0f, 1.0f, 1, 2, 3, 4, 5, 6);
			// Set 0 has 7 entries, colour indices 0 to 6. Only entry 0 uses white.
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
			 // Set 1 differs from set 0 only at entry 0, which uses highcolor[0].
			 geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
			// Runs after both material sets are complete.
			geometry.SetMesh();
			// Same Init order as the other puzzle classes.
			InitVariables(geometry);
			InitLayers(initializationset, out MaxSliceIndex);

			InitRemoveCubies (initializationset.EraseDiameter, initializationset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationset);
			InitCreateMagicCubies();
			InitStickers(initializationset);
		}

		#endregion

	}
}
