/*
 * Loads and saves driver configuration sets as LiteDB files in the local application data folder.
 * RefreshList scans that folder for files whose path contains "idsDB-", reads ten named
 * collections from each into a PacketBreakdownModel, breaks each packet down by its PacketType,
 * and rebuilds DriverDBConfigs from scratch. CreateDatabase writes one model into a new file under
 * the same prefix and the same collection names, so whatever it saves is picked up by the next
 * RefreshList. A single shared instance is reached through GetInstance.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using garteNex.Enums;
using garteNex.Models;
using LiteDB;
using Plugin.FilePicker.Abstractions;
using Xamarin.Forms;

namespace garteNex.Managers
{
    public class DatabaseManager
    {
        /// <summary>
        /// Shared instance. The constructor also stores itself here, so GetInstance returns that
        /// same object on every later call.
        /// </summary>
        private static DatabaseManager instance;
        /// <summary>
        /// Holds one entry per matching file, including files that failed to open. RefreshList
        /// clears and refills it, so bound views see a Clear followed by one Add per file.
        /// </summary>
        public ObservableCollection<PacketBreakdownModel> DriverDBConfigs { get; set; } = new ObservableCollection<PacketBreakdownModel>();

        private DatabaseManager()
        {
            instance = this;
        }

        /// <summary>
        /// Clears and Refreshes the database pack from file(e.g. used to refresh when files are added on another device).
        /// </summary>
        public void RefreshList()
        {
            this.DriverDBConfigs.Clear();

            // GetFiles lists only the top level of the folder, not its subfolders.
            var paths = Directory.GetFiles(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData));

            foreach (var path in paths)
            {
                // The test is on the full path, not just the file name, so any file in the folder
                // whose path holds the prefix is opened as a database.
                if (path.Contains("idsDB-") == false)
                    continue;
                PacketBreakdownModel driverDatabase = new PacketBreakdownModel();
                string Folderpath,Filename;
                try
                {                
                    using (var db = new LiteDatabase(path))
                    {
                        // These collection names must match the ones CreateDatabase writes. The
                        // parameter collections are named StaticParam and DynamicParam, not
                        // StaticCCTParam and DynamicCCTParam.
                        driverDatabase.TaskConfigs = db.GetCollection<PacketTaskConfig>("Config").FindAll().ToArray();
                        // Only the first Mode document is used. An empty Mode collection throws
                        // here, which lands in the catch below and lists the file with NotCorrupt
                        // false.
                        driverDatabase.TaskMode = db.GetCollection<PacketTaskMode>("Mode").FindAll().ToArray()[0];
                        driverDatabase.TaskMaps = db.GetCollection<PacketTaskMap>("TaskMap").FindAll().ToArray();
                        driverDatabase.TaskParams = db.GetCollection<PacketTaskParam>("TaskParam").FindAll().ToArray();
                        driverDatabase.StaticCCTMaps = db.GetCollection<PacketStaticCCTMap>("StaticCCTMap").FindAll().ToArray();
                        driverDatabase.StaticCCTParams = db.GetCollection<PacketStaticCCTParam>("StaticParam").FindAll().ToArray();
                        driverDatabase.DynamicCCTMaps = db.GetCollection<PacketDynamicCCTMap>("DynamicCCTMap").FindAll().ToArray();
                        driverDatabase.DynamicCCTParams = db.GetCollection<PacketDynamicCCTParam>("DynamicParam").FindAll().ToArray();
                        driverDatabase.CycleMaps = db.GetCollection<PacketCycleMap>("CycleMap").FindAll().ToArray();
                        driverDatabase.CycleParams = db.GetCollection<PacketCycleParam>("CycleParam").FindAll().ToArray();

                        //Breaksdown all packets
                        driverDatabase.TaskMode.Breakdown(PacketType.taskMode);
                        if (driverDatabase.TaskConfigs.Length > 0) PacketBreakdown(driverDatabase, driverDatabase.TaskConfigs, PacketType.taskConfig);
                        PacketBreakdown(driverDatabase, driverDatabase.TaskMaps, PacketType.taskMap);
                        PacketBreakdown(driverDatabase, driverDatabase.TaskParams, PacketType.taskParam);
                        PacketBreakdown(driverDatabase, driverDatabase.StaticCCTMaps, PacketType.staticMap);
                        PacketBreakdown(driverDatabase, driverDatabase.StaticCCTParams, PacketType.staticParam);
                        PacketBreakdown(driverDatabase, driverDatabase.DynamicCCTMaps, PacketType.dynamicMap);                        
                        PacketBreakdown(driverDatabase, driverDatabase.DynamicCCTParams, PacketType.dynamicParam);                        
                        PacketBreakdown(driverDatabase, driverDatabase.CycleMaps, PacketType.cycleMap);
                        PacketBreakdown(driverDatabase, driverDatabase.CycleParams, PacketType.cycleParam);
                    }
                }
                catch (Exception e)
                {
                    // The partly filled model is discarded so that no data read before the failure
                    // is kept. Filepath and Name are still set below, so the unreadable file still
                    // shows up in the list.
                    driverDatabase = new PacketBreakdownModel();
                    driverDatabase.NotCorrupt = false;
                }
                driverDatabase.Filepath = path;
                var fileData = new FileData();
                Folderpath = Path.GetDirectoryName(path);
                Filename = Path.GetFileNameWithoutExtension(path);
                path.Replace(Folderpath, "");
                // Worked example: for idsDB-Hall.db, GetFileNameWithoutExtension gives
                // "idsDB-Hall", and the Replace gives "Hall". The extension is already gone at
                // this point, so the EndsWith checks only match a doubled extension such as
                // x.db.db. Replace removes every occurrence of "idsDB-", not just the leading one.
                if (Filename.StartsWith("idsDB-"))
                {
                    Filename = Filename.Replace("idsDB-", "");
                    if (Filename.EndsWith(".db"))
                    {
                        Filename = Filename.Replace(".db", "");
                    }
                }
                else
                {
                    if (Filename.EndsWith(".db"))
                    {
                        Filename = Filename.Replace(".db", "");
                    }
                }
                driverDatabase.Name = Filename;
                this.DriverDBConfigs.Add(driverDatabase);
            }

        }

        /// <summary>
        /// Breakdowns all packets related to a database
        /// </summary>
        private void PacketBreakdown(PacketBreakdownModel database, PacketModel[] packets, PacketType packetType)
        {
            // Sets NotCorrupt to true as soon as any packet has Data, and this is the only place
            // in the class that sets it true. Packets with null Data are skipped without being
            // broken down, and an empty array changes nothing.
            foreach (var packet in packets)
            {
                if (packet.Data != null)
                {
                    database.NotCorrupt = true;
                    packet.Breakdown(packetType);
                }
            }
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same instance on later calls.
        /// </summary>
        public static DatabaseManager GetInstance()
        {
            if (instance == null)
            {
                instance = new DatabaseManager();
            }
            return instance;
        }

        public void CreateDatabase(PacketBreakdownModel databaseConfig, string text)
        {
            //Checks for any special characters that can`t be saved to files
            Regex rgx = new Regex("^[~!$% ^&*_ = +}{\\'?]");
            // The pattern is anchored with ^ and holds a single character class, so Replace strips
            // at most one character, and only at the start. For example, "!ab" becomes "ab", while
            // "a!b" is left as it is.
            text = rgx.Replace(text, "");
            // The file name is "idsDB-" plus the cleaned text, a ten-digit yyMMddHHmm stamp and
            // ".db". Two calls with the same text in the same minute resolve to the same path, and
            // LiteDB then opens the existing file and adds to it.
            try
            {
                //Opens a database reader/writer and creates collections to store the data.
                using (var db = new LiteDatabase(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "idsDB-" + text + DateTime.Now.ToString("yyMMddHHmm") + ".db")))
                {
                    // Each file gets one Mode document, and RefreshList reads back only the first.
                    var Mode = db.GetCollection<PacketModel>("Mode");
                    Mode.Insert(databaseConfig.TaskMode);
                    // Writes exactly the first four entries of each of the nine arrays, and
                    // entries past the fourth are not saved. Each array must hold at least four
                    // entries. A shorter one throws IndexOutOfRangeException, which the
                    // IOException catch does not handle.
                    for (int i = 0; i < 4; i++)
                    {
                        // Packets are stored as PacketModel and read back by RefreshList as their
                        // concrete packet types under the same collection name.
                        var Config = db.GetCollection<PacketModel>("Config");
                        Config.Insert(databaseConfig.TaskConfigs[i]);

                        var TaskMap = db.GetCollection<PacketModel>("TaskMap");
                        TaskMap.Insert(databaseConfig.TaskMaps[i]);

                        var TaskParam = db.GetCollection<PacketModel>("TaskParam");
                        TaskParam.Insert(databaseConfig.TaskParams[i]);

                        var StaticCCTMap = db.GetCollection<PacketModel>("StaticCCTMap");
                        StaticCCTMap.Insert(databaseConfig.StaticCCTMaps[i]);

                        var StaticCCTParam = db.GetCollection<PacketModel>("StaticParam");
                        StaticCCTParam.Insert(databaseConfig.StaticCCTParams[i]);

                        var DynamicCCTMap = db.GetCollection<PacketModel>("DynamicCCTMap");
                        DynamicCCTMap.Insert(databaseConfig.DynamicCCTMaps[i]);

                        var DynamicCCTParam = db.GetCollection<PacketModel>("DynamicParam");
                        DynamicCCTParam.Insert(databaseConfig.DynamicCCTParams[i]);

                        var CycleMapdb = db.GetCollection<PacketModel>("CycleMap");
                        CycleMapdb.Insert(databaseConfig.CycleMaps[i]);

                        var CycleParamdb = db.GetCollection<PacketModel>("CycleParam");
                        CycleParamdb.Insert(databaseConfig.CycleParams[i]);
                    }
                }
            }
            catch (IOException ex) 
            {
            }
        }
    }
}
