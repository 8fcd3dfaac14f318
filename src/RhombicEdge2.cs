/*
 * Builds a single-slice puzzle on a rhombic dodecahedron geometry of size 1.0 with Cube symmetry.
 * It uses the same build order as the other MagicPuzzle constructors: settings, two material
 * lists, SetMesh, InitVariables, and then the inherited Init steps that read initset. The geometry
 * gets the values 1 to 12, and each material list holds thirteen entries, 0 to 12, so each of
 * those values has a matching index plus the extra entry 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MyGame
{
	class RhombicEdge2 : MagicPuzzle
	{
		public RhombicEdge2()
		{
			int MaxSliceIndex;
			// initialization set
			InitializationSet initset = new InitializationSet(
				15); // 1(cube) + 12 (edge) + 2 (corner) = 15
			// Cube symmetry is used here with a rhombic dodecahedron shape, while WindmillCube
			// uses the same symmetry with a box.
			initset.symmetrySet = InitializationSet.SymmetrySet.Cube;
			initset.SliceCount = 1;
			initset.Kind[0] = 2; // corner
			// Value 180 is the only slice value, because SliceCount is 1 and only index 0 is
			// filled.
			initset.Value[0] = 180;
			initset.RimWidth = 0.03;
			initset.StickerHeight = 0.01;
			initset.EraseDiameter = 0.15;
			// No mouse interface or shape-shifting flag is set here, so both keep the
			// InitializationSet defaults, unlike WindmillCube.
			initset.StickerSizeThreshold = 0.01;
			initset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			// geometry
			Geometry3D geometry3d = new Geo3DRhombicDodecahedron(1.0,
					1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
			// ColorNormal entries are added for indices 0 to 12 with Misc.GetAmbientColor(i) and
			// Misc.color[i]. Entry 0 gets White as its third color and the rest get Black, which
			// is the same layout as the Dodecahedron puzzle.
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
			// ColorHigh repeats entries 0 to 12 exactly, except entry 0, which swaps Misc.color[0]
			// for Misc.highcolor[0].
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
			// SetMesh runs after all twenty-six AddMaterial calls, so the geometry passed to
			// InitVariables already carries its mesh and both lists.
			geometry3d.SetMesh();
			InitVariables(geometry3d);

			// abstract 
			InitLayers(initset, out MaxSliceIndex);
			// Only the erase diameter 0.15 and the threshold 0.01 reach InitRemoveCubies. The
			// whole initset goes to the compartment and sticker steps that follow.
			InitRemoveCubies(initset.EraseDiameter, initset.StickerSizeThreshold);

			// pretty straightforward
			InitCompartmentsAndLayers(initset);
			// InitCreateMagicCubies takes no argument and sits between the compartment step and
			// the final sticker step.
			InitCreateMagicCubies();
			InitStickers(initset);
		}
	}
}
