/*
 * Code-behind for a ContentPage whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Resources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UIStyles : ContentPage
	{
		public UIStyles ()
		{
			// Builds the page's content from that XAML markup.
			InitializeComponent ();
		}
    }
}
