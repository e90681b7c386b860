/*
 * Xamarin.Forms content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using LiteDB;
using Xamarin.Essentials;
using garteNex.Managers;

using garteNex.SendingViewModels;

namespace garteNex.SendingViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CCTStaticView : ContentView
    {
        public CCTStaticView()
        {
            // Builds the XAML-declared children; named elements stay null until this returns.
            InitializeComponent();
        }
    }
}
