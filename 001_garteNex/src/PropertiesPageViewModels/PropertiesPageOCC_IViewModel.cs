/*
 * View model for an OCC_I properties page. It takes the ArtNetManager instance when constructed
 * and creates a new `IdentifyCommand` object on every read of the property.
 */
using garteNex.Managers;
using garteNex.ViewModels;

using Xamarin.Forms;

namespace garteNex.PropertiesPageViewModels
{
    public class PropertiesPageOCC_IViewModel : BaseViewModel
    {
        private ArtNetManager artnetManager;

        public PropertiesPageOCC_IViewModel()
        {
            artnetManager = ArtNetManager.GetInstance();
        }

        public Command IdentifyCommand
        {
            get
            {
                return new Command((sender) =>
                {
                    return;
                });
            }
        }
    }
}
