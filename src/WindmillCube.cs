/*
 * Builds a single-slice puzzle on a unit box with Cube symmetry, swipe-layer input and the
 * shape-shifting flag set. It is the only puzzle among these whose settings carry a transform. The
 * build then follows the shared order: materials and mesh on the geometry, InitVariables, and then
 * the inherited Init steps that read initset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MyGame
{
	class WindmillCube : MagicPuzzle
	{
		public WindmillCube()
		{
			int MaxSliceIndex;
			// initialization set
			InitializationSet initset = new InitializationSet(
				15);
			initset.symmetrySet = InitializationSet.SymmetrySet.Cube;
			initset.SliceCount = 1;
			initset.Kind[0] = 0;
			initset.Value[0] = 135;
			// The transform is a rotation about the y axis (0, 1, 0) by MyMath.PI / 6.0, which is
			// 30 degrees. It is stored in initset and is not passed to the Geo3DBox constructor,
			// so only the steps that receive initset get it.
			initset.transform = Matrix4D.GetRotation(
					new Vector3D(0.0, 1.0, 0.0), MyMath.PI / 6.0);
			initset.RimWidth = 0.03;
			initset.StickerHeight = 0.01;
			initset.EraseDiameter = 0.15;
			initset.StickerSizeThreshold = 0.01;
			// IsShapeShiftingPuzzle is true, as in HexaMinx2, which builds the same Geo3DBox.
			initset.IsShapeShiftingPuzzle = true;
			initset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			initset.mouseinterface = InitializationSet.MouseInterface.SwipeLayer;
			// geometry
			Geometry3D geometry3d = new Geo3DBox(1.0,
					1.0, 1.0, 1, 2, 3, 4, 5, 6);
			// Each material list holds seven entries, 0 to 6, which match the box values 1 to 6
			// plus entry 0. The ColorHigh list differs only at entry 0, which takes
			// Misc.highcolor[0].
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(0), Misc.color[0], Color.White));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Color.White));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(5), Misc.color[5], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(6), Misc.color[6], Color.Black));
			// SetMesh follows all fourteen AddMaterial calls, so InitVariables receives a geometry
			// with both lists and its mesh in place.
			geometry3d.SetMesh();
			InitVariables(geometry3d);

			// abstract 
			InitLayers(initset, out MaxSliceIndex);
			// InitRemoveCubies gets the 0.15 and 0.01 set above, and the remaining steps then run
			// in the same order as the other puzzles.
			InitRemoveCubies(initset.EraseDiameter, initset.StickerSizeThreshold);

			// pretty straightforward
			InitCompartmentsAndLayers(initset);
			InitCreateMagicCubies();
			InitStickers(initset);
		}
	}
}
