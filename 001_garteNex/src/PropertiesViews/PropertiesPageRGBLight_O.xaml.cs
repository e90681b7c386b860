/*
 * A Xamarin.Forms content view whose contents come from its compiled XAML; the code adds no logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

using garteNex.ViewModels;
using garteNex.Models;

namespace garteNex.PropertiesViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PropertiesPageRGBLight_O : ContentView
	{
		public PropertiesPageRGBLight_O ()
		{
			// Builds the XAML-defined controls, so named elements exist only after this call.
			InitializeComponent ();
		}
	}
}
