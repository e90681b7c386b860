/*
 * Popup page for picking a group, tied to the caller's driver option view model, which it hands to
 * its XAML-created view model before initializing it. Tapping, the back button and a background
 * click all report the choice through GroupChanged before closing.
 */
using garteNex.ViewModels;
using System;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupSelectPopup : PopupPage
    {
        string igroupTitle;
        public string GroupTitle
        {
            get { return igroupTitle; }
            private set
            {
                // Equal values return early, so bindings see no change notification.
                if (igroupTitle == value) return;
                igroupTitle = value;
                OnPropertyChanged(nameof(GroupTitle));
            }
        }
        public DriverOptionPageViewModel DriverOptionPageVM { get; }

        public GroupSelectPopup(DriverOptionPageViewModel driverOptionPageViewModel)
        {
            InitializeComponent();
            // BindingContext only exists once InitializeComponent has run.
            var bc = BindingContext as GroupSelectPopupViewModel;
            this.DriverOptionPageVM = driverOptionPageViewModel;
            // Assigned before Initialize so initialization can use the driver view model.
            bc.driverOptionPageVM = driverOptionPageViewModel;
            bc.Initialize();
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            DriverOptionPageVM.GroupChanged();
            await PopupNavigation.Instance.PopAsync();
        }

        protected override bool OnBackButtonPressed()
        {
            DriverOptionPageVM.GroupChanged();
            // Returning false keeps the default back handling, which closes the popup.
            return false;
        }

        protected override bool OnBackgroundClicked()
        {
            DriverOptionPageVM.GroupChanged();
            // Returning true lets the popup close on the background click.
            return true;
        }
    }
}
