// Stand-in for Plugin.FilePicker: the tablet's file dialog is replaced by the file named in the
// environment variable GARTENEX_PICK_FILE; unset or empty, the user cancels.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;

namespace Plugin.FilePicker.Abstractions
{
    public interface IFilePicker
    {
        Task<FileData> PickFile();
    }
}

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        public static IFilePicker Current { get; } = new EnvironmentFilePicker();
    }

    class EnvironmentFilePicker : IFilePicker
    {
        /// <summary>
        /// Returns the named file with its bytes, or null when the user cancels (no file named).
        /// </summary>
        public Task<FileData> PickFile()
        {
            string path = Environment.GetEnvironmentVariable("GARTENEX_PICK_FILE");
            if (string.IsNullOrEmpty(path))
            {
                return Task.FromResult<FileData>(null);
            }
            FileData file = new FileData
            {
                FileName = Path.GetFileName(path),
                FilePath = path,
                DataArray = File.ReadAllBytes(path)
            };
            return Task.FromResult(file);
        }
    }
}
