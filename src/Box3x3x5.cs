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
			MergeLayers();
			InitRemoveCubies(initializationset.EraseDiameter, initializationset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationset);
			InitCreateMagicCubies();
			BandageBlocks();
			InitStickers(initializationset);
		}
		#endregion

		#region Building
		/// <summary>
		/// Replaces the thin slices of the x and y axes (AxisIndex 0 and 1; z is 2) by one thick
		/// layer per block of slices.
		/// </summary>
		private void MergeLayers()
		{
			MyList<Layer> merged = new MyList<Layer>();
			for (int l = 0; l < layer.Length; l++)
			{
				int s = layer[l].SliceIndex;
				if (layer[l].AxisIndex == 2) merged.Add(layer[l]);
				else if (s == 0 || Block[s - 1] != Block[s])
				{
					Layer thick = new Layer(layer[l]);
					int last = s;
					while (last + 1 < Block.Length && Block[last + 1] == Block[s]) last++;
					thick.CutPlane2 = layer[l + last - s].CutPlane2;
					thick.SliceIndex = Block[s];
					thick.SliceMax = Block[Block.Length - 1] + 1;
					merged.Add(thick);
				}
			}
			layer = new MyArray<Layer>(merged.Count);
			for (int l = 0; l < merged.Count; l++)
				layer[l] = merged[l];
		}

		/// <summary>
		/// Bandages the cubies that share a thick x layer, a thick y layer and a z slice, found
		/// from their centroids in the unit cube; the groups come in cubie order.
		/// </summary>
		private void BandageBlocks()
		{
			for (int i = 0; i < mcuby.Length; i++)
			{
				MyList<int> group = new MyList<int>();
				for (int j = 0; j < mcuby.Length; j++)
					if (BlockOf(j) == BlockOf(i)) group.Add(j);
				if (group.Count < 2 || group[0] != i) continue;
				MyArray<int> indices = new MyArray<int>(group.Count);
				for (int k = 0; k < group.Count; k++)
					indices[k] = group[k];
				BandageMagicCubies(indices);
			}
		}

		/// <summary>Block of a cubie: thick x layer, thick y layer and z slice of its centroid.</summary>
		private int BlockOf(int i)
		{
			Vector3D c = mcuby[i].Geometry.Centroid;
			int n = Block.Length;
			return (Block[(int)Math.Floor((c.x + 0.5) * n)] * n + Block[(int)Math.Floor((c.y + 0.5) * n)]) * n + (int)Math.Floor((c.z + 0.5) * n);
		}
		#endregion

		#region Scramble
		/// <summary>
		/// Scrambles with quarter turns of the thin z slices and half turns (two quarter turns in
		/// a row) of the thick x and y layers, so the scrambled puzzle is still a 3x3x5.
		/// </summary>
		public override void FullScramble(int scramblerotationcount)
		{
			if (layer.Length == 0)
				return;
			ResetToSolvedState();
			IsScrambled = true;
			scramblecount = scramblerotationcount;
			while (rotation.Count < scramblerotationcount)
			{
				int i = MyMath.GetRandomInteger(0, layer.Length - 1);
				bool IsClockwise = MyMath.GetRandomInteger(0, 1) == 0;
				bool thick = layer[i].AxisIndex != 2;
				if (thick && rotation.Count + 2 > scramblerotationcount)
					continue;
				PerformFullRotation(i, IsClockwise);
				if (thick)
					PerformFullRotation(i, IsClockwise);
			}
		}
		#endregion
	}
}
