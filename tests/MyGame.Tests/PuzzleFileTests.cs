using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

namespace MyGame.Tests
{
    /// <summary>
    /// The shipped Magic Puzzles folder: every .pzl loads the way the puzzle browser loads it and plays,
    /// and the files are in step with the classes that wrote them.
    /// </summary>
    [Collection("Puzzle")]
    public class PuzzleFileTests
    {
        public PuzzleFileTests() { PuzzleSetup.Init(); }

        static byte[] Saved(MagicPuzzle p)
        {
            MemoryStream stream = new MemoryStream();
            p.SavePuzzle(new BinaryWriter(stream));
            return stream.ToArray();
        }

        /// <summary>User turns of the layers in turn, each animated to its end, until one moves a piece.</summary>
        static void TurnALayer(MagicPuzzle p)
        {
            string before = PuzzleSetup.Poses(p);
            int layers = PuzzleSetup.Get<MyArray<Layer>>(p, "layer").Length;
            for (int l = 0; l < layers && PuzzleSetup.Poses(p) == before; l++)
                PuzzleSetup.Turn(p, l, true);
        }

        /// <summary>
        /// MyGame.LoadPuzzleFromFile (the browser's click on a file; the file name picks the class) on
        /// every shipped .pzl, then one turn.
        /// </summary>
        [Fact]
        public void EveryShippedPuzzleLoadsThroughTheGameAndTurns()
        {
            MyGame mygame = (MyGame)RuntimeHelpers.GetUninitializedObject(typeof(MyGame));
            GC.SuppressFinalize(mygame);
            MethodInfo load = typeof(MyGame).GetMethod("LoadPuzzleFromFile", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo loaded = typeof(MyGame).GetField("magicpuzzle", BindingFlags.NonPublic | BindingFlags.Instance);
            string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Magic Puzzles"), "*.pzl", SearchOption.AllDirectories);
            Assert.Contains(Path.Combine(AppContext.BaseDirectory, "Magic Puzzles", "Cube", "Faces", "Cube3x3.pzl"), files);
            foreach (string file in files)
            {
                load.Invoke(mygame, new object[] { file });
                MagicPuzzle p = (MagicPuzzle)loaded.GetValue(mygame);
                string before = PuzzleSetup.Poses(p);
                TurnALayer(p);
                Assert.True(before != PuzzleSetup.Poses(p), file);
            }
        }

        [Fact]
        public void ShippedCube3x3IsTheCube3x3TheClassBuilds()
        {
            MagicPuzzle built = new Cube3x3();
            MagicPuzzle loaded = new MagicPuzzle();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Magic Puzzles", "Cube", "Faces", "Cube3x3.pzl"))))
                loaded.LoadPuzzle(reader);

            Assert.Equal(Saved(built), Saved(loaded));
            TurnALayer(built);
            TurnALayer(loaded);
            Assert.Equal(PuzzleSetup.Poses(built), PuzzleSetup.Poses(loaded));
        }
    }
}
