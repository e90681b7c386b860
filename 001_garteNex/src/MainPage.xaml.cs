/*
 * Provides a single shared main page, created on first call to GetInstance, whose constructor
 * wires up its view model and driver list. Each time the page appears it shows a warning popup,
 * but only the first time for that page instance. The static size fields are refreshed on every
 * layout pass, and a static helper converts a view's position to page coordinates.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Xamarin.Forms;
using garteNex.ViewModels;
using garteNex.UIObjects;
using Rg.Plugins.Popup.Services;
using garteNex.Views;

namespace garteNex
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        private static MainPage instance;
        private DriverList driverUIs;

        public static MainPage GetInstance()
        {
            if (instance == null)
            {
                instance = new MainPage();
            }
            return instance;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            MainPageViewModel vm = BindingContext as MainPageViewModel;
            WarnUser(vm);

            

        }


        /// <summary>
        /// Adds each ancestor's X and Y until it reaches the element whose parent is the App. For
        /// example, a view at X=10 inside a layout at X=20 that sits directly under the App gives x
        /// = 10 + 20 = 30.
        /// </summary>
        public static (double, double) GetScreenCoordinates(VisualElement view)
        {
            double x = view.X;
            double y = view.Y;

            if (view.Parent.GetType() != typeof(App))
            {
                VisualElement tmp_view = (VisualElement)view.Parent;

                while (tmp_view != null)
                {
                    x += tmp_view.X;
                    y += tmp_view.Y;

                    if (tmp_view.Parent.GetType() == typeof(App))
                    {
                        tmp_view = null;
                    }
                    else
                    {
                        tmp_view = (VisualElement)tmp_view.Parent;
                    }
                }
            }

            return (x, y);
        }

        public static (double, double) GetScreenSize()
        {

            // The tuple is ordered height first, then width.
            return (_height, _width);
        }

        private static double _width;
        private static double _height;
        private bool warned;

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Reads Width and Height, which hold the page's allocated size by this point, so the
            // static values follow every resize.
            _width = this.Width;
            _height = this.Height;
        }

        private MainPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Stores the instance here as well as in GetInstance.
            instance = this;
            MainPageViewModel vm = new MainPageViewModel(this);
            BindingContext = vm;
            driverUIs = DriverList.GetDriverUIs();
        }

        public static Assembly Assembly => typeof(App).GetTypeInfo().Assembly;

        public void NavigateTo(ContentPage Page)
        {
            Navigation.PushAsync(Page);
        }


        private async void WarnUser(MainPageViewModel vm)
        {
            // The flag is set only after the popup push completes.
            if (!warned)
            {
                await PopupNavigation.Instance.PushAsync(new FirstPageWarning(vm), true);
                warned = true;
            }

        }

        public void PushUp()
        {
            Navigation.PopAsync();
        }

    }
}
