// Stand-in for Microsoft.Owin.FileSystems (not served here): files under one folder of the disk,
// looked up by request sub-path; nothing outside the folder is reachable.
using System;
using System.IO;

namespace Microsoft.Owin.FileSystems
{
    public interface IFileSystem
    {
        bool TryGetFileInfo(string subpath, out IFileInfo fileInfo);
    }

    public interface IFileInfo
    {
        string Name { get; }

        string PhysicalPath { get; }

        long Length { get; }

        DateTime LastModified { get; }

        bool IsDirectory { get; }

        Stream CreateReadStream();
    }

    public class PhysicalFileSystem : IFileSystem
    {
        private readonly string _root;

        public PhysicalFileSystem(string root)
        {
            _root = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

        public bool TryGetFileInfo(string subpath, out IFileInfo fileInfo)
        {
            fileInfo = null;
            var relative = (subpath ?? string.Empty).TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            var full = Path.GetFullPath(Path.Combine(_root, relative));
            if (!(full + Path.DirectorySeparatorChar).StartsWith(_root, StringComparison.Ordinal))
            {
                return false;
            }

            if (File.Exists(full))
            {
                fileInfo = new PhysicalFileInfo(new FileInfo(full));
            }
            else if (Directory.Exists(full))
            {
                // Unlike Katana's PhysicalFileSystem, whose TryGetFileInfo finds only files, this
                // stub also returns a folder; the file server below relies on that.
                fileInfo = new PhysicalFileInfo(new DirectoryInfo(full));
            }

            return fileInfo != null;
        }

        private sealed class PhysicalFileInfo : IFileInfo
        {
            private readonly FileSystemInfo _info;

            public PhysicalFileInfo(FileSystemInfo info)
            {
                _info = info;
            }

            public string Name => _info.Name;

            public string PhysicalPath => _info.FullName;

            public long Length => _info is FileInfo file ? file.Length : -1;

            public DateTime LastModified => _info.LastWriteTimeUtc;

            public bool IsDirectory => _info is DirectoryInfo;

            public Stream CreateReadStream() => new FileStream(_info.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }
    }
}
