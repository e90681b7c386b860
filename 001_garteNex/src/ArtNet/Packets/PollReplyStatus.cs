/*
 * Poll-reply status bits. Because of the Flags attribute, values can be combined with bitwise OR.
 */
using System;

namespace ArtNet.Packets
{
    [Flags]
    public enum PollReplyStatus
    {
        None = 0,
        UBEA = 1,
        RdmCapable = 2,
        ROMBoot = 4
    }
}
