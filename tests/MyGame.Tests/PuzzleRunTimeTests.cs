/*
 * Drives whole puzzles through the PuzzleSetup helpers: Init before each test, Turn to carry out a
 * complete layer turn, Get to read a private field by name, and Poses to capture all cubie poses
 * as a string that two puzzles can be compared by. The tests check that turns, undo, scrambles and
 * blocked bandaged turns change the move counter and the rotation list only as they should, that a
 * picking line finds the right layer, and that .pzl and .slv streams restore a puzzle that then
 * turns exactly like the one saved. The Puzzle collection keeps these tests from running at the
 * same time as the other class in that collection.
 */
using System;
using System.IO;
using Xunit;

namespace MyGame.Tests
{
    /// <summary>
    /// Playing a puzzle: turning, undo, blocked bandaged turns, picking, and the .pzl and .slv files.
    /// </summary>
    [Collection("Puzzle")]
    public class PuzzleRunTimeTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so Init runs before each one.
        /// </summary>
        public PuzzleRunTimeTests() { PuzzleSetup.Init(); }

        [Fact]
        public void LayerOfA3x3TurnedFourTimesIsSolvedAgain()
        {
            MagicPuzzle p = new Cube3x3();
            for (int k = 1; k <= 4; k++)
            {
                // Only the fourth quarter turn of layer 0 brings the cube back, and each turn
                // counts one move, giving 4.
                PuzzleSetup.Turn(p, 0, true);
                Assert.Equal(k == 4, p.IsPuzzleSolved());
            }
            Assert.Equal(4, p.MoveCounter);
        }

        [Fact]
        public void UndoingEveryMoveSolvesThePuzzle()
        {
            MagicPuzzle p = new Cube3x3();
            Random random = new Random(7);
            // Seed 7 fixes the scramble: 20 turns over layers 0 to 8 with random direction.
            for (int k = 0; k < 20; k++) PuzzleSetup.Turn(p, random.Next(9), random.Next(2) == 0);
            Assert.False(p.IsPuzzleSolved());
            // Twenty undos take back the twenty turns in reverse order.
            for (int k = 0; k < 20; k++) p.UndoRotation();
            Assert.True(p.IsPuzzleSolved());
            // a scramble is not undone
            p.FullScramble(10);
            // After a scramble of 10 the rotation list holds 10 entries and UndoRotation leaves
            // them all in place.
            p.UndoRotation();
            Assert.Equal(10, PuzzleSetup.Get<MyList<int>>(p, "rotation").Count);
        }

        /// <summary>
        /// A cube cut in a frame turned 30 degrees about y has no slot permutation for the tilted
        /// layers; their cubies are found from the geometry.
        /// </summary>
        [Fact]
        public void ShapeShiftingCubeTurnsItsLayersByGeometry()
        {
            MagicPuzzle p = new WindmillCube();
            // The flag shows this puzzle turns by geometry; three turns on different layers and
            // three undos must still restore it.
            Assert.True(PuzzleSetup.Get<bool>(p, "geometricturning"));
            PuzzleSetup.Turn(p, 0, true);
            PuzzleSetup.Turn(p, 4, false);
            PuzzleSetup.Turn(p, 8, true);
            Assert.False(p.IsPuzzleSolved());
            for (int k = 0; k < 3; k++) p.UndoRotation();
            Assert.True(p.IsPuzzleSolved());
        }

        [Fact]
        public void ForbiddenBandagedTurnChangesAndCountsNothing()
        {
            MagicPuzzle p = new BiCube();
            string start = PuzzleSetup.Poses(p);
            int blocked = 0;
            for (int l = 0; l < PuzzleSetup.Get<MyArray<Layer>>(p, "layer").Length; l++)
            {
                // InitializeAnimationRotation starts a turn only when the layer may turn, and
                // AnimationRunning tells which case happened.
                p.InitializeAnimationRotation(l, true);
                // a free layer: finish this turn and three more, back to the start
                if (p.AnimationRunning) { for (int k = 0; k < 4; k++) PuzzleSetup.Turn(p, l, true); continue; }
                blocked++;
                Assert.Equal(start, PuzzleSetup.Poses(p));
            }
            Assert.True(blocked > 0);
            // Assuming 9 layers, each free layer adds 4 moves and a blocked one none: with 3
            // blocked that is 4 * 6 = 24.
            Assert.Equal(4 * (9 - blocked), p.MoveCounter);
            // the scramble loop of Cube3x5x7 only ends if blocked turns add no rotation entry,
            // also when its paired turns cannot land on half the count (3 of 6)
            MagicPuzzle q = new Cube3x5x7();
            foreach (int count in new[] { 40, 6 })
            {
                // Scrambling q again with 6 must leave exactly 6 entries, so each FullScramble
                // replaces the earlier ones instead of adding to them.
                q.FullScramble(count);
                Assert.Equal(count, PuzzleSetup.Get<MyList<int>>(q, "rotation").Count);
            }
        }

        [Fact]
        public void PickingLineSelectsTheLayerUnderIt()
        {
            MagicPuzzle p = new Cube3x3();
            MyArray<Layer> layer = PuzzleSetup.Get<MyArray<Layer>>(p, "layer");
            // The line runs along z through x 0.1, y 0.3 from z 5 to -5, so it enters the front
            // face of the cube.
            Line3D line = new Line3D(new Vector3D(0.1, 0.3, 5), new Vector3D(0.1, 0.3, -5));
            for (int depth = 0; depth < 2; depth++)
            {
                p.LayerDepth = depth;
                int l = p.GetSelectedLayerWhileClicking(line);
                Assert.Equal(1.0, layer[l].Axis.Direction.z, 9);
                // Depth 0 picks the outer slice 2 and depth 1 the slice behind it, 1, both about
                // the z axis.
                Assert.Equal(2 - depth, layer[l].SliceIndex);
            }
            // A line at x and y of 2 misses the cube, and -1 means no layer.
            Assert.Equal(-1, p.GetSelectedLayerWhileClicking(new Line3D(new Vector3D(2, 2, 5), new Vector3D(2, 2, -5))));
        }

        [Fact]
        public void PzlRoundTripGivesTheSamePuzzle()
        {
            foreach (MagicPuzzle p in new MagicPuzzle[] { new Cube3x3(), new BiCube(), new Cube4x4Arrows(1, 2, 3, 4, 5, 6) })
            {
                MemoryStream stream = new MemoryStream();
                p.SavePuzzle(new BinaryWriter(stream));
                stream.Position = 0;
                // q starts as an empty MagicPuzzle and gets everything from the stream.
                MagicPuzzle q = new MagicPuzzle();
                q.LoadPuzzle(new BinaryReader(stream));
                MyArray<MagicCuby> a = PuzzleSetup.Get<MyArray<MagicCuby>>(p, "mcuby"), b = PuzzleSetup.Get<MyArray<MagicCuby>>(q, "mcuby");
                Assert.Equal(a.Length, b.Length);
                for (int i = 0; i < a.Length; i++)
                    for (int t = 0; t < a[i].Geometry.TriangleCount; t += 5)
                    {
                        // Every fifth triangle is sampled; centroids must agree to 9 decimal
                        // places and materials must keep their texture index.
                        Assert.Equal(0, MyMath.DistanceVV(a[i].Geometry.Triangle(t).Centroid, b[i].Geometry.Triangle(t).Centroid), 9);
                        Assert.Equal(a[i].Geometry.GetMaterialOfTriangle(0, t).textureindex, b[i].Geometry.GetMaterialOfTriangle(0, t).textureindex);
                    }
                Assert.Equal(p.MouseIterface, q.MouseIterface);
                int layers = PuzzleSetup.Get<MyArray<Layer>>(p, "layer").Length;
                // The list includes the last layer, and the direction follows the parity of k, so
                // loaded layers are tried both ways.
                foreach (int k in new[] { 0, 4, 1, layers - 1, 5, 2, 1 })
                {
                    PuzzleSetup.Turn(p, k, k % 2 == 0);
                    PuzzleSetup.Turn(q, k, k % 2 == 0);
                    Assert.Equal(PuzzleSetup.Poses(p), PuzzleSetup.Poses(q));
                    Assert.Equal(p.IsPuzzleSolved(), q.IsPuzzleSolved());
                }
                Assert.Equal(p.MoveCounter, q.MoveCounter);
            }
        }

        [Fact]
        public void SlvRoundTripRestoresPositionMovesAndTime()
        {
            MagicPuzzle p = new Cube3x3();
            // The file path is written as the header of the .slv stream.
            p.FilePath = "Magic Puzzles\\Cube\\Faces\\Cube3x3.pzl";
            p.FullScramble(15);
            PuzzleSetup.Turn(p, 4, true);
            PuzzleSetup.Turn(p, 7, false);
            p.AddTime(1234);
            MemoryStream stream = new MemoryStream();
            p.SaveSolve(new BinaryWriter(stream));
            stream.Position = 0;
            BinaryReader reader = new BinaryReader(stream);
            // the header MyGame reads before LoadSolve
            string path = "";
            // The header is an Int32 length followed by that many chars; reading it leaves the
            // reader where LoadSolve begins.
            for (int i = reader.ReadInt32(); i > 0; i--) path += reader.ReadChar();
            Assert.Equal(p.FilePath, path);
            MagicPuzzle q = new Cube3x3();
            q.LoadSolve(reader);
            Assert.Equal(PuzzleSetup.Poses(p), PuzzleSetup.Poses(q));
            // Only the two turns count as moves; the 15 scramble moves do not.
            Assert.Equal(2, q.MoveCounter);
            Assert.Equal(1234, q.Time);
            Assert.True(q.IsScrambled);
            // Three undos take back the two turns, and the third leaves the scramble alone in both
            // puzzles, so the poses still match.
            p.UndoRotation(); p.UndoRotation(); p.UndoRotation();
            q.UndoRotation(); q.UndoRotation(); q.UndoRotation();
            Assert.Equal(PuzzleSetup.Poses(p), PuzzleSetup.Poses(q));
        }
    }
}
