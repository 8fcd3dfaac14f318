/*
 * Builds a cube-symmetric puzzle from a box: the constructor fills an InitializationSet with three
 * cut entries and display sizes, gives the box two seven-entry material lists, builds its mesh,
 * then runs the MagicPuzzle Init steps in a fixed order, geometry first and the settings object
 * after.
 */
using Microsoft.Xna.Framework;

namespace MyGame {
	class Cube_3_4_9  : MagicPuzzle {
		public Cube_3_4_9 () {
			int layers;
			Geometry3D geo;
			// The set has room for 15 entries, but only indices 0 to 2 are filled below, matching
			// SliceCount = 3.
			InitializationSet init = new InitializationSet(15);

			init.symmetrySet = InitializationSet.SymmetrySet.Cube;
			init.SliceCount = 3;
			// Each index pairs a Kind with a Value; index 0 uses a different Kind from indices 1
			// and 2.
			init.Kind [0] = 0; init.Value [0] = 90;
			init.Kind [1] = 1; init.Value [1] = 120;
			init.Kind [2] = 1; init.Value [2] = 180;
			init.RimWidth = 0.03;
			init.StickerHeight = 0.01;
			init.EraseDiameter = 0.15;
			init.StickerSizeThreshold = 0.01;
			// mouseinterface is not set here, so it keeps whatever value InitializationSet starts
			// with.
			init.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			geo = new Geo3DBox(1.0, 1.0, 1.0, 1,2,3,4,5,6);
			// List 0 gets indices 0 to 6, each from an ambient color, a color-table entry and a
			// third color that is White only at index 0.
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (0), Misc.color[0], Color.White));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (1), Misc.color[1], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (2), Misc.color[2], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (3), Misc.color[3], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (4), Misc.color[4], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (5), Misc.color[5], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (6), Misc.color[6], Color.Black));
			// List 1 repeats list 0 except at index 0, which takes Misc.highcolor[0] instead of
			// Misc.color[0].
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (0), Misc.highcolor[0], Color.White));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (1), Misc.color[1], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (2), Misc.color[2], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (3), Misc.color[3], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (4), Misc.color[4], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (5), Misc.color[5], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (6), Misc.color[6], Color.Black));
			// All materials are added before SetMesh, and the mesh exists before the geometry is
			// handed to InitVariables.
			geo.SetMesh ();
			InitVariables (geo);
			InitLayers (init, out layers);
			InitRemoveCubies (init.EraseDiameter, init.StickerSizeThreshold);
			InitCompartmentsAndLayers (init);
			InitCreateMagicCubies ();
			InitStickers (init);
		}
	}
}
