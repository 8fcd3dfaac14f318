using System;

namespace MyGame
{
	/// <summary>
	/// A 3x3x5 box built as a bandaged 5x5x5 cube: along x and y the slices {0,1}, {2} and {3,4}
	/// make the layers, along z the five slices stay thin. A quarter turn of a thick layer
	/// lays the blocks the other way, so the puzzle changes shape; the scramble keeps it a 3x3x5.
	/// </summary>
	class Box3x3x5 : MagicPuzzle
	{
		#region Constants
		/// <summary>Thick layer of each of the five slices of the x and y axes.</summary>
		static readonly int[] Block = { 0, 0, 1, 2, 2 };
		#endregion

		#region Constructors
		/// <summary>
		/// Only runs the base constructor; the puzzle is then read from Box3x3x5.pzl.
		/// </summary>
		public Box3x3x5(bool empty)
			: base()
		{
		}

		/// <summary>
		/// Unit cube with wall-type (Kind 0) cuts at 72 and 144, five slices per axis; the slices
		/// of x and y are merged into thick layers and their cubies bandaged into blocks.
		/// </summary>
		public Box3x3x5()
			: base()
		{
			int MaxSliceIndex;

			InitializationSet initializationset = new InitializationSet(15);
			initializationset.symmetrySet = InitializationSet.SymmetrySet.Cube;
			initializationset.SliceCount = 2;
			initializationset.Kind[0] = 0;
			initializationset.Value[0] = 72;
			initializationset.Kind[1] = 0;
			initializationset.Value[1] = 144;
			initializationset.RimWidth = 0.03;
			initializationset.StickerHeight = 0.01;
			initializationset.EraseDiameter = 0.15;
			initializationset.StickerSizeThreshold = 0.01;
			initializationset.IsShapeShiftingPuzzle = true;
			initializationset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			initializationset.mouseinterface = InitializationSet.MouseInterface.SwipeLayer;

			Geometry3D geometry = new Geo3DBox(1.0, 1.0, 1.0, 1, 2, 3, 4, 5, 6);
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
			geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
			geometry.SetMesh();

			InitVariables(geometry);
			InitLayers(initializationset, out MaxSliceIndex);
			MergeLayers(Block);
			InitRemoveCubies(initializationset.EraseDiameter, initializationset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationset);
			InitCreateMagicCubies();
			BandageBlocks(Block);
			InitStickers(initializationset);
		}
		#endregion

		#region Scramble
		/// <summary>
		/// Half turns of the thick layers keep the scrambled puzzle a box of its own shape.
		/// </summary>
		public override void FullScramble(int scramblerotationcount)
		{
			FullScrambleBox(scramblerotationcount);
		}
		#endregion
	}
}
