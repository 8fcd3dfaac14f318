/*
 * Builds an octahedron-symmetric puzzle: three cut entries of the same Kind, evenly spaced Values
 * and a click-per-layer mouse mode are set in an InitializationSet. An octahedron geometry gets
 * two nine-entry material lists and its mesh. The constructor then runs the MagicPuzzle Init steps
 * in the same order as the other puzzles, passing the geometry first and then the finished
 * settings.
 */
using Microsoft.Xna.Framework;

namespace MyGame {
	class OctaVertex7Layers  : MagicPuzzle {
		public OctaVertex7Layers () {
			int layers;
			Geometry3D geo;
			// Capacity is 15, yet only indices 0 to 2 are filled, as SliceCount = 3 states.
			InitializationSet init = new InitializationSet(15);

			init.symmetrySet = InitializationSet.SymmetrySet.Octahedron;
			init.SliceCount = 3;
			// All three entries share Kind 1, and their Values step by 51: 51, 2 × 51 = 102, 3 ×
			// 51 = 153.
			init.Kind [0] = 1; init.Value [0] = 51;
			init.Kind [1] = 1; init.Value [1] = 102;
			init.Kind [2] = 1; init.Value [2] = 153;
			init.RimWidth = 0.03;
			init.StickerHeight = 0.01;
			init.EraseDiameter = 0.15;
			init.StickerSizeThreshold = 0.01;
			init.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			// Unlike the cube puzzle, the mouse mode is set explicitly to ClickLayer.
			init.mouseinterface = InitializationSet.MouseInterface.ClickLayer;
			geo = new Geo3DOctahedron (1.0, 1,2,3, 4,5,6, 7,8);
			// Nine materials, indices 0 to 8, go into list 0; only index 0 uses White as its third
			// color, the rest Black.
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (0), Misc.color[0], Color.White));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (1), Misc.color[1], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (2), Misc.color[2], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (3), Misc.color[3], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (4), Misc.color[4], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (5), Misc.color[5], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (6), Misc.color[6], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (7), Misc.color[7], Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (8), Misc.color[8], Color.Black));
			// List 1 matches list 0 except that index 0 takes Misc.highcolor[0].
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (0), Misc.highcolor[0], Color.White));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (1), Misc.color[1], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (2), Misc.color[2], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (3), Misc.color[3], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (4), Misc.color[4], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (5), Misc.color[5], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (6), Misc.color[6], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (7), Misc.color[7], Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (8), Misc.color[8], Color.Black));
			// SetMesh runs only after both lists are complete, and before InitVariables receives
			// the geometry.
			geo.SetMesh ();
			InitVariables (geo);
			InitLayers (init, out layers);
			// The erase diameter and sticker-size threshold are passed directly as values, not
			// through the init object.
			InitRemoveCubies (init.EraseDiameter, init.StickerSizeThreshold);
			InitCompartmentsAndLayers (init);
			InitCreateMagicCubies ();
			InitStickers (init);
		}
	}
}
