/*
 * Checks the helpers' observable results: an MD5 hex digest, a DES round trip that tolerates bad
 * input, encoding lookup with a fallback, collision-free file and directory names, deletion of a
 * read-only file, and how the file dialogs split a full path into directory and name. The dialog
 * tests only inspect the initializers the helper passes to their callbacks.
 */
using System;
using System.IO;
using System.Text;
using PellaRa.LineGene;
using Xunit;

namespace Commons.Tests
{
    public class HelperTests
    {
        [Fact]
        public void EncryptionHelperHashesEncryptsAndDecrypts()
        {
            EncryptionHelper helper = new EncryptionHelper();
            // This is the lowercase hexadecimal MD5 digest of "abc".
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", helper.Md5Encrypt("abc"));
            string cipher = helper.EncryptDES("增益 gain 35");
            Assert.NotEqual("增益 gain 35", cipher);
            Assert.Equal("增益 gain 35", helper.DecryptDES(cipher));
            Assert.Equal(16, helper.GetRandomString().Length);
            // Input that is not a valid cipher is returned unchanged instead of throwing.
            Assert.Equal("not a cipher", helper.DecryptDES("not a cipher"));
        }

        [Fact]
        public void GetEncodingFallsBackToDefault()
        {
            Assert.Equal(Encoding.Unicode, EncodingHelper.GetEncoding("utf-16", Encoding.UTF8));
            // An unknown encoding name returns the caller's default instead of throwing.
            Assert.Equal(Encoding.UTF8, EncodingHelper.GetEncoding("no-such-encoding", Encoding.UTF8));
        }

        [Fact]
        public void FileHelperNamesAndDeletesFiles()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                // Surrounding spaces are trimmed and "/" becomes "_". Null and empty input both
                // give "".
                Assert.Equal("a_b", FileHelper.AsFileName(" a/b "));
                Assert.Equal("", FileHelper.AsFileName(null));
                Assert.Equal("", FileHelper.AsFileName(""));

                string file = Path.Combine(dir, "run.txt");
                Assert.Equal(file, FileHelper.GetNotExistsFilePath(file));
                File.WriteAllText(file, "");
                // An existing run.txt gets "_1" inserted before the extension, and once run_1.txt
                // also exists the result moves on to "_2".
                Assert.Equal(Path.Combine(dir, "run_1.txt"), FileHelper.GetNotExistsFilePath(file));
                File.WriteAllText(Path.Combine(dir, "run_1.txt"), "");
                Assert.Equal(Path.Combine(dir, "run_2.txt"), FileHelper.GetNotExistsFilePath(file));

                string sub = Path.Combine(dir, "data");
                Assert.Equal(sub, FileHelper.GetNotExistsDirPath(sub));
                Directory.CreateDirectory(sub);
                Assert.Equal(sub + "_1", FileHelper.GetNotExistsDirPath(sub));
                // A file named data_1 also counts as taken for a directory name, so the next free
                // name is data_2.
                File.WriteAllText(sub + "_1", "");
                Assert.Equal(sub + "_2", FileHelper.GetNotExistsDirPath(sub));

                // The read-only attribute must not stop FileHelper.Delete from removing the file.
                File.SetAttributes(file, FileAttributes.ReadOnly);
                FileHelper.Delete(file);
                Assert.False(File.Exists(file));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FileDlgHelperSplitsFileNameIntoDirectory()
        {
            // GetTempPath ends with a separator, and the InitialDirectory the helper derives has
            // none, so it is trimmed before comparing.
            string dir = Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
            ISaveFileDlgInitializer save = null;
            // The full path set inside the callback is split afterwards: only "out.txt" remains as
            // the default name, its directory becomes InitialDirectory, and DefaultExt is taken
            // from the filter pattern.
            FileDlgHelper.Save("Text|*.txt", s => { s.DefaultFileName = Path.Combine(dir, "out.txt"); save = s; });
            Assert.Equal("txt", save.FileDlg.DefaultExt);
            Assert.Equal("out.txt", save.DefaultFileName);
            Assert.Equal(dir, save.InitialDirectory);

            IOpenFileDlgInitializer open = null;
            FileDlgHelper.Open("Text|*.txt", o => { o.FileName = Path.Combine(dir, "in.txt"); open = o; });
            Assert.Equal("in.txt", open.FileName);
            Assert.Equal(dir, open.InitialDirectory);
        }
    }
}
