/*
 * ClosePopup pops the top Rg.Plugins popup with animation, and each read of the property builds a
 * new Command.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class SendingPopupViewModel
    {
        public Command ClosePopup
        {
            get
            {
                return new Command(async () =>
                {
                    await PopupNavigation.Instance.PopAsync(true);
                });
            }
        }

        public SendingPopupViewModel()
        {

        }
    }
}
