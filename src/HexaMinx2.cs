/*
 * Builds a single-slice puzzle that starts from a unit box, 1.0 by 1.0 by 1.0, with face values 1
 * to 6, while its settings select Dodecahedron symmetry and set the shape-shifting flag. It
 * follows the shared order: settings, materials, SetMesh, InitVariables, and then the inherited
 * Init steps.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MyGame
{
	class HexaMinx2 : MagicPuzzle
	{
		public HexaMinx2()
		{
			int MaxSliceIndex;
			// initialization set
			InitializationSet initset = new InitializationSet(
				15);
			// Dodecahedron symmetry is paired here with the box geometry built below. WindmillCube
			// pairs the same box with Cube symmetry instead.
			initset.symmetrySet = InitializationSet.SymmetrySet.Dodecahedron;
			initset.SliceCount = 1;
			initset.Kind[0] = 0;
			initset.Value[0] = 112;
			initset.RimWidth = 0.03;
			// StickerHeight is 0.0 here, whereas the other puzzles use 0.01.
			initset.StickerHeight = 0.0;
			initset.EraseDiameter = 0.15;
			initset.StickerSizeThreshold = 0.01;
			initset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			// IsShapeShiftingPuzzle is true, as in WindmillCube, which also uses a Geo3DBox.
			initset.IsShapeShiftingPuzzle = true;
			// geometry
			Geometry3D geometry3d = new Geo3DBox(1.0,
					1.0, 1.0, 1, 2, 3, 4, 5, 6);
			// Each material list has seven entries, 0 to 6, which cover the box values 1 to 6 plus
			// entry 0. The ColorHigh list differs only at entry 0, which uses Misc.highcolor[0].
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
			geometry3d.SetMesh();
			InitVariables(geometry3d);

			// abstract 
			InitLayers(initset, out MaxSliceIndex);
			InitRemoveCubies(initset.EraseDiameter, initset.StickerSizeThreshold);

			// pretty straightforward
			InitCompartmentsAndLayers(initset);
			InitCreateMagicCubies();
			InitStickers(initset);
		}
	}
}
