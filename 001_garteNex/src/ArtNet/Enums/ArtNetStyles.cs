/*
 * Art-Net style codes from 0 to 5, one name for each code.
 */
namespace ArtNet.Enums
{
    public enum ArtNetStyles
    {
        StNode = 0,
        StServer = 1,
        StMedia = 2,
        StRoute = 3,
        StBackup = 4,
        StConfig = 5
    }
}
