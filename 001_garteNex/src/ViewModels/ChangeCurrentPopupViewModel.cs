/*
 * Backs a popup where the user sets a constant-current value for a light on four digit wheels and
 * sends it to the driver channels. Initialize must run after propertiesPageViewModel is set. It
 * reads the stored value and the driver's limits through ArtNetManager, fills CurrentUiObject with
 * ValueSetterUI wheels from thousands down to units, and picks channels from the selected button's
 * device type. IncrementCommand and DecrementCommand adjust one wheel at a time against MaxValue,
 * MinValue and each wheel's own limits. SetCurrentCommand swaps this popup for a WarningPopup that
 * carries this view model, and SetValidated joins the wheels into a number and sends it to the
 * light's channels.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using garteNex.Managers;
using garteNex.Enums;
using garteNex.Models;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using garteNex.UIObjects;
using garteNex.PropertiesPageViewModels;

namespace garteNex.ViewModels
{
    public class ChangeCurrentPopupViewModel : BaseViewModel
    {
        /// <summary>
        /// Singleton from ArtNetManager.GetInstance. Its currentDriver supplies the limits, and its
        /// ChangeConstantValue sends the new value.
        /// </summary>
        ArtNetManager artNetManager;

        public ChangeCurrentPopupViewModel()
        {
            artNetManager = ArtNetManager.GetInstance();
        }

        /// <summary>
        /// Appends to CurrentUiObject rather than replacing it, so there are exactly four wheels
        /// only if this runs once per instance. CheckIfMin, CheckIfMax and SetValidated all depend
        /// on that order and count.
        /// </summary>
        public void Initialize()
        {
            string ConstantValue = propertiesPageViewModel.ConstantValue;
            MaxValue = artNetManager.currentDriver.MaxConstantValue;
            // D4 pads to at least four digits. A MaxValue of 1500 gives "1500", whose first two
            // characters, 1 and 5, become the upper limits of the thousands and hundreds wheels.
            maxValueString = MaxValue.ToString("D4");
            MinValue = artNetManager.currentDriver.MinConstantValue;
            // Keeps only digits and dots, so "1,250" becomes "1250".
            string result = Regex.Replace(ConstantValue, "[^0-9.]", "");
            // Prepends zeros until the length reaches 4. "350" becomes "0350", so the digits read
            // 0,3,5,0. A dot that survives stays inside the string.
            while (result.Length < 4)
            {
                result = "0" + result;
            }
            minValueString = MinValue.ToString("D4");
            // Wheels are added from digit 3 downwards, so the collection index and the digit
            // number run in opposite directions: CurrentUiObject[0] is the thousands wheel.
            // Char.GetNumericValue returns -1 for a character that is not a digit.
            CurrentUiObject.Add(new ValueSetterUI() { ValueChanging = true, Value = Char.GetNumericValue(result[0]), MaxValue = Convert.ToInt32(new string(maxValueString.ToCharArray()[0], 1)), MinValue = 0, digit = 3 });
            // The hundreds wheel is capped by the second digit of maxValueString, which is 5 for
            // 1500.
            CurrentUiObject.Add(new ValueSetterUI() { ValueChanging = true, Value = Char.GetNumericValue(result[1]), MaxValue = Convert.ToInt32(new string(maxValueString.ToCharArray()[1], 1)), MinValue = 0, digit = 2 });
            // The tens wheel runs from 0 to 9 whatever MaxValue is.
            CurrentUiObject.Add(new ValueSetterUI() { ValueChanging = true, Value = Char.GetNumericValue(result[2]), MaxValue = 9, MinValue = 0, digit = 1 });
            // The units wheel has ValueChanging false and gets no MaxValue or MinValue.
            // IncrementCommand has no case for digit 0, but DecrementCommand does.
            CurrentUiObject.Add(new ValueSetterUI() { ValueChanging = false, Value = Char.GetNumericValue(result[3]), digit = 0 });

            artNetManager = ArtNetManager.GetInstance();
            // The device type decides how many channels are read and how the title is worded. For
            // any other type, the channels and PopupTitle keep whatever values they already had.
            lightType = propertiesPageViewModel.whiteBoardBtn.deviceType;

            if (lightType == DeviceType.singleColour)
            {
                // The button is cast to WhiteBoardOutput to read its channel numbers, so a button
                // of another runtime type makes the cast throw InvalidCastException.
                Channel1 = ((WhiteBoardOutput)propertiesPageViewModel.whiteBoardBtn).Channel1;
                PopupTitle = "Channel " + Channel1;

            }
            else if (lightType == DeviceType.cctColour)
            {
                Channel1 = ((WhiteBoardOutput)propertiesPageViewModel.whiteBoardBtn).Channel1;
                Channel2 = ((WhiteBoardOutput)propertiesPageViewModel.whiteBoardBtn).Channel2;
                // With channels 4 and 5 the title reads "Channels 4 and 5".
                PopupTitle = "Channels " + Channel1 + " and " + Channel2;
            }

            else if (lightType == DeviceType.rgbLight)
            {
                Channel1 = ((WhiteBoardOutput)propertiesPageViewModel.whiteBoardBtn).Channel1;
                Channel2 = ((WhiteBoardOutput)propertiesPageViewModel.whiteBoardBtn).Channel2;
                Channel3 = ((WhiteBoardOutput)propertiesPageViewModel.whiteBoardBtn).Channel3;
                // With channels 1, 2 and 3 the title reads "Channels 1 , 2 and 3".
                PopupTitle = "Channels " + Channel1 + " , " + Channel2 + " and " + Channel3;
            }
        }

        /// <summary>
        /// Builds the number by writing each wheel's Value as text in collection order and then
        /// parsing the joined string. Wheels holding 0, 3, 5 and 0 give "0350".
        /// </summary>
        internal void SetValidated()
        {
            string label = "";
            foreach (ValueSetterUI item in CurrentUiObject)
            {
                label = label + (item.Value.ToString());
            }
            // The parse drops leading zeros, so "0350" becomes 350.
            int number = Convert.ToInt32(label);
            // For CCT and RGB lights the same value goes to each of their channels.
            if (lightType == DeviceType.singleColour)
            {
                // Channel numbers are narrowed to ushort for the driver call.
                artNetManager.ChangeConstantValue(DriverType.ConstantCurrent, (ushort)Channel1, number);
            }

            else if (lightType == DeviceType.cctColour)
            {
                artNetManager.ChangeConstantValue(DriverType.ConstantCurrent, (ushort)Channel1, number);
                artNetManager.ChangeConstantValue(DriverType.ConstantCurrent, (ushort)Channel2, number);
            }
            else if (lightType == DeviceType.rgbLight)
            {
                artNetManager.ChangeConstantValue(DriverType.ConstantCurrent, (ushort)Channel1, number);
                artNetManager.ChangeConstantValue(DriverType.ConstantCurrent, (ushort)Channel2, number);
                artNetManager.ChangeConstantValue(DriverType.ConstantCurrent, (ushort)Channel3, number);
            }
            // Writes the result back without leading zeros, for example "350". Initialize's zero
            // padding restores four digits the next time the popup opens.
            propertiesPageViewModel.ConstantValue = number.ToString();
        }

        /// <summary>
        /// Joins the first three wheels and appends a 0 for the units place, so 1, 2 and 5 give
        /// 1250. It returns true when that value lies between 0 and MaxValue. Despite its name it
        /// tests the same bounds as CheckIfMax and does not read MinValue.
        /// </summary>
        private bool CheckIfMin(int digit)
        {
            ValueSetterUI v1 = CurrentUiObject[0];
            ValueSetterUI v2 = CurrentUiObject[1];
            ValueSetterUI v3 = CurrentUiObject[2];


            if (Convert.ToInt32(v1.Value.ToString() + v2.Value.ToString() + v3.Value.ToString() + "0") <= MaxValue &&
                Convert.ToInt32(v1.Value.ToString() + v2.Value.ToString() + v3.Value.ToString() + "0") >= 0)
            {
                return true;
            }
            else { return false; }
        }
        /// <summary>
        /// Same test as CheckIfMin: true while the three leading wheels plus a units 0 stay between
        /// 0 and MaxValue.
        /// </summary>
        private bool CheckIfMax(int digit)
        {
            ValueSetterUI v1 = CurrentUiObject[0];
            ValueSetterUI v2 = CurrentUiObject[1];
            ValueSetterUI v3 = CurrentUiObject[2];
            if (Convert.ToInt32(v1.Value.ToString() + v2.Value.ToString() + v3.Value.ToString() + "0") <= MaxValue &&
                Convert.ToInt32(v1.Value.ToString() + v2.Value.ToString() + v3.Value.ToString() + "0") >= 0)
            {
                return true;
            }
            else { return false; }
        }

        public Command SetCurrentCommand
        {
            // Each read of a command property builds a new Command.
            get
            {
                return new Command(async () =>
                {
                    // Closes this popup before pushing the WarningPopup, so the warning replaces
                    // the editor on the popup stack instead of sitting above it. The warning
                    // receives this view model and PopupType.currentPopup.
                    await PopupNavigation.Instance.PopAsync(true);
                    await PopupNavigation.Instance.PushAsync(new WarningPopup(this, PopupType.currentPopup, "Are you sure you want to change this setting?", "Making changes to this may have unwanted consequences \nand may affect the performance or integrity of your \nhardware. Make sure you read the specifications of your\nluminaire before making changes."), true);
                });
            }
        }

        public Command CancelCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Pops the popup without sending anything to the driver. The wheel values stay
                    // in CurrentUiObject.
                    await PopupNavigation.Instance.PopAsync(true);
                });
            }
        }

        public Command IncrementCommand
        {
            get
            {
                return new Command(async sender =>
                {
                    // The command parameter is the wheel's ValueSetterUI, and its digit field
                    // selects the place value.
                    ValueSetterUI value = sender as ValueSetterUI;
                    switch (value.digit)
                    {
                        case 3:
                            {
                                // Steps up only if the next thousands step still fits under
                                // MaxValue. Example: with MaxValue 1500 and the wheel at 0, 1000
                                // fits and the wheel becomes 1. If the hundreds wheel then reads
                                // 7, CheckIfMax sees 1700, and with SignVis false the wheel falls
                                // back to its limit minus one, which is 0.
                                if (MaxValue >= (value.Value + 1) * 1000)
                                {

                                    value.Value += 1;
                                    if (!CheckIfMax(value.digit) && value.SignVis == false)
                                    {
                                        value.Value = value.MaxValue - 1;
                                    }
                                }
                                else
                                {

                                    // Reached when the next step passes MaxValue. With MaxValue
                                    // 1500 and the wheel at 1, calc = 2 - (2000 - 1500) = -498, so
                                    // the wheel is set to its own limit, 1, and stays there.
                                    int calc = (int)((value.MaxValue + 1) - ((value.Value + 1) * 1000 - MaxValue));
                                    value.Value = (calc >= 0) ? calc : value.MaxValue;
                                }
                            }
                            break;
                        case 2:
                            // This test compares the hundreds step alone, (Value + 1) * 100, with
                            // the whole MaxValue, and CheckIfMax then checks the combined number.
                            // Example: with MaxValue 1500 and wheels 1, 5, 3, the step to 6 passes
                            // here. But 1630 then fails CheckIfMax, so the wheel drops to its
                            // limit 5 minus one, which is 4.
                            if (MaxValue >= (value.Value + 1) * 100)
                            {
                                // Math.Min keeps the wheel at 9 or below.
                                value.Value = Math.Min(value.Value + 1, 9);
                                if (!CheckIfMax(value.digit))
                                {
                                    value.Value = value.MaxValue - 1;
                                }
                            }
                            else
                            {
                                // Reached only when MaxValue is below the next hundreds step. With
                                // MaxValue 250 the wheel limit is 2, so a wheel at 2 gives calc =
                                // 3 - (300 - 250) = -47 and is held at 2.
                                int calc = (int)((value.MaxValue + 1) - ((value.Value + 1) * 100 - MaxValue));
                                value.Value = (calc >= 0) ? calc : value.MaxValue;
                            }
                            break;
                        case 1:
                            // The tens wheel follows the same pattern in steps of 10. Its limit is
                            // 9, so a failed CheckIfMax sets it to 8.
                            if (MaxValue >= (value.Value + 1) * 10)
                            {
                                value.Value = Math.Min(value.Value + 1, 9);
                                if (!CheckIfMax(value.digit))
                                {
                                    value.Value = value.MaxValue - 1;
                                }
                            }
                            else
                            {
                                int calc = (int)((value.MaxValue + 1) - ((value.Value + 1) * 10 - MaxValue));
                                value.Value = (calc >= 0) ? calc : value.MaxValue;
                            }
                            break;
                    }
                });
            }

        }

        public Command DecrementCommand
        {
            get
            {
                return new Command(async sender =>
                {
                    ValueSetterUI value = sender as ValueSetterUI;
                    // Mirrors IncrementCommand using MinValue and each wheel's MinValue, and also
                    // handles the units wheel.
                    switch (value.digit)
                    {
                        case 3:
                            {
                                // With MinValue 100 and the thousands wheel at 0, (0 - 1) * 1000
                                // is -1000, which is below 100, so the else branch runs.
                                if (MinValue <= (value.Value - 1) * 1000)
                                {

                                    value.Value -= 1;
                                    // After a step down, if the combined value falls outside 0 to
                                    // MaxValue and SignVis is false, the wheel goes to its
                                    // MinValue plus one. That is 1 here, because Initialize sets
                                    // each of these wheels' MinValue to 0.
                                    if (!CheckIfMin(value.digit) && value.SignVis == false)
                                    {
                                        value.Value = value.MinValue + 1;
                                    }
                                }
                                else
                                {
                                    // A negative result is replaced by the digit's MinValue.
                                    int calc = (int)((value.MinValue - 1) + ((value.Value - 1) * 1000 - MinValue));
                                    value.Value = (calc >= 0) ? calc : value.MinValue;
                                }
                            }
                            break;
                        case 2:
                            {
                                // With MinValue 100 the hundreds wheel steps from 3 to 2 normally.
                                // From 1 the test sees 0 * 100 = 0, which fails, so calc = -1 + (0
                                // - 100) = -101 and the wheel goes to 0.
                                if (MinValue <= (value.Value - 1) * 100)
                                {

                                    value.Value -= 1;
                                    if (!CheckIfMin(value.digit))
                                    {
                                        value.Value = value.MinValue + 1;
                                    }
                                }
                                else
                                {
                                    int calc = (int)((value.MinValue - 1) + ((value.Value - 1) * 100 - MinValue));
                                    value.Value = (calc >= 0) ? calc : value.MinValue;
                                }
                            }
                            break;
                        case 1:
                            {
                                // A wheel at 9 gives (9 - 1) * 10 = 80 at most, so whenever
                                // MinValue is above 80 this test fails and the tens wheel drops
                                // straight to its MinValue, 0.
                                if (MinValue <= (value.Value - 1) * 10)
                                {

                                    value.Value -= 1;
                                    if (!CheckIfMin(value.digit))
                                    {
                                        value.Value = value.MinValue + 1;
                                    }
                                }
                                else
                                {
                                    int calc = (int)((value.MinValue - 1) + ((value.Value - 1) * 10 - MinValue));
                                    value.Value = (calc >= 0) ? calc : value.MinValue;
                                }
                            }
                            break;
                        case 0:
                            {
                                // MinValue is never negative, so a units wheel at 0 always takes
                                // the else branch. The result then depends on the units wheel's
                                // MinValue, which Initialize does not set.
                                if (MinValue <= (value.Value - 1) * 1)
                                {

                                    value.Value -= 1;
                                    if (!CheckIfMin(value.digit) && value.SignVis == false)
                                    {
                                        value.Value = value.MinValue + 1;
                                    }
                                }
                                else
                                {
                                    int calc = (int)((value.MinValue - 1) + ((value.Value - 1) * 1 - MinValue));
                                    value.Value = (calc >= 0) ? calc : value.MinValue;
                                }
                            }
                            break;
                    }
                });
            }

        }
        /// <summary>
        /// Only Initialize sets this, from the driver's MinConstantValue. DecrementCommand compares
        /// against it.
        /// </summary>
        public ushort MinValue
        {
            get
            {
                return minVal;
            }
            private set
            {
                if (minVal == value)
                    return;
                minVal = value;
                OnPropertyChanged("MinValue");
            }
        }
        /// <summary>
        /// Upper bound for the combined four-digit value, taken from the driver's MaxConstantValue.
        /// IncrementCommand and both checks compare against it.
        /// </summary>
        public ushort MaxValue
        {
            get
            {
                return maxVal;
            }
            private set
            {
                if (maxVal == value)
                    return;
                maxVal = value;
                OnPropertyChanged("MaxValue");
            }
        }
        /// <summary>
        /// Must be assigned before Initialize, which reads its ConstantValue and whiteBoardBtn.
        /// SetValidated overwrites its ConstantValue.
        /// </summary>
        public PropertiesPageViewModel propertiesPageViewModel
        {
            get
            {
                return tempPropertiesPageViewModel;
            }
            set
            {
                if (object.Equals(tempPropertiesPageViewModel, value))
                    return;
                tempPropertiesPageViewModel = value;
                OnPropertyChanged("propertiesPageViewModel");
            }
        }
        /// <summary>
        /// Sent to ChangeConstantValue as a ushort. Channel2 and Channel3 are set only for CCT and
        /// RGB lights.
        /// </summary>
        public int Channel1
        {
            get
            {
                return ch1;
            }
            set
            {
                if (ch1 == value)
                    return;
                ch1 = value;
                OnPropertyChanged("Channel1");
            }
        }
        public int Channel2
        {
            get
            {
                return ch2;
            }
            set
            {
                if (ch2 == value)
                    return;
                ch2 = value;
                OnPropertyChanged("Channel2");
            }
        }
        public int Channel3
        {
            get
            {
                return ch3;
            }
            set
            {
                if (ch3 == value)
                    return;
                ch3 = value;
                OnPropertyChanged("Channel3");
            }
        }
        /// <summary>
        /// Built by Initialize from the channel numbers. It stays null until Initialize sets it.
        /// </summary>
        public string PopupTitle
        {
            get
            {
                return popupTitle;
            }
            set
            {
                if (string.Equals(popupTitle, value, StringComparison.Ordinal))
                    return;
                popupTitle = value;
                OnPropertyChanged("PopupTitle");
            }
        }

        /// <summary>
        /// Holds the wheels, with index 0 as the thousands wheel.
        /// </summary>
        public CurrentUiObject CurrentUiObject
        {
            get
            {
                return currentUiObject;
            }
            set
            {
                if (object.Equals(currentUiObject, value))
                    return;
                currentUiObject = value;
                OnPropertyChanged("CurrentUiObject");
            }
        }
        /// <summary>
        /// Created with the instance and filled by Initialize.
        /// </summary>
        private CurrentUiObject currentUiObject = new CurrentUiObject();
        string minValueString;
        string maxValueString;
        ushort maxVal;
        ushort minVal;

        /// <summary>
        /// Copied from the button's deviceType in Initialize and read again in SetValidated to
        /// decide which channels to send.
        /// </summary>
        DeviceType lightType;
        PropertiesPageViewModel tempPropertiesPageViewModel;
        int ch1;
        int ch2;
        int ch3;
        string popupTitle;

    }
}
