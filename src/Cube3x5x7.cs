/*
 * Builds a cube-symmetric, shape-shifting puzzle with three cutting slices, passes 44 groups of
 * cubie indices to BandageMagicCubies, and supplies its own scramble. The constructor fills an
 * InitializationSet and builds a box mesh with two material groups. It then runs the MagicPuzzle
 * setup calls in a fixed order, with every bandaging call placed after InitCreateMagicCubies and
 * before InitStickers. FullScramble resets to the solved state and then applies random full-layer
 * turns: identical pairs until roughly half the requested count is reached, then single turns for
 * the rest.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MyGame
{
    class Cube3x5x7 : MagicPuzzle
    {
        /// <summary>
        /// Runs only the base constructor, so no InitializationSet, mesh, layers, cubies, bandaging
        /// or stickers are set up; if layer is left empty, FullScramble returns at once.
        /// </summary>
        public Cube3x5x7(bool empty)
            : base()
        {
        }
        /// <summary>
        /// Full build: each Init step below is called once in the order written, and the bandaging
        /// block sits between InitCreateMagicCubies and InitStickers.
        /// </summary>
        public Cube3x5x7()
            : base()
        {
            int i;

            // InitializationSet class allows the initialization process to be configured
            InitializationSet initializationSet = new InitializationSet(15);
            // Cube symmetry is paired with the box mesh built below, while both octahedral puzzles
            // pair Octahedron symmetry with an octahedron mesh.
            initializationSet.symmetrySet = InitializationSet.SymmetrySet.Cube;
            // SliceCount is 3, and exactly three Kind/Value pairs, indices 0 to 2, are filled; all
            // three use Kind 0, and the values rise in equal steps of 51: 51, 102, 153.
            initializationSet.SliceCount = 3;
            initializationSet.Kind[0] = 0;
            initializationSet.Value[0] = 51F;
            initializationSet.Kind[1] = 0;
            initializationSet.Value[1] = 102F;
            initializationSet.Kind[2] = 0;
            initializationSet.Value[2] = 153F;
            // A RimWidth of 0.015 is half the 0.03 used by Cube_3_3_4 and Octa_4_1_6.
            initializationSet.RimWidth = 0.015D;
            initializationSet.StickerHeight = 0.01;
            // EraseDiameter and StickerSizeThreshold are read again below as the two arguments of
            // InitRemoveCubies.
            initializationSet.EraseDiameter = 0.15D;
            initializationSet.StickerSizeThreshold = 0.01;
            // Only this puzzle among these files sets IsShapeShiftingPuzzle; the others leave it
            // as InitializationSet(15) sets it.
            initializationSet.IsShapeShiftingPuzzle = true;
            initializationSet.solvecriterium = InitializationSet.SolveCriterium.FlatColorTexture;
            // SwipeLayer is used here, whereas both octahedral puzzles choose ClickLayer and
            // Cube_3_3_4 sets no mouse interface.
            initializationSet.mouseinterface = InitializationSet.MouseInterface.SwipeLayer;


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
            // Group 0 gets seven materials, indices 0 to 6, built from Misc.GetAmbientColor and
            // Misc.color; index 0 alone uses White as its third colour and the rest use Black.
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
            // Group 1 repeats group 0 entry for entry except its first material, which takes
            // Misc.highcolor[0] in place of Misc.color[0] and still uses White.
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

            // SetMesh runs after all fourteen AddMaterial calls, and only then is the geometry
            // handed to InitVariables.
            meshGeometry.SetMesh();

            //Standard constructor and re-useable methods in Magic Container classes
            InitVariables(meshGeometry);
            // InitLayers gets the same InitializationSet that InitCompartmentsAndLayers and
            // InitStickers receive later, so the slice settings above reach all three.
            InitLayers(initializationSet, out i);
            InitRemoveCubies(initializationSet.EraseDiameter, initializationSet.StickerSizeThreshold);
            InitCompartmentsAndLayers(initializationSet);
            // Every BandageMagicCubies call below comes after this step, so the groups are formed
            // on the cubies created here.
            InitCreateMagicCubies();
            // One MyArray is refilled in place for every group of the same size and replaced by a
            // new, smaller one when the group size drops from 6 to 4, 3 and 2; each call receives
            // whatever x holds at that moment.
            MyArray<int> x = new MyArray<int>(6);
            // 6 corner cubies
            x[0] = 48;
            x[1] = 72;
            x[2] = 96;
            x[3] = 41;
            x[4] = 65;
            x[5] = 89;
            // This is the first of eight six-entry groups; each is filled completely before its
            // call, so no entry from the previous group carries over.
            BandageMagicCubies(x);
            x[0] = 13;
            x[1] = 57;
            x[2] = 81;
            x[3] = 6;
            x[4] = 55;
            x[5] = 79;
            BandageMagicCubies(x);
            x[0] = 144;
            x[1] = 168;
            x[2] = 217;
            x[3] = 137;
            x[4] = 161;
            x[5] = 210;
            BandageMagicCubies(x);
            x[0] = 129;
            x[1] = 153;
            x[2] = 182;
            x[3] = 127;
            x[4] = 151;
            x[5] = 175;
            BandageMagicCubies(x);
            x[0] = 0;
            x[1] = 49;
            x[2] = 73;
            x[3] = 7;
            x[4] = 56;
            x[5] = 80;
            BandageMagicCubies(x);
            x[0] = 35;
            x[1] = 64;
            x[2] = 88;
            x[3] = 42;
            x[4] = 66;
            x[5] = 90;
            BandageMagicCubies(x);
            x[0] = 136;
            x[1] = 160;
            x[2] = 204;
            x[3] = 138;
            x[4] = 162;
            x[5] = 211;
            BandageMagicCubies(x);
            x[0] = 121;
            x[1] = 145;
            x[2] = 169;
            x[3] = 128;
            x[4] = 152;
            x[5] = 176;
            BandageMagicCubies(x);
            // Twenty four-entry groups follow, five under each heading, and all four slots are
            // overwritten before every call.
            x = new MyArray<int>(4);
            // U layer edges
            x[0] = 95;
            x[1] = 71;
            x[2] = 47;
            x[3] = 40;
            BandageMagicCubies(x);
            // Within each heading every index shifts by one from group to group: here 95, 71, 47,
            // 40 becomes 94, 70, 46, 39, and so on down to 91, 67, 43, 36.
            x[0] = 94;
            x[1] = 70;
            x[2] = 46;
            x[3] = 39;
            BandageMagicCubies(x);
            x[0] = 93;
            x[1] = 69;
            x[2] = 45;
            x[3] = 38;
            BandageMagicCubies(x);
            x[0] = 92;
            x[1] = 68;
            x[2] = 44;
            x[3] = 37;
            BandageMagicCubies(x);
            x[0] = 91;
            x[1] = 67;
            x[2] = 43;
            x[3] = 36;
            BandageMagicCubies(x);
            // UR layer edges
            x[0] = 139;
            x[1] = 163;
            x[2] = 212;
            x[3] = 205;
            BandageMagicCubies(x);
            x[0] = 140;
            x[1] = 164;
            x[2] = 213;
            x[3] = 206;
            BandageMagicCubies(x);
            x[0] = 141;
            x[1] = 165;
            x[2] = 214;
            x[3] = 207;
            BandageMagicCubies(x);
            x[0] = 142;
            x[1] = 166;
            x[2] = 215;
            x[3] = 208;
            BandageMagicCubies(x);
            x[0] = 143;
            x[1] = 167;
            x[2] = 216;
            x[3] = 209;
            BandageMagicCubies(x);
            // UL layer edges
            x[0] = 78;
            x[1] = 54;
            x[2] = 5;
            x[3] = 12;
            BandageMagicCubies(x);
            x[0] = 77;
            x[1] = 53;
            x[2] = 4;
            x[3] = 11;
            BandageMagicCubies(x);
            x[0] = 76;
            x[1] = 52;
            x[2] = 3;
            x[3] = 10;
            BandageMagicCubies(x);
            x[0] = 75;
            x[1] = 51;
            x[2] = 2;
            x[3] = 9;
            BandageMagicCubies(x);
            x[0] = 74;
            x[1] = 50;
            x[2] = 1;
            x[3] = 8;
            BandageMagicCubies(x);
            // DR layer edges
            x[0] = 126;
            x[1] = 150;
            x[2] = 174;
            x[3] = 181;
            BandageMagicCubies(x);
            x[0] = 125;
            x[1] = 149;
            x[2] = 173;
            x[3] = 180;
            BandageMagicCubies(x);
            x[0] = 124;
            x[1] = 148;
            x[2] = 172;
            x[3] = 179;
            BandageMagicCubies(x);
            x[0] = 123;
            x[1] = 147;
            x[2] = 171;
            x[3] = 178;
            BandageMagicCubies(x);
            x[0] = 122;
            x[1] = 146;
            x[2] = 170;
            x[3] = 177;
            BandageMagicCubies(x);
            // Twelve three-entry groups follow, three under each of the U, R, L and D headings.
            x = new MyArray<int>(3);
            // U center facelets on corner cubies
            x[0] = 87;
            // In these three U groups the first two indices drop by 2 each time, while the third
            // drops by 7: 34, 27, 20.
            x[1] = 63;
            x[2] = 34;
            BandageMagicCubies(x);
            x[0] = 85;
            x[1] = 61;
            x[2] = 27;
            BandageMagicCubies(x);
            x[0] = 83;
            x[1] = 59;
            x[2] = 20;
            BandageMagicCubies(x);
            // R center facelets on corner cubies
            x[0] = 203;
            x[1] = 159;
            x[2] = 135;
            BandageMagicCubies(x);
            x[0] = 133;
            x[1] = 157;
            x[2] = 196;
            BandageMagicCubies(x);
            x[0] = 189;
            x[1] = 155;
            x[2] = 131;
            BandageMagicCubies(x);
            // L center facelets on corner cubies
            x[0] = 14;
            x[1] = 58;
            x[2] = 82;
            BandageMagicCubies(x);
            x[0] = 21;
            x[1] = 60;
            x[2] = 84;
            BandageMagicCubies(x);
            x[0] = 28;
            x[1] = 62;
            x[2] = 86;
            BandageMagicCubies(x);
            // D center facelets on corner cubies
            x[0] = 130;
            x[1] = 154;
            x[2] = 183;
            BandageMagicCubies(x);
            x[0] = 132;
            x[1] = 156;
            x[2] = 190;
            BandageMagicCubies(x);
            x[0] = 134;
            x[1] = 158;
            x[2] = 197;
            BandageMagicCubies(x);
            // Four two-entry groups close the bandaging, bringing the total to 44 calls.
            x = new MyArray<int>(2);
            // Center cubies
            x[0] = 120;
            x[1] = 113;
            BandageMagicCubies(x);
            x[0] = 105;
            x[1] = 103;
            BandageMagicCubies(x);
            x[0] = 97;
            x[1] = 104;
            BandageMagicCubies(x);
            x[0] = 112;
            x[1] = 114;
            BandageMagicCubies(x);

            // InitStickers runs last, once all 44 groups have been passed to BandageMagicCubies.
            InitStickers(initializationSet);
        }

        // Scrambling with paired turns first, then single turns.
        public override void FullScramble(int scramblerotationcount)
        {
            bool IsClockwise;
            int i;

            // With no layers there is nothing to turn, so the method returns before resetting, and
            // IsScrambled and scramblecount keep their previous values.
            if (layer.Length == 0)
                return;

            // The reset comes before IsScrambled is set, so every scramble starts from the solved
            // state and the loops count from whatever rotation holds after the reset.
            ResetToSolvedState();
            IsScrambled = true;

            // scramblecount stores the requested total, but both loops compare against
            // rotation.Count, not this field.
            scramblecount = scramblerotationcount;
            // Each pass adds two turns, so with an odd half, for example 3 of 7, the loop stops
            // one turn past it. Bandaged layers that cannot turn may also leave the count unchanged.
            while (rotation.Count < scramblerotationcount/2)
            {
                // The layer index and direction are drawn once and used for both turns, so each
                // pass turns the same layer twice in the same direction.
                i = MyMath.GetRandomInteger(0, layer.Length - 1);
                IsClockwise = MyMath.GetRandomInteger(0, 1) == 0;
                PerformFullRotation(i,IsClockwise);
                PerformFullRotation(i,IsClockwise);
             }
            // Single turns continue until rotation.Count equals the request exactly; for a request
            // of 8, if every turn is counted, two pairs reach 4 and four single turns reach 8.
            while (rotation.Count != scramblerotationcount)
            {
                // Each single turn draws a fresh layer and direction.
                i = MyMath.GetRandomInteger(0, layer.Length - 1);
                IsClockwise = MyMath.GetRandomInteger(0, 1) == 0;
                PerformFullRotation(i, IsClockwise);
            }
        }
    }
}
