/*
 * Edits an integer stored on a button: the constructor seeds the view model from the button's
 * CommandParameter, and finishing a slider drag writes the value back and closes the popup.
 */
using System;
using garteNex.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SliderPopup : PopupPage
    {
        Button button;
        SliderPopupViewModel bind;
        public SliderPopup(int parameter)
        {
            
        }
        public SliderPopup(Button button, string v, int v1)
        {
            InitializeComponent();
            this.button = button;
            bind = BindingContext as SliderPopupViewModel;
            bind.maximSlide = v1;
            // CommandParameter must hold a boxed int, or this cast throws.
            bind.sliderValue = (int)button.CommandParameter;
            bind.sliderType = v;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the press, so the back button does not dismiss the popup.
            return true;
        }

        protected override bool OnBackgroundClicked()
        {
            // Taps outside the popup are consumed the same way.
            return true;
        }

        async void Slider_DragCompleted(object sender, EventArgs e)
        {
            button.CommandParameter = bind.sliderValue;
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
