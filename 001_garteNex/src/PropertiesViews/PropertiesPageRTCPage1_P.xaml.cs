/*
 * Code-behind for the first page of a properties view, where each tap handler opens a SliderPopup
 * over the page through the Rg.Plugins.Popup navigation stack. Every handler follows the same
 * pattern and differs only in the caption and number it passes, so the handlers share no state
 * apart from the PageNo set in the constructor.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Services;
using garteNex.Models;
using garteNex.Views;

namespace garteNex.PropertiesViews
{
   [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class PropertiesPageRTCPage1_P : PropertiesPageNoModel
   {
       public PropertiesPageRTCPage1_P()
       {
           InitializeComponent();

           // Set after InitializeComponent, identifying this page to the PropertiesPageNoModel
           // base.
           PageNo = 1;
       }

       async void BtnClicked_Intensity(object sender, EventArgs e)
       {
           // The as cast yields null when the sender is not a Button, and that null is then handed
           // to the popup unchanged.
           var _button = sender as Button;

           // Being async void, any exception thrown by PushAsync cannot be awaited or caught by
           // the event source.
           await PopupNavigation.Instance.PushAsync(new SliderPopup(_button, "Intensity (%)", 100));
       }

       async void BtnClicked_Minutes(object sender, EventArgs e)
       {
            var _button = sender as Button;
           
            await PopupNavigation.Instance.PushAsync(new SliderPopup(_button, "Minutes", 255));
       }

       async void BtnClicked_Seconds(object sender, EventArgs e)
       {
           var _button = sender as Button;

           await PopupNavigation.Instance.PushAsync(new SliderPopup(_button, "Seconds", 255));
       }

       async void BtnClicked_TimeHours(object sender, EventArgs e)
       {
           var _button = sender as Button;

           // The time-of-day handlers pass 23, 59 and 59, while the Minutes and Seconds handlers
           // above pass 255.
           await PopupNavigation.Instance.PushAsync(new SliderPopup(_button, "(Hours)", 23));
       }

       async void BtnClicked_TimeMinutes(object sender, EventArgs e)
       {
           var _button = sender as Button;

           await PopupNavigation.Instance.PushAsync(new SliderPopup(_button, "(Minutes)", 59));
       }

       async void BtnClicked_TimeSeconds(object sender, EventArgs e)
       {
           var _button = sender as Button;

           await PopupNavigation.Instance.PushAsync(new SliderPopup(_button, "(Seconds)", 59));
       }
   }
}
