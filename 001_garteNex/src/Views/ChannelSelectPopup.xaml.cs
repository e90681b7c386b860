/*
 * Popup page bound to a view model built from the given output; neither the back button nor a
 * background tap dismisses it.
 */
using garteNex.UIObjects;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChannelSelectPopup : PopupPage
    {
        WhiteBoardBtn SetInput;

        public ChannelSelectPopup(WhiteBoardOutput input)
        {
            InitializeComponent();

            BindingContext = new ViewModels.ChannelSelectPopupViewModel(input);
            this.SetInput = input;
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the popup stays open.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        /// <summary>
        /// Returning false keeps the popup open when the area outside it is tapped.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }
    }
}
