/*
 * Holds editable driver settings for binding: a label, a DMX timeout value, two flags, a selected
 * day index, a Wi-Fi flag, and an IP mode and address. Each setter stores the new value and raises
 * OnPropertyChanged from BaseViewModel with the property's name. It returns early when the value
 * is unchanged, so assigning the same value again triggers no notification.
 */
using garteNex.ViewModels;
using System;

namespace garteNex.Models
{
    public class PreDriverSettingsModel : BaseViewModel
    {
        private string driverLabel;
        public string DriverLabel
        {
            get { return driverLabel; }
            set
            {
                // Strings are compared ordinally, so a change in letter case counts as a change
                // and notifies; assigning null while the field is still null is treated as equal
                // and does nothing.
                if (String.Equals(driverLabel, value, StringComparison.Ordinal))
                    return;

                driverLabel = value;
                OnPropertyChanged(nameof(DriverLabel));
            }
        }

        private int dmxWatchdogTime;
        /// <summary>
        /// DMXTimeOut is backed by the field dmxWatchdogTime; bindings must use the property name,
        /// since that is the name passed to OnPropertyChanged.
        /// </summary>
        public int DMXTimeOut
        {
            get { return dmxWatchdogTime; }
            set
            {
                if (dmxWatchdogTime == value)
                    return;

                dmxWatchdogTime = value;
                OnPropertyChanged(nameof(DMXTimeOut));
            }
        }

        private bool iMuneTimeDisable;
        public bool iMuneTimeOutBool
        {
            get { return iMuneTimeDisable; }
            set
            {
                if (iMuneTimeDisable == value)
                    return;

                iMuneTimeDisable = value;
                OnPropertyChanged(nameof(iMuneTimeOutBool));
            }
        }

        private bool dmxDaliEnabled;
        public bool DMXDaliBool
        {
            get { return dmxDaliEnabled; }
            set
            {
                if (dmxDaliEnabled == value)
                    return;

                dmxDaliEnabled = value;
                OnPropertyChanged(nameof(DMXDaliBool));
            }
        }

        private int selectedIndex;
        /// <summary>
        /// SelectedDay starts at 0 and its range is not checked here.
        /// </summary>
        public int SelectedDay
        {
            get { return selectedIndex; }
            set
            {
                if (selectedIndex == value)
                    return;

                selectedIndex = value;
                OnPropertyChanged(nameof(SelectedDay));
            }
        }

        private bool wifiEnabled;
        public bool WifiEnabled
        {
            get { return wifiEnabled; }
            set
            {
                if (wifiEnabled == value)
                    return;

                wifiEnabled = value;
                OnPropertyChanged(nameof(WifiEnabled));
            }
        }

        private string ipMode;
        public string IPMode
        {
            get { return ipMode; }
            set
            {
                if (String.Equals(ipMode, value, StringComparison.Ordinal))
                    return;

                ipMode = value;
                OnPropertyChanged(nameof(IPMode));
            }
        }

        private string ipAddress;
        public string IP
        {
            get { return ipAddress; }
            set
            {
                if (String.Equals(ipAddress, value, StringComparison.Ordinal))
                    return;

                ipAddress = value;
                OnPropertyChanged(nameof(IP));
            }
        }
    }
}
