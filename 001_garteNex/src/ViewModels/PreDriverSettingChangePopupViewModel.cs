/*
 * Each setting name chooses one editor and fills it from the shared PreDriverSettingsModel.
 * Apply_Command sends the edited value to the driver through the ArtNetManager instance, writes
 * the same value into the model, then closes the top popup. Any name other than the four matched
 * strings falls to the day picker, both here and in Apply, so the two switches must stay in step.
 */
using System.Collections.Generic;
using garteNex.Managers;
using garteNex.Models;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    /// <summary>
    /// Changes one driver setting. Type picks the editor that the popup shows (entry, slider,
    /// switch or picker); Apply sends the new value to the driver and keeps it in the model.
    /// </summary>
    public class PreDriverSettingChangePopupViewModel : BaseViewModel
    {
        /// <summary>
        /// Apply writes into this same object after each driver call, so anything else holding it
        /// sees the new value without asking the driver again.
        /// </summary>
        private readonly PreDriverSettingsModel model;

        public string SettingType { get; }
        /// <summary>
        /// Text of the value at opening; Apply does not refresh it.
        /// </summary>
        public string Value { get; }
        public string Type { get; }
        public string EntryText { get; set; }
        public double SliderValue { get; set; }
        public bool SwitchToggle { get; set; }
        public int PickerInteger { get; set; }
        public List<string> DayList { get; } = new List<string> { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };

        public PreDriverSettingChangePopupViewModel(string settingType, PreDriverSettingsModel model)
        {
            this.model = model;
            SettingType = settingType;
            switch (settingType)
            {
                case "Driver Label":
                    Type = "entry";
                    Value = EntryText = model.DriverLabel;
                    break;
                case "DMX Timeout":
                    Type = "slider";
                    SliderValue = model.DMXTimeOut;
                    Value = model.DMXTimeOut.ToString();
                    break;
                case "iMune Timeout":
                    Type = "switch";
                    SwitchToggle = model.iMuneTimeOutBool;
                    Value = SwitchToggle.ToString();
                    break;
                case "DMX/Dali Switch":
                    Type = "switch";
                    SwitchToggle = model.DMXDaliBool;
                    Value = SwitchToggle.ToString();
                    break;
                default:
                    Type = "picker";
                    PickerInteger = model.SelectedDay;
                    // The % 7 keeps the index inside DayList: a stored 9 shows Tuesday, while
                    // PickerInteger itself stays 9.
                    Value = DayList[PickerInteger % 7];
                    break;
            }
        }

        public Command Apply_Command => new Command(async () =>
        {
            ArtNetManager artNetManager = ArtNetManager.GetInstance();
            // The driver call comes before the model write and PopAsync, so if it throws, the
            // model keeps the old value and the popup stays open.
            switch (SettingType)
            {
                case "Driver Label":
                    artNetManager.ChangeDriverLabel(EntryText);
                    model.DriverLabel = EntryText;
                    break;
                case "DMX Timeout":
                    // The cast drops the fraction: a slider at 12.7 sends and stores 12.
                    artNetManager.ChangeDMXTimeout((int)SliderValue);
                    model.DMXTimeOut = (int)SliderValue;
                    break;
                case "iMune Timeout":
                    artNetManager.ChangeIMuneTO(SwitchToggle);
                    model.iMuneTimeOutBool = SwitchToggle;
                    break;
                case "DMX/Dali Switch":
                    artNetManager.ChangeDMXDali(SwitchToggle);
                    model.DMXDaliBool = SwitchToggle;
                    break;
                default:
                    artNetManager.ChangeSelectedDay(PickerInteger);
                    model.SelectedDay = PickerInteger;
                    break;
            }
            await PopupNavigation.Instance.PopAsync();
        });

        public Command Cancel_Command => new Command(async () => await PopupNavigation.Instance.PopAsync());
    }
}
