using System;
using System.IO;
using Xunit;

namespace MyGame.Tests
{
    /// <summary>
    /// The path rules the puzzle and solve browsers rest on: a listed folder or file is shown by its
    /// last name, and files are told apart by their extension.
    /// </summary>
    public class MiscTests
    {
        [Fact]
        public void NameAndExtensionOfListedFoldersAndFiles()
        {
            // The dot in a folder name must not count as the extension of what lies in it.
            string root = Path.Combine(Path.GetTempPath(), "MiscTests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Cube"));
            File.WriteAllText(Path.Combine(root, "x.pzl"), "");
            try
            {
                string folder = Directory.GetDirectories(root)[0];
                string file = Directory.GetFiles(root)[0];

                Assert.Equal("Cube", Misc.GetDirectoryOrFileNameFromPath(folder));
                Assert.Equal("", Misc.GetExtensionOfPathOrFile(folder));
                Assert.Equal("x.pzl", Misc.GetDirectoryOrFileNameFromPath(file));
                Assert.Equal(".pzl", Misc.GetExtensionOfPathOrFile(file));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
