/*
 * Shows a popup with the property editor for one whiteboard device, choosing the view from the
 * device's type and binding it to a PropertiesPageViewModel built from the same button. Most types
 * get a single view inside a scroll view in the centre cell of propertyLayout. Wall switches and
 * RTC policies instead get two or three pages stacked in one spot and flipped with arrow buttons
 * or swipes. CreateTwoPageMenu must run before any paging, because beforePage and nextPage read
 * currentPage and the arrow fields it sets. Neither the back button nor a background tap closes
 * the popup.
 */
using garteNex.Enums;
using garteNex.Models;
using garteNex.PropertiesViews;
using garteNex.PropertiesPageViewModels;
using garteNex.UIObjects;
using garteNex.Views;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesPage : PopupPage
    {
        PropertyModel properties;
        ObservableCollection<WhiteBoardBtn> whiteBoard;
        PropertiesPageViewModel ppvm;
        /// <summary>
        /// wsPage1 doubles as the multi-page flag: it is set only for wall switches and RTC
        /// policies, and the constructor and swipe handler test it for null. wsPage3 stays null for
        /// the two-page RTC layout.
        /// </summary>
        PropertiesPageNoModel wsPage1;
        PropertiesPageNoModel wsPage2;
        PropertiesPageNoModel wsPage3;

        Button leftButton;
        Button rightButton;

        /// <summary>
        /// Page now shown in the multi-page layout; beforePage and nextPage move it only after the
        /// old page has faded out.
        /// </summary>
        PropertiesPageNoModel currentPage;
        int maxTemperature_DCCT = 65;
        int minTemperature_DCCT = 27;
        bool v;
        PropertiesPageNoModel dcct;

        ObservableCollection<ConnectedWhiteboardBtns> connectedBtns;

        public PropertiesPage(WhiteBoardBtn whiteboardBtn)
        {
            InitializeComponent();
            ppvm = new PropertiesPageViewModel(whiteboardBtn.deviceTitle, whiteboardBtn);
            // Bindings in the XAML and in the child views resolve against this view model.
            this.BindingContext = ppvm;

            connectedBtns = DriverOptionPage.GetConnectedWhiteboardBtns();

            // Shared holder for single-view types; if the type matches no branch it stays empty
            // but is still added below.
            ScrollView scsv = new ScrollView();
            scsv.HorizontalOptions = LayoutOptions.Center;
            scsv.BackgroundColor = Color.FromHex("#e7e9dc");

            if (whiteboardBtn.deviceType == DeviceType.absence)
            {
                scsv.Content = new PropertiesPageAbsence_P();
            }
            else if (whiteboardBtn.deviceType == DeviceType.presence)
            {
                scsv.Content = new PropertiesPagePresence_P();
            }
            else if (whiteboardBtn.deviceType == DeviceType.dlh)
            {
                scsv.Content = new PropertiesPageDLH_P();
            }
            else if (whiteboardBtn.deviceType == DeviceType.wallSwitch)
            {
                wsPage1 = new PropertiesPageWallSwitchPage1_P();
                wsPage2 = new PropertiesPageWallSwitchPage2_P();
                wsPage3 = new PropertiesPageWallSwitchPage3_P();
                // Three pages; CreateTwoPageMenu places them and the arrows itself, so scsv is
                // never added for this type.
                CreateTwoPageMenu();
            }
            else if (whiteboardBtn.deviceType == DeviceType.rtcPolicy)
            {
                wsPage1 = new PropertiesPageRTCPage1_P();
                wsPage2 = new PropertiesPageRTCPage2_P();
                // Only two pages, so wsPage3 stays null and the right arrow turns off on page 2.
                CreateTwoPageMenu();
            }
            else if (whiteboardBtn.deviceType == DeviceType.occupancy)
            {
                scsv.Content = new PropertiesPageOCC_I();
            }
            else if (whiteboardBtn.deviceType == DeviceType.ambientLight)
            {
                scsv.Content = new PropertiesPageAMB_I();
            }
            else if (whiteboardBtn.deviceType == DeviceType.switchType)
            {
                scsv.Content = new PropertiesPageSwitch_I();
            }
            else if (whiteboardBtn.deviceType == DeviceType.singleColour)
            {
                scsv.Content = new PropertiesPageSingleLight_O();
            }
            else if (whiteboardBtn.deviceType == DeviceType.cctColour)
            {
                scsv.Content = new PropertiesPageCCTLight_O();
            }
            else if (whiteboardBtn.deviceType == DeviceType.cctDynamic)
            {
                // Placed straight into the centre cell without the scroll view and given the view
                // model's dCCTs collection; this is why the check below excludes cctDynamic.
                var dcct = new PropertiesPageDCCT_P(ppvm.dCCTs);
                propertyLayout.Children.Add(dcct, 1, 0);
            }
            else if (whiteboardBtn.deviceType == DeviceType.clock)
            {
                scsv.Content = new PropertiesPageClock_I();
            }

            else if (whiteboardBtn.deviceType == DeviceType.rgbLight)
            {
                // With InputTransparent on and cascading off, the scroll view itself takes no
                // touches while the RGB view inside it still does.
                scsv.CascadeInputTransparent = false;
                scsv.InputTransparent = true;
                scsv.Content = new PropertiesPageRGBLight_O();
            }
            else if (whiteboardBtn.deviceType == DeviceType.rgbCycle)
            {
                scsv.Content = new PropertiesPageCycleRGB_P();
            }

            // Column 1, row 0 is the centre cell; multi-page types and cctDynamic have already
            // filled it.
            if (wsPage1 == null && whiteboardBtn.deviceType != DeviceType.cctDynamic)
            {
                propertyLayout.Children.Add(scsv, 1, 0);
            }
            // Every device type gets the shared button bar in the row below the content.
            propertyLayout.Children.Add(new PropertyPageButtons(), 1, 1);
        }
        /// <summary>
        /// Runs the full constructor first, so ppvm exists before HighLight is called.
        /// </summary>
        public PropertiesPage(WhiteBoardBtn whiteboardBtn, bool highLight) : this(whiteboardBtn)
        {
            if (highLight)
            {
                ppvm.HighLight();
            }
        }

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


        /// <summary>
        /// Called when the popup leaves the screen; clears TimeStartStop on the view model after
        /// the base handling.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ppvm.TimeStartStop = false;
        }


        /// <summary>
        /// Swipes act only in multi-page mode: a right swipe steps back and a left swipe steps
        /// forward, matching the arrows.
        /// </summary>
        private void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            if (wsPage1 != null)
            {
                switch (e.Direction)
                {
                    case SwipeDirection.Right:
                        {
                            beforePage();
                        }
                        break;
                    case SwipeDirection.Left:
                        {
                            nextPage();
                        }
                        break;
                }
            }
        }

        private void RightButton_Clicked(object sender, EventArgs e)
        {
            nextPage();
        }

        private void LeftButton_Clicked(object sender, EventArgs e)
        {
            beforePage();
        }

        /// <summary>
        /// Despite the name, it also handles a third page. All pages share one AbsoluteLayout spot,
        /// so only Opacity, IsEnabled and InputTransparent decide which page the user sees and
        /// touches. The left arrow starts disabled because page 1 comes first.
        /// </summary>
        private void CreateTwoPageMenu()
        {
            leftButton = new Button() { BackgroundColor = Color.FromHex("#33AFAFAF"), HorizontalOptions = LayoutOptions.FillAndExpand, IsEnabled = false, Text = "<", FontSize = Device.GetNamedSize(NamedSize.Header, typeof(Button)) };
            leftButton.Clicked += LeftButton_Clicked;

            rightButton = new Button() { HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.FromHex("#33AFAFAF"), FontSize = Device.GetNamedSize(NamedSize.Header, typeof(Button)), Text = ">" };
            rightButton.Clicked += RightButton_Clicked;

            ScrollView scsv_wsPages = new ScrollView();

            AbsoluteLayout abs = new AbsoluteLayout();

            scsv_wsPages.BackgroundColor = Color.FromHex("#e7e9dc");

            propertyLayout.Children.Add(leftButton, 0, 0);

            abs.Children.Add(wsPage1);
            abs.Children.Add(wsPage2);

            // Added last, page 3 lies on top of the others, so it must be input-transparent or it
            // would catch taps meant for page 1.
            if (wsPage3 != null)
            {
                abs.Children.Add(wsPage3);
                wsPage3.Opacity = 0;
                wsPage3.IsEnabled = false;
                wsPage3.InputTransparent = true;
            }

            currentPage = wsPage1;

            scsv_wsPages.Content = abs;

            scsv_wsPages.VerticalScrollBarVisibility = ScrollBarVisibility.Never;

            propertyLayout.Children.Add(scsv_wsPages, 1, 0);

            propertyLayout.Children.Add(rightButton, 2, 0);

            // Page 2 is hidden the same way as page 3, leaving page 1 as the only visible, enabled
            // page.
            wsPage2.IsEnabled = false;
            wsPage2.InputTransparent = true;
            wsPage2.Opacity = 0;
        }

        /// <summary>
        /// Steps one page back with a 300 ms fade-out of the current page and an 1100 ms fade-in of
        /// the previous one.
        /// </summary>
        private async void beforePage()
        {
            // currentPage is reassigned after the fade-out, before the arrows are re-enabled, so
            // PageNo refers to the page showing. On page 1 there is nothing before it, so the switch does
            // nothing.
            switch (currentPage.PageNo)
            {
                case 2:
                    {
                        // Both arrows are off during the fade-out so a second click cannot start
                        // an overlapping transition; the target page is enabled and takes input
                        // before it becomes visible.
                        leftButton.IsEnabled = false;
                        rightButton.IsEnabled = false;

                        wsPage1.IsEnabled = true;
                        wsPage2.IsEnabled = false;

                        wsPage1.InputTransparent = false;
                        wsPage2.InputTransparent = true;

                        await wsPage2.FadeTo(0, 300, Easing.Linear);

                        currentPage = wsPage1;

                        // Arrows come back before the fade-in finishes, so the user can move on
                        // while page 1 is still appearing; left stays off since page 1 is first.
                        leftButton.IsEnabled = false;
                        rightButton.IsEnabled = true;

                        await wsPage1.FadeTo(1, 1100, Easing.Linear);
                    }
                    break;
                case 3:
                    {
                        // Keeps two-page layouts from touching a null page if PageNo ever reads 3.
                        if (wsPage3 != null)
                        {
                            leftButton.IsEnabled = false;
                            rightButton.IsEnabled = false;

                            wsPage2.IsEnabled = true;
                            wsPage3.IsEnabled = false;

                            wsPage2.InputTransparent = false;
                            wsPage3.InputTransparent = true;

                            await wsPage3.FadeTo(0, 300, Easing.Linear);

                            currentPage = wsPage2;

                            // From page 2 both directions remain available.
                            leftButton.IsEnabled = true;
                            rightButton.IsEnabled = true;

                            await wsPage2.FadeTo(1, 1100, Easing.Linear);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirror of beforePage: fades the current page out over 300 ms, then the next one in over
        /// 1100 ms. On the last page nothing happens, because either no case matches or the wsPage3
        /// check fails.
        /// </summary>
        private async void nextPage()
        {
            switch (currentPage.PageNo)
            {
                case 1:
                    {
                        leftButton.IsEnabled = false;
                        rightButton.IsEnabled = false;

                        wsPage2.IsEnabled = true;
                        wsPage1.IsEnabled = false;

                        wsPage2.InputTransparent = false;
                        wsPage1.InputTransparent = true;

                        await wsPage1.FadeTo(0, 300, Easing.Linear);

                        currentPage = wsPage2;

                        leftButton.IsEnabled = true;
                        // The right arrow stays on only if a third page exists; for the two-page
                        // RTC layout, page 2 is the end.
                        if (wsPage3 != null)
                        {
                            rightButton.IsEnabled = true;
                        }
                        else
                        {
                            rightButton.IsEnabled = false;
                        }

                        await wsPage2.FadeTo(1, 1100, Easing.Linear);
                    }
                    break;
                case 2:
                    {
                        if (wsPage3 != null)
                        {
                            leftButton.IsEnabled = false;
                            rightButton.IsEnabled = false;

                            wsPage3.IsEnabled = true;
                            wsPage2.IsEnabled = false;

                            wsPage3.InputTransparent = false;
                            wsPage2.InputTransparent = true;

                            await wsPage2.FadeTo(0, 300, Easing.Linear);

                            currentPage = wsPage3;

                            leftButton.IsEnabled = true;
                            // Page 3 is the last page, so only the left arrow is re-enabled.
                            rightButton.IsEnabled = false;


                            await wsPage3.FadeTo(1, 1100, Easing.Linear);
                        }
                    }
                    break;
            }
        }
    }
}
