/*
 * Builds an octahedron-symmetric puzzle with two cutting slices on an octahedron mesh, then runs
 * the shared MagicPuzzle setup calls from InitVariables to InitStickers in a single pass. The
 * InitializationSet fixes the slices, rim and sticker sizes, and the erase settings that
 * InitRemoveCubies reads. It also selects the FlatColorTexture solve criterion and the ClickLayer
 * mouse interface. The mesh carries two groups of nine materials, and no method is overridden, so
 * scrambling comes from MagicPuzzle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    class Octa_4_1_6 : MagicPuzzle
    {
        /// <summary>
        /// The steps match those of the Cube_3_3_4 constructor; only the symmetry, slice settings,
        /// mesh and material count differ.
        /// </summary>
        public Octa_4_1_6()
            : base()
        {
            int i;

            // InitializationSet class allows the initialization process to be configured
            InitializationSet initializationSet = new InitializationSet(15);
            initializationSet.symmetrySet = InitializationSet.SymmetrySet.Octahedron;
            // There are two slices, both Kind 0, with values 120 and 180; only indices 0 and 1 of
            // Kind and Value are filled.
            initializationSet.SliceCount = 2;
            initializationSet.Kind[0] = 0;
            initializationSet.Value[0] = 120F;
            initializationSet.Kind[1] = 0;
            initializationSet.Value[1] = 180F;
            // A RimWidth of 0.03 is shared with Cube_3_3_4, whereas Octa_4_7_2 uses 0.02.
            initializationSet.RimWidth = 0.03D;
            initializationSet.StickerHeight = 0.01;
            initializationSet.EraseDiameter = 0.15D;
            initializationSet.StickerSizeThreshold = 0.01;
            initializationSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
            // ClickLayer is set here, as in Octa_4_7_2, whereas Cube3x5x7 uses SwipeLayer.
            initializationSet.mouseinterface = InitializationSet.MouseInterface.ClickLayer;


            // Mesh geometry (the graphic model) is next created with the following 3 statements
            Geometry3D meshGeometry = new Geo3DOctahedron(
                1D,
                1,
                2,
                3,
                4,
                5,
                6,
                7,
                8);
            // The octahedron takes a single 1D and the values 1 to 8, where the box takes three 1D
            // values and 1 to 6. Each group here holds nine materials, indices 0 to 8, and in each
            // group only index 0 uses White.
            meshGeometry.AddMaterial(0, new Material(
                Misc.GetAmbientColor(0),
                Misc.color[0],
                Color.White));
            meshGeometry.AddMaterial(0, new Material(
                Misc.GetAmbientColor(1),
                Misc.color[1],
                Color.Black));
            meshGeometry.AddMaterial(0, new Material(
                Misc.GetAmbientColor(2),
                Misc.color[2],
                Color.Black));
            meshGeometry.AddMaterial(0, new Material(
                Misc.GetAmbientColor(3),
                Misc.color[3],
                Color.Black));
            meshGeometry.AddMaterial(0, new Material(
                Misc.GetAmbientColor(4),
                Misc.color[4],
                Color.Black));
            meshGeometry.AddMaterial(0, new Material(
                Misc.GetAmbientColor(5),
                Misc.color[5],
                Color.Black));
            meshGeometry.AddMaterial(0, new Material(
                Misc.GetAmbientColor(6),
                Misc.color[6],
                Color.Black));
            meshGeometry.AddMaterial(0, new Material(
                Misc.GetAmbientColor(7),
                Misc.color[7],
                Color.Black));
            meshGeometry.AddMaterial(0, new Material(
                Misc.GetAmbientColor(8),
                Misc.color[8],
                Color.Black));
            // Group 1 repeats group 0 except at index 0, which uses Misc.highcolor[0] in place of
            // Misc.color[0].
            meshGeometry.AddMaterial(1, new Material(
                Misc.GetAmbientColor(0),
                Misc.highcolor[0],
                Color.White));
            meshGeometry.AddMaterial(1, new Material(
                Misc.GetAmbientColor(1),
                Misc.color[1],
                Color.Black));
            meshGeometry.AddMaterial(1, new Material(
                Misc.GetAmbientColor(2),
                Misc.color[2],
                Color.Black));
            meshGeometry.AddMaterial(1, new Material(
                Misc.GetAmbientColor(3),
                Misc.color[3],
                Color.Black));
            meshGeometry.AddMaterial(1, new Material(
                Misc.GetAmbientColor(4),
                Misc.color[4],
                Color.Black));
            meshGeometry.AddMaterial(1, new Material(
                Misc.GetAmbientColor(5),
                Misc.color[5],
                Color.Black));
            meshGeometry.AddMaterial(1, new Material(
                Misc.GetAmbientColor(6),
                Misc.color[6],
                Color.Black));
            meshGeometry.AddMaterial(1, new Material(
                Misc.GetAmbientColor(7),
                Misc.color[7],
                Color.Black));
            meshGeometry.AddMaterial(1, new Material(
                Misc.GetAmbientColor(8),
                Misc.color[8],
                Color.Black));

            // SetMesh follows the eighteenth and last AddMaterial call and precedes InitVariables.
            meshGeometry.SetMesh();

            //Standard constructor and re-useable methods in Magic Container classes
            InitVariables(meshGeometry);
            InitLayers(initializationSet, out i);
            // InitRemoveCubies reads the EraseDiameter and StickerSizeThreshold set above, the
            // same values as in every puzzle here.
            InitRemoveCubies(initializationSet.EraseDiameter, initializationSet.StickerSizeThreshold);
            InitCompartmentsAndLayers(initializationSet);
            InitCreateMagicCubies();
            // No bandaging step comes before InitStickers here.
            InitStickers(initializationSet);
        }
    }
}
