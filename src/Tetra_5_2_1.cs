/*
 * Sets up a tetrahedron-shaped puzzle entirely in its constructor: it fills an InitializationSet
 * with one slice, builds the tetrahedron geometry with two material groups, then hands the
 * geometry and the settings to the inherited Init calls in a fixed sequence, from variables and
 * layers through to stickers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace MyGame
{
	internal class Tetra_5_2_1 : MagicPuzzle
	{
		public Tetra_5_2_1()
		{
			int MaxSliceIndex;
			InitializationSet initializationSet = new InitializationSet(15);
			initializationSet.symmetrySet = InitializationSet.SymmetrySet.Tetrahedron;
			// With one slice, only index 0 of Kind and Value is filled below.
			initializationSet.SliceCount = 1;
			initializationSet.Kind[0] = 2;
			initializationSet.Value[0] = 120;
			initializationSet.RimWidth = 0.03;
			initializationSet.StickerHeight = 0.01;
			initializationSet.EraseDiameter = 0.15;
			initializationSet.StickerSizeThreshold = .01;
			initializationSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			Geometry3D geometry = new Geo3DTetrahedron(1.0, 1, 2, 3, 4);
			// Groups 0 and 1 each get five materials and differ only in the first, which uses
			// Misc.highcolor in group 1 instead of Misc.color.
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Color.White));
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Color.White));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Color.Black));
			// SetMesh runs after every material is added and before the geometry reaches
			// InitVariables.
			geometry.SetMesh();
			this.InitVariables(geometry);
			// InitLayers fills MaxSliceIndex as an out argument, and this constructor never reads it
			// afterwards.
			this.InitLayers(initializationSet, out MaxSliceIndex);
			// The erase diameter and sticker size threshold passed here are the values set on
			// initializationSet above.
			this.InitRemoveCubies(initializationSet.EraseDiameter, initializationSet.StickerSizeThreshold);
			this.InitCompartmentsAndLayers(initializationSet);
			this.InitCreateMagicCubies();
			this.InitStickers(initializationSet);
		}
	}
}
