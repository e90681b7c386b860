// Stand-in for Plugin.FilePicker's FileData: a picked file's name, path and bytes.
namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        public string FileName { get; set; }

        public string FilePath { get; set; }

        public byte[] DataArray { get; set; }
    }
}
