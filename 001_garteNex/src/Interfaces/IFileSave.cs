/*
 * A contract with one operation that takes a file path and a name.
 */
namespace garteNex.Interfaces
{
    public interface IFileSave
    {
        void OpenDialog(string filepath, string name);
    }
}
