/*
 * Builds a cube puzzle in its constructor: it fills an InitializationSet, makes a unit box with
 * two material sets, then runs the MagicPuzzle Init calls in a fixed order. Unlike Cube_3_4_6 and
 * Cube_3_7_3, it sets IsShapeShiftingPuzzle, picks SwipeLayer input and uses a rim of 0.02 where
 * they use 0.03.
 */
namespace MyGame
{
	/// <summary>
	/// Cube derivatives 
	/// </summary>
	class Cube5x5 : MagicPuzzle
	{

		#region Constructor

		public Cube5x5()
			: base()
		{
			int MaxSliceIndex;

			InitializationSet initializationset = new InitializationSet(15);
			initializationset.symmetrySet = InitializationSet.SymmetrySet.Cube;

			//Middle slices are as usual on the orthogonal puzzle
			initializationset.SliceCount = 2; 
			// Both cut sets use Kind 0 and differ only in Value, 72 for set 0 and 144 for set 1,
			// which is exactly twice the first.
			initializationset.Kind[0] = 0;
			initializationset.Value[0] = 72; 
			initializationset.Kind[1] = 0; 
			initializationset.Value[1] = 144; 

			//The Usual
			initializationset.RimWidth = 0.02;
			initializationset.StickerHeight = 0.01;
			initializationset.EraseDiameter = 0.15;
			initializationset.StickerSizeThreshold = 0.01;

			//Same as before
			initializationset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			initializationset.mouseinterface = InitializationSet.MouseInterface.SwipeLayer;
			initializationset.IsShapeShiftingPuzzle = true;

			
			Geometry3D geometry = new Geo3DBox(1.0f, 1.0f, 1.0f, 1, 2, 3, 4, 5, 6);
			// Set 0 gets seven materials, indices 0 to 6; only index 0 pairs with White, and
			// indices 1 to 6 match the numbers passed to the box.
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
			 // Set 1 repeats set 0 except entry 0, which takes Misc.highcolor[0] instead of
			 // Misc.color[0].
			 geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
// SetMesh follows both material sets, and InitVariables gets the finished geometry before any
// layer setup.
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
