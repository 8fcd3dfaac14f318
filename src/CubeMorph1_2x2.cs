/*
 * Builds a shape-shifting puzzle on a box with cube symmetry and one slice layer, then runs the
 * MagicPuzzle setup steps on it. The constructor fills an InitializationSet and rotates the layout
 * with an aimed transform. It gives the box two material lists, then passes the geometry and the
 * set to the Init calls in a fixed sequence.
 */
using System;

namespace MyGame
{
	class CubeMorph1_2x2 : MagicPuzzle
	{
		public CubeMorph1_2x2 ()
		{
			var set = new InitializationSet (15);
			set.symmetrySet = InitializationSet.SymmetrySet.Cube;
			set.SliceCount = 1;
			// The single layer is of ProperRelative kind with value 180.
			set.Kind [0] = InitializationSet.LayerKind.ProperRelative;
			set.Value [0] = 180;
			Geometry3D geo;

			// The two axes are perpendicular (dot product −1 + 1 + 0 = 0), and both are normalized
			// below so the transform is built from unit vectors.
			var Zaxis = new Vector3D(-1,1,0);
			var Yaxis = new Vector3D(1,1,1);

			Zaxis.Normalize ();
			Yaxis.Normalize ();
			// Yaxis is passed first and Zaxis second, matching the order in the method's name.
			set.transform = Matrix4D.GetAimedRotationMatrix010And100To (Yaxis,Zaxis);
                
			set.RimWidth = 0.03;
			set.StickerHeight = 0.01;
			set.EraseDiameter = 0.15;
			set.StickerSizeThreshold = 0.01;
			set.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			set.mouseinterface = InitializationSet.MouseInterface.ClickLayer;
			set.IsShapeShiftingPuzzle = true;

			geo = new Geo3DBox(1, 1, 1, 1, 2, 3, 4, 5, 6);
			// Material lists 0 and 1 each hold seven entries, indices 0 to 6, and match except at
			// entry 0, where list 1 uses Misc.highcolor instead of Misc.color; entry 0 in both
			// lists takes White as its third colour, the rest Black.
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (0), Misc.color [0], Microsoft.Xna.Framework.Color.White));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (1), Misc.color [1], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (2), Misc.color [2], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (3), Misc.color [3], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (4), Misc.color [4], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (5), Misc.color [5], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (0, new Material (Misc.GetAmbientColor (6), Misc.color [6], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (0), Misc.highcolor [0], Microsoft.Xna.Framework.Color.White));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (1), Misc.color [1], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (2), Misc.color [2], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (3), Misc.color [3], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (4), Misc.color [4], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (5), Misc.color [5], Microsoft.Xna.Framework.Color.Black));
			geo.AddMaterial (1, new Material (Misc.GetAmbientColor (6), Misc.color [6], Microsoft.Xna.Framework.Color.Black));
			// SetMesh runs after every material is added and before InitVariables receives the
			// geometry.
			geo.SetMesh ();

			// The geometry goes in first and InitStickers runs last, after InitCreateMagicCubies.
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
