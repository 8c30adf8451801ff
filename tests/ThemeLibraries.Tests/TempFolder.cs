using System;
using System.IO;

namespace ThemeLibraries.Tests
{
    /// <summary>
    /// A fresh folder under the temp path, deleted on Dispose. Its name holds no media tag such as
    /// Images or Videos, which ConvertUriToLocal would rewrite.
    /// </summary>
    internal sealed class TempFolder : IDisposable
    {
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "tcl-" + Guid.NewGuid().ToString("N"));

        public TempFolder()
        {
            Directory.CreateDirectory(Root);
        }

        /// <summary>Creates an empty file (and its folders) and returns its full path.</summary>
        public string File(string relativePath)
        {
            string fullPath = Path.Combine(Root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            System.IO.File.WriteAllText(fullPath, "");
            return fullPath;
        }

        /// <summary>Creates a folder and returns its full path.</summary>
        public string Folder(string relativePath)
        {
            return Directory.CreateDirectory(Path.Combine(Root, relativePath)).FullName;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
