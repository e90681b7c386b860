/*
 * Closes the announcement popup when the user triggers ClosePopup or four seconds after PopupTimer
 * starts. The timer pops only if ClosePopup has not already set the shared closed flag, and
 * ClosePopup sets that flag before it pops.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class AnnouncementPopupViewModel : BaseViewModel
    {
        bool closed = false;

        public Command ClosePopup
        {
            get
            {
                return new Command(async () =>
                {
                    closed = true;
                    await PopupNavigation.Instance.PopAsync(true);
                });
            }
        }

        public async void PopupTimer()
        {
            await Task.Delay(TimeSpan.FromSeconds(4)).ContinueWith(async antecedent =>
            {
                if (!closed) { closed = true; await PopupNavigation.Instance.PopAsync(true); }                
            });
        }

    }
}
