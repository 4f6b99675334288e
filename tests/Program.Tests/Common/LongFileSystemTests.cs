using System;
using System.IO;
using JALRAVIO.Common;
using Xunit;

namespace Program.Tests.Common
{
    public class LongFileSystemTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "common-" + Guid.NewGuid().ToString("N"));

        public LongFileSystemTests()
        {
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }

        [Fact]
        public void BackslashJoinedPathIsCreatedAndFoundOnDisk()
        {
            string dir = LongPath.Combine(_root, "DICOM\\ST00001\\SE00001");
            LongDirectory.Create(dir);
            LongDirectory.Create(dir);
            using (var stream = new LongFileStream(LongPath.Combine(dir, "IM00001"), FileMode.Create, FileAccess.Write))
            {
                stream.WriteByte(7);
            }

            Assert.EndsWith("DICOM\\ST00001\\SE00001\\IM00001", LongPath.Combine(dir, "IM00001"));
            Assert.True(File.Exists(Path.Combine(_root, "DICOM", "ST00001", "SE00001", "IM00001")));
            Assert.Equal(1, LongFile.GetFileSize(dir + "\\IM00001"));
        }

        [Fact]
        public void FindFilesReturnsFilesOfAllSubfolders()
        {
            Directory.CreateDirectory(Path.Combine(_root, "a", "b"));
            File.WriteAllText(Path.Combine(_root, "top.dcm"), "x");
            File.WriteAllText(Path.Combine(_root, "a", "b", "deep.dcm"), "x");

            Assert.Equal(2, LongDirectory.FindFiles(_root).Count);
        }

        [Fact]
        public void CopyOverwritesAnExistingFile()
        {
            string source = Path.Combine(_root, "DICOMDIR");
            File.WriteAllText(source, "new");
            string target = Path.GetTempFileName();
            try
            {
                LongFile.Copy(source, target);
                Assert.Equal("new", File.ReadAllText(target));
            }
            finally
            {
                File.Delete(target);
            }
        }

        [Fact]
        public void DeleteRemovesAWholeTree()
        {
            Directory.CreateDirectory(Path.Combine(_root, "export", "DICOM"));
            File.WriteAllText(Path.Combine(_root, "export", "DICOM", "IM1"), "x");

            LongDirectory.Delete(_root + "\\export");

            Assert.False(Directory.Exists(Path.Combine(_root, "export")));
        }

        [Fact]
        public void FreeSpaceOfARealFolderIsAboveZero()
        {
            Assert.True(LongDirectory.GetDiskFreeSpace(_root, out ulong available, out ulong total, out ulong free));
            Assert.True(available > 0 && total >= free);
        }
    }
}
