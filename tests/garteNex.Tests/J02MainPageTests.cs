using System;
using System.Linq;
using garteNex.Managers;
using garteNex.ViewModels;
using garteNex.Views;
using Xamarin.Forms;
using Xunit;
using static garteNex.Tests.AppSession;

namespace garteNex.Tests
{
    /// <summary>The main page's jobs against the three driver stand-ins of tests/run.sh.</summary>
    public class J02MainPageTests
    {
        /// <summary>
        /// Both variables must be set; entry i of each list describes the same driver.
        /// </summary>
        public static readonly string[] Ips = Environment.GetEnvironmentVariable("GARTENEX_DRIVER_IPS").Split(',');
        public static readonly string[] Labels = Environment.GetEnvironmentVariable("GARTENEX_DRIVER_LABELS").Split(',');

        static MainPageViewModel Vm => (MainPageViewModel)Ui(() => MainPage.GetInstance().BindingContext);

        /// <summary>
        /// Null until the search has listed a driver whose address text equals Ips[i].
        /// </summary>
        internal static Driver Found(int i) => Ui(() => Vm.driverUIs.FirstOrDefault(d => d.IP.ToString() == Ips[i]));

        /// <summary>The main page after the search has found the three drivers with label and firmware.</summary>
        internal static MainPage Discovered()
        {
            MainPage page = Home();
            // While driver i is missing, Found(i)?. gives null and no match, so FirmwareVersion is
            // read only on a found driver.
            Assert.True(WaitFor(() => Enumerable.Range(0, 3).All(i => Found(i)?.DriverLabel == Labels[i] && Found(i).FirmwareVersion != null), 20));
            return page;
        }

        internal static void TapGesture(View view)
        {
            Ui(() =>
            {
                // Runs each tap recognizer's Command with its CommandParameter, as a tap would;
                // Tapped handlers are not raised.
                foreach (TapGestureRecognizer tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    tap.Command.Execute(tap.CommandParameter);
            });
        }

        /// <summary>
        /// Views in the card share its driver as binding context, so the card is the frame carrying
        /// gesture recognizers.
        /// </summary>
        static Frame Card(MainPage page, Driver driver) => Find<Frame>(page, f => f.BindingContext == driver && f.GestureRecognizers.Count > 0);

        static void OpenMenuItem(string item)
        {
            // The menu button, found by its icon text.
            TapText(MainPage.GetInstance(), "\uf0c9");
            ExtraMenuPopup menu = WaitForPopup<ExtraMenuPopup>();
            // A menu entry is chosen by setting the list's SelectedItem to the entry's text.
            Ui(() => Find<ListView>(menu, l => true).SelectedItem = item);
        }

        [Fact]
        public void J02DiscoverShowsCards()
        {
            MainPage page = Discovered();
            Assert.True(WaitFor(() => Vm.DriverSearchLabel == "Search Complete!"));
            Assert.Equal(new[] { "Force 12", "Thor 16", "Force 12" }, Enumerable.Range(0, 3).Select(i => Found(i).name));
            Assert.Equal("7.10", Found(2).FirmwareVersion);
            Assert.NotNull(Find<Label>(page, l => l.Text == Labels[1]));
        }

        [Fact]
        public void J03RescanFromTheMenuKeepsOneCardEach()
        {
            Discovered();
            for (int round = 0; round < 2; round++)
            {
                OpenMenuItem("Scan Network");
                Assert.True(WaitFor(() => !(TopPopup is ExtraMenuPopup)));
            }
            Assert.True(WaitFor(() => Vm.DriverSearchLabel == "Search Complete!", 20));
            // Two rescans still leave one entry per driver.
            Assert.Equal(3, Ui(() => Vm.driverUIs.Count));
        }

        [Fact]
        public void J04BulbTogglesTheStaticEffect()
        {
            MainPage page = Discovered();
            Driver driver = Found(0);
            bool before = driver.Toggled;
            Button bulb = Find<Button>(page, b => b.Text == "\uf0eb" && b.BindingContext == driver);
            Tap(bulb);
            Assert.True(WaitFor(() => driver.Toggled != before));
            Tap(bulb);
            Assert.True(WaitFor(() => driver.Toggled == before));
        }

        [Fact]
        public void J05OpenDriverChecksFirmware()
        {
            MainPage page = Discovered();
            // Driver 2's card brings a message naming its firmware, 7.10; Home clears it before
            // driver 0's card opens the driver page.
            TapGesture(Card(page, Found(2)));
            DisplayMessagePopup message = WaitForPopup<DisplayMessagePopup>();
            Assert.NotNull(Find<Label>(message, l => l.Text != null && l.Text.Contains("(7.10)")));
            Assert.Equal(garteNex.Enums.DriverType.ConstantVoltage, Found(1).driverType);

            Home();
            TapGesture(Card(page, Found(0)));
            Assert.True(WaitFor(() => page.Navigation.NavigationStack.LastOrDefault() is DriverOptionPage));
        }

        [Fact]
        public void J06ToJ08AboutContactLicence()
        {
            Discovered();
            OpenMenuItem("About garteNex");
            WaitForPopup<AboutUsPopup>();
            Home();
            OpenMenuItem("Contact Us");
            ContactUsPopup contact = WaitForPopup<ContactUsPopup>();
            TapGesture(Find<View>(contact, v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()));
            AnnouncementPopup announcement = WaitForPopup<AnnouncementPopup>();
            Assert.NotNull(Find<Label>(announcement, l => l.Text == "Couldn't find any software to handle Maps"));
            Home();
            OpenMenuItem("Licence");
            WaitForPopup<LicencePopup>();
        }
    }
}
