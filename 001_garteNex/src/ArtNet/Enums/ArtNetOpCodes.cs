/*
 * Named Art-Net operation codes, each with an explicit integer value.
 */
namespace ArtNet.Enums
{
    public enum ArtNetOpCodes
    {
        None = 0,
        Poll = 32,
        PollReply = 33,
        Dmx = 80,
        TodRequest = 128,
        TodData = 129,
        TodControl = 130,
        Rdm = 131,
        RdmSub = 132
    }
}
