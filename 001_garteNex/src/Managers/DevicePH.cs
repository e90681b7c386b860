using System;
using garteNex.Enums;

namespace garteNex.Managers
{
    /// <summary>
    /// The driver device itself as found in its TOD data: model name, UID, output type and number
    /// of outputs. uidString tells drivers apart.
    /// </summary>
    public class DevicePH
    {
        public string Name;
        public byte[] uid;
        public DriverType driverType;

        public string uidString => BitConverter.ToString(uid);

        public int OutputPortCount { get; set; } = 4;

        public DevicePH(string name, byte[] uid)
        {
            Name = name;
            this.uid = uid;
        }

        public DevicePH(string name, byte[] uid, DriverType driverType) : this(name, uid)
        {
            this.driverType = driverType;
        }
    }
}
