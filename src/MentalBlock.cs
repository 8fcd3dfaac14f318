using System;


namespace MyGame
{
	/// <summary>
	/// Cube-symmetry puzzle built from a flattened box. It is marked shape-shifting, and its cut
	/// set is turned about Y before use.
	/// </summary>
	class MentalBlock : MagicPuzzle
	{

		#region Constructor

		public MentalBlock()
			: base()
		{
			int MaxSliceIndex;


			InitializationSet initializationset = new InitializationSet(15);
			initializationset.symmetrySet = InitializationSet.SymmetrySet.Cube;

			//2-layer puzzle with edge cuts and a rotation axle.
			initializationset.SliceCount = 1; // number of sets of cuts
			// Kind 1, with a single cut set as SliceCount states.
			initializationset.Kind[0] = 1; // cut type Wall, Vertex, Edge, Orth, See: LayerData with ENUM_CutPlanes
			initializationset.Value[0] = 180; // the Value is the cutting plane belt, 72 corresponds to 36 degrees since the rotation axes of Vert layers and turn by 36 degrees

			//Matrix that rotates by 45 degrees around the Y-axis.
			initializationset.transform = Matrix4D.GetRotation(new Vector3D(0, 1, 0), 3 * Math.PI / 12);

			//The Usual
			initializationset.RimWidth = 0.03;
			initializationset.StickerHeight = 0.01;
			initializationset.EraseDiameter = 0.15;
			//No use case for sticker elimination in this puzzle

			initializationset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
			// Set because the parts can change the outer shape when turned.
			initializationset.IsShapeShiftingPuzzle = true;


			// unrotated size of one of the identical parts, will be a 2d (height<width) box;
			Geometry3D geometry = new Geo3DBox(1.0f, 0.46, 1.0f, 1, 2, 3, 4, 5, 6);
			// Set 0 has 7 entries, colour indices 0 to 6. Only entry 0 uses white as its third
			// colour.
			geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));	geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));geometry.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));
			 // Set 1 repeats set 0 except entry 0, which uses highcolor[0].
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

			// StickerSizeThreshold is never assigned in this class, so the value passed here is
			// whatever InitializationSet(15) leaves in it.
			InitRemoveCubies(initializationset.EraseDiameter, initializationset.StickerSizeThreshold);  // Erase diameter at surface where the magic corner n the rim meets the magiccube center plane ( =radius of cone angle), and microsticker threshold.
			InitCompartmentsAndLayers(initializationset);
			InitCreateMagicCubies();
			InitStickers(initializationset);
		}

		#endregion
	}
}
