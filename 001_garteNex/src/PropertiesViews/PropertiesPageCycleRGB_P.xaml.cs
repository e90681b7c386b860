/*
 * Code-behind for a properties panel whose button opens a slider popup titled "Phase Time",
 * handing the popup the tapped button and the value 255.
 */
using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using garteNex.Views;
namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageCycleRGB_P : ContentView
    {
        public PropertiesPageCycleRGB_P()
        {
            InitializeComponent();
        }
        private async void BtnClicked_Time(object sender, EventArgs e)
        {
            Button b = sender as Button;
            
            // The final true argument turns on the popup's push animation.
            await PopupNavigation.Instance.PushAsync(new SliderPopup(b, "Phase Time", 255),true);
        }
    }
}
