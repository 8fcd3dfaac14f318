using System;

namespace MyGame
{
	/// <summary>
	/// A Square-1 on a cube. The top and bottom thirds turn in 30 degree steps about the y axis;
	/// each holds four edges (30 degree wedges on the face centres) and four corners (60 degree
	/// kites between them). The middle third is two halves. One vertical slice through the
	/// centre turns half the puzzle over; it is refused while a corner straddles it.
	/// </summary>
	class Square1 : MagicPuzzle
	{
		#region Constructors

		/// <summary>
		/// Only runs the base constructor; the puzzle is then read from Square1.pzl.
		/// </summary>
		public Square1(bool empty)
			: base()
		{
		}

		/// <summary>
		/// Unit cube on twelvefold dihedral symmetry: the main-axis cut at 120 gives the three
		/// thirds, the six side-face axes cut at 180 give twelve 30 degree wedges per third. The
		/// wedges are bandaged into corners and middle halves, and of the side-face axes only the
		/// first, whose plane runs between an edge and a corner, is kept as the slice.
		/// </summary>
		public Square1()
			: base()
		{
			int MaxSliceIndex;

			InitializationSet initializationset = new InitializationSet(15);
			initializationset.symmetrySet = InitializationSet.SymmetrySet.Dihedral;
			initializationset.DihedralSideCount = 12;
			initializationset.SliceCount = 2;
			initializationset.Kind[0] = 0;
			initializationset.Value[0] = 120;
			initializationset.Kind[1] = 1;
			initializationset.Value[1] = 180;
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
			KeepLayers();
			InitRemoveCubies(initializationset.EraseDiameter, initializationset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationset);
			InitCreateMagicCubies();
			BandageWedges();
			InitStickers(initializationset);
		}
		#endregion

		#region Building
		/// <summary>
		/// Keeps the top and bottom thirds (AxisIndex 0, slices 0 and 2) and the two halves of the
		/// slice (AxisIndex 1); the cuts of the other side-face axes stay in the pieces.
		/// </summary>
		private void KeepLayers()
		{
			MyList<Layer> kept = new MyList<Layer>();
			for (int l = 0; l < layer.Length; l++)
				if ((layer[l].AxisIndex == 0 && layer[l].SliceIndex != 1) || layer[l].AxisIndex == 1)
					kept.Add(layer[l]);
			layer = new MyArray<Layer>(kept.Count);
			for (int l = 0; l < kept.Count; l++)
				layer[l] = kept[l];
		}

		/// <summary>
		/// Bandages the two wedges of each corner in the top and bottom thirds and the six wedges
		/// of each middle half, found from the cubie centroids: a wedge centred at k*30 degrees
		/// is an edge for k = 0, 3, 6, 9, and wedges 3m+1 and 3m+2 make a corner.
		/// </summary>
		private void BandageWedges()
		{
			for (int i = 0; i < mcuby.Length; i++)
			{
				MyList<int> group = new MyList<int>();
				for (int j = 0; j < mcuby.Length; j++)
					if (PieceOf(j) == PieceOf(i)) group.Add(j);
				if (group.Count < 2 || group[0] != i) continue;
				MyArray<int> indices = new MyArray<int>(group.Count);
				for (int k = 0; k < group.Count; k++)
					indices[k] = group[k];
				BandageMagicCubies(indices);
			}
		}

		/// <summary>Piece of a cubie: its third and its edge or corner (in Square1 the middle half).</summary>
		private int PieceOf(int i)
		{
			Vector3D c = mcuby[i].Geometry.Centroid;
			int third = c.y > 1.0 / 6 ? 2 : c.y < -1.0 / 6 ? 0 : 1;
			if (third == 1)
				return 100 + (MyMath.Dot(c, layer[layer.Length - 1].Axis.Direction) > 0 ? 1 : 0);
			int k = ((int)Math.Round(Math.Atan2(c.z, c.x) / (Math.PI / 6)) + 12) % 12;
			return third * 20 + (k % 3 == 0 ? k : 12 + k / 3);
		}
		#endregion
	}
}
