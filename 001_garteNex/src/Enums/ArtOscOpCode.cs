/*
 * OSC operation codes: None is 0, and RDM has a fixed integer value.
 */
namespace garteNex.Enums
{
    public enum ArtOscOpCode
    {
        None = 0,
        RDM = 12343
    }
}
