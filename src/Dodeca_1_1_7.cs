/*
 * Builds a dodecahedral puzzle in its constructor by filling an InitializationSet, creating a
 * dodecahedron with two material sets of thirteen entries each, and then calling InitVariables,
 * InitLayers, InitRemoveCubies, InitCompartmentsAndLayers, InitCreateMagicCubies and InitStickers
 * in that order. Its settings match Dodeca_1_4_5 in everything but the cut Kind and Value, so
 * comparing the two shows what that single pair changes.
 */
namespace MyGame
{
	/// <summary>
	/// Dodecahedral puzzle with a single face-type cut set through the centre (Kind 0, Value 180:
	/// six planes, 32 pieces). Its build sequence is the same one
	/// every puzzle class here follows.
	/// </summary>
	class Dodeca_1_1_7 : MagicPuzzle
	{

		#region Constructor

		public Dodeca_1_1_7()
			: base()
		{
			int MaxSliceIndex;

			//TwizzleMark107b
			InitializationSet initializationset = new InitializationSet(15);
			// Each puzzle class here sets symmetrySet to the solid its geometry object builds;
			// here Dodecahedron goes with the Geo3DDodecahedron created below.
			initializationset.symmetrySet = InitializationSet.SymmetrySet.Dodecahedron;

			//Rainbow, Kind = face
			initializationset.SliceCount = 1; // number of sets of cuts
			initializationset.Kind[0] = 0; // cut type Wall, Vertex, Edge, Orth, See: LayerData with ENUM_CutPlanes
			initializationset.Value[0] = 180; // the Value is the cutting plane belt, 72 corresponds to 36 degrees since the rotation axes of Vert layers and turn by 36 degrees

			//The rest should make no difference, but if it does, try with default value first.
			initializationset.RimWidth = 0.03;
			initializationset.StickerHeight = 0.01;
			initializationset.EraseDiameter = 0.15;
			initializationset.StickerSizeThreshold = 0.01;

			initializationset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			// ClickLayer input is picked here, as in Dodeca_1_4_5 and Octa_4_3_3, while Cube5x5
			// picks SwipeLayer and the remaining classes leave this field unassigned.
			initializationset.mouseinterface = InitializationSet.MouseInterface.ClickLayer;

			// The first argument is 2.0f, twice the 1.0f the box, octahedron and tetrahedron
			// classes pass, and the trailing numbers run 1 to 12, the same indices the material
			// sets cover besides index 0.
			Geometry3D geometry = new Geo3DDodecahedron(2.0f, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
			// Set 0 holds thirteen materials, indices 0 to 12, each built from
			// Misc.GetAmbientColor(i) and Misc.color[i]; only index 0 uses White as its third
			// color, all others Black.
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(7), Misc.color[7], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(8), Misc.color[8], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(9), Misc.color[9], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(10), Misc.color[10], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(11), Misc.color[11], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(12), Misc.color[12], Microsoft.Xna.Framework.Color.Black));
			 // Set 1 differs from set 0 in entry 0 alone, swapping Misc.color[0] for
			 // Misc.highcolor[0].
			 geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(7), Misc.color[7], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(8), Misc.color[8], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(9), Misc.color[9], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(10), Misc.color[10], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(11), Misc.color[11], Microsoft.Xna.Framework.Color.Black));
geometry.AddMaterial(1, new Material(Misc.GetAmbientColor(12), Misc.color[12], Microsoft.Xna.Framework.Color.Black));
geometry.SetMesh();
InitVariables(geometry);
			InitLayers(initializationset, out MaxSliceIndex);

			// InitRemoveCubies reads EraseDiameter 0.15 and StickerSizeThreshold 0.01 straight
			// from the set, while InitCompartmentsAndLayers and InitStickers take the whole set
			// and InitCreateMagicCubies takes nothing; every puzzle constructor here keeps this
			// order.
			InitRemoveCubies(initializationset.EraseDiameter, initializationset.StickerSizeThreshold);
			InitCompartmentsAndLayers(initializationset);
			InitCreateMagicCubies();
			InitStickers(initializationset);
		}
		
		#endregion
	}
}
