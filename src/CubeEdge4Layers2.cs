/*
 * Builds a cube-symmetric puzzle entirely inside its constructor. It sets up an initialization set
 * with two slices and creates a unit box whose six faces carry ids 1 to 6. It attaches two
 * material sets to the box and builds its mesh. The box then goes through the inherited setup
 * chain in a fixed order: variables from the geometry, then layers, then piece removal using the
 * erase diameter and sticker size threshold, then compartments and layers, then magic cubies, and
 * stickers last.
 */
namespace MyGame
{
    class CubeEdge4Layers2 : MagicPuzzle // generates cube edges
    {
        public CubeEdge4Layers2()
        {
            int MaxSliceIndex;
            InitializationSet initSet = new InitializationSet(15);

            initSet.symmetrySet = InitializationSet.SymmetrySet.Cube;
            // SliceCount is 2, so only indices 0 and 1 of Kind and Value are filled below; both
            // slices use Kind 2, with Values 60 and 180.
            initSet.SliceCount = 2;
            initSet.Kind[0] = 2;
            initSet.Value[0] = 60;
            initSet.Kind[1] = 2;
            initSet.Value[1] = 180;
            // RimWidth, StickerHeight, EraseDiameter and StickerSizeThreshold are read later: the
            // last two are passed straight to InitRemoveCubies, and the whole set goes to the
            // layer, compartment and sticker steps.
            initSet.RimWidth = 0.03;
            initSet.StickerHeight = 0.01;
            initSet.EraseDiameter = 0.15;
            initSet.StickerSizeThreshold = 0.01;
            initSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

            Geometry3D globalBaseCut = new Geo3DBox(1.0, 1.0, 1.0, 1, 2, 3, 4, 5, 6);

            // Material set 0 holds seven entries, colour indices 0 to 6: index 0 gets a White
            // third colour, and indices 1 to 6, one per box face id, get Black.
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));

            // Set 1 repeats set 0 entry for entry, except that entry 0 takes highcolor[0] in place
            // of color[0].
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));

            // The mesh is built only after both material sets are complete and before the geometry
            // is handed to InitVariables.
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
