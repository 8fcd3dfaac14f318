/*
 * Configures and builds a cube-symmetric, shape-shifting puzzle on a 1×1×1 box. The constructor
 * fills an InitializationSet with three slice entries plus rim, sticker, erase, solve and swipe
 * settings. It registers two seven-entry material sets on the box geometry, then passes the
 * geometry and the settings through the base class's Init steps in a fixed order.
 */
using Microsoft.Xna.Framework;

namespace MyGame
{
	class Cube7x7 : MagicPuzzle
	{
		public Cube7x7()
		{
			int MaxSliceIndex;
			// The set is sized 15, but only indices 0 to 2 are filled, which matches SliceCount 3.
			InitializationSet initializationSet = new InitializationSet(15);
			initializationSet.symmetrySet = InitializationSet.SymmetrySet.Cube;
			initializationSet.SliceCount = 3;

			// All three entries use Kind 0, and their Values step by 51: 51, 102, 153.
			initializationSet.Kind[0] = 0;
			initializationSet.Value[0] = 51;
			initializationSet.Kind[1] = 0;
			initializationSet.Value[1] = 102;
			initializationSet.Kind[2] = 0;
			initializationSet.Value[2] = 153;

			initializationSet.RimWidth = 0.015;
			initializationSet.StickerHeight = 0.01;
			initializationSet.EraseDiameter = 0.15;
			initializationSet.StickerSizeThreshold = 0.01;
			initializationSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			initializationSet.mouseinterface = InitializationSet.MouseInterface.SwipeLayer;
			initializationSet.IsShapeShiftingPuzzle = true;
			// The six integers 1 to 6 match the material indices 1 to 6 added below; index 0 is
			// not among them.
			Geometry3D geometry3D = new Geo3DBox(1f, 1f, 1f, 1, 2, 3, 4, 5, 6);

			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Color.White));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
			geometry3D.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));

			// Set 1 repeats set 0 except for entry 0, which takes highcolor[0] instead of
			// color[0].
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Color.White));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
			geometry3D.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));

			// The mesh is set before the geometry goes to InitVariables. The same settings object
			// then feeds InitLayers, InitCompartmentsAndLayers and InitStickers.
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
