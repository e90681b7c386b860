/*
 * Presence property panel whose three button handlers each open a slider popup, giving it the
 * tapped button, a caption and a number.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPagePresence_P : ContentView
    {
        public PropertiesPagePresence_P()
        {
            InitializeComponent();
        }
        async void BtnClicked_Intensity(object sender, EventArgs e)
        {

            // The cast yields null instead of throwing if the sender is not a Button, and that
            // null is passed on.
            var b = sender as Button;

            await PopupNavigation.Instance.PushAsync(new Views.SliderPopup(b, "Intensity (%)",100));

        }

        async void BtnClicked_Minutes(object sender, EventArgs e)
        {

            var b = sender as Button;

            // Minutes and seconds both pass 255, while intensity passes 100.
            await PopupNavigation.Instance.PushAsync(new Views.SliderPopup(b, "Minutes", 255));

        }

        async void BtnClicked_Seconds(object sender, EventArgs e)
        {

            var b = sender as Button;

            await PopupNavigation.Instance.PushAsync(new Views.SliderPopup(b, "Seconds", 255));

        }
    }
}
