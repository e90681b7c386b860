/*
 * Drives the main page by showing drivers found on the network, starting discovery and opening a
 * driver's option page when one is tapped. The main constructor takes the driver list from the
 * ArtNetManager singleton. StartSearch asks that manager to discover network addresses and then
 * devices. AccessDriver checks the tapped driver's firmware against a minimum for its type and
 * either shows an error popup or navigates. ChangeEffect passes a driver to the manager to toggle
 * its static effect.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using garteNex.Database;
using garteNex.Enums;
using garteNex.Managers;
using garteNex.Sockets;
using garteNex.UIObjects;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class MainPageViewModel : BaseViewModel, INotifyPropertyChanged
    {
        MainPage mainPage;

        IPConfiguration iPConfiguration;
        ArtNetManager artnetManager;
        ArtNet.Packets.ArtPollPacket artPoll;


		/// <summary>
		/// The ordinal comparison means only an exact text change raises a notification.
		/// </summary>
		private string _DriverSearchLabel;
		public string DriverSearchLabel
		{
			get
			{
				return _DriverSearchLabel;
			}
			internal set
			{
				if (string.Equals(_DriverSearchLabel, value, StringComparison.Ordinal)) return;
				_DriverSearchLabel = value;
				OnPropertyChanged();
			}
		}

        private string _DriverLabel;
        public string DriverLabel
        {
            get
            {
                return _DriverLabel;
            }
            internal set
            {
                if (string.Equals(_DriverLabel, value, StringComparison.Ordinal)) return;
                _DriverLabel = value;
                OnPropertyChanged();
            }
        }



		private IPAddress _LocalIP;
        public IPAddress LocalIP
        {
            get
			{
				return _LocalIP;
			}
            private set
			{
				if (object.Equals(_LocalIP, value)) return;
				_LocalIP = value;
                OnPropertyChanged();
			}
		}

		private IPAddress _LocalSubNet;
		public IPAddress LocalSubNet
		{
			get
			{
				return _LocalSubNet;
			}
			private set
			{
				if (object.Equals(_LocalSubNet, value)) return;
				_LocalSubNet = value;
                OnPropertyChanged();
			}
		}


		/// <summary>
		/// Being static, this value is shared by every instance and by code that has no instance.
		/// </summary>
		public static bool isExtraMenu { get; set; }

		DriverList _driverUIs = new DriverList();

        public DriverList driverUIs
        {
            get { return _driverUIs; }
            set
            {
                if (object.Equals(_driverUIs, value)) return;
                _driverUIs = value;
                OnPropertyChanged();
            }
        }

        LocalAddress _Addresses;
        public LocalAddress Addresses
        {
            get
            {
                return _Addresses;
            }
            private set
            {
                if (object.Equals(_Addresses, value)) return;
                _Addresses = value;
                OnPropertyChanged();
            }
        }

        private double _height;
        public double height
        {
            get
            {
                return _height;
            }
            set
            {
                if (_height == value) return;
                _height = value;
                OnPropertyChanged();
            }
        }





        /// <summary>
        /// Leaves mainPage and artnetManager null, so StartSearch and the commands need the
        /// constructor that takes a MainPage.
        /// </summary>
        public MainPageViewModel()
        {

        }

        public MainPageViewModel(MainPage mainPage)
        {
            this.mainPage = mainPage;

            iPConfiguration = IPConfiguration.GetInstance();

            artnetManager = ArtNetManager.GetInstance();

            //Receive driverUIs from ArtNetManager
            driverUIs = artnetManager.driverUIs;
        }

        /// <summary>
        /// Address discovery runs before device discovery. Nothing is awaited, so both calls run
        /// synchronously on the caller's thread despite the async marker.
        /// </summary>
        public async void StartSearch()
        {
            artnetManager.DiscoverNetWorkIps();
            artnetManager.DiscoverNetworkDevices();


        }


        public ICommand AccessDriver
        {
            get
            {
                return new Command(async (sender) =>
                {
                    // sender is taken from the binding as a Driver. A driver type other than the
                    // two cases below does nothing.
                    Driver driver = sender as Driver;
                    switch (driver.driverType)
                    {
                        case DriverType.ConstantCurrent:
                            // The firmware version is compared as a decimal number, so "7.3"
                            // counts as 7.30 and passes, while a non-numeric string throws. The
                            // parse uses the invariant culture.
                            if (Convert.ToDouble(driver.FirmwareVersion, CultureInfo.InvariantCulture) < 7.28)
                            {
                                await PopupNavigation.Instance.PushAsync(new DisplayMessagePopup("Error!", "The driver's firmware needs to be upgraded before using briveDor Smart. Your current version (" + driver.FirmwareVersion + ") is lower than the required 7.28, or newer.", true));
                                return;
                            }
                            mainPage.NavigateTo(new DriverOptionPage(driver));
                            break;

                        case DriverType.ConstantVoltage:
                            // Same check as the constant current case, with 6.28 as the minimum.
                            if (Convert.ToDouble(driver.FirmwareVersion, CultureInfo.InvariantCulture) < 6.28)
                            {
                                await PopupNavigation.Instance.PushAsync(new DisplayMessagePopup("Error!", "The driver's firmware needs to be upgraded before using briveDor Smart. Your current version (" + driver.FirmwareVersion + ") is lower than the required 6.28, or newer.", true));
                                return;
                            }
                            mainPage.NavigateTo(new DriverOptionPage(driver));
                            break;

                    }
                });
            }
        }


        public Command ChangeEffect
        {
            get
            {
                // Uses a direct cast, so a sender that is not a Driver throws
                // InvalidCastException.
                return new Command((sender) =>
                {
                    Driver driver = (Driver)sender;
                    artnetManager.ChangeStaticEffectToggle(driver);
                });
            }

        }


    }
}
