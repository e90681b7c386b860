/*
 * Supplies the data for an About popup: app name, version, the current year and a fixed list of
 * release notes, each exposed as a bindable property through SetProperty. The constructor fills in
 * the version and the notes, and the year is read when the object is created.
 */
using System;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class AboutUsPopupViewModel : BaseViewModel
    {
        public AboutUsPopupViewModel()
        {
            // The version is only built on iOS; on other platforms appVersion stays null unless a
            // binding sets it.
            if (Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.iOS)
            {
                // Build comes before version, so build "12" and version "1.4" give "12.1.4".
                appVersion = Xamarin.Essentials.VersionTracking.CurrentBuild + "." + Xamarin.Essentials.VersionTracking.CurrentVersion;
            }

            UpdateInformation = "Version Improvement:\n- Reviewed RTC policy\n- Reviewed Channel Selection\n- Reviewed Firmware Restriction\n- Reviwed  Warning Message at startup\n";

        }

        string _appName = "garteNex";
        public string appName
        {
            get => _appName;
            set => SetProperty(ref _appName, value);
        }
        private string _appVersion;
        public string appVersion
        {
            get => _appVersion;
            set => SetProperty(ref _appVersion, value);
        }
        /// <summary>
        /// The year is read once at creation, so a popup left open across New Year keeps showing
        /// the old year.
        /// </summary>
        private string _currentYear = DateTime.Now.Year.ToString();
        public string currentYear
        {
            get => _currentYear;
            set => SetProperty(ref _currentYear, value);
        }
        private string updateInformation;
        public string UpdateInformation
        {
            get => updateInformation;
            set => SetProperty(ref updateInformation, value);
        }
    }
}
