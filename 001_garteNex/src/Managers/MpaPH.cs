namespace garteNex.Managers
{
    /// <summary>
    /// The driver's MPA sensor hub as found in its TOD data: its UID, and the number of
    /// sub-devices that GET 0x0060 reports.
    /// </summary>
    public class MpaPH
    {
        public string name;
        public byte[] uid;

        public int devCount { get; set; }

        public MpaPH(string name, byte[] uid)
        {
            this.name = name;
            this.uid = uid;
        }
    }
}
