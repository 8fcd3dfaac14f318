/*
 * Checks the puzzle classes that have both a plain constructor, which builds the puzzle, and a
 * bool constructor, which builds an empty class for LoadPuzzle to fill. Bandaged boxes must keep
 * glued cubies together through a scramble and undo it, the translated 3x3 must turn about its
 * shifted centre, and the squares must turn in 30 degree steps and refuse a slice turn a corner
 * straddles. Private fields are read through PuzzleSetup.Get, and scramblecount is set by
 * reflection so UndoRotation will take back a scramble.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace MyGame.Tests
{
    /// <summary>
    /// The puzzle classes MyGame loads through their empty constructors: the bandaged boxes, the
    /// translated 3x3 and the two squares.
    /// </summary>
    [Collection("Puzzle")]
    public class SpecialPuzzleTests
    {
        public SpecialPuzzleTests() { PuzzleSetup.Init(); }

        /// <summary>
        /// The summed distances of location and the three axes fall under 1e-6 only when both
        /// cubies have the same position and orientation.
        /// </summary>
        static bool SamePose(MagicCuby a, MagicCuby b)
        {
            return MyMath.DistanceVV(a.Location, b.Location) + MyMath.DistanceVV(a.X, b.X) + MyMath.DistanceVV(a.Y, b.Y) + MyMath.DistanceVV(a.Z, b.Z) < 1e-6;
        }

        [Fact]
        public void BoxesScrambleAndUndoWithoutSplittingABlock()
        {
            foreach (MagicPuzzle p in new MagicPuzzle[] { new Box2x2x4(), new Box3x3x5(), new Box4x4x6() })
            {
                MyArray<MagicCuby> mcuby = PuzzleSetup.Get<MyArray<MagicCuby>>(p, "mcuby");
                // Each entry names the cubie the cubie is glued to; a cubie naming itself is free.
                MyArray<int> group = PuzzleSetup.Get<MyArray<int>>(p, "bandagegroup");
                p.FullScramble(30);
                Assert.False(p.IsPuzzleSolved());
                int glued = 0;
                for (int i = 0; i < mcuby.Length; i++)
                {
                    if (group[i] != i) glued++;
                    // Every glued cubie must have exactly the pose of its group cubie, so no
                    // scramble move turned one without the other.
                    Assert.True(SamePose(mcuby[i], mcuby[group[i]]), p.GetType().Name + " cubie " + i);
                }
                Assert.True(glued > 0);
                // let UndoRotation take back the scramble too
                typeof(MagicPuzzle).GetField("scramblecount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(p, 0);
                for (int k = 0; k < 30; k++) p.UndoRotation();
                Assert.True(p.IsPuzzleSolved(), p.GetType().Name);
            }
        }

        [Fact]
        public void TranslatedCubeTurnsAboutItsTranslatedCentre()
        {
            // Both the plain and the translated 3x3 hold 26 cubies.
            Assert.Equal(26, PuzzleSetup.Get<MyArray<MagicCuby>>(new Cube3x3(), "mcuby").Length);
            MagicPuzzle p = new Cube3x3Translated();
            Assert.Equal(26, PuzzleSetup.Get<MyArray<MagicCuby>>(p, "mcuby").Length);
            MyArray<Layer> layer = PuzzleSetup.Get<MyArray<Layer>>(p, "layer");
            Vector3D centre = new Vector3D(0.05, 0.1, 0.15);
            Assert.Equal(9, layer.Length);
            for (int l = 0; l < layer.Length; l++)
            {
                // Every layer axis must start at the centre (0.05, 0.1, 0.15).
                Assert.Equal(0, MyMath.DistanceVV(layer[l].Axis.p1, centre), 9);
                foreach (Plane3D plane in new[] { layer[l].CutPlane1, layer[l].CutPlane2 })
                    if (plane != null) Assert.Equal(1.0 / 6, Math.Abs(MyMath.DistancePV(plane, centre)), 9);
            }
            // the outer layers differ in thickness, so a quarter turn changes the shape
            for (int k = 1; k <= 4; k++)
            {
                PuzzleSetup.Turn(p, 0, true);
                Assert.Equal(k == 4, p.IsPuzzleSolved());
            }
        }

        [Fact]
        public void SquaresTurnInThirtyDegreeStepsAndRefuseAStraddledSlice()
        {
            foreach (MagicPuzzle p in new MagicPuzzle[] { new Square1(), new Square2() })
            {
                MyArray<Layer> layer = PuzzleSetup.Get<MyArray<Layer>>(p, "layer");
                MyList<int> rotation = PuzzleSetup.Get<MyList<int>>(p, "rotation");
                // The slice is the last layer and the top layer two before it; Square1 has 4
                // layers and Square2 5.
                int slice = layer.Length - 1, top = slice - 2;
                Assert.Equal(p is Square1 ? 4 : 5, layer.Length);
                // A TurnAngle of pi / 6 is the 30 degree step of the outer layers.
                Assert.Equal(Math.PI / 6, layer[0].TurnAngle, 9);
                Assert.Equal(Math.PI / 6, layer[top].TurnAngle, 9);
                // in the solved state the slice turns
                PuzzleSetup.Turn(p, slice, true);
                PuzzleSetup.Turn(p, slice, true);
                Assert.Equal(2, p.MoveCounter);
                Assert.True(p.IsPuzzleSolved());
                // this top turn puts a corner across the slice, which then does not turn
                PuzzleSetup.Turn(p, top, true);
                // The refused slice turn starts no animation and leaves the rotation list at 3
                // entries, two slice turns and one top turn.
                p.InitializeAnimationRotation(slice, true);
                Assert.False(p.AnimationRunning);
                Assert.Equal(3, rotation.Count);
                // Eleven more top turns make twelve of 30 degrees, 360 in all, and only then is
                // the puzzle solved again.
                for (int k = 1; k < 12; k++)
                {
                    Assert.False(p.IsPuzzleSolved());
                    PuzzleSetup.Turn(p, top, true);
                }
                Assert.True(p.IsPuzzleSolved());
            }
        }

        [Fact]
        public void SpecialPuzzlesLoadIntoTheirEmptyClassesAndTurn()
        {
            // Each factory builds the empty class when given true and the full puzzle when given
            // false.
            var classes = new Func<bool, MagicPuzzle>[]
            {
                e => e ? new Box2x2x4(true) : new Box2x2x4(), e => e ? new Box3x3x5(true) : new Box3x3x5(),
                e => e ? new Box4x4x6(true) : new Box4x4x6(), e => e ? new Cube3x3Translated(true) : new Cube3x3Translated(),
                e => e ? new Square1(true) : new Square1(), e => e ? new Square2(true) : new Square2(),
            };
            foreach (var make in classes)
            {
                MagicPuzzle p = make(false), q = make(true);
                MemoryStream stream = new MemoryStream();
                p.SavePuzzle(new BinaryWriter(stream));
                stream.Position = 0;
                // The empty class must rebuild from the stream the same number of cubies as the
                // puzzle that was saved.
                q.LoadPuzzle(new BinaryReader(stream));
                Assert.Equal(PuzzleSetup.Get<MyArray<MagicCuby>>(p, "mcuby").Length, PuzzleSetup.Get<MyArray<MagicCuby>>(q, "mcuby").Length);
                // One turn and its reverse must count one move after the first and restore the
                // solved state after the second.
                PuzzleSetup.Turn(q, 0, true);
                Assert.Equal(1, q.MoveCounter);
                Assert.False(q.IsPuzzleSolved(), q.GetType().Name);
                PuzzleSetup.Turn(q, 0, false);
                Assert.True(q.IsPuzzleSolved(), q.GetType().Name);
            }
        }
    }
}
