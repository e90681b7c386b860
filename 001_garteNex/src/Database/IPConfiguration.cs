/*
 * Holds the local IP address and subnet mask in one shared instance. Each setter that takes an
 * address also writes it to the LiteDB file ConfigurationIP.db under local application data, in
 * its own collection. The collection is dropped first, so it keeps just the latest entry. The
 * getters read only the in-memory fields, so they return null until a setter has run in this
 * process.
 */
using System;
using System.IO;
using LiteDB;

namespace garteNex.Database
{
    public class IPConfiguration
    {
        private System.Net.IPAddress LocalIP;
        private System.Net.IPAddress LocalSubNet;
        /// <summary>
        /// Shared instance. The constructor overwrites it, so every new IPConfiguration() replaces
        /// the one GetInstance returns.
        /// </summary>
        private static IPConfiguration Instance;

        public IPConfiguration()
        {
            Instance = this;
        }

        public void setLocalIP(System.Net.IPAddress ip)
        {
            this.LocalIP = ip;
            //store in database
            string dataName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ConfigurationIP.db");
            // The database is opened and disposed on each call, so the file is not held open
            // between saves.
            using (LiteDatabase data = new LiteDatabase(dataName))
            {
                // Dropping the collection before the insert leaves one document per collection. A
                // null address throws at ToString after this drop, which leaves the collection
                // empty.
                data.DropCollection("LocalIP");
                var localIP = data.GetCollection<DatabaseObject>("LocalIP");
                var stringIP = new DatabaseObject(LocalIP.ToString());
                localIP.Insert(stringIP);
            }
        }

        /// <summary>
        /// Creates an instance only when none exists yet. Otherwise it returns the last one
        /// constructed.
        /// </summary>
        public static IPConfiguration GetInstance()
        {
            if (Instance == null)
            {
                
                Instance = new IPConfiguration();
                
            }
            return Instance;
        }

        public void setLocalIP(string s)
        {
        }

        public System.Net.IPAddress getLocalIP()
        {
            return LocalIP;
        }

        public void setLocalSubNet(System.Net.IPAddress ip)
        {
            this.LocalSubNet = ip;
            //store in database
            string dataName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ConfigurationIP.db");
            using (LiteDatabase data = new LiteDatabase(dataName))
            {
                data.DropCollection("LocalSubNet");
                var localIP = data.GetCollection<DatabaseObject>("LocalSubNet");
                var stringIP = new DatabaseObject(LocalSubNet.ToString());
                localIP.Insert(stringIP);
            }
        }

        public void setLocalSubNet(string s)
        {
            // Parsing runs before any database work, so invalid text throws FormatException and
            // null throws ArgumentNullException without touching the stored value. The string is
            // then saved exactly as passed, not in the parsed form.
            this.LocalSubNet = System.Net.IPAddress.Parse(s);
            //store in database
            string dataName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ConfigurationIP.db");
            using (LiteDatabase data = new LiteDatabase(dataName))
            {
                data.DropCollection("LocalSubNet");
                var localIP = data.GetCollection<DatabaseObject>("LocalSubNet");
                var stringIP = new DatabaseObject(s);
                localIP.Insert(stringIP);
            }
        }

        public System.Net.IPAddress getLocalSubNet()
        {
            return LocalSubNet;
        }
    }

    /// <summary>
    /// The stored document. LiteDB uses the int Id property as the document id and fills it on
    /// insert. The parameterless constructor lets LiteDB build instances when it reads documents
    /// back.
    /// </summary>
    public class DatabaseObject
    {
        public int Id { get; set; }
        public string IP { get; set; }

        public DatabaseObject()
        {

        }

        public DatabaseObject(string s)
        {
            this.IP = s;
        }
    }
}
