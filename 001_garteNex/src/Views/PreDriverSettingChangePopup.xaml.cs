/*
 * Shows a popup whose bindings come from a view model built from a sender string and a settings
 * model, and snaps its slider to whole numbers.
 */
using garteNex.Models;
using garteNex.Resources;
using garteNex.ViewModels;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreDriverSettingChangePopup : Rg.Plugins.Popup.Pages.PopupPage {
        string sender;
        PreDriverSettingsModel preDriverSettingsModel;
        public PreDriverSettingChangePopup() {
            InitializeComponent();
        }
        /// <summary>
        /// Chaining to this() loads the XAML before the binding context is set.
        /// </summary>
        public PreDriverSettingChangePopup(string sender, PreDriverSettingsModel preDriverSettingsModel) : this() {            
            this.sender = sender;
            this.preDriverSettingsModel = preDriverSettingsModel;
            PreDriverSettingChangePopupViewModel popupVM = new PreDriverSettingChangePopupViewModel(sender, preDriverSettingsModel);
            BindingContext = popupVM;                        
        }
        /// <summary>
        /// Math.Round rounds halves to even, so 2.5 becomes 2 and 2.6 becomes 3.
        /// </summary>
        void SliderObj_ValueChanged(object sender, ValueChangedEventArgs e) {
            (sender as Slider).Value = System.Math.Round(e.NewValue);
        }        
    }
}
