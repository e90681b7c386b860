/*
 * Runs a three-column quick-create picker and turns the chosen set into whiteboard buttons. Each
 * tap goes through SelectedCommand. That command marks the tapped button as the only validated one
 * in its list and stores it as the input, policy or output choice. It then shows or hides choices
 * in the other two lists by fixed compatibility rules, clearing a stored choice that no longer
 * fits. CreateValidated later reads the three stored choices, clears the target board and builds
 * positioned input, policy and output buttons. Their byte and bit fields come from driver device
 * counts and from the light groups no board has taken yet.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using garteNex.Enums;
using garteNex.Managers;
using garteNex.Models;
using garteNex.UIObjects;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    #region Apply Popup
    /// <summary>
    /// Holds the picker state as bindable properties. The three choice fields start null.
    /// RegisterNewBtn sets them, and CheckIfCorrect sets one back to null when a later tap in
    /// another column rules it out.
    /// </summary>
    public class QuickCreateViewModel: BaseViewModel
    {
        #region Properties

        /// <summary>
        /// The code reads this list by index: 0 holds the input choices, 1 the policy choices and 2
        /// the output choices. DeselectRest instead uses the tapped button's own listIndex to find
        /// its list.
        /// </summary>
        private QCreateListModel qCreateList = new QCreateListModel();

        /// <summary>
        /// The current input choice. CreateValidated dereferences it without a null check, so it
        /// must be set before creation runs.
        /// </summary>
        private QCreateButton _inputBtn;
        /// <summary>
        /// The current policy choice. CheckIfCorrect clears it whenever a newly tapped input or
        /// output type does not accept it.
        /// </summary>
        private QCreateButton _policyBtn;
        /// <summary>
        /// The current output choice. CreateValidated switches on its DeviceType to decide whether
        /// single-colour lights, CCT lights or nothing are built.
        /// </summary>
        private QCreateButton _outputBtn;

        public QCreateListModel QCreateList
        {
            get
            {
                return qCreateList;
            }
            set
            {
                // Equals(object, object) is true for the same reference, for two nulls, or when
                // value.Equals reports a match. Assigning an equal list therefore raises no
                // PropertyChanged and leaves the field unchanged.
                if (Equals(value, qCreateList))
                {
                    return;
                }

                qCreateList = value;
                // The literal must match the property name exactly for bindings to refresh.
                // Renaming the property without renaming this string silently stops updates.
                OnPropertyChanged("QCreateList");
            }
        }

        public QCreateButton inputBtn
        {
            get
            {
                return _inputBtn;
            }
            set
            {
                // Storing the same button again, or null over null, returns early, so repeated
                // taps on an already chosen button send no change notification.
                if (Equals(value, _inputBtn))
                {
                    return;
                }

                _inputBtn = value;
                // This also fires when CheckIfCorrect resets the field to null, so views bound to
                // inputBtn see a cleared choice as well as a new one.
                OnPropertyChanged("inputBtn");
            }
        }

        public QCreateButton policyBtn
        {
            get
            {
                return _policyBtn;
            }
            set
            {
                // The guard works the same way as for inputBtn: an equal value is ignored and only
                // a real change reaches OnPropertyChanged.
                if (Equals(value, _policyBtn))
                {
                    return;
                }

                _policyBtn = value;
                // The notification name is the literal "policyBtn". It must track the property
                // name for bound controls to update when a choice is stored or cleared.
                OnPropertyChanged("policyBtn");
            }
        }

        public QCreateButton outputBtn
        {
            get
            {
                return _outputBtn;
            }
            set
            {
                // An equal value returns early. A different button, or null after a clearing step
                // in CheckIfCorrect, is stored and announced.
                if (Equals(value, _outputBtn))
                {
                    return;
                }

                _outputBtn = value;
                // Bindings on outputBtn refresh through this literal name, including when the
                // choice is reset to null.
                OnPropertyChanged("outputBtn");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a whole input-policy-output chain on completeBoard from the three stored choices.
        /// inputBtn, policyBtn and outputBtn are all dereferenced without checks, so a null choice
        /// throws NullReferenceException. Inputs are created first, then one policy, then the
        /// outputs. Each is handed to the main thread in that order, so ConnectButtons sees earlier
        /// buttons already on the board when a later one is added.
        /// </summary>
        public void CreateValidated(CompleteBoard completeBoard)
        {
            // First remove any boards that are currently shown
            // Shouldn't ever be more than one but just in case we clear
            completeBoard.whiteBoard.Clear();
            // The connection list is emptied together with the board. The first button queued
            // later then finds a board with Count 0 and is added without a connection.
            completeBoard.connected.Clear();

            // The shared manager's current driver supplies the sensor count, switch count and
            // light address list read further down.
            ArtNetManager artNetManager = ArtNetManager.GetInstance();
            // The driver page view model supplies WhiteBoardBtnList. That is the set of boards
            // scanned for light groups that are already taken.
            DriverOptionPageViewModel driverVM = DriverOptionPageViewModel.ThisInstance;
            // The driver page provides the canvas every new button is constructed on and the
            // ConnectButtons routine used when each button is added.
            DriverOptionPage driverOP = DriverOptionPage.GetInstance();
            // The row counters reset next belong to this board, while the placement code reads and
            // advances the counters on completeBoard. The reset applies to the new buttons when
            // both refer to the same board.
            CompleteBoard currentBoard = DriverOptionPageViewModel.GetCurrentBoard();

            // Reset rows (since next rows only increase)
            currentBoard.whiteBoard.nextRowInput = 50;
            currentBoard.whiteBoard.nextRowOutput = 50;
            // Policies start lower than inputs and outputs, 300 against 50, so the policy column
            // begins further down its own column.
            currentBoard.whiteBoard.nextRowPolicy = 300;

            // Every board the driver view model knows, not only completeBoard. Groups used by any
            // of them are excluded when outputs are numbered.
            WhiteBoards boards = driverVM.WhiteBoardBtnList;
            List<int> usedGroups;   // holds the group numbers taken, for reference

            // Only occupancy and switchType inputs produce buttons. Any other input type, such as
            // cycleInput, skips both branches, and the board receives only the policy and outputs.
            if(inputBtn.DeviceType == DeviceType.occupancy)
            {
                int index; // index of last occupancy btn
                // With a count of 0 the loop never runs and no sensor is created. With a count of
                // 3, indexes 0 to 2 give group numbers "1", "2" and "3", byte 6 and bits 1, 2 and
                // 4.
                int occBtnCount = artNetManager.currentDriver.occPH.devCount; // retrieve number of sensors

                // Create sensor button
                for(index = 0; index < occBtnCount; index++)
                {                    
                    // Create new occupancy sensor btn and add to whiteboard
                    // Button initialised in ctor
                    WhiteBoardInput button = new WhiteBoardInput(driverOP.canvasView)
                    {
                        deviceTitle = "Sensor",
                        deviceType = DeviceType.occupancy,
                        type = DropDownType.input
                    };

                    // Position next row
                    button.newX = button.transX = completeBoard.whiteBoard.XPositionInput;
                    // The new, trans and touch-point coordinates are all given the same column and
                    // row, so the three coordinate pairs of a fresh button agree.
                    button.touchPointX = completeBoard.whiteBoard.XPositionInput;
                    button.newY = button.transY = completeBoard.whiteBoard.nextRowInput;
                    button.touchPointY = completeBoard.whiteBoard.nextRowInput;
                    // Advancing after each placement keeps sensors 100 units apart. From a counter
                    // of 50 they land at 50, 150, 250 and so on.
                    completeBoard.whiteBoard.nextRowInput += 100;

                    // Create properties for created button
                    button.propertiesTable();

                    // Set group number and position
                    button.groupNo = (index + 1).ToString();
                    (button.properties as OCCPropertiesModel).intPosition = index;
                    // Sensors 0-7 are given byte 6 with bit 2^index. From sensor 8 on they are
                    // given byte 7 with bit 2^(index-8), so index 8 gives 1 and index 9 gives 2.
                    // The byte cast wraps to 0 once index-8 reaches 8 (index 16).
                    if (index < 8)
                    {
                        (button.properties as OCCPropertiesModel).byteIndex = 6;
                        (button.properties as OCCPropertiesModel).position = (byte)Math.Pow(2, index);
                    }
                    else
                    {
                        (button.properties as OCCPropertiesModel).byteIndex = 7;
                        (button.properties as OCCPropertiesModel).position = (byte)Math.Pow(2, index - 8);
                    }
                    
                    // Turn ok btn into confrim 
                    button.confirmationClr = Color.Green;

                    // Adding and connecting go through MainThread. Xamarin.Essentials runs the
                    // action at once when already on the main thread and posts it otherwise, so
                    // the actions are queued in creation order. button is declared inside the loop
                    // body, so each action captures its own sensor rather than the last one made.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        //connect input to last policy (if policy exists)
                        if (completeBoard.whiteBoard.Count > 0)
                        {
                            // Count is read when the action runs, so it includes buttons added by
                            // earlier actions. The first button onto the cleared board is added
                            // unconnected, and each later one goes through ConnectButtons together
                            // with the connection list and the board.
                            driverOP.ConnectButtons(button, completeBoard.connected, completeBoard.whiteBoard);
                        }

                        // The button is added after ConnectButtons returns, so that call sees the
                        // board without it.
                        @completeBoard.whiteBoard.Add(button);
                    });
                }

            }
            else if(inputBtn.DeviceType == DeviceType.switchType)
            {
                // switchCount only decides whether a second group is made. A count of 0 or 1 still
                // yields one Wall Switch button, and any count above 2 yields exactly two.
                int switchCount = artNetManager.currentDriver.mpdPH.devCount; // retrieve number of switches

                // Create new switch group btn and add to whiteboard
                // Button initialised in ctor
                WhiteBoardInput button = new WhiteBoardInput(driverOP.canvasView)
                {
                    deviceTitle = "Wall Switch",
                    deviceType = DeviceType.switchType,
                    type = DropDownType.input
                };

                // Position next row
                button.newX = button.transX = completeBoard.whiteBoard.XPositionInput;
                // The first switch group takes the input column at the current input row, in the
                // same way as the sensors.
                button.touchPointX = completeBoard.whiteBoard.XPositionInput;
                button.newY = button.transY = completeBoard.whiteBoard.nextRowInput;
                button.touchPointY = completeBoard.whiteBoard.nextRowInput;
                // The first group advances the input row by 200 and the second by 100. From 50,
                // the groups sit at 50 and 250.
                completeBoard.whiteBoard.nextRowInput += 200;

                // Create properties for created button
                button.propertiesTable();

                // Set group number and position
                button.groupNo = "1";
                (button.properties as MPDPropertiesModel).intPosition = 1;
                (button.properties as MPDPropertiesModel).mpdGroup = 0; // first group could only be 0
                (button.properties as MPDPropertiesModel).buttonCount = 8; // default to 8 as premade
                // Fill in default buttons properties
                (button.properties as MPDPropertiesModel).activationType[0] = 81;
                (button.properties as MPDPropertiesModel).activationType[1] = 39;
                (button.properties as MPDPropertiesModel).activationType[2] = 185;
                (button.properties as MPDPropertiesModel).activationType[3] = 253;
                (button.properties as MPDPropertiesModel).activationTypeBtns[0] = 1;
                (button.properties as MPDPropertiesModel).activationTypeBtns[1] = 5;
                (button.properties as MPDPropertiesModel).activationTypeBtns[2] = 7;
                (button.properties as MPDPropertiesModel).activationTypeBtns[3] = 2;
                (button.properties as MPDPropertiesModel).activationTypeBtns[4] = 9;
                (button.properties as MPDPropertiesModel).activationTypeBtns[5] = 11;
                (button.properties as MPDPropertiesModel).activationTypeBtns[6] = 13;
                (button.properties as MPDPropertiesModel).activationTypeBtns[7] = 15;

                (button.properties as MPDPropertiesModel).position = (byte)((button.properties as MPDPropertiesModel).intPosition + 1);

                // Turn ok btn into confrim 
                button.confirmationClr = Color.Green;

                // intPosition is 1, so position was set to (byte)2 above. Both switch groups
                // receive identical button tables and positions and differ only in groupNo and
                // mpdGroup.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    //connect input to last policy (if policy exists)
                    if (completeBoard.whiteBoard.Count > 0)
                    {
                        // On a board cleared at the start this is the first queued button, so the
                        // Count test normally skips the connection for it.
                        driverOP.ConnectButtons(button, completeBoard.connected, completeBoard.whiteBoard);
                    }

                    // The first group is queued before the second group and the policy, which
                    // keeps it ahead of them on the board.
                    @completeBoard.whiteBoard.Add(button);
                });

                // if more than one sw group
                if (switchCount > 1)
                {
                    // Create new switch group btn and add to whiteboard
                    // Button initialised in ctor
                    WhiteBoardInput button2 = new WhiteBoardInput(driverOP.canvasView)
                    {
                        deviceTitle = "Wall Switch",
                        deviceType = DeviceType.switchType,
                        type = DropDownType.input
                    };

                    // Position next row
                    button2.newX = button2.transX = completeBoard.whiteBoard.XPositionInput;
                    // The second group uses the same input column, one row step below the first
                    // group's 200-unit advance.
                    button2.touchPointX = completeBoard.whiteBoard.XPositionInput;
                    button2.newY = button2.transY = completeBoard.whiteBoard.nextRowInput;
                    button2.touchPointY = completeBoard.whiteBoard.nextRowInput;
                    // This 100-unit step only moves the counter for any later input placement on
                    // this board.
                    completeBoard.whiteBoard.nextRowInput += 100;

                    // Create properties for created button
                    button2.propertiesTable();

                    // Set group number and position
                    button2.groupNo = "2";
                    (button2.properties as MPDPropertiesModel).intPosition = 1;
                    (button2.properties as MPDPropertiesModel).mpdGroup = 1;    // 2nd group
                    (button2.properties as MPDPropertiesModel).buttonCount = 8;
                    // Fill in default buttons properties
                    (button2.properties as MPDPropertiesModel).activationType[0] = 81;
                    (button2.properties as MPDPropertiesModel).activationType[1] = 39;
                    (button2.properties as MPDPropertiesModel).activationType[2] = 185;
                    (button2.properties as MPDPropertiesModel).activationType[3] = 253;
                    (button2.properties as MPDPropertiesModel).activationTypeBtns[0] = 1;
                    (button2.properties as MPDPropertiesModel).activationTypeBtns[1] = 5;
                    (button2.properties as MPDPropertiesModel).activationTypeBtns[2] = 7;
                    (button2.properties as MPDPropertiesModel).activationTypeBtns[3] = 2;
                    (button2.properties as MPDPropertiesModel).activationTypeBtns[4] = 9;
                    (button2.properties as MPDPropertiesModel).activationTypeBtns[5] = 11;
                    (button2.properties as MPDPropertiesModel).activationTypeBtns[6] = 13;
                    (button2.properties as MPDPropertiesModel).activationTypeBtns[7] = 15;

                    (button2.properties as MPDPropertiesModel).position = (byte)((button2.properties as MPDPropertiesModel).intPosition + 1);

                    // Turn ok btn into confrim 
                    button2.confirmationClr = Color.Green;

                    // button2 is a separate local, so this action adds the second group and not
                    // the first one again.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        //connect input to last policy (if policy exists)
                        if (completeBoard.whiteBoard.Count > 0)
                        {
                            // By the time this action runs, the first group's action has already
                            // run, so Count is at least 1 and the second group is passed to
                            // ConnectButtons.
                            driverOP.ConnectButtons(button2, completeBoard.connected, completeBoard.whiteBoard);
                        }

                        @completeBoard.whiteBoard.Add(button2);
                    });
                }
            }

            // Create policy button and add to board
            // Policy button initialised in ctor
            // We just add in the policy, resolve will deal with connections
            WhiteBoardPolicy policy = new WhiteBoardPolicy(driverOP.canvasView)
            {
                type = DropDownType.policy
            };

            // Position next row
            policy.newX = policy.transX = completeBoard.whiteBoard.XPositionPolicy;
            // The policy uses its own column and row counter, so its vertical place does not
            // depend on how many inputs were placed.
            policy.touchPointX = completeBoard.whiteBoard.XPositionPolicy;
            policy.newY = policy.transY = completeBoard.whiteBoard.nextRowPolicy;
            policy.touchPointY = completeBoard.whiteBoard.nextRowPolicy;
            // Only one policy is created per call, so this 200-unit step only moves the counter
            // for later placements.
            completeBoard.whiteBoard.nextRowPolicy += 200;

            // Setting policy settings/test -
            switch(policyBtn.DeviceType)
            {
                // Only these seven types get a title here. Any other DeviceType leaves deviceTitle
                // as the constructor set it, while the next statement still copies the type.
                case DeviceType.absence:
                    policy.deviceTitle = "Absence";
                    break;
                case DeviceType.presence:
                    policy.deviceTitle = "Presence";
                    break;
                case DeviceType.rtcPolicy:
                    policy.deviceTitle = "Real Time Clock";
                    break;
                case DeviceType.dlh:
                    policy.deviceTitle = "Day Light Harvesting";
                    break;
                case DeviceType.wallSwitch:
                    policy.deviceTitle = "Wall Switch";
                    break;
                case DeviceType.cctDynamic:
                    policy.deviceTitle = "Dynamic CCT";
                    break;
                case DeviceType.rgbCycle:
                    policy.deviceTitle = "Cycle RGB";
                    break;
            }
            // The device type is set before propertiesTable is called, the same order every input
            // and output button in this method follows.
            policy.deviceType = policyBtn.DeviceType;

            // Create properties for created button
            policy.propertiesTable();

            // Turn ok btn into confrim 
            policy.confirmationClr = Color.Green;

            // The policy is queued after every input, so when this runs the inputs are already
            // present, and ConnectButtons gets the policy together with them.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                //connect input to last policy (if policy exists)
                if (completeBoard.whiteBoard.Count > 0)
                {
                    // On a board with no inputs, for example a cycleInput choice, Count is 0 here
                    // and the policy is added unconnected.
                    driverOP.ConnectButtons(policy, completeBoard.connected, completeBoard.whiteBoard);
                }

                @completeBoard.whiteBoard.Add(policy);
            });

            // Get the group numbers that are taken for output btns later
            usedGroups = new List<int>();
            // go through each board
            foreach (CompleteBoard temp in boards)
            {
                // go through the whiteboard
                for (int i = 0; i < temp.whiteBoard.Count; i++)
                {
                    // Only singleColour and cctColour buttons hold light groups. Every other
                    // button type on any board is ignored by this scan.
                    if (temp.whiteBoard[i].deviceType == DeviceType.singleColour)
                    {
                        // Convert.ToInt32 turns a null groupNo into 0, which is outside the
                        // 1-based range and so removes nothing. Text that is not a number throws
                        // FormatException.
                        usedGroups.Add(Convert.ToInt32(temp.whiteBoard[i].groupNo));
                    }
                    else if (temp.whiteBoard[i].deviceType == DeviceType.cctColour)
                    {
                        usedGroups.Add(Convert.ToInt32(temp.whiteBoard[i].groupNo));
                        // A CCT light occupies two groups, warm and cold, so both of its numbers
                        // are recorded.
                        usedGroups.Add(Convert.ToInt32(temp.whiteBoard[i].groupNo2));
                    }
                }
            }
            // Number of groups currently availables
            int availables = artNetManager.currentDriver.lightDMXAddresses.Length;
            // variable to hold range of 1 to availables
            IEnumerable<int> range = Enumerable.Range(1, availables);

            // Check those that are used, remove them and add to observable
            ObservableCollection<int> tempAvailables = new ObservableCollection<int>(); // temp holding available groups
            // The empty collection created just before is replaced at once by one holding 1 to
            // availables. With 6 light addresses that is 1, 2, 3, 4, 5, 6.
            tempAvailables = new ObservableCollection<int>(range);
            // Except removes every used group and yields distinct values, so a group listed on
            // several boards is still removed once. For example, range 1 to 8 with used groups 1,
            // 2 and 5 leaves 3, 4, 6, 7, 8.
            ObservableCollection<int> finalAvailables = new ObservableCollection<int>(tempAvailables.Except(usedGroups));
            // The sorted ascending order matters below: single lights are numbered and CCT pairs
            // are formed from neighbouring entries of this list.
            finalAvailables = new ObservableCollection<int>(finalAvailables.OrderBy(i => i));

            // Create correct output btn
            switch (outputBtn.DeviceType)
            {
                // Creates one single-colour light per free group. A driver whose groups are all
                // taken gets no outputs, and one with no light addresses gets none either.
                case DeviceType.singleColour:
                    // start creating in order and add to group (starting at next open, no need for this function)
                    // make it incase of custom patch (not contigous) later
                    // create x amount of single colours needed to empty out group list
                    for (int i = 0; i < finalAvailables.Count; i++)
                    {
                        // Create a new single colour light and add it
                        // Create new premade single colour btn 
                        // Button Initialised in ctor
                        WhiteBoardOutput output = new WhiteBoardOutput(driverOP.canvasView)
                        {
                            deviceTitle = "S.Colour Light",
                            deviceType = DeviceType.singleColour,
                            type = DropDownType.output
                        };

                        // Outputs use their own column and row counter, stepping 100 per light
                        // from the reset value.
                        output.newX = output.transX = completeBoard.whiteBoard.XPositionOutput;
                        output.touchPointX = completeBoard.whiteBoard.XPositionOutput;
                        output.newY = output.transY = completeBoard.whiteBoard.nextRowOutput;
                        output.touchPointY = completeBoard.whiteBoard.nextRowOutput;
                        completeBoard.whiteBoard.nextRowOutput += 100;

                        // Create properties for created button
                        output.propertiesTable();

                        // Turn ok btn into confrim 
                        output.confirmationClr = Color.Green;

                        // Worked example for group 11: intPosition is (11-1)%8 = 2, position is
                        // 2^2 = 4 and byteIndex is (11-1)/8 = 1. Group 3 gives intPosition 2,
                        // position 4 and byteIndex 0, so groups 1 to 8 share byte 0 and groups 9
                        // to 16 share byte 1.
                        output.groupNo = finalAvailables[i].ToString();
                        (output.properties as SLightPropertiesModel).intPosition = (finalAvailables[i] - 1) % 8;
                        (output.properties as SLightPropertiesModel).position = (byte)Math.Pow(2, (finalAvailables[i] - 1) % 8);
                        (output.properties as SLightPropertiesModel).byteIndex = (finalAvailables[i] - 1) / 8;

                        // output is declared inside the loop body, so each queued action adds the
                        // light built in its own iteration.
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            //connect input to last policy (if policy exists)
                            if (completeBoard.whiteBoard.Count > 0)
                            {
                                // Every light after the first queued button is passed to
                                // ConnectButtons with the current connection list and board.
                                driverOP.ConnectButtons(output, completeBoard.connected, completeBoard.whiteBoard);
                            }

                            @completeBoard.whiteBoard.Add(output);
                        });

                    }
                    // The single-colour case ends here, so no CCT lights are also made for the
                    // same free groups.
                    break;
                // Free groups are taken two at a time in sorted order, and integer division drops
                // an odd leftover. With 3, 4, 6, 7, 8 free, two lights get the pairs (3,4) and
                // (6,7), and group 8 stays unassigned. A pair need not be consecutive: with 5
                // taken, 4 and 6 would pair.
                case DeviceType.cctColour:
                    // start creating in order and add to group (starting at next open, no need for this function)
                    // make it incase of custom patch (not contigous) later
                    // create x amount of cct colours needed to empty out group list
                    // create x/2
                    for (int i = 0; i < finalAvailables.Count / 2; i++)
                    {
                        // Create a new cct outout and add it, will be added after
                        // Create new premade cct btn 
                        // Button Initialised in ctor
                        WhiteBoardOutput output = new WhiteBoardOutput(driverOP.canvasView)
                        {
                            deviceTitle = "CCT Light",
                            deviceType = DeviceType.cctColour,
                            type = DropDownType.output
                        };

                        // groupNo and groupNo2 must be set before the position fields below,
                        // because WPosition and CPosition are computed by parsing these strings
                        // back.
                        output.groupNo = finalAvailables[i * 2].ToString();
                        output.groupNo2 = finalAvailables[(i * 2) + 1].ToString();

                        // Each CCT light takes one output row, so two pairs occupy rows 50 and 150
                        // from the reset counter.
                        output.newX = output.transX = completeBoard.whiteBoard.XPositionOutput;
                        output.touchPointX = completeBoard.whiteBoard.XPositionOutput;
                        output.newY = output.transY = completeBoard.whiteBoard.nextRowOutput;
                        output.touchPointY = completeBoard.whiteBoard.nextRowOutput;
                        completeBoard.whiteBoard.nextRowOutput += 100;

                        // Create properties for created button
                        output.propertiesTable();

                        (output.properties as CctPropertiesModel).wIntPosition = finalAvailables[i * 2];
                        (output.properties as CctPropertiesModel).cIntPosition = finalAvailables[(i * 2) + 1];
                        (output.properties as CctPropertiesModel).warmByte = 6 + ((finalAvailables[i * 2] - 1) / 8);
                        (output.properties as CctPropertiesModel).coldByte = (finalAvailables[(i * 2) + 1] - 1) / 8;
                        (output.properties as CctPropertiesModel).WPosition = (byte)Math.Pow(2, ((Convert.ToInt32(output.groupNo) - 1) % 8));
                        (output.properties as CctPropertiesModel).CPosition = (byte)Math.Pow(2, ((Convert.ToInt32(output.groupNo2) - 1) % 8));

                        // turn ok into complete btn
                        output.confirmationClr = Color.Green;

                        // Worked example for the pair (3,4): wIntPosition 3, cIntPosition 4,
                        // warmByte 6+(2/8) = 6, coldByte 3/8 = 0, WPosition 2^(2%8) = 4 and
                        // CPosition 2^(3%8) = 8. The group strings are then assigned again with
                        // the same pair.
                        output.groupNo = finalAvailables[i * 2].ToString();
                        output.groupNo2 = finalAvailables[(i * 2) + 1].ToString();

                        // As with the single lights, this action captures the CCT light built in
                        // this iteration.
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            //connect input to last policy (if policy exists)
                            if (completeBoard.whiteBoard.Count > 0)
                            {
                                // ConnectButtons receives each CCT light once the board holds
                                // earlier buttons.
                                driverOP.ConnectButtons(output, completeBoard.connected, completeBoard.whiteBoard);
                            }

                            @completeBoard.whiteBoard.Add(output);
                        });
                    }
                    break;
                // Any other output type, including rgbLight, creates no output buttons. The inputs
                // and policy queued above are still added.
                default:
                    //output not yet available - 
                    break;
            }
        }

        /// <summary>
        /// Walks only the list the tapped button belongs to, found through its listIndex. The
        /// tapped button is validated and every other button in that list invalidated, which leaves
        /// one validated choice per list. Buttons in the other two lists are not touched here.
        /// </summary>
        private void DeselectRest(QCreateButton qButton)
        {
            foreach (QCreateButton button in QCreateList[qButton.listIndex].TypeButtons)
            {
                if (button == qButton)
                {
                    // Validate runs even when the tapped button was already the validated one, so
                    // a repeated tap keeps it selected.
                    button.Validate();
                }
                else
                {
                    button.Invalidate();
                }
            }
        }

        /// <summary>
        /// Stores the tapped button in the field for its Config column, replacing the earlier
        /// choice there and raising PropertyChanged through the setter. A Config outside input,
        /// policy and output changes nothing.
        /// </summary>
        private void RegisterNewBtn(QCreateButton qButton)
        {
            switch (qButton.Config)
            {
                case DropDownType.input:
                    inputBtn = qButton;
                    break;
                case DropDownType.policy:
                    policyBtn = qButton;
                    break;
                case DropDownType.output:
                    outputBtn = qButton;
                    break;
            }
        }

        /// <summary>
        /// Checks if Qbtn is comptable with others 
        /// if not available then display next
        /// if next is not available then show none
        /// </summary>
        private void CheckIfCorrect(QCreateButton qButton)
        {
            // Each case handles the DeviceType just tapped and narrows the other two columns:
            // ShowAvailable marks compatible choices and Invalidate the rest. When a choice stored
            // in another column fails the rule, its list is redrawn and its field set to null. A
            // break inside an if leaves the whole switch, skipping any steps the case has after
            // it.
            switch (qButton.DeviceType)
            {
                // A switchType input pairs only with the wallSwitch policy and with singleColour
                // or cctColour outputs.
                case DeviceType.switchType:
                    //if policy btn is null then input can be chosen freely
                    if (policyBtn != null)
                    {
                        // A stored policy other than wallSwitch is dropped. The list is redrawn
                        // before the field is cleared, so the dropped button is invalidated along
                        // with the other non-wallSwitch policies.
                        if (policyBtn.DeviceType != DeviceType.wallSwitch)
                        {
                            foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.wallSwitch)
                                {
                                    btn.Invalidate();
                                }
                                else
                                {
                                    btn.ShowAvailable();
                                }
                            }
                            // The setter raises PropertyChanged for the cleared policy, so
                            // bindings see it go to null.
                            policyBtn = null;
                        }
                    }
                    else
                    {
                        // With no policy stored yet, the list is narrowed the same way and there
                        // is nothing to clear.
                        foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                        {
                            if (btn.DeviceType != DeviceType.wallSwitch)
                            {
                                btn.Invalidate();
                            }
                            else
                            {
                                btn.ShowAvailable();
                            }
                        }
                    }

                    if (outputBtn != null)
                    {
                        // Only a stored rgbLight output conflicts here. Any other stored output is
                        // kept, and the break ends the case without redrawing the output list.
                        if (outputBtn.DeviceType != DeviceType.rgbLight)
                        {
                            break;
                        }
                        else
                        {
                            foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.singleColour && btn.DeviceType != DeviceType.cctColour)
                                {
                                    btn.Invalidate();
                                }
                                else
                                {
                                    btn.ShowAvailable();
                                }
                            }
                            outputBtn = null;
                        }
                    }
                    else
                    {
                        // With no output stored, outputs are narrowed to singleColour and
                        // cctColour.
                        foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                        {
                            if (btn.DeviceType != DeviceType.singleColour && btn.DeviceType != DeviceType.cctColour)
                            {
                                btn.Invalidate();
                            }
                            else
                            {
                                btn.ShowAvailable();
                            }
                        }
                    }                   
                    break;
                // An occupancy input follows the same steps as switchType, but it allows the
                // presence and absence policies instead of wallSwitch.
                case DeviceType.occupancy:
                    //if policy btn is null then input can be chosen freely
                    if (policyBtn != null)
                    {
                        // A stored policy is kept when it is presence or absence. Any other policy
                        // is invalidated with its list and then cleared.
                        if (policyBtn.DeviceType != DeviceType.presence && policyBtn.DeviceType != DeviceType.absence)
                        {
                            foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.absence && btn.DeviceType != DeviceType.presence)
                                {
                                    btn.Invalidate();
                                }
                                else
                                {
                                    btn.ShowAvailable();
                                }
                            }
                            policyBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                        {
                            if (btn.DeviceType != DeviceType.absence && btn.DeviceType != DeviceType.presence)
                            {
                                btn.Invalidate();
                            }
                            else
                            {
                                btn.ShowAvailable();
                            }
                        }
                    }

                    if (outputBtn != null)
                    {
                        // As for switchType, only an rgbLight output is cleared. Other stored
                        // outputs end the case unchanged.
                        if (outputBtn.DeviceType != DeviceType.rgbLight)
                        {
                            break;
                        }
                        else
                        {
                            foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.singleColour && btn.DeviceType != DeviceType.cctColour)
                                {
                                    btn.Invalidate();
                                }
                                else
                                {
                                    btn.ShowAvailable();
                                }
                            }
                            outputBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                        {
                            if (btn.DeviceType != DeviceType.singleColour && btn.DeviceType != DeviceType.cctColour)
                            {
                                btn.Invalidate();
                            }
                            else
                            {
                                btn.ShowAvailable();
                            }
                           
                        }
                    }
                    break;
                // A cycleInput input allows the rtcPolicy, cctDynamic and rgbCycle policies. When
                // an output is already stored, the policy list is then narrowed again to what that
                // output accepts.
                case DeviceType.cycleInput:
                    //if policy btn is null then input can be chosen freely
                    if (policyBtn != null)
                    {
                        // A stored policy outside the three cycle policies is dropped before the
                        // output-based narrowing below runs.
                        if (policyBtn.DeviceType != DeviceType.rtcPolicy && 
                            policyBtn.DeviceType != DeviceType.cctDynamic &&
                            policyBtn.DeviceType != DeviceType.rgbCycle)
                        {
                            foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.rtcPolicy &&
                                   btn.DeviceType != DeviceType.cctDynamic &&
                                   btn.DeviceType != DeviceType.rgbCycle)
                                {
                                    btn.Invalidate();
                                }
                                else
                                {
                                    btn.ShowAvailable();
                                }
                            }
                            policyBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                        {
                            if (btn.DeviceType != DeviceType.rtcPolicy &&
                               btn.DeviceType != DeviceType.cctDynamic &&
                               btn.DeviceType != DeviceType.rgbCycle)
                            {
                                btn.Invalidate();
                            }
                            else
                            {
                                btn.ShowAvailable();
                            }
                        }
                    }

                    if (outputBtn != null)
                    {
                        // With a singleColour output stored, rtcPolicy becomes the only available
                        // policy. A stored rtcPolicy is kept by the break, and any other stored
                        // policy is cleared.
                        if (outputBtn.DeviceType == DeviceType.singleColour)
                        {
                            if (policyBtn != null)
                            {
                                if (policyBtn.DeviceType == DeviceType.rtcPolicy)
                                {
                                    break;
                                }
                                else
                                {
                                    foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                    {
                                        if (btn.DeviceType != DeviceType.rtcPolicy)
                                        {
                                            btn.Invalidate();
                                        }
                                        else
                                        {
                                            btn.ShowAvailable();
                                        }
                                    }
                                    policyBtn = null;
                                }
                            }
                            else
                            {
                                foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                {
                                    if (btn.DeviceType != DeviceType.rtcPolicy)
                                    {
                                        btn.Invalidate();
                                    }
                                    else
                                    {
                                        btn.ShowAvailable();
                                    }
                                }
                            }
                                    
                        }
                        else if (outputBtn.DeviceType == DeviceType.cctColour)
                        {
                            // With a cctColour output stored, rtcPolicy and cctDynamic stay
                            // available. A stored policy of either type ends the case unchanged.
                            if (policyBtn != null)
                            {
                                if (policyBtn.DeviceType == DeviceType.rtcPolicy || policyBtn.DeviceType == DeviceType.cctDynamic)
                                {
                                    break;
                                }
                                else
                                {
                                    foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                    {
                                        if (btn.DeviceType != DeviceType.rtcPolicy && btn.DeviceType != DeviceType.cctDynamic)
                                        {
                                            btn.Invalidate();
                                        }
                                        else
                                        {
                                            btn.ShowAvailable();
                                        }
                                    }
                                    policyBtn = null;
                                }
                            }
                            else
                            {
                                foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                {
                                    if (btn.DeviceType != DeviceType.rtcPolicy && btn.DeviceType != DeviceType.cctDynamic)
                                    {
                                        btn.Invalidate();
                                    }
                                    else
                                    {
                                        btn.ShowAvailable();
                                    }
                                }
                            }
                        }
                        else if (outputBtn.DeviceType == DeviceType.rgbLight)
                        {
                            // With an rgbLight output stored, only rgbCycle is offered. A stored
                            // policy of another type is cleared.
                            if (policyBtn != null)
                            {
                                if (policyBtn.DeviceType == DeviceType.rgbCycle)
                                {
                                    break;
                                }
                                else
                                {
                                    foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                    {
                                        if (btn.DeviceType != DeviceType.rgbCycle)
                                        {
                                            btn.Invalidate();
                                        }
                                        else
                                        {
                                            btn.ShowAvailable();
                                        }
                                    }
                                    policyBtn = null;
                                    break;
                                }
                            }
                            else
                            {
                                foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                {
                                    if (btn.DeviceType != DeviceType.rgbCycle)
                                    {
                                        btn.Invalidate();
                                    }
                                    else
                                    {
                                        btn.ShowAvailable();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no output stored, every output except rgbLight is shown as
                        // available.
                        foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                        {
                            if (btn.DeviceType != DeviceType.rgbLight)
                            {
                                btn.ShowAvailable();
                            }
                            else
                            {
                                btn.Invalidate();
                            }
                        }
                    }
                    break;
                // The presence and absence policies share one case: inputs narrow to occupancy and
                // outputs to anything but rgbLight.
                case DeviceType.presence:
                case DeviceType.absence:
                    if (inputBtn != null)
                    {
                        if (inputBtn.DeviceType != DeviceType.occupancy)
                        {
                            foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.occupancy)
                                {
                                    btn.Invalidate();
                                }
                                else
                                {
                                    btn.ShowAvailable();
                                }
                            }
                            // The stored input is cleared only after its list is redrawn, so it
                            // shows as invalidated like every other non-occupancy input.
                            inputBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                        {
                            if (btn.DeviceType != DeviceType.occupancy)
                            {
                                btn.Invalidate();
                            }
                            else
                            {
                                btn.ShowAvailable();
                            }                           
                        }
                    }

                    // A stored non-rgbLight output is kept and the case ends. A stored rgbLight
                    // output is invalidated with its list and cleared.
                    if (outputBtn != null)
                    {
                        if (outputBtn.DeviceType != DeviceType.rgbLight)
                        {
                            break;
                        }
                        else
                        {
                            foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.rgbLight)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                            outputBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                        {
                            if (btn.DeviceType != DeviceType.rgbLight)
                            {
                                btn.ShowAvailable();
                            }
                            else
                            {
                                btn.Invalidate();
                            }
                        }
                    }
                    break;
                // A wallSwitch policy requires a switchType input and rejects rgbLight outputs,
                // following the same steps as presence and absence.
                case DeviceType.wallSwitch:
                    if (inputBtn != null)
                    {
                        if (inputBtn.DeviceType != DeviceType.switchType)
                        {
                            foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.switchType)
                                {
                                    btn.Invalidate();
                                }
                                else
                                {
                                    btn.ShowAvailable();
                                }
                            }
                            inputBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                        {
                            if (btn.DeviceType != DeviceType.switchType)
                            {
                                btn.Invalidate();
                            }
                            else
                            {
                                btn.ShowAvailable();
                            }
                        }
                    }

                    if (outputBtn != null)
                    {
                        if (outputBtn.DeviceType != DeviceType.rgbLight)
                        {
                            break;
                        }
                        else
                        {
                            foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.rgbLight)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                            outputBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                        {
                            if (btn.DeviceType != DeviceType.rgbLight)
                            {
                                btn.ShowAvailable();
                            }
                            else
                            {
                                btn.Invalidate();
                            }
                        }
                    }
                    break;
                // A cctDynamic policy requires a cycleInput input and accepts only a cctColour
                // output, so a stored output of any other type is cleared.
                case DeviceType.cctDynamic:
                    if (inputBtn != null)
                    {
                        if (inputBtn.DeviceType != DeviceType.cycleInput)
                        {
                            foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                            {
                                if (btn.DeviceType == DeviceType.cycleInput)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                            inputBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                        {
                            if (btn.DeviceType == DeviceType.cycleInput)
                            {
                                btn.ShowAvailable();
                            }
                            else
                            {
                                btn.Invalidate();
                            }
                        }
                    }

                    //specifical case for cctDynamic policy - only cct output
                    if (outputBtn != null)
                    {
                        // A stored cctColour output passes, and the break at its else branch ends
                        // the case.
                        if (outputBtn.DeviceType != DeviceType.cctColour)
                        {
                            foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                            {
                                if (btn.DeviceType == DeviceType.cctColour)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                            outputBtn = null;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                        {
                            if (btn.DeviceType == DeviceType.cctColour)
                            {
                                btn.ShowAvailable();
                            }
                            else
                            {
                                btn.Invalidate();
                            }
                        }
                    }
                    break;
                // An rtcPolicy policy requires a cycleInput input and accepts any output except
                // rgbLight.
                case DeviceType.rtcPolicy:
                    if (inputBtn != null)
                    {
                        if (inputBtn.DeviceType != DeviceType.cycleInput)
                        {
                            foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                            {
                                if (btn.DeviceType == DeviceType.cycleInput)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                            inputBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                        {
                            if (btn.DeviceType == DeviceType.cycleInput)
                            {
                                btn.ShowAvailable();
                            }
                            else
                            {
                                btn.Invalidate();
                            }
                        }
                    }


                    if (outputBtn != null)
                    {
                        if (outputBtn.DeviceType != DeviceType.rgbLight)
                        {
                            break;
                        }
                        else
                        {
                            foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.rgbLight)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                            outputBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                        {
                            if (btn.DeviceType != DeviceType.rgbLight)
                            {
                                btn.ShowAvailable();
                            }
                            else
                            {
                                btn.Invalidate();
                            }
                        }
                    }
                    break;
                // An rgbCycle policy requires a cycleInput input and accepts only rgbLight
                // outputs. A stored output of another type is cleared after the list is redrawn.
                case DeviceType.rgbCycle:
                    if (inputBtn != null)
                    {
                        if (inputBtn.DeviceType != DeviceType.cycleInput)
                        {
                            foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                            {
                                if (btn.DeviceType == DeviceType.cycleInput)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                            inputBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                        {
                            if (btn.DeviceType == DeviceType.cycleInput)
                            {
                                btn.ShowAvailable();
                            }
                            else
                            {
                                btn.Invalidate();
                            }
                        }
                    }


                    if (outputBtn != null)
                    {
                        if (outputBtn.DeviceType != DeviceType.rgbLight)
                        {
                            foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                            {
                                if (btn.DeviceType == DeviceType.rgbLight)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                            outputBtn = null;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                        {
                            if (btn.DeviceType == DeviceType.rgbLight)
                            {
                                btn.ShowAvailable();
                            }
                            else
                            {
                                btn.Invalidate();
                            }
                        }
                    }
                    break;
                // A dlh policy invalidates every input button, whether or not one is stored. It
                // clears a stored input unless that input is cycleInput.
                case DeviceType.dlh:
                    if (inputBtn != null)
                    {
                        if (inputBtn.DeviceType != DeviceType.cycleInput)
                        {
                            foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                            {
                                btn.Invalidate();
                            }
                            inputBtn = null;
                        }
                    }
                    else
                    {
                        foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                        {
                            btn.Invalidate();
                        }
                    }

                    // A stored rgbLight output is cleared and the output list redrawn. With any
                    // other stored output, or none, the output list is left as it was.
                    if (outputBtn != null)
                    {
                        if (outputBtn.DeviceType == DeviceType.rgbLight)
                        {
                            foreach (QCreateButton btn in QCreateList[2].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.rgbCycle)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                            outputBtn = null;
                        }
                        else
                        {
                            break;
                        }
                    }
                    break;
                // A singleColour output with no input stored shows every input. Policies are
                // narrowed to all but cctDynamic and rgbCycle, and a stored policy of either type
                // is cleared.
                case DeviceType.singleColour:
                    if (inputBtn == null)
                    {
                        foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                        {
                            btn.ShowAvailable();
                        }

                        if (policyBtn != null)
                        {
                            if (policyBtn.DeviceType != DeviceType.rgbCycle && policyBtn.DeviceType != DeviceType.cctDynamic)
                            {
                                break;
                            }
                            else
                            {
                                foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                {
                                    if (btn.DeviceType != DeviceType.cctDynamic && btn.DeviceType != DeviceType.rgbCycle)
                                    {
                                        btn.ShowAvailable();
                                    }
                                    else
                                    {
                                        btn.Invalidate();
                                    }
                                }
                                policyBtn = null;
                            }
                        }
                        else
                        {
                            foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.cctDynamic && btn.DeviceType != DeviceType.rgbCycle)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                        }


                    }
                    else
                    {
                        // With an input stored and no policy yet, the policy list follows the
                        // input: switchType gives wallSwitch, occupancy gives presence or absence,
                        // and cycleInput gives only rtcPolicy. Other input types leave the list
                        // unchanged.
                        if (policyBtn == null)
                        {
                            switch (inputBtn.DeviceType)
                            {                               
                                case DeviceType.switchType:
                                    foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                    {
                                        if (btn.DeviceType == DeviceType.wallSwitch)
                                        {
                                            btn.ShowAvailable();
                                        }
                                        else
                                        {
                                            btn.Invalidate();
                                        }
                                    }
                                    break;
                                case DeviceType.occupancy:
                                    foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                    {
                                        if (btn.DeviceType == DeviceType.presence || btn.DeviceType == DeviceType.absence)
                                        {
                                            btn.ShowAvailable();
                                        }
                                        else
                                        {
                                            btn.Invalidate();
                                        }
                                    }
                                    break;
                                case DeviceType.cycleInput:
                                    foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                    {
                                        if (btn.DeviceType == DeviceType.rtcPolicy)
                                        {
                                            btn.ShowAvailable();
                                        }
                                        else
                                        {
                                            btn.Invalidate();
                                        }
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            if (policyBtn.DeviceType == DeviceType.rgbCycle || policyBtn.DeviceType == DeviceType.cctDynamic)
                            {
                                foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                {
                                    if (btn.DeviceType == DeviceType.rgbCycle || btn.DeviceType == DeviceType.cctDynamic)
                                    {
                                        btn.ShowAvailable();
                                    }
                                    else
                                    {
                                        btn.Invalidate();
                                    }
                                }
                                policyBtn = null;
                            }
                        }
                    }
                    break;
                // A cctColour output with no input stored shows every input and every policy
                // except rgbCycle. No stored selection is cleared on this path.
                case DeviceType.cctColour:
                    if (inputBtn == null)
                    {
                        foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                        {
                            btn.ShowAvailable();
                        }

                        if (policyBtn == null)
                        {
                            foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.rgbCycle)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                        }
                        else
                        {
                            foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                            {
                                if (btn.DeviceType != DeviceType.rgbCycle)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                        }
                    }
                    else
                    {
                        // With an input and no policy, the policy list follows the same rules as
                        // for singleColour, except that cycleInput also allows cctDynamic.
                        if (policyBtn == null)
                        {
                            switch (inputBtn.DeviceType)
                            {
                                case DeviceType.switchType:
                                    foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                    {
                                        if (btn.DeviceType == DeviceType.wallSwitch)
                                        {
                                            btn.ShowAvailable();
                                        }
                                        else
                                        {
                                            btn.Invalidate();
                                        }
                                    }
                                    break;
                                case DeviceType.occupancy:
                                    foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                    {
                                        if (btn.DeviceType == DeviceType.presence || btn.DeviceType == DeviceType.absence)
                                        {
                                            btn.ShowAvailable();
                                        }
                                        else
                                        {
                                            btn.Invalidate();
                                        }
                                    }
                                    break;
                                case DeviceType.cycleInput:
                                    foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                    {
                                        if (btn.DeviceType == DeviceType.rtcPolicy || btn.DeviceType == DeviceType.cctDynamic)
                                        {
                                            btn.ShowAvailable();
                                        }
                                        else
                                        {
                                            btn.Invalidate();
                                        }
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // A stored rgbCycle policy is cleared and the list redrawn without it.
                            // Any other stored policy is kept.
                            if (policyBtn.DeviceType == DeviceType.rgbCycle)
                            {
                               foreach(QCreateButton btn in QCreateList[1].TypeButtons)
                               {
                                    if (btn.DeviceType != DeviceType.rgbCycle)
                                    {
                                        btn.ShowAvailable();
                                    }
                                    else
                                    {
                                        btn.Invalidate();
                                    }
                               }
                               policyBtn = null;
                            }
                        }
                    }
                    break;
                // An rgbLight output narrows inputs to cycleInput and policies to rgbCycle. When
                // no input is stored only the lists are redrawn, and a stored policy other than
                // rgbCycle is cleared.
                case DeviceType.rgbLight:
                    if (inputBtn == null)
                    {
                        foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                        {
                            if (btn.DeviceType == DeviceType.cycleInput)
                            {
                                btn.ShowAvailable();
                            }
                            else
                            {
                                btn.Invalidate();
                            }
                        }

                        if (policyBtn != null)
                        {
                            if (policyBtn.DeviceType == DeviceType.rgbCycle)
                            {
                                break;
                            }
                            else
                            {
                                foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                {
                                    if (btn.DeviceType == DeviceType.rgbCycle)
                                    {
                                        btn.ShowAvailable();
                                    }
                                    else
                                    {
                                        btn.Invalidate();
                                    }
                                }
                                policyBtn = null;
                            }
                        }
                        else
                        {
                            foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                            {
                                if (btn.DeviceType == DeviceType.rgbCycle)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                        }
                    }
                    else
                    {
                        // A stored input other than cycleInput is invalidated with its list and
                        // cleared. The policy checks below still run afterwards.
                        if (inputBtn.DeviceType != DeviceType.cycleInput)
                        {
                            foreach (QCreateButton btn in QCreateList[0].TypeButtons)
                            {
                                if (btn.DeviceType == DeviceType.cycleInput)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                            inputBtn = null;
                        }

                        if (policyBtn != null)
                        {
                            if (policyBtn.DeviceType == DeviceType.rgbCycle)
                            {
                                break;
                            }
                            else
                            {
                                foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                                {
                                    if (btn.DeviceType == DeviceType.rgbCycle)
                                    {
                                        btn.ShowAvailable();
                                    }
                                    else
                                    {
                                        btn.Invalidate();
                                    }
                                    policyBtn = null;
                                }
                            }
                        }
                        else
                        {
                            // With no policy stored, rgbCycle is the only policy shown as
                            // available.
                            foreach (QCreateButton btn in QCreateList[1].TypeButtons)
                            {
                                if (btn.DeviceType == DeviceType.rgbCycle)
                                {
                                    btn.ShowAvailable();
                                }
                                else
                                {
                                    btn.Invalidate();
                                }
                            }
                        }
                    }
                    break;
                // Any other tapped type changes no list and clears no selection.
                default:
                   // None Available
                   break;
            }
        }

        #endregion

        #region Commands

        #region Custom Btn CMD

        /// <summary>
        /// Opens the advanced popup. The lambda reads the three fields when it executes, so the
        /// popup gets the choices stored at that moment, and any of them may be null.
        /// </summary>
        public Command AdvancedRequestCommand
        {
            get
            {
                // A new Command is built every time the property is read. A binding that reads it
                // once keeps that single instance.
                return new Command(async () =>
                {
                    await PopupNavigation.Instance.PushAsync(new AdvancedQuickCreatePopup(inputBtn, policyBtn, outputBtn));
                });
            }
        }

        /// <summary>
        /// Passes this view model itself to the validation popup, which gives it the stored choices
        /// and the public CreateValidated method.
        /// </summary>
        public Command CreateCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await PopupNavigation.Instance.PushAsync(new ValidateCreationPopup(this));
                });
            }
        }

        /// <summary>
        /// Removes the topmost popup from the Rg.Plugins.Popup navigation stack.
        /// </summary>
        public Command CancelCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await PopupNavigation.Instance.PopAsync();
                });
            }
        }

        /// <summary>
        /// The command parameter must be the tapped Button, and its BindingContext must be a
        /// QCreateButton. Any other parameter makes a cast yield null, and the steps below then
        /// throw NullReferenceException. The lambda contains no await, so all three steps finish
        /// before Execute returns.
        /// </summary>
        public Command SelectedCommand
        {
            get
            {
                // The order settles the tapped list first, then stores the choice, then adjusts
                // the other columns. CheckIfCorrect reads and may clear only the other columns'
                // fields, so it sees their current choices.
                return new Command(async (s) =>
                {
                    // Declare localy just for ease not sure if needed
                    QCreateButton qButton = (s as Button).BindingContext as QCreateButton;

                    // Select and deselect?
                    DeselectRest(qButton);

                    // Register new choice depending on type
                    RegisterNewBtn(qButton);

                    // Check if others are compatible, invalidate (dont show) as needed
                    CheckIfCorrect(qButton);
                });
            }
        }

        #endregion

        #endregion
    }

    #endregion
}
