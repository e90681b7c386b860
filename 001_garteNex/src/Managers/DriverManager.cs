/*
 * Shared holder for the observable list of Driver objects, plus settable packet-handler properties
 * and a DMX address array. GetInstance creates the single instance on its first call, and the
 * private constructor records itself as that instance.
 */
using System.Collections.ObjectModel;
using ArtNet.Packets;

namespace garteNex.Managers
{
    public class DriverManager
    {
        private static DriverManager instance;
        /// <summary>
        /// The setter is private, so the collection object itself is never replaced from outside,
        /// and views bound to it track each add and remove.
        /// </summary>
        public ObservableCollection<Driver> drivers { get; private set; } = new ObservableCollection<Driver>();
        public OccPH occPH { get; set; }
        public int[] lightDmxs { get; set; }


        public MpdPH mpdPH { get; set; }

        public MpaPH mpaPH { get; set; }

        public DevicePH devicePH { get; set; }

        private DriverManager()
        {
            instance = this;
        }

        public static DriverManager GetInstance()
        {
            if (instance == null)
            {
                instance = new DriverManager();
            }
            return instance;
        }
    }
}
