namespace garteNex.Managers
{
    /// <summary>
    /// The driver's OCC sensor hub as found in its TOD data: its UID, and the number of
    /// sub-devices that GET 0x0060 reports.
    /// </summary>
    public class OccPH
    {
        public string name;
        public byte[] uid;

        public int devCount { get; set; }

        public OccPH(string name, byte[] uid)
        {
            this.name = name;
            this.uid = uid;
        }
    }
}
