/*
 * Shows page 1 of the wall switch properties: the constructor loads the XAML and sets PageNo to 1,
 * and each of three button handlers opens a SliderPopup for the clicked button, with a label and
 * an upper limit of 100 for intensity or 255 for minutes and seconds.
 */
using Rg.Plugins.Popup.Services;
using System;
using garteNex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageWallSwitchPage1_P : PropertiesPageNoModel
    {
        public PropertiesPageWallSwitchPage1_P()
        {
            InitializeComponent();
            PageNo = 1;
        }

        async void BtnClicked_Intensity(object sender, System.EventArgs e)
        {
            Button b = sender as Button;
            // The true argument asks PopupNavigation to animate the popup as it is pushed.
            await PopupNavigation.Instance.PushAsync(new Views.SliderPopup(b, "Intensity (%)", 100), true);
        }
        async void BtnClicked_Minutes(object sender, System.EventArgs e)
        {
            Button b = sender as Button;
            await PopupNavigation.Instance.PushAsync(new Views.SliderPopup(b, "Minutes", 255), true);
        }
        async void BtnClicked_Seconds(object sender, System.EventArgs e)
        {
            Button b = sender as Button;
            await PopupNavigation.Instance.PushAsync(new Views.SliderPopup(b, "Seconds", 255), true);
        }
    }
}
