/*
 * Configures and builds an octahedron-symmetric puzzle on an octahedron geometry. Two slice
 * entries and the rim, sticker, erase, solve and click settings go into an InitializationSet.
 * Material sets 0 and 1, with nine entries each, are registered on the geometry, and geometry and
 * settings then run through the base class's Init steps in a fixed order. IsShapeShiftingPuzzle is
 * not set here, so it keeps the InitializationSet default.
 */
using Microsoft.Xna.Framework;

namespace MyGame
{
	class Octa_4_5_2 : MagicPuzzle
	{
		public Octa_4_5_2()
		{
			int MaxSliceIndex;
			InitializationSet initializationSet = new InitializationSet(15);
			initializationSet.symmetrySet = InitializationSet.SymmetrySet.Octahedron;
			initializationSet.SliceCount = 2;

			// Entry 0 uses Kind 0 with Value 120, and entry 1 uses Kind 2 with Value 180.
			// Octa_4_6_1 differs from this file only in entry 0's Kind, which is 1 there.
			initializationSet.Kind[0] = 0;
			initializationSet.Value[0] = 120;
			initializationSet.Kind[1] = 2;
			initializationSet.Value[1] = 180;

			// RimWidth 0.02 is wider than the cube's 0.015; the other size settings below match
			// the cube's.
			initializationSet.RimWidth = 0.02;
			initializationSet.StickerHeight = 0.01;
			initializationSet.EraseDiameter = 0.15;
			initializationSet.StickerSizeThreshold = 0.01;
			initializationSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			initializationSet.mouseinterface = InitializationSet.MouseInterface.ClickLayer;
			// The eight integers 1 to 8 match the material indices 1 to 8 added below.
			Geometry3D geometry3D = new Geo3DOctahedron(1f, 1, 2, 3, 4, 5, 6, 7, 8);

			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Color.White));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(7), Misc.color[7], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(8), Misc.color[8], Color.Black));

			// This set matches set 0, except that entry 0 takes highcolor[0] in place of color[0].
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Color.White));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(7), Misc.color[7], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(8), Misc.color[8], Color.Black));

			geometry3D.SetMesh();
			InitVariables(geometry3D);
			InitLayers(initializationSet, out MaxSliceIndex);
			// Removal takes only the erase diameter 0.15 and the size threshold 0.01, not the
			// whole settings object.
			InitRemoveCubies(initializationSet.EraseDiameter, initializationSet.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationSet);
			InitCreateMagicCubies();
			InitStickers(initializationSet);
		}
	}
}
