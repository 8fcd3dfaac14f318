/*
 * Builds a shape-shifting puzzle on an octahedron with octahedral symmetry and one slice layer. It
 * follows the same construction sequence as CubeMorph1_2x2: fill an InitializationSet, add two
 * material lists to the geometry, then run the Init steps.
 */
namespace MyGame
{
	class OctaMorph1 : MagicPuzzle
	{
		public OctaMorph1 ()
		{
			var set = new InitializationSet (15);
			set.symmetrySet = InitializationSet.SymmetrySet.Octahedron;
			set.SliceCount = 1;
			set.Kind [0] = InitializationSet.LayerKind.ProperRelative;
			// The single layer uses value 90 where CubeMorph1_2x2 uses 180, with the same
			// ProperRelative kind.
			set.Value [0] = 90;
			// 0.7853981635 equals π/4 to ten significant digits; the whole layout is rotated by it
			// about the Y axis (0, 1, 0).
			set.transform = Matrix4D.GetRotation (new Vector3D (0, 1, 0), 0.7853981635);

			// Rim, sticker height, erase diameter and threshold are the same values CubeMorph1_2x2
			// uses.
			set.RimWidth = 0.03;
			set.StickerHeight = 0.01;
			set.EraseDiameter = 0.15;
			set.StickerSizeThreshold = 0.01;
			set.IsShapeShiftingPuzzle = true;
			set.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			set.mouseinterface = InitializationSet.MouseInterface.ClickLayer;

			var geo = new Geo3DOctahedron (1, 1, 2, 3, 4, 5, 6, 7, 8);
			// Each list holds nine materials, indices 0 to 8, two more than the cube puzzle; list
			// 1 differs from list 0 only at entry 0, which takes Misc.highcolor[0]. Entry 0 takes
			// White as its third colour, the rest Black.
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (0), Misc.color [0], Microsoft.Xna.Framework.Color.White));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (1), Misc.color [1], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (2), Misc.color [2], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (3), Misc.color [3], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (4), Misc.color [4], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (5), Misc.color [5], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (6), Misc.color [6], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (7), Misc.color [7], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (8), Misc.color [8], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (0), Misc.highcolor [0], Microsoft.Xna.Framework.Color.White));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (1), Misc.color [1], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (2), Misc.color [2], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (3), Misc.color [3], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (4), Misc.color [4], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (5), Misc.color [5], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (6), Misc.color [6], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (7), Misc.color [7], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (8), Misc.color [8], Microsoft.Xna.Framework.Color.Black));
			// SetMesh runs once every material is in place, before the geometry is handed to
			// InitVariables.
			geo.SetMesh ();

			// Same Init order as CubeMorph1_2x2: geometry first, then layers, cubie removal,
			// compartments, cubie creation, and stickers last.
			InitVariables (geo);
			int sliceCount;
			InitLayers (set, out sliceCount);
			InitRemoveCubies (set.EraseDiameter, set.StickerSizeThreshold);
			InitCompartmentsAndLayers (set);
			InitCreateMagicCubies ();
			InitStickers (set);
		}

	}
}
