/*
 * Checks that Ide.CompileTimeBuild copies a fixed set of plug-in files from a module folder into a
 * build folder. Each test gets its own temporary root with module and build subfolders. The
 * constructor writes each name in Files into the module folder with the name itself as content, so
 * a copied file can be recognised by its text. Dispose deletes the whole root afterwards. Build
 * makes the call with the next message box answered OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CompileTimeTest;
using Xunit;

namespace Tests
{
    public class CompileTimeBuildTests : IDisposable
    {
        private static readonly string[] Files =
        {
            "CompileTimeTest.dll", "DemoLib.dll", "DesignTime_NetBridge.dll", "DesignTime_NetBridge.ini",
            "RunTime_NetBridge.dll", "RunTime_NetBridge.ini", "RunTimeNetBridge_debug.dll", "RunTimeNetBridge_debug.ini"
        };

        private readonly string _root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string _moduleFolder;
        private readonly string _buildPath;

        public CompileTimeBuildTests()
        {
            // The trailing separator lets file paths be formed by plain concatenation, as in
            // _moduleFolder + file.
            _moduleFolder = Directory.CreateDirectory(Path.Combine(_root, "module")).FullName + Path.DirectorySeparatorChar;
            _buildPath = Directory.CreateDirectory(Path.Combine(_root, "build")).FullName + Path.DirectorySeparatorChar;
            foreach (var file in Files)
                File.WriteAllText(_moduleFolder + file, file);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        private bool Build(bool build, out string fetch)
        {
            fetch = null;
            // If no box opens, disposing the timer here still stops it.
            using (BoxAnswer.Next(DialogResult.OK))
                return new Ide { ModuleFolder = _moduleFolder }.CompileTimeBuild(0, "state", _buildPath, build, ref fetch);
        }

        [Fact]
        public void BuildCopiesEveryFileOverOlderCopies()
        {
            // A stale copy with other content proves the build overwrites existing files instead
            // of skipping them.
            File.WriteAllText(_buildPath + "DemoLib.dll", "older");

            Assert.True(Build(true, out string fetch));

            Assert.Equal("True", fetch);
            foreach (var file in Files)
                Assert.Equal(file, File.ReadAllText(_buildPath + file));
        }

        [Fact]
        public void NoBuildCopiesNothing()
        {
            // With build false the call still succeeds and sets fetch to "True", but the build
            // folder stays empty.
            Assert.True(Build(false, out string fetch));

            Assert.Equal("True", fetch);
            Assert.Empty(Directory.GetFiles(_buildPath));
        }

        [Fact]
        public void BuildThrowsForAFileMissingFromTheModuleFolder()
        {
            // Removing one listed file makes the build throw FileNotFoundException rather than
            // return false.
            File.Delete(_moduleFolder + "RunTime_NetBridge.ini");

            Assert.Throws<FileNotFoundException>(() => Build(true, out _));
        }
    }
}
