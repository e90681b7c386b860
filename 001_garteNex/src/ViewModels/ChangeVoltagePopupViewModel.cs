/*
 * Backs a popup where the user sets a constant-voltage value on three editable digit wheels plus a
 * units wheel that starts at 0, and sends it to one driver channel. Initialize must run after
 * propertiesPageViewModel is set. It scales the driver's limits, splits the stored value into
 * digits and chooses channels from the button's device type. IncrementCommand and DecrementCommand
 * step a wheel within MaxValue, MinValue and each wheel's own limits. SetCurrentCommand swaps in a
 * WarningPopup tagged PopupType.voltagePopup. SetValidated divides the joined digits down and
 * writes the result to the driver, the driver's cached ConstantValues and the properties page.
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
    public class ChangeVoltagePopupViewModel : BaseViewModel
    {
        /// <summary>
        /// Singleton from ArtNetManager.GetInstance. It provides currentDriver and
        /// ChangeConstantValue.
        /// </summary>
        ArtNetManager artNetManager;

        public ChangeVoltagePopupViewModel()
        {

            artNetManager = ArtNetManager.GetInstance();

        }
        /// <summary>
        /// Appends four wheels to CurrentUiObject, so it should run once per instance. The wheel
        /// order fixes both the checks and the digit string that SetValidated builds.
        /// </summary>
        public void Initialize()
        {
            string ConstantValue = propertiesPageViewModel.ConstantValue;
            // Multiplies the driver maximum by 100, after the inner cast drops any fraction. A
            // MaxConstantValue of 24 gives 2400 and "2400", whose digits become the upper limits
            // of the first three wheels.
            MaxValue = ((ushort)((ushort)artNetManager.currentDriver.MaxConstantValue * 100));
            maxValueString = MaxValue.ToString("D4");
            // The minimum is scaled by 10, not 100. A MinConstantValue of 12 gives 120 and "0120",
            // so the lower limits of the first two wheels are 0 and 1.
            MinValue = ((ushort)((ushort)artNetManager.currentDriver.MinConstantValue * 10));
            minValueString = MinValue.ToString("D4");
            // Removes every non-digit, the dot included, so "24.5" becomes "245".
            string result = Regex.Replace(ConstantValue, "[^0-9]", "");
            // Pads with zeros on the right, unlike the current popup, so "245" becomes "2450" and
            // the digits keep their leading positions.
            while (4 > result.Length)
            {
                result += "0";

            }


            // The thousands wheel (digit 3) sits at index 0 and takes its limits from the first
            // characters of maxValueString and minValueString. Char.GetNumericValue gives -1 for a
            // character that is not a digit.
            CurrentUiObject.Add(new ValueSetterUI() { ValueChanging = true, Value = Char.GetNumericValue(result[0]), MaxValue = Convert.ToInt32(new string(maxValueString.ToCharArray()[0], 1)), MinValue = Convert.ToInt32(new string(minValueString.ToCharArray()[0], 1)), digit = 3 });
            // The second wheel is the only one with CommaVis set.
            CurrentUiObject.Add(new ValueSetterUI() { ValueChanging = true, Value = Char.GetNumericValue(result[1]), MaxValue = Convert.ToInt32(new string(maxValueString.ToCharArray()[1], 1)), CommaVis = true, MinValue = Convert.ToInt32(new string(minValueString.ToCharArray()[1], 1)), digit = 2 });
            // The third wheel takes its limits from the third characters of the two strings.
            CurrentUiObject.Add(new ValueSetterUI() { ValueChanging = true, Value = Char.GetNumericValue(result[2]), MaxValue = Convert.ToInt32(new string(maxValueString.ToCharArray()[2], 1)), MinValue = Convert.ToInt32(new string(minValueString.ToCharArray()[2], 1)), digit = 1 });
            // The units wheel starts at 0 whatever the stored value's fourth digit is. While it
            // stays 0, SetValidated's first division by 10 loses nothing.
            CurrentUiObject.Add(new ValueSetterUI() { ValueChanging = false, Value = 0, digit = 0 });
            artNetManager = ArtNetManager.GetInstance();
            // The device type picks the channels. Any other type, RGB included, leaves the
            // channels and PopupTitle as they were.
            lightType = propertiesPageViewModel.whiteBoardBtn.deviceType;

            if (lightType == DeviceType.singleColour)
            {

                // A single-colour light uses groupNo minus one, so group 3 addresses and shows
                // channel 2. The CCT branch below uses groupNo and groupNo2 unchanged.
                Channel1 = Convert.ToInt32(propertiesPageViewModel.whiteBoardBtn.groupNo) - 1;
                PopupTitle = "Channel " + Channel1;

            }
            else if (lightType == DeviceType.cctColour)
            {
                Channel1 = Convert.ToInt32(propertiesPageViewModel.whiteBoardBtn.groupNo);
                Channel2 = Convert.ToInt32(propertiesPageViewModel.whiteBoardBtn.groupNo2);
                PopupTitle = "Channels " + Channel1 + " and " + Channel2;
            }

        }
        /// <summary>
        /// Joins the four wheels into an integer and divides by 10 for the driver, then by 10 again
        /// for the value stored locally. Wheels 2, 4, 5, 0 give 2450, so 245 is sent to
        /// ChangeConstantValue and 24.5 is stored. If the units wheel is not 0, the (int) cast
        /// truncates, turning 245.3 into 245. Only Channel1 is sent, even for CCT lights.
        /// </summary>
        internal void SetValidated()
        {


            string label = "";
            foreach (ValueSetterUI item in CurrentUiObject)
            {
                label = label + (item.Value.ToString());
            }
            double number = Convert.ToInt32(label);
            number /= 10;
            artNetManager.ChangeConstantValue(DriverType.ConstantVoltage, (ushort)Channel1, (int)number);
            // Updates only index 0 of the driver's cached ConstantValues.
            artNetManager.currentDriver.ConstantValues[0] = number / 10;
            propertiesPageViewModel.ConstantValue = (number / 10).ToString();
        }


        /// <summary>
        /// Unlike the current popup, no trailing 0 is appended, so the three-digit value in tenths
        /// is compared with the scaled bounds.
        /// </summary>
        private bool CheckIfMin(int digit)
        {
            ValueSetterUI v1 = CurrentUiObject[0];
            ValueSetterUI v2 = CurrentUiObject[1];
            ValueSetterUI v3 = CurrentUiObject[2];

            // The joined first three digits, in tenths of a volt, are checked against MaxValue/10
            // and MinValue. For example, 2,4,5 give 245, checked against 2400/10 = 240.
            if (Convert.ToInt32(v1.Value.ToString() + v2.Value.ToString() + v3.Value.ToString()) <= MaxValue / 10 &&
                Convert.ToInt32(v1.Value.ToString() + v2.Value.ToString() + v3.Value.ToString()) >= MinValue)
            {
                return true;
            }
            else { return false; }
        }
        /// <summary>
        /// Same test as CheckIfMin: true only while the three leading wheels form a number from
        /// MinValue to MaxValue / 10, using integer division.
        /// </summary>
        private bool CheckIfMax(int digit)
        {
            ValueSetterUI v1 = CurrentUiObject[0];
            ValueSetterUI v2 = CurrentUiObject[1];
            ValueSetterUI v3 = CurrentUiObject[2];
            if (Convert.ToInt32(v1.Value.ToString() + v2.Value.ToString() + v3.Value.ToString()) <= MaxValue / 10 &&
                Convert.ToInt32(v1.Value.ToString() + v2.Value.ToString() + v3.Value.ToString()) >= MinValue)
            {
                return true;
            }
            else { return false; }
        }

        public Command SetCurrentCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Uses the same pop-then-push order as the current popup, passing this view
                    // model and PopupType.voltagePopup to the WarningPopup.
                    await PopupNavigation.Instance.PopAsync(true);
                    await PopupNavigation.Instance.PushAsync(new WarningPopup(this, PopupType.voltagePopup, "Are you sure you want to change this setting?", "Making changes to this may have unwanted consequences \nand may affect the performance or integrity of your \nhardware. Make sure you read the specifications of your\nluminaire before making changes."), true);
                });
            }
        }

        public Command CancelCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Closes the popup without sending anything.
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
                    ValueSetterUI value = sender as ValueSetterUI;
                    // Uses the same stepping as the current popup, but against the voltage limits.
                    switch (value.digit)
                    {

                        case 3:
                            {
                                // Example: with MaxValue 2400 and the thousands wheel at 1, 2000
                                // fits and the wheel becomes 2. If the next wheels read 5 and 0,
                                // CheckIfMax sees 250, which is above 240, and with SignVis false
                                // the wheel drops to its limit 2 minus one, which is 1.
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

                                    // With MaxValue 2400 and the wheel at 2, calc = 3 - (3000 -
                                    // 2400) = -597, so the wheel is held at its limit, 2.
                                    int calc = (int)((value.MaxValue + 1) - ((value.Value + 1) * 1000 - MaxValue));
                                    value.Value = (calc >= 0) ? calc : value.MaxValue;
                                }
                            }
                            break;
                        case 2:
                            if (MaxValue >= (value.Value + 1) * 100)
                            {
                                // Unlike the current popup, there is no Math.Min cap here.
                                // CheckIfMax is the only bound applied after the step.
                                value.Value += 1;
                                if (!CheckIfMax(value.digit))
                                {
                                    value.Value = value.MaxValue - 1;
                                }
                            }
                            else
                            {
                                int calc = (int)((value.MaxValue + 1) - ((value.Value + 1) * 100 - MaxValue));
                                value.Value = (calc >= 0) ? calc : value.MaxValue;
                            }
                            break;
                        case 1:
                            // With MaxValue 2400, (Value + 1) * 10 never exceeds it, so this test
                            // always passes and only CheckIfMax can reset the wheel to its limit
                            // minus one.
                            if (MaxValue >= (value.Value + 1) * 10)
                            {
                                value.Value += 1;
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
                    // Mirrors the current popup's decrement, but MinValue here is ten times the
                    // driver minimum.
                    switch (value.digit)
                    {
                        case 3:
                            {
                                // With MinValue 120 and the thousands wheel at 1, (1 - 1) * 1000
                                // is 0, which is below 120. The else branch gives -1 + (0 - 120) =
                                // -121, so the wheel takes its lower limit 0.
                                if (MinValue <= (value.Value - 1) * 1000)
                                {

                                    value.Value -= 1;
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
                                // With MinValue 120 the hundreds wheel steps down normally only
                                // from 3 or higher. From 2 the test sees 100, which is below 120,
                                // so calc = (1 - 1) + (100 - 120) = -20 and the wheel takes its
                                // lower limit 1.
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
                                // (Value - 1) * 10 is at most 80, so with MinValue 120 the tens
                                // wheel always goes to its lower limit.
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
                                // the else branch. Initialize sets no MinValue on that wheel.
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
        /// Must be set before Initialize. SetValidated writes the new value back into its
        /// ConstantValue.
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
        /// Ten times the driver minimum, which puts it in the same tenths as the three-wheel number
        /// that CheckIfMin builds.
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
        /// A hundred times the driver maximum. The checks divide it by 10 to compare in tenths.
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
        /// The only channel SetValidated sends to.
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
        /// <summary>
        /// Set only for CCT lights, and used only in the title.
        /// </summary>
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

        /// <summary>
        /// Built by Initialize from the channel numbers.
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
        private CurrentUiObject currentUiObject = new CurrentUiObject();
        string minValueString;
        string maxValueString;
        PropertiesPageViewModel tempPropertiesPageViewModel;
        ushort maxVal;
        ushort minVal;

        /// <summary>
        /// Read only by Initialize in this class.
        /// </summary>
        DeviceType lightType;
        int ch1;
        int ch2;
        string popupTitle;

    }

}
