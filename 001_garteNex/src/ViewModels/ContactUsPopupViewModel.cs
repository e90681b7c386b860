/*
 * Supplies the command behind a contact popup's map button. It opens the device's map app at a
 * fixed location, and if opening throws, it pushes an AnnouncementPopup with a message instead.
 */
using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class ContactUsPopupViewModel
    {
        public ContactUsPopupViewModel()
        {
        }

        public Command AccessMap
        {
            get
            {
                return new Command(async () =>
                {
                    // Location takes latitude first, then longitude.
                    var location = new Location(52.704329, -1.783861);
                    try
                    {
                        await Map.OpenAsync(location);
                    }
                    catch (Exception)
                    {
                        // No map application available to open
                        string  message = "Couldn't find any software to handle Maps";
                        await PopupNavigation.Instance.PushAsync(new Views.AnnouncementPopup(message),true);
                    }
                });
            }
        }
    }
}
