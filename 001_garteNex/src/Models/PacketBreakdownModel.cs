/*
 * A bindable record of one packet breakdown. It holds a name, selection and validity flags, a file
 * path, a task mode and nine arrays covering task, cycle, static CCT and dynamic CCT parts. Each
 * setter raises PropertyChanged only on a change, and for arrays the comparison is by reference.
 * The field initializers only allocate the arrays. CreateObject fills every slot with a new
 * instance, so it must run before code reads the elements. PacketCycleMap is a class, so its slots
 * stay null until then.
 */
namespace garteNex.Models
{
    public class PacketBreakdownModel : ViewModels.BaseViewModel
    {
        string name;
        bool selected;
        PacketTaskMode taskMode;
        /// <summary>
        /// Every array field is allocated with four slots, and CreateObject keeps that size of four
        /// when it replaces them.
        /// </summary>
        PacketTaskConfig[] taskConfigs = new PacketTaskConfig[4];
        PacketTaskMap[] taskMaps = new PacketTaskMap[4];
        PacketTaskParam[] taskParams = new PacketTaskParam[4];

        PacketCycleParam[] cycleParams = new PacketCycleParam[4];
        PacketCycleMap[] cycleMaps = new PacketCycleMap[4];

        PacketStaticCCTParam[] staticCCTParams = new PacketStaticCCTParam[4];
        /// <summary>
        /// Stored on its own rather than computed, so changing Selected or NotCorrupt does not
        /// update this flag.
        /// </summary>
        bool notCorruptAndSelected = false;
        PacketStaticCCTMap[] staticCCTMaps = new PacketStaticCCTMap[4];
        PacketDynamicCCTParam[] dynamicCCTParams = new PacketDynamicCCTParam[4];
        PacketDynamicCCTMap[] dynamicCCTMaps = new PacketDynamicCCTMap[4];
        /// <summary>
        /// Both validity flags start false until a caller sets them.
        /// </summary>
        bool notCorrupt = false;
        string filepath;

        public string Name
        {
            get => name;
            set
            {
                if (name == value)
                    return;
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool Selected
        {
            get => selected;
            set
            {
                if (selected == value)
                    return;
                selected = value;
                OnPropertyChanged(nameof(Selected));
            }
        }

        public PacketTaskMode TaskMode { get => taskMode;
            set
            {
                // The static Equals checks references and nulls, then defers to the type's own
                // Equals. Whether an equal but distinct mode counts as unchanged therefore depends
                // on PacketTaskMode.
                if (Equals(taskMode, value))
                    return;
                taskMode = value;
                OnPropertyChanged(nameof(TaskMode));
            }
        }
        public PacketTaskConfig[] TaskConfigs
        {
            get => taskConfigs;
            set
            {
                // The comparison goes through the getter, which returns the same field. Arrays use
                // reference equality, so editing an element in place raises no event. Only
                // assigning another array does, and all eight array setters below behave the same
                // way.
                if (Equals(TaskConfigs, value))
                    return;
                taskConfigs = value;
                OnPropertyChanged(nameof(TaskConfigs));
            }
        }
        public PacketTaskMap[] TaskMaps
        {
            get => taskMaps;
            set
            {
                if (Equals(TaskMaps, value))
                    return;
                taskMaps = value;
                OnPropertyChanged(nameof(TaskMaps));
            }
        }
        public PacketTaskParam[] TaskParams
        {
            get => taskParams;
            set
            {
                if (Equals(TaskParams, value))
                    return;
                taskParams = value;
                OnPropertyChanged(nameof(TaskParams));
            }
        }

        public PacketCycleParam[] CycleParams
        {
            get => cycleParams;
            set
            {
                if (Equals(CycleParams, value))
                    return;
                cycleParams = value;
                OnPropertyChanged(nameof(CycleParams));
            }
        }

        public PacketCycleMap[] CycleMaps
        {
            get => cycleMaps;
            set
            {
                if (Equals(CycleMaps, value))
                    return;
                cycleMaps = value;
                OnPropertyChanged(nameof(CycleMaps));
            }
        }

        public PacketStaticCCTParam[] StaticCCTParams
        {
            get => staticCCTParams;
            set
            {
                if (Equals(StaticCCTParams, value))
                    return;
                staticCCTParams = value;
                OnPropertyChanged(nameof(StaticCCTParams));
            }
        }
        public bool NotCorruptAndSelected { get => notCorruptAndSelected;
            // Only code in this assembly can change this flag; outside code can read it but not
            // write it.
            internal set
            {
                if (notCorruptAndSelected == value)
                    return;
                notCorruptAndSelected = value;
                OnPropertyChanged(nameof(NotCorruptAndSelected));
            }
        }

        public PacketStaticCCTMap[] StaticCCTMaps
        {
            get => staticCCTMaps;
            set
            {
                if (Equals(StaticCCTMaps, value))
                    return;
                staticCCTMaps = value;
                OnPropertyChanged(nameof(StaticCCTMaps));
            }
        }

        public PacketDynamicCCTParam[] DynamicCCTParams
        {
            get => dynamicCCTParams;
            set
            {
                if (Equals(DynamicCCTParams, value))
                    return;
                dynamicCCTParams = value;
                OnPropertyChanged(nameof(DynamicCCTParams));
            }
        }
        public PacketDynamicCCTMap[] DynamicCCTMaps
        {
            get => dynamicCCTMaps;
            set
            {
                if (Equals(DynamicCCTMaps, value))
                    return;
                dynamicCCTMaps = value;
                OnPropertyChanged(nameof(DynamicCCTMaps));
            }
        }

        public bool NotCorrupt
        {
            get => notCorrupt;
            set
            {
                if (notCorrupt == value)
                    return;
                notCorrupt = value;
                OnPropertyChanged(nameof(NotCorrupt));
            }
        }

        public string Filepath { get => filepath;
            // Like the flag above, the path can be set only from within the assembly.
            internal set
            {
                if (filepath == value)
                    return;
                filepath = value;
                OnPropertyChanged(nameof(Filepath));
            }
        }

        /// <summary>
        /// Replaces the task mode and all nine arrays with new four-element arrays of fresh default
        /// instances. Every assignment goes through its setter. Each new array is a different
        /// reference, so every array raises PropertyChanged. TaskMode raises unless the new mode
        /// equals the old one by its own Equals. Name, Selected, NotCorrupt, NotCorruptAndSelected
        /// and Filepath keep their values. Calling it again drops the earlier element objects from
        /// this model.
        /// </summary>
        public void CreateObject()
        {
            TaskMode = new PacketTaskMode();
            TaskConfigs = new PacketTaskConfig[4]
            {
                new PacketTaskConfig(),
                new PacketTaskConfig(),
                new PacketTaskConfig(),
                new PacketTaskConfig()
            };

            TaskMaps = new PacketTaskMap[4]
            {
                new PacketTaskMap(),
                new PacketTaskMap(),
                new PacketTaskMap(),
                new PacketTaskMap()
            };

            TaskParams = new PacketTaskParam[4]
            {
                new PacketTaskParam(),
                new PacketTaskParam(),
                new PacketTaskParam(),
                new PacketTaskParam()
            };

            // The CCT arrays are rebuilt map before param, so listeners see their change events in
            // that order.
            StaticCCTMaps = new PacketStaticCCTMap[4]
            {
                new PacketStaticCCTMap(),
                new PacketStaticCCTMap(),
                new PacketStaticCCTMap(),
                new PacketStaticCCTMap()
            };

            StaticCCTParams = new PacketStaticCCTParam[4]
            {
                new PacketStaticCCTParam(),
                new PacketStaticCCTParam(),
                new PacketStaticCCTParam(),
                new PacketStaticCCTParam()
            };

            DynamicCCTMaps = new PacketDynamicCCTMap[4]
            {
                new PacketDynamicCCTMap(),
                new PacketDynamicCCTMap(),
                new PacketDynamicCCTMap(),
                new PacketDynamicCCTMap()
            };

            DynamicCCTParams = new PacketDynamicCCTParam[4]
            {
                new PacketDynamicCCTParam(),
                new PacketDynamicCCTParam(),
                new PacketDynamicCCTParam(),
                new PacketDynamicCCTParam()
            };

            CycleMaps = new PacketCycleMap[4]
            {
                new PacketCycleMap(),
                new PacketCycleMap (),
                new PacketCycleMap(),
                new PacketCycleMap()
            };

            // CycleParams is assigned last, so its change event is the final one this call raises.
            CycleParams = new PacketCycleParam[4]
            {
                new PacketCycleParam(),
                new PacketCycleParam (),
                new PacketCycleParam (),
                new PacketCycleParam ()
            };
        }
    }
}
