/*
 * Builds one fixed puzzle entirely in its constructor. It fills an InitializationSet with
 * symmetry, slice and sticker settings, builds a four-sided dihedral geometry with two material
 * lists, and then runs the inherited MagicPuzzle Init steps in a set sequence. The geometry is
 * finished, with its mesh set, before InitVariables receives it. After that, the later steps get
 * the settings only through initset and through the two values passed to InitRemoveCubies.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MyGame
{
	class Dihedral_2x2x3 : MagicPuzzle
	{
		public Dihedral_2x2x3()
		{
			int MaxSliceIndex;
			// initialization set
			InitializationSet initset = new InitializationSet(
				15);
			// Dihedral symmetry goes with DihedralSideCount 4, which is the same value as the
			// first argument of Geo3DDihedral below.
			initset.symmetrySet = InitializationSet.SymmetrySet.Dihedral;
			initset.DihedralSideCount = 4;
			// Kind and Value are filled at indices 0 and 1, which is one pair for each of the two
			// counted slices. A third slice would need SliceCount 3 together with Kind[2] and
			// Value[2].
			initset.SliceCount = 2;
			// Slice 0 has Kind 0 and Value 120, while slice 1 has Kind 1 and Value 180, so the two
			// slices differ in both fields.
			initset.Kind[0] = 0;
			initset.Value[0] = 120;
			initset.Kind[1] = 1;
			initset.Value[1] = 180;
			initset.RimWidth = 0.03;
			initset.StickerHeight = 0.01;
			// EraseDiameter and StickerSizeThreshold are read again below, where they become the
			// two arguments of InitRemoveCubies.
			initset.EraseDiameter = 0.15;
			initset.StickerSizeThreshold = 0.01;
			initset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			// Swipe-layer input is set here and in WindmillCube, while the Dodecahedron and
			// rhombic puzzles keep the InitializationSet default.
			initset.mouseinterface = InitializationSet.MouseInterface.SwipeLayer;
			initset.IsShapeShiftingPuzzle = false;
			// geometry
			Geometry3D geometry3d = new Geo3DDihedral(4,
					2.115);
			// Seventeen ColorNormal materials are added in index order 0 to 16, and each one takes
			// Misc.GetAmbientColor(i) and Misc.color[i]. Only entry 0 gets White as its third
			// color; all the others get Black.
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
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(7), Misc.color[7], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(8), Misc.color[8], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(9), Misc.color[9], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(10), Misc.color[10], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(11), Misc.color[11], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(12), Misc.color[12], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(13), Misc.color[13], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(14), Misc.color[14], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(15), Misc.color[15], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorNormal,
					new Material(Misc.GetAmbientColor(16), Misc.color[16], Color.Black));
			// The ColorHigh list repeats the same seventeen entries in the same order. Entry 0
			// alone switches to Misc.highcolor[0], while entries 1 to 16 reuse Misc.color[i].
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
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(7), Misc.color[7], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(8), Misc.color[8], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(9), Misc.color[9], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(10), Misc.color[10], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(11), Misc.color[11], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(12), Misc.color[12], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(13), Misc.color[13], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(14), Misc.color[14], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(15), Misc.color[15], Color.Black));
			geometry3d.AddMaterial((int)SharedGeoInterface.Material.ColorHigh,
					new Material(Misc.GetAmbientColor(16), Misc.color[16], Color.Black));
			// SetMesh comes after every AddMaterial call and before InitVariables, so the geometry
			// handed over already has its mesh and both material lists.
			geometry3d.SetMesh();
			InitVariables(geometry3d);

			// abstract 
			InitLayers(initset, out MaxSliceIndex);
			// Of the initset fields, only the erase diameter and the size threshold reach
			// InitRemoveCubies. The settings object as a whole is passed again to
			// InitCompartmentsAndLayers and InitStickers.
			InitRemoveCubies(initset.EraseDiameter, initset.StickerSizeThreshold);

			// pretty straightforward
			InitCompartmentsAndLayers(initset);
			// InitCreateMagicCubies takes no argument and runs between the compartment and layer
			// step and InitStickers, which is the last call.
			InitCreateMagicCubies();
			InitStickers(initset);
		}
	}
}
