/*
 * Trigger action that resizes an element to 75% of the main display's width and height in
 * device-independent units.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class ChangeSizeTriggerAction : TriggerAction<VisualElement>
    {
      public ChangeSizeTriggerAction()
        {

        }

        protected override void Invoke(VisualElement element)
        {
            // Dividing pixels by density gives device-independent units, e.g. 1920 pixels at
            // density 2 gives 960.
            int screenheight = (int)(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density);
            int screenwidth = (int)(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density);
            // Multiplying before dividing keeps integer precision, e.g. a 1080 unit wide display
            // gives 1080*75/100 = 810.
            element.WidthRequest = ((screenwidth*75)/100);
            element.HeightRequest = (screenheight*75)/100;
        }
    }
}
