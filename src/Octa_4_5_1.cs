/*
 * Builds an octahedron-symmetric puzzle with two cut entries, both at Value 180 but of different
 * Kinds, a narrower rim than the other puzzles and click-per-layer mouse input. An octahedron
 * geometry gets two nine-entry material lists and its mesh. The constructor then runs the
 * MagicPuzzle Init steps in the fixed order, giving them the geometry first and the completed
 * settings afterwards.
 */
using Microsoft.Xna.Framework;

namespace MyGame {
	class Octa_4_5_1  : MagicPuzzle {
		public Octa_4_5_1 () {
			int layers;
			Geometry3D geo;
			// Of the 15 entry slots, only indices 0 and 1 are filled, matching SliceCount = 2.
			InitializationSet init = new InitializationSet(15);

			init.symmetrySet = InitializationSet.SymmetrySet.Octahedron;
			init.SliceCount = 2;
			// Both entries use Value 180; they differ only in Kind, 0 for the first and 2 for the
			// second.
			init.Kind [0] = 0; init.Value [0] = 180;
			init.Kind [1] = 2; init.Value [1] = 180;
			// RimWidth is 0.02 here, against 0.03 in the other two puzzles.
			init.RimWidth = 0.02;
			init.StickerHeight = 0.01;
			init.EraseDiameter = 0.15;
			init.StickerSizeThreshold = 0.01;
			init.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			init.mouseinterface = InitializationSet.MouseInterface.ClickLayer;
			geo = new Geo3DOctahedron (1.0, 1,2,3, 4,5,6, 7,8);
			// List 0 holds nine materials, indices 0 to 8; White appears as the third color only
			// at index 0.
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (0), Misc.color[0], Color.White));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (1), Misc.color[1], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (2), Misc.color[2], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (3), Misc.color[3], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (4), Misc.color[4], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (5), Misc.color[5], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (6), Misc.color[6], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (7), Misc.color[7], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (8), Misc.color[8], Color.Black));
			// List 1 differs from list 0 only at index 0, which uses Misc.highcolor[0].
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (0), Misc.highcolor[0], Color.White));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (1), Misc.color[1], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (2), Misc.color[2], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (3), Misc.color[3], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (4), Misc.color[4], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (5), Misc.color[5], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (6), Misc.color[6], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (7), Misc.color[7], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (8), Misc.color[8], Color.Black));
			// The mesh is built after all materials are added, and before InitVariables takes the
			// geometry.
			geo.SetMesh ();
			InitVariables (geo);
			// init is fully configured before it is first passed in here and to each later step.
			InitLayers (init, out layers);
			InitRemoveCubies (init.EraseDiameter, init.StickerSizeThreshold);
			InitCompartmentsAndLayers (init);
			InitCreateMagicCubies ();
			InitStickers (init);
		}
	}
}
