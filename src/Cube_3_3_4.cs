/*
 * Builds a cube-symmetric puzzle with a single cutting slice and no bandaging. An
 * InitializationSet and a box mesh with two material groups pass through the MagicPuzzle setup
 * calls, from InitVariables to InitStickers, in one straight run. The class overrides nothing, so
 * scrambling and all other behaviour come from MagicPuzzle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    class Cube_3_3_4 : MagicPuzzle
    {
        /// <summary>
        /// The steps match the full constructor of Cube3x5x7 but without the bandaging block.
        /// </summary>
        public Cube_3_3_4()
            : base()
        {
            int i;

            // InitializationSet class allows the initialization process to be configured
            InitializationSet initializationSet = new InitializationSet(15);
            initializationSet.symmetrySet = InitializationSet.SymmetrySet.Cube;
            // With one slice, only Kind[0] and Value[0] are filled; this Kind 2 slice differs from
            // the three Kind 0 slices of Cube3x5x7.
            initializationSet.SliceCount = 1;
            initializationSet.Kind[0] = 2;
            initializationSet.Value[0] = 127F;
            // A RimWidth of 0.03 is twice the 0.015 used by Cube3x5x7.
            initializationSet.RimWidth = 0.03D;
            initializationSet.StickerHeight = 0.01;
            initializationSet.EraseDiameter = 0.15D;
            initializationSet.StickerSizeThreshold = 0.01;
            // No mouseinterface or IsShapeShiftingPuzzle is set here, so both keep the values
            // InitializationSet(15) gives them.
            initializationSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;


            // Mesh geometry (the graphic model) is next created with the following 3 statements
            Geometry3D meshGeometry = new Geo3DBox(
                1D,
                1D,
                1D,
                1,
                2,
                3,
                4,
                5,
                6);
            // Each group holds seven materials, indices 0 to 6, and in each group only index 0
            // uses White as its third colour.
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
            // Group 1 differs from group 0 only in its first material, which takes
            // Misc.highcolor[0] in place of Misc.color[0].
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

            // SetMesh comes after all fourteen materials are added and before InitVariables
            // receives the geometry.
            meshGeometry.SetMesh();

            //Standard constructor and re-useable methods in Magic Container classes
            InitVariables(meshGeometry);
            InitLayers(initializationSet, out i);
            // The same EraseDiameter of 0.15 and StickerSizeThreshold of 0.01 are used by all four
            // puzzles.
            InitRemoveCubies(initializationSet.EraseDiameter, initializationSet.StickerSizeThreshold);
            InitCompartmentsAndLayers(initializationSet);
            // InitStickers follows InitCreateMagicCubies directly, since nothing groups cubies in
            // between.
            InitCreateMagicCubies();
            InitStickers(initializationSet);
        }
    }
}
