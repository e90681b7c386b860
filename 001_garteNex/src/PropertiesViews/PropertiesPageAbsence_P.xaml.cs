/*
 * A view whose three button handlers each push a SliderPopup onto the popup stack, handing it the
 * tapped button, a caption and a maximum: 100 for intensity, 255 for minutes and seconds.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Services;

using garteNex.Views;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageAbsence_P : ContentView
    {
        public PropertiesPageAbsence_P()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event handlers must return void, so the caller cannot await or catch this handler's
        /// exceptions.
        /// </summary>
        async void BtnClicked_Intensity(object sender, EventArgs e)
        {
            // If the sender is not a Button, `as` yields null, and the popup receives null.
            Button b = sender as Button;

            await PopupNavigation.Instance.PushAsync(new Views.SliderPopup(b, "Intensity (%)", 100));
        }

        async void BtnClicked_Minutes(object sender, EventArgs e)
        {
            Button b = sender as Button;

            await PopupNavigation.Instance.PushAsync(new Views.SliderPopup(b, "Minutes", 255));
        }

        async void BtnClicked_Seconds(object sender, EventArgs e)
        {
            Button b = sender as Button;

            await PopupNavigation.Instance.PushAsync(new Views.SliderPopup(b, "Seconds", 255));
        }

    }
}
