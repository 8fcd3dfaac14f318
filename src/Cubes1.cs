using Microsoft.Xna.Framework;

namespace MyGame
{
	/// <summary>
	/// Definition of  Cube Edges
	/// </summary>
	class CubeEdge6Layers1 : MagicPuzzle
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CubeEdge6Layers1"/> class.
		/// </summary>
		/// <remarks>
		/// slicecount:3
		/// Slices:
		/// kind = radial, value =60
		/// kind = radial, value =120
		/// kind = radial, value =180
		/// </remarks>
		public CubeEdge6Layers1()
		{
			// Receives InitLayers' out value, which is not used afterwards.
			int j;

			InitializationSet iset = new InitializationSet(15);
			//set symmetryset for default turnaxis initialization
			iset.symmetrySet = InitializationSet.SymmetrySet.Cube;
			//set layer params
			iset.SliceCount = 3;
			// Three slices of kind 2 at 60, 120 and 180 define the cuts of this edge-turning cube.
			// The remarks call kind 2 radial.
			iset.Kind[0] = 2;
			iset.Value[0] = 60.0;
			iset.Kind[1] = 2;
			iset.Value[1] = 120.0;
			iset.Kind[2] = 2;
			iset.Value[2] = 180.0;
			//set initiaization sizes
			iset.RimWidth = 0.03;
			iset.StickerHeight = 0.01;
			iset.EraseDiameter = 0.15;
			iset.StickerSizeThreshold = 0.01;
			iset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

			// Face attributes 1 to 6 select materials 1 to 6 below, each face getting its own
			// colour index from Misc.
			Geometry3D g3dm = new Geo3DBox(1.0, 1.0, 1.0, 1, 2, 3, 4, 5, 6);
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(0),Misc.color[0],Microsoft.Xna.Framework.Color.White));
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(1),Misc.color[1],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(2),Misc.color[2],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(3),Misc.color[3],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(4),Misc.color[4],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(5),Misc.color[5],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(6),Misc.color[6],Microsoft.Xna.Framework.Color.Black));
			//The 2nd index describes sticker mesh (0: sticker_inner; 1: rim); the 1st index describes cubie. 
			g3dm.AddMaterial(1,new Material(Misc.GetAmbientColor(0),Misc.highcolor[0],Microsoft.Xna.Framework.Color.White));
			g3dm.AddMaterial(1,new Material(Misc.GetAmbientColor(1),Misc.color[1],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(1,new Material(Misc.GetAmbientColor(2),Misc.color[2],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(1,new Material(Misc.GetAmbientColor(3),Misc.color[3],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(1,new Material(Misc.GetAmbientColor(4),Misc.color[4],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(1,new Material(Misc.GetAmbientColor(5),Misc.color[5],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(1,new Material(Misc.GetAmbientColor(6),Misc.color[6],Microsoft.Xna.Framework.Color.Black));
			// All materials must be added before the mesh is built and handed to InitVariables.
			g3dm.SetMesh();

			// Same initialisation order as the other puzzles: layers, removal, compartments,
			// cubies, then stickers.
			InitVariables(g3dm);
			InitLayers(iset, out j);
			InitRemoveCubies(iset.EraseDiameter, iset.StickerSizeThreshold);
			InitCompartmentsAndLayers(iset);
			InitCreateMagicCubies();
			InitStickers(iset);
		}
	}

	/// <summary>
	/// Definition of 1 effective TetraHedron 5_1_4
	/// </summary>
	class Tetra_5_1_4 : MagicPuzzle
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Tetra_5_1_4"/> class.
		/// </summary>
		public Tetra_5_1_4()
		{
			int j;

			InitializationSet iset = new InitializationSet(15);
			//set symmetryset for default turnaxis initialization
			iset.symmetrySet = InitializationSet.SymmetrySet.Tetrahedron;
			//set layer params
			iset.SliceCount = 1;
			// A single slice of kind 0 at 220 is the only cut for this puzzle.
			iset.Kind[0] = 0;
			iset.Value[0] = 220.0;
			//set initiaization sizes
			iset.RimWidth = 0.03;
			iset.StickerHeight = 0.01;
			iset.EraseDiameter = 0.15;
			iset.StickerSizeThreshold = 0.01;
			iset.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

			// Four faces, attributes 1 to 4, so only materials 0 to 4 are added per mesh.
			Geometry3D g3dm = new Geo3DTetrahedron(1.0, 1, 2, 3, 4);
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(0),Misc.color[0],Microsoft.Xna.Framework.Color.White));
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(1),Misc.color[1],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(2),Misc.color[2],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(3),Misc.color[3],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(0,new Material(Misc.GetAmbientColor(4),Misc.color[4],Microsoft.Xna.Framework.Color.Black));
			//The 2nd index describes sticker mesh (0: sticker_inner; 1: rim); the 1st index describes cubie. 
			g3dm.AddMaterial(1,new Material(Misc.GetAmbientColor(0),Misc.highcolor[0],Microsoft.Xna.Framework.Color.White));
			g3dm.AddMaterial(1,new Material(Misc.GetAmbientColor(1),Misc.color[1],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(1,new Material(Misc.GetAmbientColor(2),Misc.color[2],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(1, new Material(Misc.GetAmbientColor(3),Misc.color[3],Microsoft.Xna.Framework.Color.Black));
			g3dm.AddMaterial(1, new Material(Misc.GetAmbientColor(4),Misc.color[4],Microsoft.Xna.Framework.Color.Black));
			// Built after the material lists are complete so every face attribute has a material.
			g3dm.SetMesh();

			InitVariables(g3dm);
			InitLayers(iset, out j);
			InitRemoveCubies(iset.EraseDiameter, iset.StickerSizeThreshold);
			InitCompartmentsAndLayers(iset);
			InitCreateMagicCubies();
			InitStickers(iset);
		}
	}

}
