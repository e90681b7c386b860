using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.PropertiesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPageSingleLight_O : ContentView
    {
        public PropertiesPageSingleLight_O()
        {
            InitializeComponent();
        }
    }
}
