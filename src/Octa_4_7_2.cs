/*
 * Builds an octahedron-symmetric puzzle with three cutting slices of three different kinds, then
 * runs the shared MagicPuzzle setup calls from InitVariables to InitStickers in a single pass.
 * Apart from the slice settings and a 0.02 rim width, the InitializationSet, the octahedron mesh
 * and its two nine-material groups match Octa_4_1_6 exactly. No method is overridden, so
 * scrambling comes from MagicPuzzle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    class Octa_4_7_2 : MagicPuzzle
    {
        /// <summary>
        /// The call order matches the other constructors that have no bandaging block.
        /// </summary>
        public Octa_4_7_2()
            : base()
        {
            int i;

            // InitializationSet class allows the initialization process to be configured
            InitializationSet initializationSet = new InitializationSet(15);
            initializationSet.symmetrySet = InitializationSet.SymmetrySet.Octahedron;
            // There are three slices, indices 0 to 2, each with its own Kind, 0, 1 and 2. The Kind
            // 0 value of 180 also appears in Octa_4_1_6, while Kinds 1 and 2 both take 135.
            initializationSet.SliceCount = 3;
            initializationSet.Kind[0] = 0;
            initializationSet.Value[0] = 180F;
            initializationSet.Kind[1] = 1;
            initializationSet.Value[1] = 135F;
            initializationSet.Kind[2] = 2;
            initializationSet.Value[2] = 135F;
            // A RimWidth of 0.02 lies between the 0.015 of Cube3x5x7 and the 0.03 of Cube_3_3_4
            // and Octa_4_1_6.
            initializationSet.RimWidth = 0.02D;
            initializationSet.StickerHeight = 0.01;
            initializationSet.EraseDiameter = 0.15D;
            initializationSet.StickerSizeThreshold = 0.01;
            initializationSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
            // ClickLayer is set explicitly, whereas Cube_3_3_4 leaves the interface as
            // InitializationSet(15) sets it.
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
            // Each group holds nine materials, indices 0 to 8, and in each group only index 0 uses
            // White as its third colour.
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
            // Group 1 repeats group 0 except its first material, which takes Misc.highcolor[0] in
            // place of Misc.color[0].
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

            // SetMesh runs once all eighteen materials have been added, before InitVariables
            // receives the geometry.
            meshGeometry.SetMesh();

            //Standard constructor and re-useable methods in Magic Container classes
            InitVariables(meshGeometry);
            InitLayers(initializationSet, out i);
            // InitRemoveCubies gets an EraseDiameter of 0.15 and a StickerSizeThreshold of 0.01,
            // the same values as in all four puzzles.
            InitRemoveCubies(initializationSet.EraseDiameter, initializationSet.StickerSizeThreshold);
            InitCompartmentsAndLayers(initializationSet);
            InitCreateMagicCubies();
            // InitStickers is the last step, with no bandaging before it.
            InitStickers(initializationSet);
        }
    }
}
