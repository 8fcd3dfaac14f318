/*
 * Builds a single-slice puzzle on a dodecahedron geometry of size 2.0, in the same sequence as the
 * other MagicPuzzle constructors here: settings go into an InitializationSet, materials and mesh
 * go onto the geometry, and then the inherited Init calls run. The geometry receives the values 1
 * to 12 after its size. Each material list below holds thirteen entries, 0 to 12, so every one of
 * those values has an entry with the same index, plus the extra entry 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MyGame
{
	class Dodeca_1_2_4 : MagicPuzzle
	{
		public Dodeca_1_2_4()
		{
			int MaxSliceIndex;
			// initialization set
			InitializationSet initset = new InitializationSet(
				15);
			initset.symmetrySet = InitializationSet.SymmetrySet.Dodecahedron;
			// With SliceCount 1, only index 0 of Kind and Value is filled, so Value 96 is the only
			// slice value here.
			initset.SliceCount = 1;
			initset.Kind[0] = 1; // face-2
			initset.Value[0] = 96;
			initset.RimWidth = 0.03;
			initset.StickerHeight = 0.01;
			initset.EraseDiameter = 0.15;
			initset.StickerSizeThreshold = 0.01;
			// No mouseinterface or IsShapeShiftingPuzzle value is assigned here, so both keep
			// whatever the InitializationSet constructor gives them.
			initset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			// geometry
			Geometry3D geometry3d = new Geo3DDodecahedron(2.0,
					1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
			// ColorNormal entries 0 to 12 pair Misc.GetAmbientColor(i) with Misc.color[i]. Entry 0
			// alone takes White as its third color; the rest take Black.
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
			// ColorHigh repeats the thirteen entries and differs only at entry 0, which takes
			// Misc.highcolor[0] instead of Misc.color[0].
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
			// The mesh is set once all twenty-six materials have been added, and the finished
			// geometry then goes to InitVariables.
			geometry3d.SetMesh();
			InitVariables(geometry3d);

			// abstract 
			InitLayers(initset, out MaxSliceIndex);
			// InitRemoveCubies receives the 0.15 erase diameter and the 0.01 threshold set above,
			// not the whole initset.
			InitRemoveCubies(initset.EraseDiameter, initset.StickerSizeThreshold);

			// pretty straightforward
			InitCompartmentsAndLayers(initset);
			// The remaining steps run in the same order as in every puzzle in this group, ending
			// with InitStickers on initset.
			InitCreateMagicCubies();
			InitStickers(initset);
		}
	}
}
