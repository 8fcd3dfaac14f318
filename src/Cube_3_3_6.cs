/*
 * Builds a cube-symmetric puzzle from a single slice whose Value is an angle chosen a little below
 * an exact division. Apart from that slice, the steps match the two-slice cube: a unit box with
 * face ids 1 to 6, then two material sets, then the mesh. The inherited setup then runs in a fixed
 * order: variables, layers, piece removal, compartments and layers, magic cubies, and finally
 * stickers. Everything happens in the constructor.
 */
namespace MyGame
{
    class Cube_3_3_6:MagicPuzzle // generates cubes with filling factor cube root of 6
    {
        public Cube_3_3_6()
        {
            int MaxSliceIndex;
            InitializationSet initSet = new InitializationSet(15);

            initSet.symmetrySet = InitializationSet.SymmetrySet.Cube;
            // With SliceCount 1, only index 0 of Kind and Value is set; any other entries of the
            // arrays sized by the constructor argument 15 are not touched here.
            initSet.SliceCount = 1;
            initSet.Kind[0] = 2;
            // Read as 180 − 360 / (6·2), the exact figure is 180 − 30 = 150, so 147 sits three
            // below it.
            initSet.Value[0] = 147; // 180 - 360 / 6*2 angles, but decreased a bit to create pieces without vertices
            initSet.RimWidth = 0.03;
            initSet.StickerHeight = 0.01;
            initSet.EraseDiameter = 0.15;
            initSet.StickerSizeThreshold = 0.01;
            initSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;

            Geometry3D globalBaseCut = new Geo3DBox(1.0, 1.0, 1.0, 1, 2, 3, 4, 5, 6);

            // Set 0 covers colour indices 0 to 6, one more than the six face ids; index 0 is
            // paired with White as its third colour, and the others with Black.
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(0), Misc.color[0], Microsoft.Xna.Framework.Color.White));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(0, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));

            // Set 1 differs from set 0 only in entry 0, which uses highcolor[0].
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(0), Misc.highcolor[0], Microsoft.Xna.Framework.Color.White));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(1), Misc.color[1], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(2), Misc.color[2], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(3), Misc.color[3], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(4), Misc.color[4], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(5), Misc.color[5], Microsoft.Xna.Framework.Color.Black));
            globalBaseCut.AddMaterial(1, new Material(Misc.GetAmbientColor(6), Misc.color[6], Microsoft.Xna.Framework.Color.Black));

            // SetMesh follows all AddMaterial calls, and InitVariables receives the box only after
            // its mesh exists.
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
