/*
 * Tests the small shared helpers on their own, each building its own objects: the path name and
 * extension helpers on a real temporary folder and file, MyArray lookup and shuffle, deletion from
 * empty linked lists, red-black tree neighbour queries, the ISMRandom index draw and the time kept
 * by a clock and a path generator. Only the random test touches shared state, the static
 * Misc.random, and it sets it only when it is still null.
 */
using System;
using System.IO;
using Xunit;

namespace MyGame.Tests
{
    /// <summary>
    /// The path rules the puzzle and solve browsers rest on: a listed folder or file is shown by its
    /// last name, and files are told apart by their extension. The lists, trees, random index
    /// choice and clocks the other parts rest on.
    /// </summary>
    public class MiscTests
    {
        /// <summary>The smallest clock there is: no class of the game makes one.</summary>
        class LoopClock : AlarmClockLoop { public LoopClock(double looptime, double time) : base(looptime, time) { } }

        [Fact]
        public void NameAndExtensionOfListedFoldersAndFiles()
        {
            // The dot in a folder name must not count as the extension of what lies in it.
            string root = Path.Combine(Path.GetTempPath(), "MiscTests." + Guid.NewGuid().ToString("N"));
            // The root name holds a dot before the unique guid, so the folder Cube lies under a
            // dotted parent path, which the extension assert below relies on.
            Directory.CreateDirectory(Path.Combine(root, "Cube"));
            File.WriteAllText(Path.Combine(root, "x.pzl"), "");
            try
            {
                // Exactly one folder and one file were made under root, so index 0 picks each of
                // them.
                string folder = Directory.GetDirectories(root)[0];
                string file = Directory.GetFiles(root)[0];

                Assert.Equal("Cube", Misc.GetDirectoryOrFileNameFromPath(folder));
                // The only dot in the folder path is in the parent name MiscTests.<guid>, so the
                // empty result shows the extension is read from the last name only.
                Assert.Equal("", Misc.GetExtensionOfPathOrFile(folder));
                Assert.Equal("x.pzl", Misc.GetDirectoryOrFileNameFromPath(file));
                Assert.Equal(".pzl", Misc.GetExtensionOfPathOrFile(file));
            }
            finally
            {
                // Deleting recursively in finally removes the file and folder even when an assert
                // has thrown.
                Directory.Delete(root, true);
            }
        }
    
        #region Lists and arrays
        [Fact]
        public void ArraysFindItemsBesideUnsetSlotsAndShuffleTheirOwnItems()
        {
            Vector3D v = new Vector3D(1, 2, 3);
            // Slots 0 and 1 are never assigned, so IsPresent and GetIndexOf must step past them to
            // find v at index 2.
            MyArray<Vector3D> unset = new MyArray<Vector3D>(3);
            unset[2] = v;
            Assert.True(unset.IsPresent(v));
            Assert.Equal(2, unset.GetIndexOf(v));

            Vector3D[] items = { new Vector3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(2, 0, 0) };
            MyArray<Vector3D> array = new MyArray<Vector3D>(3);
            for (int i = 0; i < 3; i++) array[i] = items[i];
            array.Shuffle();
            // The check uses reference identity, so Shuffle must leave each original object in one
            // of the three slots rather than a new one.
            foreach (Vector3D item in items)
                Assert.True(ReferenceEquals(array[0], item) || ReferenceEquals(array[1], item) || ReferenceEquals(array[2], item));
        }

        [Fact]
        public void DeletingFromEmptyLinkedListsKeepsTheirSentinel()
        {
            DoublyLinkedList<DLLNode> list = new DoublyLinkedList<DLLNode>();
            // Deleting from an empty list must leave the count at 0 and the list still usable, as
            // the insert after it shows by counting 1.
            list.Delete(0);
            Assert.Equal(0, list.nodeCount);
            list.Insert(new DLLNode());
            Assert.Equal(1, list.nodeCount);

            DoublyLinkedListSweepLine sweepline = new DoublyLinkedListSweepLine(4);
            sweepline.Delete(0);
            Assert.Equal(0, sweepline.GetNumberOfNodes());
            // After the delete on the empty sweep line, the inserted 7 must be read back from
            // position 0 of the root.
            sweepline.Insert(7, true, false);
            Assert.Equal(7, sweepline.GetVIndexFromRoot(0));
        }
        #endregion

        #region RedBlackTree
        [Fact]
        public void RedBlackTreeNeighboursOfCopiedNodesAndBeyondTheKeys()
        {
            RedBlackTree<RBTNode> tree = new RedBlackTree<RBTNode>();
            double lower, higher;
            // On an empty tree both neighbours come back as -1, the value used here for none.
            tree.GetClosestValues(5, out lower, out higher);
            Assert.Equal(new[] { -1.0, -1.0 }, new[] { lower, higher });

            // 15 is the right child of 10 and 25 the left child of 30, both leaves under root 20
            foreach (double key in new[] { 20.0, 10, 30, 15, 25 }) tree.RedBlackInsert(new RBTNode(key));
            RBTNode node15, node25;
            // Indices 3 and 4 are taken as the fourth and fifth keys inserted, 15 and 25, which
            // the neighbour asserts below need.
            tree.GetNode(3, out node15);
            tree.GetNode(4, out node25);
            // 15 has no right child, so its successor is found by climbing to root 20; the
            // predecessor of 25 climbs the same way.
            Assert.Equal(20.0, tree.GetNextNode(node15).key);
            Assert.Equal(20.0, tree.GetPreviousNode(node25).key);

            // 10 is the smallest key, so there is no lower value (-1), and the higher one is 15,
            // not 10 itself: an exact match is not its own neighbour.
            tree.GetClosestValues(10, out lower, out higher);
            Assert.Equal(new[] { -1.0, 15.0 }, new[] { lower, higher });
        }
        #endregion

        #region Random and time
        [Fact]
        public void RandomIndexIsDrawnAgainOnReset()
        {
            // Misc.random is static and shared by all tests, so a generator already set elsewhere
            // is kept.
            if (Misc.random == null) Misc.random = new Random(1);
            ISMRandom random = new ISMRandom(1000000);
            int sum = 0;
            for (int k = 0; k < 3; k++)
            {
                random.Reset();
                sum += random.currentIndex;
            }
            // A sum of 0 would need all three drawn indices to be 0, so a nonzero sum shows Reset
            // draws an index each time.
            Assert.NotEqual(0, sum);
        }

        [Fact]
        public void ClocksAndPathGeneratorsKeepTheirTime()
        {
            // A start time of 3 below the loop time of 10 is reported unchanged.
            Assert.Equal(3.0, new LoopClock(10.0, 3.0).Time);

            // The generator is built from four empty lists, so only its generator variable is
            // under test.
            TranslationPathGeneratorPAC generator = new TranslationPathGeneratorPAC(new MyList<PathAnimationChain>(), new MyList<TInitializer>(), new MyList<bool>(), new MyList<bool>());
            generator.IncreaseGeneratorVariable(2.5);
            TransformationPathGenerator copy;
            generator.Copy(out copy);
            // Raising the variable by 2.5 and reading 2.5 from the copy shows it starts at 0 and
            // Copy carries it over.
            Assert.Equal(2.5, copy.GeneratorVariable);
        }
        #endregion
    }
}
