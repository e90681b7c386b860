using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChangeCurrentPopup : PopupPage
	{
		garteNex.PropertiesPageViewModels.PropertiesPageViewModel propertiesPageViewModel;
		public ChangeCurrentPopup (garteNex.PropertiesPageViewModels.PropertiesPageViewModel propertiesPageViewModel)
		{
			// InitializeComponent creates the ChangeCurrentPopupViewModel declared in the XAML, so
			// BindingContext is only available after this call.
			InitializeComponent ();
			this.propertiesPageViewModel = propertiesPageViewModel;
			var context = this.BindingContext as garteNex.ViewModels.ChangeCurrentPopupViewModel;
			// The view model must receive the properties page view model before Initialize runs.
			context.propertiesPageViewModel = propertiesPageViewModel;
			context.Initialize ();
		}

		/// <summary>
		/// Keeps the popup open on back; only Set or Cancel close it.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			// Return true if you don't want to close this popup page when a back button is pressed
			return true;
		}

		// Invoked when background is clicked
		protected override bool OnBackgroundClicked()
		{
			// Return false if you don't want to close this popup page when a background of the popup page is clicked
			return false;
		}
	}
}
