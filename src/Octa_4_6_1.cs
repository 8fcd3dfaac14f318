/*
 * Configures and builds an octahedron-symmetric puzzle that matches Octa_4_5_2 in every setting
 * except the first slice entry's Kind. Settings go into an InitializationSet, and two nine-entry
 * material sets are registered on an octahedron geometry. The base class's Init steps then consume
 * the geometry and the settings in a fixed order, ending with stickers.
 */
using Microsoft.Xna.Framework;

namespace MyGame
{
	class Octa_4_6_1 : MagicPuzzle
	{
		public Octa_4_6_1()
		{
			int MaxSliceIndex;
			// The set is sized 15, but only indices 0 and 1 are filled, which matches SliceCount
			// 2.
			InitializationSet initializationSet = new InitializationSet(15);
			initializationSet.symmetrySet = InitializationSet.SymmetrySet.Octahedron;
			initializationSet.SliceCount = 2;
			// Kind is 1 here, where Octa_4_5_2 uses Kind 0 with the same Value 120; entry 1 is
			// Kind 2 with Value 180.
			initializationSet.Kind[0] = 1;
			initializationSet.Value[0] = 120;
			initializationSet.Kind[1] = 2;
			initializationSet.Value[1] = 180;
			initializationSet.RimWidth = 0.02;
			initializationSet.StickerHeight = 0.01;
			initializationSet.EraseDiameter = 0.15;
			initializationSet.StickerSizeThreshold = 0.01;
			initializationSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			// This puzzle uses ClickLayer where the cube uses SwipeLayer, and
			// IsShapeShiftingPuzzle stays unset.
			initializationSet.mouseinterface = InitializationSet.MouseInterface.ClickLayer;
			// The first argument is 1f, followed by the integers 1 to 8, which match the material
			// indices 1 to 8 added below; index 0 is not among them.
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

			// Only entry 0 differs from set 0, using highcolor[0]; entries 1 to 8 reuse color[1]
			// to color[8].
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Color.White));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(7), Misc.color[7], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(8), Misc.color[8], Color.Black));

			// The mesh is set first, then InitVariables receives that geometry. The layer,
			// removal, compartment, cubie and sticker steps follow in the same sequence as in the
			// other two puzzles.
			geometry3D.SetMesh();
			InitVariables(geometry3D);
			InitLayers(initializationSet, out MaxSliceIndex);
			InitRemoveCubies(initializationSet.EraseDiameter, initializationSet.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationSet);
			InitCreateMagicCubies();
			InitStickers(initializationSet);
		}
	}
}
