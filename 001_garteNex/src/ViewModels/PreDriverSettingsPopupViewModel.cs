using garteNex.Managers;
using garteNex.Models;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    /// <summary>
    /// Reads the driver's settings into PreDriverSettingsModel; each button opens a change popup
    /// for one setting, and Defaults writes the values that the popup marks as correct.
    /// </summary>
    public class PreDriverSettingsPopupViewModel : BaseViewModel
    {
        public PreDriverSettingsModel PreDriverSettingsModel { get; } = new PreDriverSettingsModel();

        public PreDriverSettingsPopupViewModel()
        {
            ArtNetManager.GetInstance().GetDriverSettings(PreDriverSettingsModel);
        }

        public Command ChangeValue_Command => new Command<string>(async setting =>
            await PopupNavigation.Instance.PushAsync(new PreDriverSettingChangePopup(setting, PreDriverSettingsModel)));

        public Command Defaults_Command => new Command(() =>
        {
            ArtNetManager artNetManager = ArtNetManager.GetInstance();
            artNetManager.ChangeDMXTimeout(0);
            artNetManager.ChangeIMuneTO(true);
            artNetManager.ChangeDMXDali(true);
            PreDriverSettingsModel.DMXTimeOut = 0;
            PreDriverSettingsModel.iMuneTimeOutBool = true;
            PreDriverSettingsModel.DMXDaliBool = true;
        });

        public Command StartConfiguration => new Command(async () => await PopupNavigation.Instance.PopAsync());
    }
}
