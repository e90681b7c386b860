using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using garteNex.Enums;
using garteNex.Managers;
using garteNex.Models;
using garteNex.PropertiesPageViewModels;
using garteNex.UIObjects;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using static garteNex.Tests.AppSession;

namespace garteNex.Tests
{
    /// <summary>The properties popups of the whiteboard's devices (J13, J30-J40), against the driver stand-ins.</summary>
    public class J30PropertiesTests
    {
        /// <summary>The driver page of driver i, read from the driver (J9), its progress popup closed.</summary>
        internal static DriverOptionPage OpenDriver(int i)
        {
            MainPage page = J02MainPageTests.Discovered();
            Driver driver = J02MainPageTests.Found(i);
            J02MainPageTests.TapGesture(Find<Frame>(page, f => f.BindingContext == driver && f.GestureRecognizers.Count > 0));
            Assert.True(WaitFor(() => page.Navigation.NavigationStack.LastOrDefault() is DriverOptionPage));
            DriverOptionPage driverPage = (DriverOptionPage)Ui(() => page.Navigation.NavigationStack.Last());
            Assert.True(WaitFor(() => TopPopup == null && Vm(driverPage).WhiteBoardBtnList[0].Title != null, 20), "driver page still reading: " + TopPopup);
            return driverPage;
        }

        static ViewModels.DriverOptionPageViewModel Vm(DriverOptionPage page) => (ViewModels.DriverOptionPageViewModel)page.BindingContext;

        /// <summary>Opens the side menu's section and drags its item onto the board with the pan gesture, as a finger does.</summary>
        internal static WhiteBoardBtn Place(DriverOptionPage page, string title, DropDownType kind, double x = 300, double y = 10)
        {
            Grid item = Find<Grid>(page, g => g.BindingContext is SideMenuDevice d && d.deviceTitle == title && d.type == kind && g.GestureRecognizers.OfType<PanGestureRecognizer>().Any());
            Assert.NotNull(item);
            if (!Ui(() => item.IsVisible))
            {
                J02MainPageTests.TapGesture(Find<View>(page, v => v.BindingContext is SideMenuObject o && o.downType == kind && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()));
                Assert.True(WaitFor(() => item.IsVisible && item.Width > 0), Ui(() => item.IsVisible + " " + item.Bounds + " " + ((SideMenuDevice)item.BindingContext).visibility + " " + Vm(page).CurrentSideMenu.First(o => o.downType == kind).rowHeight));
            }
            int before = Ui(() => Vm(page).WhiteBoardBtns.Count);
            Ui(() =>
            {
                // A finger's drag: many Running updates with growing totals.
                IPanGestureController pan = item.GestureRecognizers.OfType<PanGestureRecognizer>().First();
                pan.SendPanStarted(item, 1);
                for (int step = 1; step <= 10; step++)
                    pan.SendPan(item, x * step / 10, y * step / 10, 1);
                pan.SendPanCompleted(item, 1);
            });
            Assert.True(WaitFor(() => Vm(page).WhiteBoardBtns.Count == before + 1));
            return Ui(() => Vm(page).WhiteBoardBtns.Last());
        }

        /// <summary>Taps the device on the board (J13) and returns its properties popup.</summary>
        internal static PropertiesPage Open(DriverOptionPage page, WhiteBoardBtn device)
        {
            View view = Find<View>(page, v => v.BindingContext == device && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
            Assert.NotNull(view);
            J02MainPageTests.TapGesture(view);
            return WaitForPopup<PropertiesPage>();
        }

        static PropertiesPageViewModel Panel(PropertiesPage props) => (PropertiesPageViewModel)Ui(() => props.BindingContext);

        /// <summary>The entry in the row of the label with this text (the panels' grids of label, slider, entry).</summary>
        internal static Entry EntryOf(Element root, string label)
        {
            Label l = Find<Label>(root, x => x.Text == label);
            Assert.NotNull(l);
            return Ui(() => ((Layout<View>)l.Parent).Children.OfType<Entry>().First(e => Grid.GetRow(e) == Grid.GetRow(l)));
        }

        internal static void Type(Entry entry, string text) => Ui(() => entry.Text = text);

        internal static string Read(Entry entry) => Ui(() => entry.Text);

        /// <summary>Taps Save or Cancel and waits until the popup has closed.</summary>
        internal static void Close(PropertiesPage props, string button)
        {
            TapText(props, button);
            Assert.True(WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(props)));
        }

        internal static string Query(int driver, string text)
        {
            using UdpClient udp = new UdpClient();
            udp.Client.ReceiveTimeout = 3000;
            udp.Send(Encoding.ASCII.GetBytes(text), new IPEndPoint(IPAddress.Parse(J02MainPageTests.Ips[driver]), 6455));
            IPEndPoint from = null;
            return Encoding.ASCII.GetString(udp.Receive(ref from));
        }

        [Fact]
        public void J30SaveKeepsTheValuesCancelDoesNot()
        {
            DriverOptionPage page = OpenDriver(0);
            WhiteBoardBtn dlh = Place(page, "Day Light Harvesting", DropDownType.policy);
            PropertiesPage props = Open(page, dlh);
            Type(EntryOf(props, "Dim Up Rate (%)"), "40");
            Type(EntryOf(props, "Treshold Level (%)"), "25");
            Close(props, "Save");
            Assert.Equal(Color.Green, Ui(() => dlh.confirmationClr));

            props = Open(page, dlh);
            Assert.Equal("40", Read(EntryOf(props, "Dim Up Rate (%)")));
            Type(EntryOf(props, "Dim Up Rate (%)"), "70");
            Close(props, "Cancel");

            props = Open(page, dlh);
            Assert.Equal("40", Read(EntryOf(props, "Dim Up Rate (%)")));
            Assert.Equal("25", Read(EntryOf(props, "Treshold Level (%)")));
            Close(props, "Cancel");
        }

        [Fact]
        public void J31DefaultsResetsThePolicy()
        {
            DriverOptionPage page = OpenDriver(0);
            WhiteBoardBtn dlh = Place(page, "Day Light Harvesting", DropDownType.policy);
            PropertiesPage props = Open(page, dlh);
            Type(EntryOf(props, "Dim Up Rate (%)"), "40");
            TapText(props, "Defaults");
            Assert.Equal("100", Read(EntryOf(props, "Dim Up Rate (%)")));
            Assert.Equal("400", Read(EntryOf(props, "Target Lux")));
            Assert.Equal("10", Read(EntryOf(props, "Treshold Level (%)")));
            Close(props, "Save");
            Assert.Equal(100, Ui(() => ((DayLightPropertiesModel)dlh.properties).dimUp));
        }
    }
}
