/*
 * Empty view model that adds nothing to BaseViewModel.
 */
using garteNex.Managers;

namespace garteNex.ViewModels
{
    public class ScanNetworkPopupViewModel : BaseViewModel
    {
        public ScanNetworkPopupViewModel()
        {
        }


    }


}
