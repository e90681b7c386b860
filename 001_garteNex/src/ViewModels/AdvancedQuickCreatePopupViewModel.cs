/*
 * Backs a quick-create popup where the user picks how many sensors or switches and how many lights
 * to place, then builds a policy, input elements and light outputs on a whiteboard and wires them
 * together. The constructor reads the driver's capacities from ArtNetManager and the channels
 * already assigned on every board listed by the driver option page, then seeds one sensor and one
 * light. Changing SensorSelectedIndex or LightSelectedIndex resizes SensorList or LightChannels to
 * index + 1 entries. CreateCommand opens ValidateCreationPopup with this instance, and
 * CreateValidated clears a CompleteBoard, lays out the elements in three columns by row counters
 * and runs each connect-and-add step on the main thread. The identify commands blink a chosen
 * light or ask the manager to identify an occupancy sensor.
 */
using Xamarin.Forms;
using garteNex.Models;
using garteNex.Managers;
using garteNex.Enums;
using System.Windows.Input;
using garteNex.Views;
using System.Collections.ObjectModel;
using System;
using System.Linq;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;

namespace garteNex.ViewModels
{
    /// <summary>
    /// Holds the popup's choices as bindable properties; every setter returns early when the value
    /// is unchanged and otherwise raises PropertyChanged for its own name.
    /// </summary>
    public class AdvancedQuickCreatePopupViewModel: BaseViewModel
    {
        /// <summary>
        /// Boards from DriverOptionPageViewModel.WhiteBoardBtnList; CheckNumberOfLights scans all
        /// of them for light channels already assigned.
        /// </summary>
        WhiteBoards whiteBoardList;

        DriverManager driverMng;
        /// <summary>
        /// Supplies the current driver's light address count, occupancy and switch device counts
        /// and light buffer, and sends the identify and light level commands.
        /// </summary>
        ArtNetManager artnetMng;

        private ObservableCollection<int> lightCount = new ObservableCollection<int>();

        /// <summary>
        /// The three buttons chosen before the popup opened; their DeviceType values decide the
        /// sensor setup, the light setup, the policy title and which elements CreateValidated
        /// builds.
        /// </summary>
        QCreateButton inputBtn;
        QCreateButton policyBtn; 
        QCreateButton outputBtn;

        /// <summary>
        /// Number of light channels the current driver exposes, taken from lightDMXAddresses.Length
        /// in CheckNumberOfLights; channels are numbered 1 to this value.
        /// </summary>
        int lightPossible;
        /// <summary>
        /// Count is re-announced only when UsedChannelList is replaced through its setter; the
        /// in-place adds in CheckNumberOfLights raise CollectionChanged on the list but no Count
        /// change.
        /// </summary>
        public int Count => UsedChannelList.Count;
        /// <summary>
        /// Both selected indices are the chosen count minus one: index 2 means three lights or
        /// three sensors.
        /// </summary>
        int lightSelectedIndex;
        int sensorSelectedIndex;

        string inputType;
        public string InputType
        {
            get => inputType;
            set
            {
                if (string.Equals(inputType, value, StringComparison.Ordinal))
                    return;
                inputType = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<int> LabelCount
        {
            get => lightCount;
            set
            {
                // Equals compares collection references here, so assigning a new collection with
                // the same items still raises PropertyChanged, while adding to the current one
                // raises none for the property.
                if (Equals(LabelCount, value))
                    return;
                lightCount = value;
                OnPropertyChanged();
            }
        }

        ObservableCollection<string> numberOfAvailableChannels = new ObservableCollection<string>();
        /// <summary>
        /// Count choices as the strings 1 to n, filled by CheckNumberOfLights, where n depends on
        /// how many channels one light of the chosen type takes.
        /// </summary>
        public ObservableCollection<string> NumberOfAvailableChannels
        {
            get => numberOfAvailableChannels;
            set
            {
                if (Equals(NumberOfAvailableChannels, value))
                    return;
                numberOfAvailableChannels = value;
                OnPropertyChanged();
            }
        }

        ObservableCollection<int> usedChannelList = new ObservableCollection<int>();
        public ObservableCollection<int> UsedChannelList
        {
            get => usedChannelList;
            set
            {
                if (Equals(UsedChannelList, value))
                    return;
                usedChannelList = value;
                // Count derives from this list, so its change is raised along with the list's own.
                OnPropertyChanged(nameof(Count));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// One entry per driver channel, in channel order, with a flag telling whether the channel
        /// is taken.
        /// </summary>
        ObservableCollection<LightObject> listViewLightList = new ObservableCollection<LightObject>();
        public ObservableCollection<LightObject> ListViewLightList
        {
            get => listViewLightList;
            set
            {
                if (Equals(ListViewLightList, value))
                    return;
                listViewLightList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Every channel from 1 to lightPossible, taken or free.
        /// </summary>
        ObservableCollection<int> possibleLightChannels;
        public ObservableCollection<int> PossibleLightChannels
        {
            get => possibleLightChannels;
            set
            {
                if (Equals(PossibleLightChannels, value))
                    return;
                possibleLightChannels = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Free channels in ascending order; LightCountChanged gives a new light n the n-th entry
        /// as its default channel.
        /// </summary>
        ObservableCollection<int> availableChannels;
        public ObservableCollection<int> AvailableChannels
        {
            get => availableChannels;
            set
            {
                if (Equals(AvailableChannels, value))
                    return;
                availableChannels = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sensor numbers 1 to the device count of the driver's occupancy or switch part.
        /// </summary>
        ObservableCollection<int> listOfPossibleSensorNumbers;
        public ObservableCollection<int> ListOfPossibleSensorNumbers
        {
            get => listOfPossibleSensorNumbers;
            set
            {
                if (Equals(ListOfPossibleSensorNumbers, value))
                    return;
                listOfPossibleSensorNumbers = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// For occupancy this ends up the same instance as ListOfPossibleSensorNumbers; for
        /// switches it is the fixed list 1 and 2.
        /// </summary>
        ObservableCollection<int> listOfSensorNumbers;
        public ObservableCollection<int> ListOfSensorNumbers
        {
            get => listOfSensorNumbers;
            private set
            {
                if (Equals(ListOfSensorNumbers, value))
                    return;
                listOfSensorNumbers = value;
                OnPropertyChanged();
            }
        }

        string lightType;
        public string LightType
        {
            get => lightType;
            private set
            {

                if (string.Equals(lightType, value, StringComparison.Ordinal))
                    return;
                lightType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// One entry per input to create; CreateValidated reads SelectedSensor from each occupancy
        /// entry, but only from the first two for switches.
        /// </summary>
        ObservableCollection<SensorObject> sensorList;
        public ObservableCollection<SensorObject> SensorList
        {
            get => sensorList;
            private set
            {
                if (Equals(SensorList, value))
                    return;
                sensorList = value;
                OnPropertyChanged();
            }
        }

        ObservableCollection<int> availableSensors;
        public ObservableCollection<int> AvailableSensors
        {
            get => availableSensors;
            private set
            {
                if (Equals(AvailableSensors, value))
                    return;
                availableSensors = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// One LightChannel per light to create; its LightType is set to 1, 2 or 3 by output type
        /// in CheckNumberOfLights.
        /// </summary>
        LightChannels lightChannels = new LightChannels();
        public LightChannels LightChannels
        {
            get => lightChannels;
            set
            {
                if (Equals(lightChannels, value))
                    return;
                lightChannels = value;
                OnPropertyChanged();
            }
        }

        public int LightSelectedIndex
        {
            get => lightSelectedIndex;
            set
            {
                if (lightSelectedIndex == value)
                    return;
                lightSelectedIndex = value;
                // The list is resized before PropertyChanged is raised, so a listener reacting to
                // the index already sees LightChannels at index + 1 entries.
                LightCountChanged();
                OnPropertyChanged();
            }
        }

        public int SensorSelectedIndex
        {
            get => sensorSelectedIndex;
            set
            {
                if (sensorSelectedIndex == value)
                    return;
                sensorSelectedIndex = value;
                // Same order as LightSelectedIndex: SensorList is resized before the change is
                // announced.
                SensorCountChanged();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Boards and managers are read first because both Check methods depend on them; each setup
        /// only runs when its button is given.
        /// </summary>
        public AdvancedQuickCreatePopupViewModel(QCreateButton inputBtn, QCreateButton policyBtn, QCreateButton outputBtn)
        {

             DriverOptionPageViewModel driverOPVM = DriverOptionPageViewModel.ThisInstance;
            whiteBoardList = driverOPVM.WhiteBoardBtnList;
            driverMng = DriverManager.GetInstance();
            artnetMng = ArtNetManager.GetInstance();
            this.inputBtn = inputBtn;
            this.policyBtn = policyBtn;
            this.outputBtn = outputBtn;
            // A cycle input gets no sensor setup, leaving SensorList and the sensor number lists
            // null; CreateValidated's input switch has no case for that type, so it does not read
            // them.
            if (inputBtn != null && inputBtn.DeviceType != DeviceType.cycleInput){
                // Only switchType gets the wall switch label; occupancy and every other non-cycle
                // type gets the sensor label.
                InputType = inputBtn.DeviceType == DeviceType.switchType ? "Wall Switches" : "Ocuppancy Sensors";
                CheckNumberOfSensors();
            }
            if (outputBtn != null)
            {
                CheckNumberOfLights();
            }   
        }
    
        /// <summary>
        /// Rebuilds completeBoard from the popup's choices: one policy, then inputs from
        /// SensorList, then outputs from LightChannels. Positions and properties are computed at
        /// once on the calling thread; only the connect-and-add steps go through the main thread,
        /// in creation order.
        /// </summary>
        public void CreateValidated(CompleteBoard completeBoard)
        {                      
            // Both collections are cleared first, so, with nothing else added in between, the
            // policy meets an empty board and is added without a ConnectButtons call, and each
            // later element is connected to the ones before it.
            completeBoard.whiteBoard.Clear();
            completeBoard.connected.Clear();
            var artnet = ArtNetManager.GetInstance();
            

            DriverOptionPageViewModel driverOPVM = DriverOptionPageViewModel.ThisInstance;
            DriverOptionPage driverOP = DriverOptionPage.GetInstance();
            CompleteBoard currentBoard = DriverOptionPageViewModel.GetCurrentBoard();
            // Row counters restart at 50 for the input and output columns and 300 for the policy
            // column. They are set on the current board, while the placement below reads
            // completeBoard's counters, so these starting rows apply when completeBoard is that
            // board.
            currentBoard.whiteBoard.nextRowInput = 50;
            currentBoard.whiteBoard.nextRowOutput = 50;
            currentBoard.whiteBoard.nextRowPolicy = 300;
            var adb = driverOPVM.WhiteBoardBtnList;
            //CREATION POLICY
            var policy = new garteNex.UIObjects.WhiteBoardPolicy(driverOP.canvasView)
            {
                type = garteNex.Enums.DropDownType.policy,
            };
            // Each element's trans, new and touchPoint coordinates start at one point: the
            // column's fixed X and the column's next free row.
            policy.transX = completeBoard.whiteBoard.XPositionPolicy; policy.newX = policy.transX; policy.touchPointX = policy.newX;
            policy.transY = completeBoard.whiteBoard.nextRowPolicy; policy.newY = policy.transY; policy.touchPointY = policy.newY;
            // The counter moves on after placement, leaving 200 between policy elements.
            completeBoard.whiteBoard.nextRowPolicy += 200;

            // Policy types outside these seven leave deviceTitle unset.
            switch (policyBtn.DeviceType)
            {
                case DeviceType.absence: policy.deviceTitle = "Absence";  break;
                case DeviceType.presence: policy.deviceTitle = "Presence"; break;  
                case DeviceType.rtcPolicy: policy.deviceTitle = "Real Time Clock"; break;
                case DeviceType.dlh: policy.deviceTitle = "Day Light Harvesting"; break;
                case DeviceType.wallSwitch: policy.deviceTitle = "Wall Switch"; break;
                case DeviceType.cctDynamic: policy.deviceTitle = "Dynamic CCT"; break;
                case DeviceType.rgbCycle: policy.deviceTitle = "Cycle RGB"; break;
            }

            policy.deviceType = policyBtn.DeviceType;
            policy.propertiesTable();
            policy.confirmationClr = Color.Green;
            // MainThread.BeginInvokeOnMainThread runs the action at once when already on the main
            // thread and otherwise queues it, so either way the adds happen in the order written
            // here; ConnectButtons gets the new element before it joins the board.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (completeBoard.whiteBoard.Count > 0)
                {
                    driverOP.ConnectButtons(policy, completeBoard.connected, completeBoard.whiteBoard);
                }
                completeBoard.whiteBoard.Add(policy);
            });


            // Input types other than occupancy and switchType create no input element.
            switch (inputBtn.DeviceType)
            {
                //Occupancy
                case DeviceType.occupancy:
                    {
                        //Sensor Creation
                        for (int i = 0; i < SensorList.Count; i++)
                        {
                            // sensor is declared inside the loop body, so each lambda queued below
                            // adds its own element rather than the last one created.
                            var sensor = new garteNex.UIObjects.WhiteBoardInput(driverOP.canvasView)
                            {
                                deviceTitle = "Sensor",
                                deviceType = DeviceType.occupancy,
                                type = garteNex.Enums.DropDownType.input
                            };
                          
                            sensor.transX = completeBoard.whiteBoard.XPositionInput; sensor.newX = sensor.transX; sensor.touchPointX = sensor.newX;
                            sensor.transY = completeBoard.whiteBoard.nextRowInput; sensor.newY = sensor.transY; sensor.touchPointY = sensor.newY;

                            // Sensor rows are 100 apart.
                            completeBoard.whiteBoard.nextRowInput += 100;
                            // propertiesTable runs after deviceType is set; the casts of
                            // properties below rely on it having produced the model matching that
                            // type, otherwise the as cast yields null.
                            sensor.propertiesTable();
                            // groupNo stores the 1-based sensor number as text; intPosition holds
                            // the same number zero-based.
                            sensor.groupNo = SensorList[i].SelectedSensor.ToString();
                            (sensor.properties as OCCPropertiesModel).intPosition = SensorList[i].SelectedSensor - 1;

                            // Each sensor maps to one bit in one of two bytes: 1 to 8 use byte
                            // index 6, 9 to 16 use byte index 7. Sensor 3 gives byteIndex 6 and
                            // position 2^2 = 4; sensor 11 gives byteIndex 7 and position
                            // 2^(11-1-8) = 4.
                            if (SensorList[i].SelectedSensor < 9) //Ocup Sensors 1-8
                            {
                                (sensor.properties as OCCPropertiesModel).byteIndex = 6;
                                (sensor.properties as OCCPropertiesModel).position = (byte)Math.Pow(2, SensorList[i].SelectedSensor - 1);
                            }
                            else                      //Ocup Sensors 9-16
                            {
                                (sensor.properties as OCCPropertiesModel).byteIndex = 7;
                                (sensor.properties as OCCPropertiesModel).position = (byte)Math.Pow(2, SensorList[i].SelectedSensor - 1 - 8);

                            }

                            // Every element this method creates gets the same green confirmation
                            // colour.
                            sensor.confirmationClr = Color.Green;
                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                if (completeBoard.whiteBoard.Count > 0)
                                {
                                    driverOP.ConnectButtons(sensor, completeBoard.connected, completeBoard.whiteBoard);
                                }
                                completeBoard.whiteBoard.Add(sensor);

                            });

                        }

                      break;
                    }
                //Switch
                case DeviceType.switchType:
                    {
                        // i holds the number of switch entries; only a count above 1 creates the
                        // second element, and entries past the second are not read.
                        int i = SensorList.Count;

                        //Switch X Creation
                        var button = new garteNex.UIObjects.WhiteBoardInput(driverOP.canvasView)
                        {
                            deviceTitle = "Wall Switch",
                            deviceType = DeviceType.switchType,
                            type = garteNex.Enums.DropDownType.input
                        };
                      
                        button.transX = completeBoard.whiteBoard.XPositionInput; button.newX = button.transX; button.touchPointX = button.newX;
                        button.transY = completeBoard.whiteBoard.nextRowInput; button.newY = button.transY; button.touchPointY = button.newY;
                        
                        // The first switch takes 200 of row height, the second takes 100.
                        completeBoard.whiteBoard.nextRowInput += 200;

                        button.propertiesTable();
                        // The two switch elements take their numbers from SensorList entries 0 and
                        // 1; position ends up as that same number in a byte (intPosition + 1),
                        // mpdGroup is 0 for the first and 1 for the second, and both get the same
                        // fixed activation arrays.
                        button.groupNo = SensorList[0].SelectedSensor.ToString();
                        (button.properties as MPDPropertiesModel).intPosition = SensorList[0].SelectedSensor - 1;

                        (button.properties as MPDPropertiesModel).mpdGroup = 0;
                        (button.properties as MPDPropertiesModel).buttonCount = 8;

                        //Sensor Btn activation types
                        (button.properties as MPDPropertiesModel).activationType[0] = 81;
                        (button.properties as MPDPropertiesModel).activationType[1] = 39;
                        (button.properties as MPDPropertiesModel).activationType[2] = 185;
                        (button.properties as MPDPropertiesModel).activationType[3] = 253;

                        //Button Activation Btns
                        (button.properties as MPDPropertiesModel).activationTypeBtns[0] = 1;
                        (button.properties as MPDPropertiesModel).activationTypeBtns[1] = 5;
                        (button.properties as MPDPropertiesModel).activationTypeBtns[2] = 7;
                        (button.properties as MPDPropertiesModel).activationTypeBtns[3] = 2;
                        (button.properties as MPDPropertiesModel).activationTypeBtns[4] = 9;
                        (button.properties as MPDPropertiesModel).activationTypeBtns[5] = 11;
                        (button.properties as MPDPropertiesModel).activationTypeBtns[6] = 13;
                        (button.properties as MPDPropertiesModel).activationTypeBtns[7] = 15;

                        (button.properties as MPDPropertiesModel).position = (byte)((button.properties as MPDPropertiesModel).intPosition + 1);                     
                        button.confirmationClr = Color.Green;
                        // As with the sensors, the add is queued only after all properties are
                        // set, so the board never holds a half-configured element.
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if (completeBoard.whiteBoard.Count > 0)
                            {
                                driverOP.ConnectButtons(button, completeBoard.connected, completeBoard.whiteBoard);
                            }
                            completeBoard.whiteBoard.Add(button);
                        });

                        //Sensor Y Creation -- Only if Sensor Y is selected.
                        if (i > 1)
                        {
                            var button2 = new garteNex.UIObjects.WhiteBoardInput(driverOP.canvasView)
                            {
                                deviceTitle = "Wall Switch",
                                deviceType = DeviceType.switchType,
                                type = garteNex.Enums.DropDownType.input
                            };


                            button2.transX = completeBoard.whiteBoard.XPositionInput; button2.newX = button2.transX; button2.touchPointX = button2.newX;
                            button2.transY = completeBoard.whiteBoard.nextRowInput; button2.newY = button2.transY; button2.touchPointY = button2.newY;

                            completeBoard.whiteBoard.nextRowInput += 100;

                            button2.propertiesTable();
                            // Same setup as the first switch, read from SensorList[1].
                            button2.groupNo = SensorList[1].SelectedSensor.ToString();
                            (button2.properties as MPDPropertiesModel).intPosition = SensorList[1].SelectedSensor - 1;

                            (button2.properties as MPDPropertiesModel).mpdGroup = 1;
                            (button2.properties as MPDPropertiesModel).buttonCount = 8;

                            //Sensor Btn activation types
                            (button2.properties as MPDPropertiesModel).activationType[0] = 81;
                            (button2.properties as MPDPropertiesModel).activationType[1] = 39;
                            (button2.properties as MPDPropertiesModel).activationType[2] = 185;
                            (button2.properties as MPDPropertiesModel).activationType[3] = 253;

                            //Button Activation Btns
                            (button2.properties as MPDPropertiesModel).activationTypeBtns[0] = 1;
                            (button2.properties as MPDPropertiesModel).activationTypeBtns[1] = 5;
                            (button2.properties as MPDPropertiesModel).activationTypeBtns[2] = 7;
                            (button2.properties as MPDPropertiesModel).activationTypeBtns[3] = 2;
                            (button2.properties as MPDPropertiesModel).activationTypeBtns[4] = 9;
                            (button2.properties as MPDPropertiesModel).activationTypeBtns[5] = 11;
                            (button2.properties as MPDPropertiesModel).activationTypeBtns[6] = 13;
                            (button2.properties as MPDPropertiesModel).activationTypeBtns[7] = 15;


                            (button2.properties as MPDPropertiesModel).position = (byte)((button2.properties as MPDPropertiesModel).intPosition + 1);
                            button2.confirmationClr = Color.Green;

                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                if (completeBoard.whiteBoard.Count > 0)
                                {
                                    driverOP.ConnectButtons(button2, completeBoard.connected, completeBoard.whiteBoard);
                                }
                                completeBoard.whiteBoard.Add(button2);
                            });
                        }
                       
                        break;
                    }

            }
            //Identifies Type of device

            switch (outputBtn.DeviceType)
            {
                //Single Colour Lights Control
                case DeviceType.singleColour:
                    // One single colour output per LightChannels entry; only SelectedChannel1 is
                    // used.
                    for (int i = 0; i < LightChannels.Count; i++)
                    {
                        var output = new garteNex.UIObjects.WhiteBoardOutput(driverOP.canvasView)
                        {
                            deviceTitle = "S.Colour Light",
                            deviceType = DeviceType.singleColour,
                            type = garteNex.Enums.DropDownType.output,
                        };

                        output.transX = completeBoard.whiteBoard.XPositionOutput; output.newX = output.transX; output.touchPointX = output.newX;
                        output.transY = completeBoard.whiteBoard.nextRowOutput; output.newY = output.transY; output.touchPointY = output.newY;
                        
                        completeBoard.whiteBoard.nextRowOutput += 100;

                        output.propertiesTable();
                        output.confirmationClr = Color.Green;
                    
                        // Channels are packed eight per byte. Channel 11 gives intPosition (11-1)
                        // % 8 = 2, position 2^2 = 4 and byteIndex (11-1) / 8 = 1; channel 8 gives
                        // intPosition 7, position 128 and byteIndex 0.
                        output.groupNo = LightChannels[i].SelectedChannel1.ToString();
                        (output.properties as SLightPropertiesModel).intPosition = (LightChannels[i].SelectedChannel1 - 1) % 8;
                        (output.properties as SLightPropertiesModel).position = (byte)Math.Pow(2, (LightChannels[i].SelectedChannel1 - 1) % 8);
                        (output.properties as SLightPropertiesModel).byteIndex = (LightChannels[i].SelectedChannel1 - 1) / 8;
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if (completeBoard.whiteBoard.Count > 0)
                            {
                                driverOP.ConnectButtons(output, completeBoard.connected, completeBoard.whiteBoard);
                            }
                            completeBoard.whiteBoard.Add(output);
                        
                        });                      

                    }
                    break;
                //CCT Colour Lights Control
                case DeviceType.cctColour:
                    // CCT outputs take SelectedChannel1 for the w fields and SelectedChannel2 for
                    // the c fields; output types other than single colour and CCT create no output
                    // element.
                    for (int i = 0; i < LightChannels.Count; i++)
                    {
                        var output = new garteNex.UIObjects.WhiteBoardOutput(driverOP.canvasView)
                        {
                            deviceTitle = "CCT Light",
                            deviceType = DeviceType.cctColour,
                            type = garteNex.Enums.DropDownType.output,
                            
                        };
                        // groupNo and groupNo2 must be set before the position lines below, which
                        // parse them back into numbers.
                        output.groupNo = LightChannels[i].SelectedChannel1.ToString();
                        output.groupNo2 = LightChannels[i].SelectedChannel2.ToString();

                        output.transX = completeBoard.whiteBoard.XPositionOutput; output.newX = output.transX; output.touchPointX = output.newX;
                        output.transY = completeBoard.whiteBoard.nextRowOutput; output.newY = output.transY; output.touchPointY = output.newY;
                       
                        completeBoard.whiteBoard.nextRowOutput += 100;

                        // For channels 3 and 12: warmByte 6 + 0 = 6, coldByte 11 / 8 = 1,
                        // WPosition 2^2 = 4, CPosition 2^(11 % 8) = 8. Unlike the single colour
                        // intPosition, wIntPosition and cIntPosition keep the 1-based channel
                        // numbers.
                        output.propertiesTable();

                        (output.properties as CctPropertiesModel).wIntPosition = LightChannels[i].SelectedChannel1;
                        (output.properties as CctPropertiesModel).cIntPosition = LightChannels[i].SelectedChannel2;
                        // The warm byte is offset by 6 and the cold byte is not. The 1-based
                        // channel is packed eight per byte: channel 8 is bit 7 of the first byte.
                        (output.properties as CctPropertiesModel).warmByte = 6 + (LightChannels[i].SelectedChannel1 - 1) / 8;
                        (output.properties as CctPropertiesModel).coldByte = (LightChannels[i].SelectedChannel2 - 1) / 8;
                        (output.properties as CctPropertiesModel).WPosition = (byte)Math.Pow(2, (Convert.ToInt32(output.groupNo) - 1) % 8);
                        (output.properties as CctPropertiesModel).CPosition = (byte)Math.Pow(2, (Convert.ToInt32(output.groupNo2) - 1) % 8);

                        output.confirmationClr = Color.Green;
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if (completeBoard.whiteBoard.Count > 0)
                            {
                                driverOP.ConnectButtons(output, completeBoard.connected, completeBoard.whiteBoard);
                            }
                            completeBoard.whiteBoard.Add(output);

                        });                                                                       
                    }
                    break;
            }          
        }

        /// <summary>
        /// Resizes LightChannels to LightSelectedIndex + 1 entries, adding or removing at the end.
        /// A new light n takes AvailableChannels[n - 1] in all three slots, so the index must stay
        /// below AvailableChannels.Count; with free channels 2, 5, 6 and one light, index 2 adds
        /// light 2 on channel 5 and light 3 on channel 6.
        /// </summary>
        private void LightCountChanged()
        {
            if (LightChannels.Count < LightSelectedIndex + 1)
            {
                for (int i = LightChannels.Count+1; i <= LightSelectedIndex + 1; i++)
                {
                        LightChannels.Add(new LightChannel
                        {
                            LightNo = i,
                            SelectedChannel1 = AvailableChannels[i-1],
                            SelectedChannel2 = AvailableChannels[i-1],
                            SelectedChannel3 = AvailableChannels[i-1],
                        });
                        
                   
                }
            }
            else if (LightChannels.Count > LightSelectedIndex + 1)
            {
                // Removal runs from the last index down so each RemoveAt leaves the lower indices
                // in place; going from four lights to index 1 removes indices 3 and 2, leaving
                // two.
                for (int i = LightChannels.Count -1; i >= LightSelectedIndex + 1; i--)
                {
                    LightChannels.RemoveAt(i);             
                }
            }
        }

        /// <summary>
        /// Same resizing for SensorList; a new entry n preselects sensor number n, so growing from
        /// one to three adds sensors 2 and 3.
        /// </summary>
        private void SensorCountChanged()
        {
            if (SensorList.Count < SensorSelectedIndex + 1)
            {
                for (int i = SensorList.Count + 1; i <= SensorSelectedIndex + 1; i++)
                {
                    SensorList.Add(new SensorObject
                    {
                        SensorNo = i,
                        SelectedSensor = i,
                    });

                }
            }
            else if (SensorList.Count > SensorSelectedIndex + 1)
            {
                for (int i = SensorList.Count - 1; i >= SensorSelectedIndex + 1; i--)
                {
                    SensorList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Collects the channels taken on every board, builds the free-channel lists and count
        /// choices, seeds the first light and fills ListViewLightList. It must run before
        /// LightSelectedIndex changes, since LightCountChanged reads AvailableChannels.
        /// </summary>
        void CheckNumberOfLights()
        {
            for (int i = 0; i < whiteBoardList.Count; i++)
            {
                CompleteBoard board = whiteBoardList[i];
                for (int j = 0; j < board.whiteBoard.Count; j++)
                {
                    UIObjects.WhiteBoardBtn btn = board.whiteBoard[j];
                    if (btn.deviceType == DeviceType.singleColour)
                    {
                        // groupNo is parsed with Convert.ToInt32, so a null groupNo counts as
                        // channel 0 and non-numeric text throws FormatException.
                        UsedChannelList.Add(Convert.ToInt32(btn.groupNo));
                    }
                    else if (btn.deviceType == DeviceType.cctColour)
                    {
                        // A CCT light takes two channels, so both of its numbers are recorded.
                        UsedChannelList.Add(Convert.ToInt32(btn.groupNo));
                        UsedChannelList.Add(Convert.ToInt32(btn.groupNo2));
                    }
                }
            }
          
            
            // With no addresses the range is empty, AvailableChannels stays empty and no first
            // light is added below.
            lightPossible = artnetMng.currentDriver.lightDMXAddresses.Length;
            var lightChannels = Enumerable.Range(1, lightPossible);

            PossibleLightChannels = new ObservableCollection<int>(lightChannels);

            // Except yields each free channel once, and the result is then sorted. With 16
            // channels and 3, 4 and 9 taken, AvailableChannels becomes 1, 2, 5 to 8 and 10 to 16.
            AvailableChannels = new ObservableCollection<int>(lightChannels.Except(UsedChannelList));
            AvailableChannels = new ObservableCollection<int>(AvailableChannels.OrderBy(i => i));

            // Output types other than these three set no LightType and add no count choices.
            switch (outputBtn.DeviceType)
            {
                case DeviceType.singleColour:
                    LightType = "Single Colour Lights";
                    LightChannels.LightType = 1;
                    // The choices subtract UsedChannelList.Count, which counts a channel again
                    // each time it appears and also counts taken channels above lightPossible.
                    // With 16 channels and 3 taken: 13 choices for single colour, 13 / 2 = 6 for
                    // CCT, 13 / 3 = 4 for RGB.
                    for (int i = 1; i <= lightPossible - UsedChannelList.Count; i++)
                    {
                        NumberOfAvailableChannels.Add(i.ToString());   
                    }
                        
                    break;
                case DeviceType.cctColour:
                    LightType = "CCT Colour Lights";
                    LightChannels.LightType = 2;
                    for (int i = 1; i <= (lightPossible - UsedChannelList.Count) / 2; i++)
                        NumberOfAvailableChannels.Add(i.ToString());
                    break;
                case DeviceType.rgbLight:
                    LightType = "RGB Colour Lights";
                    LightChannels.LightType = 3;
                    for (int i = 1; i <= (lightPossible - UsedChannelList.Count) / 3; i++)
                        NumberOfAvailableChannels.Add(i.ToString());
                    break;
            }

            // Setting the index to 0 is a no-op when it is already 0, so the first light is added
            // explicitly below, when a channel is free.
            LightSelectedIndex = 0;
            // The first light defaults to the lowest free channel in all three slots.
            if (AvailableChannels.Count > 0)
                LightChannels.Add(new LightChannel
                {
                    LightNo = 1,
                    SelectedChannel1 = AvailableChannels[0],
                    SelectedChannel2 = AvailableChannels[0],
                    SelectedChannel3 = AvailableChannels[0],
                });

            // used is true for every channel missing from AvailableChannels, so the list covers
            // channels 1 to lightPossible in order with their taken state.
            for (int i = 1; i <= lightPossible; i++)
            {
                if (!AvailableChannels.Contains(i))
                {
                    ListViewLightList.Add(new LightObject()
                    {
                        channel = i,
                        used = true,
                    });
                    
                }
                else
                {
                    ListViewLightList.Add(new LightObject()
                    {
                        channel = i,
                        used = false,
                    });
                }
            }

        }

        /// <summary>
        /// Sets up the sensor choices from the driver's occupancy or switch device count and seeds
        /// SensorList with sensor 1. Setting SensorSelectedIndex to 0 leaves the field at its
        /// starting 0, so SensorCountChanged does not run before SensorList is created at the end.
        /// </summary>
        void CheckNumberOfSensors()
        {
            AvailableSensors = new ObservableCollection<int>();
            SensorSelectedIndex = 0;
            if (inputBtn.DeviceType == DeviceType.occupancy)
            {
                var OccupancyPossibleDevCombo = artnetMng.currentDriver.occPH.devCount;
                var sensorNumbers = Enumerable.Range(1, OccupancyPossibleDevCombo);
                ListOfPossibleSensorNumbers = new ObservableCollection<int>(sensorNumbers);
                ListOfSensorNumbers = new ObservableCollection<int>();
                // This replaces the empty list just created; both properties now refer to one
                // collection.
                ListOfSensorNumbers = ListOfPossibleSensorNumbers;

            }
            else if (inputBtn.DeviceType == DeviceType.switchType)
            {
                var SwitchPossibleDevCombo = artnetMng.currentDriver.mpdPH.devCount;
                var sensorNumbers = Enumerable.Range(1, SwitchPossibleDevCombo);
                ListOfPossibleSensorNumbers = new ObservableCollection<int>(sensorNumbers);
                // Switches are offered entries 1 and 2, and CreateValidated builds at most two
                // switch elements.
                ListOfSensorNumbers = new ObservableCollection<int>() { 1,2};
            }

            // The single seeded entry matches SensorSelectedIndex 0.
            SensorList = new ObservableCollection<SensorObject>();
            SensorList.Add(new SensorObject
            {
                SensorNo = 1,
                SelectedSensor = 1,
            });
        }

        /// <summary>
        /// Each get returns a new Command; ValidateCreationPopup receives this view model instance.
        /// </summary>
        public Command CreateCommand
        {
            get => new Command( async () => {
                    await PopupNavigation.Instance.PushAsync(new ValidateCreationPopup(this));
                }
            );
        }

        /// <summary>
        /// Pops the topmost popup from the Rg.Plugins.Popup stack.
        /// </summary>
        public Command ClosePopupCommand => new Command( async () => await PopupNavigation.Instance.PopAsync());

        /// <summary>
        /// Only occupancy sensors are identified, by their selected number; for other input types
        /// the command does nothing.
        /// </summary>
        public Command SensorIdentifyCommand
        {
            get => new Command<object>( (s) => {
                var selectedItem = s as SensorObject;
                if (inputBtn.DeviceType == DeviceType.occupancy)
                {
                    artnetMng.IdentifyOCC(selectedItem.SelectedSensor);
                }
            });
        }

        /// <summary>
        /// Blinks a light by writing 10 and 100 alternately seven times, 100 ms apart, starting and
        /// ending at 10, then restores the level stored in lightBuffer, which is indexed by channel
        /// - 1. Other output types do nothing.
        /// </summary>
        public Command LightIdentifyCommand
        {
            // The async lambda is started by the Command and not awaited by it, so a second tap
            // can overlap a blink that is still running.
            get => new Command<object>( async (s) => {
                var senderItem = s as LightChannel;
                if (outputBtn.DeviceType == DeviceType.singleColour)
                {
                    artnetMng.ChangeLightValue(10, senderItem.SelectedChannel1);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeLightValue(100, senderItem.SelectedChannel1);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeLightValue(10, senderItem.SelectedChannel1);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeLightValue(100, senderItem.SelectedChannel1);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeLightValue(10, senderItem.SelectedChannel1);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeLightValue(100, senderItem.SelectedChannel1);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeLightValue(10, senderItem.SelectedChannel1);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeLightValue(artnetMng.currentDriver.lightBuffer[senderItem.SelectedChannel1 - 1], senderItem.SelectedChannel1);
                }
                else if (outputBtn.DeviceType == DeviceType.cctColour)
                {
                    artnetMng.ChangeCCTValue(senderItem.SelectedChannel2,10, senderItem.SelectedChannel1, 10);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeCCTValue(senderItem.SelectedChannel2,100, senderItem.SelectedChannel1, 100);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeCCTValue(senderItem.SelectedChannel2,10, senderItem.SelectedChannel1, 10);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeCCTValue(senderItem.SelectedChannel2,100, senderItem.SelectedChannel1, 100);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeCCTValue(senderItem.SelectedChannel2,10, senderItem.SelectedChannel1, 10);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeCCTValue(senderItem.SelectedChannel2,100, senderItem.SelectedChannel1, 100);
                    await System.Threading.Tasks.Task.Delay(100);
                    artnetMng.ChangeCCTValue(senderItem.SelectedChannel2,10, senderItem.SelectedChannel1, 10);
                    await System.Threading.Tasks.Task.Delay(100);
                    // Each CCT channel is restored from its own lightBuffer slot, SelectedChannel2
                    // - 1 and SelectedChannel1 - 1.
                    artnetMng.ChangeCCTValue(senderItem.SelectedChannel2, artnetMng.currentDriver.lightBuffer[senderItem.SelectedChannel2 - 1], senderItem.SelectedChannel1, artnetMng.currentDriver.lightBuffer[senderItem.SelectedChannel1 - 1]);
                }
            });
        }

    }
}
