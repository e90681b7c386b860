/*
 * Code-behind for properties page 3, whose three button handlers each open a slider popup through
 * Rg.Plugins.Popup, passing the tapped button, a caption and an upper limit.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using garteNex.Models;
using garteNex.Views;
using Rg.Plugins.Popup.Services;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageWallSwitchPage3_P : PropertiesPageNoModel
    {
        public PropertiesPageWallSwitchPage3_P()
        {
            InitializeComponent();

            // Set after InitializeComponent so the page number is assigned once the XAML has
            // loaded.
            PageNo = 3;
        }

        async void BtnClicked_Intensity(object sender, EventArgs e)
        {
            Button b = sender as Button;

            // Intensity is a percentage, so its limit is 100.
            await PopupNavigation.Instance.PushAsync(new SliderPopup(b, "Intensity (%)", 100), true);
        }

        async void BtnClicked_Minutes(object sender, EventArgs e)
        {
            Button b = sender as Button;

            // Minutes and seconds both take 255 as their limit.
            await PopupNavigation.Instance.PushAsync(new SliderPopup(b, "Minutes", 255), true);
        }

        async void BtnClicked_Seconds(object sender, EventArgs e)
        {
            Button b = sender as Button;

            await PopupNavigation.Instance.PushAsync(new SliderPopup(b, "Seconds", 255), true);
        }


    }
}
