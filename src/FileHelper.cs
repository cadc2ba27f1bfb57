/*
 * Small file-system utilities: forced deletion, turning arbitrary text into a usable file name,
 * and finding a directory or file path that does not yet exist by appending a numeric suffix. The
 * suffix searches check both files and directories, so the returned name collides with neither at
 * the time of the check.
 */
using System;
using System.IO;

namespace PellaRa.LineGene
{
    /// <summary>
    /// FileHelper 文件帮助类
    /// </summary>
    public static class FileHelper
    {
        public static void Delete(string path) {
            if (File.Exists(path)) {
                // Clearing attributes first lets a read-only file be deleted; a path that does not
                // exist is ignored.
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }

        /// <summary>
        /// 过滤文件名非法字符
        /// </summary>
        /// <param name="text">要过滤非法字符的文本</param>
        /// <returns>返回过滤后的文本</returns>
        public static string AsFileName(string text) {
            if (string.IsNullOrEmpty(text)) {
                return string.Empty;
            }

            char[] wrongCharArray = Path.GetInvalidFileNameChars();
            // The text is trimmed and each invalid character is replaced one for one by '_', so
            // 'run/1' becomes 'run_1' with the same length.
            char[] charArray = text.Trim().ToCharArray();
            for (int i = 0; i < charArray.Length; i++) {
                if (Array.IndexOf(wrongCharArray, charArray[i]) >= 0) {
                    charArray[i] = '_';
                }
            }

            return new string(charArray);
        }

        /// <summary>
        /// 获取不存在的目录全路径
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static string GetNotExistsDirPath(string dir) {
            int count = 1;
            string tempDir = dir;
            while (Directory.Exists(tempDir) || File.Exists(tempDir)) {
                // Each candidate is built from the original dir, e.g. if 'out' and 'out_1' exist
                // the result is 'out_2'.
                tempDir = string.Format("{0}_{1}", dir, count++);
            }
            return tempDir;
        }

        /// <summary>
        /// 获取一个不存在的文件路径
        /// </summary>
        public static string GetNotExistsFilePath(string path) {
            if (!File.Exists(path) && !Directory.Exists(path)) {
                return path;
            }

            string extension = Path.GetExtension(path);
            string dir = Path.GetDirectoryName(path);
            string fileName = Path.GetFileNameWithoutExtension(path);
            string namePrefix = Path.Combine(dir, fileName);
            int count = 1;
            // The counter goes before the extension: for 'data.csv' the candidates are
            // 'data_1.csv', 'data_2.csv' and so on.
            string tempPath = string.Format("{0}_{1}{2}", namePrefix, count++, extension);
            while (File.Exists(tempPath) || Directory.Exists(tempPath)) {
                tempPath = string.Format("{0}_{1}{2}", namePrefix, count++, extension);
            }
            return tempPath;
        }
    }
}
