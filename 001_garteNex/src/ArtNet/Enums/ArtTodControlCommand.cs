/*
 * Art-Net TOD control commands: 0 means no command and 1 is flush.
 */
namespace ArtNet.Enums
{
    public enum ArtTodControlCommand
    {
        AtcNone = 0,
        AtcFlush = 1
    }
}
