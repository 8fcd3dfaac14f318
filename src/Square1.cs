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
			KeepSquareLayers(false);
			InitRemoveCubies(initializationset.EraseDiameter, initializationset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationset);
			InitCreateMagicCubies();
			BandageSquareWedges(true);
			InitStickers(initializationset);
		}
		#endregion
	}
}
