namespace MyGame
{
	/// <summary>
	/// A 3x3x3 whose cuts and turning axes are moved off the centre of the cube by
	/// LayerCenterTranslate, by a different amount along each axis: the layers have different
	/// thicknesses and turns change the outline. It is solved when it has its shape again.
	/// </summary>
	class Cube3x3Translated : MagicPuzzle
	{
		#region Constructors

		/// <summary>
		/// Only runs the base constructor; the puzzle is then read from Cube3x3Translated.pzl.
		/// </summary>
		public Cube3x3Translated(bool empty)
			: base()
		{
		}

		/// <summary>
		/// Unit cube with one wall-type (Kind 0) cut set at 120, three slices per axis around the
		/// point (0.05, 0.1, 0.15); turned by swiping.
		/// </summary>
		public Cube3x3Translated()
			: base()
		{
			int MaxSliceIndex;

			InitializationSet initializationset = new InitializationSet(15);
			initializationset.symmetrySet = InitializationSet.SymmetrySet.Cube;
			initializationset.SliceCount = 1;
			initializationset.Kind[0] = 0;
			initializationset.Value[0] = 120;
			initializationset.RimWidth = 0.03;
			initializationset.StickerHeight = 0.01;
			initializationset.EraseDiameter = 0.15;
			initializationset.StickerSizeThreshold = 0.01;
			initializationset.LayerCenterTranslate = new Vector3D(0.05, 0.1, 0.15);
			initializationset.IsShapeShiftingPuzzle = true;
			initializationset.solvecriterium = InitializationSet.SolveCriterium.FullShape;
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
			InitRemoveCubies(initializationset.EraseDiameter, initializationset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationset);
			InitCreateMagicCubies();
			InitStickers(initializationset);
		}

		#endregion
	}
}
