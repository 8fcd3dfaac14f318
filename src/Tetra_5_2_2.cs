/*
 * Builds a tetrahedron-symmetric puzzle with two slices. It creates a tetrahedron with size
 * argument 1.0 and face ids 1 to 4, gives it two five-entry material sets and builds its mesh. The
 * result then passes through the same inherited setup order as the cube puzzles: variables,
 * layers, piece removal, compartments and layers, magic cubies, and finally stickers.
 */
namespace MyGame
{
    class Tetra_5_2_2:MagicPuzzle
    {
        public Tetra_5_2_2()
        {
            int MaxSliceIndex;
            InitializationSet initSet = new InitializationSet(15);

            initSet.symmetrySet = InitializationSet.SymmetrySet.Tetrahedron;
            // Two slices, both of Kind 2, with Values 90 and 180 at indices 0 and 1.
            initSet.SliceCount = 2;
            initSet.Kind[0] = 2;
            initSet.Value[0] = 90;
            initSet.Kind[1] = 2;
            initSet.Value[1] = 180;
            initSet.RimWidth = 0.03;
            initSet.StickerHeight = 0.01;
            initSet.EraseDiameter = 0.15;
            initSet.StickerSizeThreshold = 0.01;
            initSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

            Geometry3D globalBaseCut = new Geo3DTetrahedron(1.0, 1, 2, 3, 4);

            // Colour indices run 0 to 4, matching the four face ids plus index 0, which alone
            // takes White as its third colour.
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));

            // Set 1 swaps only entry 0 to highcolor[0]; entries 1 to 4 match set 0.
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));

            // The mesh is built once both sets are complete, before the geometry reaches
            // InitVariables.
            globalBaseCut.SetMesh();

            InitVariables(globalBaseCut);

            InitLayers(initSet, out MaxSliceIndex);
            InitRemoveCubies(initSet.EraseDiameter, initSet.StickerSizeThreshold);
            InitCompartmentsAndLayers(initSet);
            InitCreateMagicCubies();

            InitStickers(initSet);
        }										
    }
}
