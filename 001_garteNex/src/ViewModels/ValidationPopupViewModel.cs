/*
 * Confirmation popup for clearing the whiteboard. ValidateCommand clears it through the static
 * DriverOptionPageViewModel.ClearWhiteBoard and then closes the popup; ClosePopup only closes it.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using garteNex.Managers;

namespace garteNex.ViewModels
{
    public class ValidationPopupViewModel : BaseViewModel
    {
        public Command ValidateCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The board is cleared before the popup closes.
                    DriverOptionPageViewModel.ClearWhiteBoard();
                    await PopupNavigation.Instance.PopAsync();

                });
            }
        }

        public Command ClosePopup
        {
            get
            {
                return new Command(async () =>
                {
                    await PopupNavigation.Instance.PopAsync();

                });
            }
        }
    }
}
