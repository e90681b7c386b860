/*
 * Backs the second wall-switch properties page: each of three button handlers opens a SliderPopup
 * on the Rg popup stack, passing the tapped button, a title and a number (100 for intensity, 255
 * for minutes and seconds). The handlers are async void so they can await the push from a click
 * event.
 */
using System;
using garteNex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageWallSwitchPage2_P : Models.PropertiesPageNoModel
    {
        public PropertiesPageWallSwitchPage2_P()
        {
            InitializeComponent();
            // Sets the inherited page number once the XAML has loaded; this page is number 2.
            PageNo = 2;
        }


        #region WallSwitchPage2 methods
        async void BtnClicked_Intensity(object sender, EventArgs e)
        {
            Button b = sender as Button;
            // The handler awaits the push, so it resumes only after the popup has been put on the
            // stack.
            await PopupNavigation.Instance.PushAsync(new SliderPopup(b, "Intensity (%)", 100));
        }
        async void BtnClicked_Minutes(object sender, EventArgs e)
        {
            Button b = sender as Button;
            await PopupNavigation.Instance.PushAsync(new SliderPopup(b, "Minutes", 255));
        }
        async void BtnClicked_Seconds(object sender, EventArgs e)
        {
            Button b = sender as Button;
            await PopupNavigation.Instance.PushAsync(new SliderPopup(b, "Seconds", 255));
        }

        #endregion
    }
}
