/*
 * Content view whose XAML is compiled at build time and bound to a new OnOffViewModel of its own.
 */
using garteNex.SendingViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.SendingViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnOffView : ContentView
    {
        public OnOffView()
        {
            InitializeComponent();
            OnOffViewModel onOffViewModel = new OnOffViewModel();
            // Controls built by InitializeComponent inherit this as their binding source unless
            // they set their own.
            this.BindingContext = onOffViewModel;
        }
    }
}
