/*
 * Drives the device properties popups end to end. Each test opens a driver page, places or
 * quick-creates a device on its board, opens that device's PropertiesPage, and works its entries,
 * sliders, pickers and sub-popups through their gesture and control interfaces, as taps would.
 * Results are checked in the view models and on the driver side. The driver side is read by
 * sending ASCII UDP queries to port 6455 at the driver's address and by counting lines in the
 * driver's log file. The helpers are meant to chain: OpenDriver, then Place, then Open, then Close
 * or Message. Most of them wait for their popup to appear on or leave the popup stack before they
 * return. Several tests first write driver parameters with Query, so the page reads them when it
 * opens.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using garteNex.Converters;
using garteNex.Enums;
using garteNex.Managers;
using garteNex.Models;
using garteNex.PropertiesPageViewModels;
using garteNex.PropertiesViews;
using garteNex.UIObjects;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using static garteNex.Tests.AppSession;

namespace garteNex.Tests
{
    /// <summary>The properties popups of the whiteboard's devices, against the driver stand-ins.</summary>
    public class J30PropertiesTests
    {
        /// <summary>The driver page of driver i, read from the driver, its progress popup closed.</summary>
        internal static DriverOptionPage OpenDriver(int i)
        {
            // Discovery hands back the main page and driver i. The tap goes to the frame bound to
            // that driver that carries a gesture recognizer, since other frames may share the same
            // binding context.
            MainPage page = J02MainPageTests.Discovered();
            Driver driver = J02MainPageTests.Found(i);
            J02MainPageTests.TapGesture(Find<Frame>(page, f => f.BindingContext == driver && f.GestureRecognizers.Count > 0));
            // The driver page is pushed onto the navigation stack. Waiting until it is last keeps
            // the cast below from taking a page that isn't there yet.
            Assert.True(WaitFor(() => page.Navigation.NavigationStack.LastOrDefault() is DriverOptionPage));
            DriverOptionPage driverPage = (DriverOptionPage)Ui(() => page.Navigation.NavigationStack.Last());
            // The page reads the driver behind a progress popup. Reading counts as done once
            // nothing is on top and the first board button has a Title. The limit of 20 is passed
            // for this longer read, and the message names the popup still showing.
            Assert.True(WaitFor(() => TopPopup == null && Vm(driverPage).WhiteBoardBtnList[0].Title != null, 20), "driver page still reading: " + TopPopup);
            return driverPage;
        }

        /// <summary>
        /// The page's binding context is cast to its view model, so this throws if the page is
        /// bound to anything else.
        /// </summary>
        static ViewModels.DriverOptionPageViewModel Vm(DriverOptionPage page) => (ViewModels.DriverOptionPageViewModel)page.BindingContext;

        /// <summary>Opens the side menu's section and drags its item onto the board with the pan gesture, as a finger does.</summary>
        internal static WhiteBoardBtn Place(DriverOptionPage page, string title, DropDownType kind, double x = 300, double y = 10)
        {
            // The draggable item is the Grid bound to a SideMenuDevice with this title and type
            // that carries a pan recognizer. The type matters because one title can sit in several
            // sections, as "Wall Switch" does for input and policy.
            Grid item = Find<Grid>(page, g => g.BindingContext is SideMenuDevice d && d.deviceTitle == title && d.type == kind && g.GestureRecognizers.OfType<PanGestureRecognizer>().Any());
            Assert.NotNull(item);
            // A disabled item can't be dropped, so the test fails here rather than at the count
            // wait below.
            Assert.NotEqual(SideMenuState.Disabled, Ui(() => ((SideMenuDevice)item.BindingContext).StateInMenu));
            // Items of a closed section are hidden. The header to tap is the view bound to that
            // type's SideMenuObject that has a tap recognizer.
            if (!Ui(() => item.IsVisible))
            {
                View header = Find<View>(page, v => v.BindingContext is SideMenuObject o && o.downType == kind && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
                J02MainPageTests.TapGesture(header);
                // The section opens in small steps until every item shows.
                Assert.True(WaitFor(() => ((SideMenuObject)header.BindingContext).device.All(d => d.visibility) && item.IsVisible && item.Width > 0));
                System.Threading.Thread.Sleep(100);
            }
            // The board's device count before the drop, so the wait below can require exactly one
            // more.
            int before = Ui(() => Vm(page).WhiteBoardBtns.Count);
            Ui(() =>
            {
                // A finger's drag: many Running updates with growing totals.
                IPanGestureController pan = item.GestureRecognizers.OfType<PanGestureRecognizer>().First();
                // Gesture id 1 is used for start, every update and completion, so they read as one
                // drag.
                pan.SendPanStarted(item, 1);
                // Each update carries the running total, not a delta. With the defaults x=300 and
                // y=10, the totals run (30,1), (60,2) and so on up to (300,10).
                for (int step = 1; step <= 10; step++)
                    pan.SendPan(item, x * step / 10, y * step / 10, 1);
                // The device is added only after completion, hence the count wait that follows.
                pan.SendPanCompleted(item, 1);
            });
            // On failure the message shows the item's width and TranslationX, the counts before
            // and now, each board's device count with * on the current board, the top popup and
            // the item's visibility.
            Assert.True(WaitFor(() => Vm(page).WhiteBoardBtns.Count == before + 1), Ui(() => "DIAG w=" + item.Width + " tx=" + item.TranslationX + " before=" + before + " now=" + Vm(page).WhiteBoardBtns.Count + " boards=" + string.Join("/", Vm(page).WhiteBoardBtnList.Select(b => b.whiteBoard.Count + (b.whiteBoard == Vm(page).WhiteBoardBtns ? "*" : ""))) + " top=" + TopPopup + " vis=" + item.IsVisible));
            // The new device is taken as the last one in the current board's list.
            return Ui(() => Vm(page).WhiteBoardBtns.Last());
        }

        /// <summary>Taps the device on the board and returns its properties popup.</summary>
        internal static PropertiesPage Open(DriverOptionPage page, WhiteBoardBtn device)
        {
            // The device's view on the board is the view bound to that WhiteBoardBtn that carries
            // a tap recognizer.
            View view = Find<View>(page, v => v.BindingContext == device && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
            Assert.NotNull(view);
            J02MainPageTests.TapGesture(view);
            return WaitForPopup<PropertiesPage>();
        }

        static PropertiesPageViewModel Panel(PropertiesPage props) => (PropertiesPageViewModel)Ui(() => props.BindingContext);

        /// <summary>The view of type T in the row of the nth label with this text (the panels' grids of label, entry, slider button).</summary>
        internal static T Row<T>(Element root, string label, int nth = 0) where T : View
        {
            return Ui(() =>
            {
                // nth chooses among labels with the same text. "Step Size (%)" and "Minute" are
                // both read with nth 1 in J40.
                Label l = Descendants(root).OfType<Label>().Where(x => x.Text == label).ElementAt(nth);
                // The label's parent is taken as the row layout. The first child of type T in the
                // label's Grid row is returned, and First throws when there is none.
                return ((Layout<View>)l.Parent).Children.OfType<T>().First(e => Grid.GetRow(e) == Grid.GetRow(l));
            });
        }

        /// <summary>
        /// An Entry found the same way as in Row, by the label's text and its Grid row.
        /// </summary>
        internal static Entry EntryOf(Element root, string label, int nth = 0) => Row<Entry>(root, label, nth);

        /// <summary>Taps the row's slider button and picks the value in the SliderPopup.</summary>
        internal static void PickInSlider(Element root, string label, int value, int nth = 0)
        {
            // The Button in the label's row opens the SliderPopup.
            Tap(Ui(() => Row<Button>(root, label, nth)));
            SliderPopup popup = WaitForPopup<SliderPopup>();
            // The popup's first Slider; the predicate accepts any slider.
            Slider slider = Find<Slider>(popup, x => true);
            Ui(() =>
            {
                // The value is set first, then a drag end is sent as if a finger lifted. The wait
                // below expects the popup to close after that.
                slider.Value = value;
                ((ISliderController)slider).SendDragCompleted();
            });
            Assert.True(WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(popup)));
        }

        /// <summary>Taps the page arrow ">" and waits until the next page has faded in.</summary>
        static void NextPage(PropertiesPage props, View next)
        {
            // The arrow is tapped by its text, then the helper waits on the page view passed in.
            TapText(props, ">");
            // The next page counts as shown only once it is enabled and at full opacity, that is,
            // once its fade has finished.
            Assert.True(WaitFor(() => next.IsEnabled && next.Opacity == 1, 5));
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Setting Text goes through the entry's bindings the way typed text does.
        /// </summary>
        internal static void Type(Entry entry, string text) => Ui(() => entry.Text = text);

        internal static string Read(Entry entry) => Ui(() => entry.Text);

        /// <summary>Taps Save or Cancel and waits until the popup has closed.</summary>
        internal static void Close(PropertiesPage props, string button)
        {
            // Waiting for the popup to leave the stack keeps a later Open from finding the closing
            // popup instead of the new one.
            TapText(props, button);
            Assert.True(WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(props)));
        }

        /// <summary>Taps the tappable frame beside the label with this text.</summary>
        internal static void TapBeside(Element root, string label)
        {
            // A label is matched on Text, or on FormattedText's string when Text is null.
            Label l = Find<Label>(root, x => (x.Text ?? x.FormattedText?.ToString()) == label);
            Assert.NotNull(l);
            // The first tappable child of the label's parent layout is tapped. First throws if
            // that layout has none.
            J02MainPageTests.TapGesture(Ui(() => ((Layout<View>)l.Parent).Children.First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any())));
        }

        /// <summary>Closes the message popup with its Ok and returns its text.</summary>
        internal static string Message()
        {
            DisplayMessagePopup message = WaitForPopup<DisplayMessagePopup>();
            // The text is read from the view model before Ok is tapped, while the popup is still
            // there.
            string text = Ui(() => ((ViewModels.DisplayMessagePopupViewModel)message.BindingContext).Message);
            TapText(message, "Ok");
            Assert.True(WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(message)));
            return text;
        }

        /// <summary>Picks these outputs in the channel grid and taps Ok.</summary>
        internal static void PickChannels(params int[] channels)
        {
            ChannelSelectPopup select = WaitForPopup<ChannelSelectPopup>();
            // Each channel's frame is tapped once, in the order given. J33 and J35 show that the
            // first pick becomes Channel1 and the second Channel2.
            foreach (int channel in channels)
                J02MainPageTests.TapGesture(Find<Frame>(select, f => f.BindingContext is ChannelDescr c && c.ChannelNo == channel && f.GestureRecognizers.Count > 0));
            // Ok applies the picks. The wait makes sure the grid has gone before the caller reads
            // the device's channels.
            TapText(select, "Ok");
            Assert.True(WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(select)));
        }

        /// <summary>The output's level as the driver stand-in holds it.</summary>
        internal static int Level(int driver, int channel) => Convert.FromHexString(Query(driver, "DMX"))[channel - 1];

        /// <summary>
        /// Log files are numbered from 1, so driver 0 writes driver1.log. Path.Combine throws if
        /// GARTENEX_DRIVER_LOGS is not set.
        /// </summary>
        internal static string DriverLog(int driver) => System.IO.File.ReadAllText(System.IO.Path.Combine(Environment.GetEnvironmentVariable("GARTENEX_DRIVER_LOGS"), "driver" + (driver + 1) + ".log"));

        /// <summary>
        /// The pattern is a regular expression. In "level=25\\b" the word boundary keeps
        /// "level=254" from counting as a match.
        /// </summary>
        static int Count(string text, string pattern) => System.Text.RegularExpressions.Regex.Matches(text, pattern).Count;

        internal static string Query(int driver, string text)
        {
            using UdpClient udp = new UdpClient();
            // Receive throws a SocketException after 3000 ms with no reply, which fails the
            // calling test.
            udp.Client.ReceiveTimeout = 3000;
            udp.Send(Encoding.ASCII.GetBytes(text), new IPEndPoint(IPAddress.Parse(J02MainPageTests.Ips[driver]), 6455));
            IPEndPoint from = null;
            // The first datagram from any sender is taken as the answer; `from` only receives its
            // address.
            return Encoding.ASCII.GetString(udp.Receive(ref from));
        }

        /// <summary>
        /// A saved value survives a reopen, and a value typed and then cancelled does not.
        /// </summary>
        [Fact]
        public void J30SaveKeepsTheValuesCancelDoesNot()
        {
            DriverOptionPage page = OpenDriver(0);
            WhiteBoardBtn dlh = Place(page, "Day Light Harvesting", DropDownType.policy);
            PropertiesPage props = Open(page, dlh);
            Type(EntryOf(props, "Dim Up Rate (%)"), "40");
            Type(EntryOf(props, "Treshold Level (%)"), "25");
            Close(props, "Save");
            // Save marks the device's confirmation colour green.
            Assert.Equal(Color.Green, Ui(() => dlh.confirmationClr));

            props = Open(page, dlh);
            Assert.Equal("40", Read(EntryOf(props, "Dim Up Rate (%)")));
            Type(EntryOf(props, "Dim Up Rate (%)"), "70");
            // Cancel drops the 70, so the next opening shows 40 again.
            Close(props, "Cancel");

            props = Open(page, dlh);
            Assert.Equal("40", Read(EntryOf(props, "Dim Up Rate (%)")));
            Assert.Equal("25", Read(EntryOf(props, "Treshold Level (%)")));
            Close(props, "Cancel");
        }

        /// <summary>
        /// Defaults overwrites the typed 40 with the policy's defaults while the popup is still
        /// open. Save then stores 100.
        /// </summary>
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

        /// <summary>
        /// Identify refuses until an output is picked. Once it is, Identify flashes the output, and
        /// the slider drives its level.
        /// </summary>
        [Fact]
        public void J32SingleLightIdentifyAndLevel()
        {
            DriverOptionPage page = OpenDriver(0);
            WhiteBoardBtn light = Place(page, "S.Colour Light", DropDownType.output);
            PropertiesPage props = Open(page, light);
            TapText(props, "Identify");
            Assert.StartsWith("Invalid output channels", Message());

            // The message's Ok closes every popup: open the light again.
            Assert.True(WaitFor(() => TopPopup == null, 5));
            props = Open(page, light);
            TapBeside(props, "Output Channel");
            PickChannels(5);
            // After the pick, the panel shows the chosen output's number as a label.
            Assert.NotNull(Find<Label>(props, l => l.Text == "5"));
            // The count is taken before Identify, so lines left by earlier runs in the same log
            // don't satisfy the wait.
            int flashes = Count(DriverLog(0), "DMX ch=5 level=25\\b");
            TapText(props, "Identify");
            // 100 % and 10 % three times each, as DMX 254 and 25.
            Assert.True(WaitFor(() => Count(DriverLog(0), "DMX ch=5 level=25\\b") >= flashes + 3, 5));
            // This count covers the whole log rather than only new lines, so it only confirms that
            // 254 was sent at least three times.
            Assert.True(Count(DriverLog(0), "DMX ch=5 level=254") >= 3);

            // 60 on the slider is expected as 153 on the driver, that is, 60 % of 255.
            Ui(() => Find<Slider>(props, x => true).Value = 60);
            Assert.True(WaitFor(() => Level(0, 5) == 153, 5), "level " + Level(0, 5));
            Close(props, "Save");
        }

        /// <summary>
        /// index counts the sliders in visual-tree order, so each caller's index depends on the
        /// panel's layout.
        /// </summary>
        static void Slide(Element root, int index, double value) => Ui(() => Descendants(root).OfType<Slider>().ElementAt(index).Value = value);

        [Fact]
        public void J33CctLightDrivesTwoOutputs()
        {
            // A CCT light splits its intensity between a warm and a cool output in proportion to
            // where the selected temperature lies in the range.
            DriverOptionPage page = OpenDriver(0);
            WhiteBoardBtn light = Place(page, "CCT Light", DropDownType.output);
            PropertiesPage props = Open(page, light);
            TapBeside(props, "Warm - Channel");
            // 7 is picked first and becomes warm, 8 becomes cool, as the last assertion confirms.
            PickChannels(7, 8);
            // Sliders: warm, cool, selected temperature, intensity. Selected 5000 K between 2700 K and 6500 K.
            Slide(props, 3, 100);
            // 5000 K lies (5000 − 2700) / (6500 − 2700) ≈ 0.605 of the way to cool. At full
            // intensity that gives about 154 cool and 101 warm.
            Assert.True(WaitFor(() => Level(0, 7) == 101 && Level(0, 8) == 154, 5), Level(0, 7) + " " + Level(0, 8));
            Slide(props, 2, 65);
            // A selected value of 65 sits at the top of the range, so everything goes to cool:
            // warm 0, cool 255.
            Assert.True(WaitFor(() => Level(0, 7) == 0 && Level(0, 8) == 255, 5));
            Slide(props, 0, 40);
            Slide(props, 1, 60);
            Slide(props, 2, 50);
            Slide(props, 3, 50);
            // The range becomes 40 to 60 with 50 selected, halfway, at half intensity. Each share
            // is about 63.75 of 255, expected as 64 warm and 63 cool.
            Assert.True(WaitFor(() => Level(0, 7) == 64 && Level(0, 8) == 63, 5), Level(0, 7) + " " + Level(0, 8));

            TapText(props, "Set");
            // Set stores the range and selection on the current board's CCTValue, in the sliders'
            // own units.
            CCTValues range = Ui(() => ViewModels.DriverOptionPageViewModel.GetCurrentBoard().CCTValue);
            Assert.Equal((40, 60, 50), (range.minTemp, range.maxTemp, range.selTemp));
            Close(props, "Save");
            // The saved channels keep the pick order: warm 7 in Channel1, cool 8 in Channel2.
            Assert.Equal((7, 8), Ui(() => (((WhiteBoardOutput)light).Channel1, ((WhiteBoardOutput)light).Channel2)));
        }

        [Fact]
        public void J34RgbLightWheelAndSliders()
        {
            DriverOptionPage page = OpenDriver(0);
            WhiteBoardBtn light = Place(page, "RGB Light", DropDownType.output);
            PropertiesPage props = Open(page, light);
            TapBeside(props, "Red");
            // Outputs 1, 2 and 3 become red, green and blue in pick order.
            PickChannels(1, 2, 3);
            // The vertical sliders in VSContent: red, green, blue, intensity.
            Assert.Equal(4, Ui(() => Descendants(props).OfType<VSContent>().Count()));
            // Intensity goes to 255 first, so the colour sliders reach the driver unscaled as 200,
            // 100 and 50.
            Slide(props, 3, 255);
            Slide(props, 0, 200);
            Slide(props, 1, 100);
            Slide(props, 2, 50);
            Assert.True(WaitFor(() => Level(0, 1) == 200 && Level(0, 2) == 100 && Level(0, 3) == 50, 5), Level(0, 1) + " " + Level(0, 2) + " " + Level(0, 3));

            UIObjects.ColourWheel wheel = Find<UIObjects.ColourWheel>(props, w => true);
            float size = Ui(() => (float)Math.Min(wheel.Width, wheel.Height));
            // A press at 80 % of the width and 50 % of the height of the wheel's smaller side
            // lands right of the centre on a square wheel.
            Ui(() => wheel.OnTouch(new SkiaSharp.Views.Forms.SKTouchEventArgs(1, SkiaSharp.Views.Forms.SKTouchAction.Pressed, new SkiaSharp.SKPoint(size * 0.8f, size * 0.5f), true)));
            (int r, int g, int b) = Ui(() => (wheel.RedLevel, wheel.GreenLevel, wheel.BlueLevel));
            // The wheel's colour must differ from the slider values, or the wait below could pass
            // without the wheel having changed anything.
            Assert.NotEqual((200, 100, 50), (r, g, b));
            Assert.True(WaitFor(() => Level(0, 1) == r && Level(0, 2) == g && Level(0, 3) == b, 5), r + " " + g + " " + b + " / " + Level(0, 1) + " " + Level(0, 2) + " " + Level(0, 3));
            // The intensity scales all three levels: 153 of 255.
            Slide(props, 3, 153);
            // Integer scaling: 255 × 153 / 255 gives 153, and 200 × 153 / 255 gives 120.
            Assert.True(WaitFor(() => Level(0, 1) == r * 153 / 255 && Level(0, 2) == g * 153 / 255 && Level(0, 3) == b * 153 / 255, 5), Level(0, 1) + " " + Level(0, 2) + " " + Level(0, 3));

            // A new current goes to each of the light's three outputs.
            J02MainPageTests.TapGesture(Find<Frame>(props, f => f.GestureRecognizers.Count > 0 && Descendants(f).OfType<Label>().Any(l => l.Text == "Current")));
            ChangeCurrentPopup current = WaitForPopup<ChangeCurrentPopup>();
            Arrow(current, 2, true);
            // The four digits are sent as four hex digits. 1450, for example, is sent as 05AA,
            // which is the data the log shows.
            string data = int.Parse(Digits(current)).ToString("X4");
            SetAndAnswer(current, "I'm sure!");
            // The driver must log the same value for sub-devices 1, 2 and 3.
            Assert.True(WaitFor(() => new[] { 1, 2, 3 }.All(o => DriverLog(0).Contains("sd=" + o + " pid=0x8170 data=" + data)), 5), data);
            Close(props, "Save");
        }

        /// <summary>
        /// First throws if LightOutputs has no entry for this channel.
        /// </summary>
        internal static ChannelStatus Status(int channel) => Ui(() => StaticInformation.GetInstance2().LightOutputs.First(c => c.ChannelNo == channel).Status);

        /// <summary>
        /// Picking an output marks it in use. A taken output can't be picked for a second light,
        /// and a two-output light changes only when both outputs are picked.
        /// </summary>
        [Fact]
        public void J35ChannelSelectAssignsOutputs()
        {
            DriverOptionPage page = OpenDriver(0);
            WhiteBoardOutput first = (WhiteBoardOutput)Place(page, "S.Colour Light", DropDownType.output);
            PropertiesPage props = Open(page, first);
            TapBeside(props, "Output Channel");
            PickChannels(4);
            Close(props, "Save");
            // Saving the first light marks output 4 as in use.
            Assert.Equal(ChannelStatus.InUse, Status(4));

            // An output in use elsewhere ignores the tap.
            WhiteBoardOutput second = (WhiteBoardOutput)Place(page, "S.Colour Light", DropDownType.output, 300, 30);
            props = Open(page, second);
            TapBeside(props, "Output Channel");
            PickChannels(4);
            // The first light keeps 4 and the second stays at 0, so the taken output was not
            // moved.
            Assert.Equal((4, 0), Ui(() => (first.Channel1, second.Channel1)));
            TapBeside(props, "Output Channel");
            PickChannels(5);
            Close(props, "Save");
            // After the second light takes 5, both outputs are in use.
            Assert.Equal((5, ChannelStatus.InUse, ChannelStatus.InUse), (Ui(() => second.Channel1), Status(4), Status(5)));

            // A CCT light needs two outputs: Ok with one picked changes nothing.
            page = OpenDriver(0);
            WhiteBoardOutput cct = (WhiteBoardOutput)Place(page, "CCT Light", DropDownType.output);
            props = Open(page, cct);
            TapBeside(props, "Warm - Channel");
            PickChannels(9);
            // With one of two picked, both channels stay at 0.
            Assert.Equal((0, 0), Ui(() => (cct.Channel1, cct.Channel2)));
            TapBeside(props, "Cool - Channel");
            // Picked in the cool row's grid, 9 still lands in Channel1 and 10 in Channel2, because
            // pick order decides.
            PickChannels(9, 10);
            Assert.Equal((9, 10), Ui(() => (cct.Channel1, cct.Channel2)));
            Assert.Equal((ChannelStatus.InUse, ChannelStatus.InUse), (Status(9), Status(10)));
            Close(props, "Save");
            // Save copies the channels into the string fields groupNo and groupNo2.
            Assert.Equal(("9", "10"), Ui(() => (cct.groupNo, cct.groupNo2)));
            // Ok with one new output picked keeps the light's two outputs in use.
            props = Open(page, cct);
            TapBeside(props, "Warm - Channel");
            PickChannels(11);
            // Picking 11 alone leaves 9 and 10 assigned and in use.
            Assert.Equal((9, 10, ChannelStatus.InUse, ChannelStatus.InUse), (Ui(() => cct.Channel1), Ui(() => cct.Channel2), Status(9), Status(10)));
            Close(props, "Cancel");
        }

        /// <summary>Taps a digit's arrow (up or down) in the current or voltage popup; digit 3 is the leftmost.</summary>
        static void Arrow(Element popup, int digit, bool up)
        {
            // The arrow label is found by the digit its ValueSetterUI is bound to and by one of
            // two icon texts, chosen by `up`.
            Label arrow = Find<Label>(popup, l => l.BindingContext is ValueSetterUI v && v.digit == digit && l.Text == (up ? "\uf0de" : "\uf0dd"));
            J02MainPageTests.TapGesture(arrow);
        }

        /// <summary>
        /// The digit values are joined leftmost first, as "0350" shows. The current popup's view
        /// model is tried first, and any other binding context is cast to the voltage popup's.
        /// </summary>
        static string Digits(Element popup) => string.Concat(Ui(() => ((ViewModels.BaseViewModel)popup.BindingContext) is ViewModels.ChangeCurrentPopupViewModel c ? c.CurrentUiObject.Select(v => v.Value) : ((ViewModels.ChangeVoltagePopupViewModel)popup.BindingContext).CurrentUiObject.Select(v => v.Value)));

        /// <summary>Set, then the warning's answer.</summary>
        static void SetAndAnswer(Element popup, string answer)
        {
            // Set opens a warning. Its answer decides whether the value is sent, and the helper
            // waits for the warning to close.
            TapText(popup, "Set");
            WarningPopup warning = WaitForPopup<WarningPopup>();
            TapText(warning, answer);
            Assert.True(WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(warning)));
        }

        [Fact]
        public void J36ChangeCurrentAndVoltage()
        {
            // 03A2 is 930 written to output 7 before the page opens, for the 930 mA case below.
            Assert.Equal("OK", Query(0, "SET 8170 7 03A2"));
            DriverOptionPage page = OpenDriver(0);
            WhiteBoardBtn light = Place(page, "S.Colour Light", DropDownType.output);
            PropertiesPage props = Open(page, light);
            TapBeside(props, "Output Channel");
            PickChannels(6);
            // Output 6 opens at 350 mA.
            Assert.Equal("350 (mA)", Ui(() => Panel(props).ConstantValue));
            // The 0x8170 count is taken now, so that exactly one more send can be required below.
            int sets = Count(DriverLog(0), "pid=0x8170");

            // Cancel at the warning sends nothing.
            J02MainPageTests.TapGesture(Find<Frame>(props, f => f.GestureRecognizers.Count > 0 && Descendants(f).OfType<Label>().Any(l => l.Text == "Current")));
            ChangeCurrentPopup current = WaitForPopup<ChangeCurrentPopup>();
            Arrow(current, 2, true);
            SetAndAnswer(current, "Cancel");
            // The Cancel answer left the panel's value unchanged.
            Assert.Equal("350 (mA)", Ui(() => Panel(props).ConstantValue));

            // Up to 1350, the thousands digit stays at the driver's maximum (1500), then 1450.
            J02MainPageTests.TapGesture(Find<Frame>(props, f => f.GestureRecognizers.Count > 0 && Descendants(f).OfType<Label>().Any(l => l.Text == "Current")));
            current = WaitForPopup<ChangeCurrentPopup>();
            Assert.Equal("0350", Digits(current));
            Arrow(current, 3, true);
            Arrow(current, 3, true);
            // From 0350, the first thousands step gives 1350. The second is refused, because 2350
            // would exceed 1500.
            Assert.Equal("1350", Digits(current));
            Arrow(current, 2, true);
            // A hundreds step from 1350 gives 1450, still within 1500.
            Assert.Equal("1450", Digits(current));
            SetAndAnswer(current, "I'm sure!");
            // 1450 is 0x05AA, sent for output 6.
            Assert.True(WaitFor(() => DriverLog(0).Contains("sd=6 pid=0x8170 data=05AA"), 5));
            Assert.Equal(sets + 1, Count(DriverLog(0), "pid=0x8170"));
            // The driver reports back the value it stored.
            Assert.Equal("05AA", Query(0, "GET 8170 6"));
            Close(props, "Save");
            props = Open(page, light);
            // The saved device shows the new current when it is opened again.
            Assert.Equal("1450 (mA)", Ui(() => Panel(props).ConstantValue));
            J02MainPageTests.TapGesture(Find<Frame>(props, f => f.GestureRecognizers.Count > 0 && Descendants(f).OfType<Label>().Any(l => l.Text == "Current")));
            current = WaitForPopup<ChangeCurrentPopup>();
            Assert.Equal("1450", Digits(current));
            TapText(current, "Cancel");
            Assert.True(WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(current)));
            Close(props, "Cancel");

            // At 930 mA (output 7) the tens digit's down step is refused: the digit goes to 0, and Set sends 900.
            props = Open(page, Place(page, "S.Colour Light", DropDownType.output, 300, 30));
            TapBeside(props, "Output Channel");
            PickChannels(7);
            J02MainPageTests.TapGesture(Find<Frame>(props, f => f.GestureRecognizers.Count > 0 && Descendants(f).OfType<Label>().Any(l => l.Text == "Current")));
            current = WaitForPopup<ChangeCurrentPopup>();
            Assert.Equal("0930", Digits(current));
            Arrow(current, 1, false);
            Assert.Equal("0900", Digits(current));
            SetAndAnswer(current, "I'm sure!");
            // 900 is 0x0384.
            Assert.True(WaitFor(() => DriverLog(0).Contains("sd=7 pid=0x8170 data=0384"), 5));

            // A digit at 9 stays at 9 when the total would still fit: the hundreds at 0900, the tens at 0190.
            J02MainPageTests.TapGesture(Find<Frame>(props, f => f.GestureRecognizers.Count > 0 && Descendants(f).OfType<Label>().Any(l => l.Text == "Current")));
            current = WaitForPopup<ChangeCurrentPopup>();
            Assert.Equal("0900", Digits(current));
            Arrow(current, 2, true);
            // The hundreds step from 0900 is refused and the digits stay 0900.
            Assert.Equal("0900", Digits(current));
            for (int step = 0; step < 8; step++)
                Arrow(current, 2, false);
            // Eight hundreds steps down take 0900 to 0100. Nine tens steps up reach 0190, and the
            // tenth leaves the 9 in place.
            for (int step = 0; step < 10; step++)
                Arrow(current, 1, true);
            Assert.Equal("0190", Digits(current));
            TapText(current, "Cancel");
            Assert.True(WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(current)));
            Close(props, "Cancel");

            // The constant-voltage driver: all outputs at once, in tenths of a volt. Its first board is
            // emptied first, as what was sent to it before may hold every output.
            page = OpenDriver(1);
            // The reset button, confirmed in the ValidationPopup, empties the current board. The
            // wait checks that it ends up with no devices and no popup.
            Tap(Find<BottomBarResetBtn>(page, b => true));
            TapText(WaitForPopup<ValidationPopup>(), "\uf00c");
            Assert.True(WaitFor(() => TopPopup == null && Vm(page).WhiteBoardBtns.Count == 0));
            light = Place(page, "S.Colour Light", DropDownType.output);
            props = Open(page, light);
            // The voltage driver shows 24 V and its digits read 2400.
            Assert.Equal("24 (V)", Ui(() => Panel(props).ConstantValue));
            J02MainPageTests.TapGesture(Find<Frame>(props, f => f.GestureRecognizers.Count > 0 && Descendants(f).OfType<Label>().Any(l => l.Text == "Voltage")));
            ChangeVoltagePopup voltage = WaitForPopup<ChangeVoltagePopup>();
            Assert.Equal("2400", Digits(voltage));
            Arrow(voltage, 3, false);
            // The leftmost digit down takes 2400 to 1400.
            Assert.Equal("1400", Digits(voltage));
            // The volts digit steps one volt each way.
            Arrow(voltage, 2, true);
            Arrow(voltage, 2, true);
            Arrow(voltage, 2, false);
            // Up, up, down on the volts digit takes 1400 to 1500, shown as 15 V.
            Assert.Equal("1500", Digits(voltage));
            SetAndAnswer(voltage, "I'm sure!");
            // 15 V in tenths is 150, that is 0x0096. No sd is matched, since the voltage applies
            // to all outputs.
            Assert.True(WaitFor(() => DriverLog(1).Contains("pid=0x8173 data=0096"), 5));
            Assert.Equal("15 (V)", Ui(() => Panel(props).ConstantValue));
            Close(props, "Save");
            props = Open(page, light);
            Assert.Equal("15 (V)", Ui(() => Panel(props).ConstantValue));
            Close(props, "Cancel");
        }

        /// <summary>The hub UID of driver i as the driver stand-in prints it (OCC: byte 2 = EC, MPD: ED).</summary>
        static string Hub(int driver, string family) => Environment.GetEnvironmentVariable("GARTENEX_DRIVER_UIDS").Split(',')[driver].Remove(4, 2).Insert(4, family);

        /// <summary>
        /// Identify sends a flash request for the typed sensor number. The flash-identify mode
        /// takes the number from the sensor the hub reports.
        /// </summary>
        [Fact]
        public void J37SensorIdentifyAndFlashIdentify()
        {
            DriverOptionPage page = OpenDriver(0);
            WhiteBoardBtn sensor = Place(page, "Sensor", DropDownType.input);
            PropertiesPage props = Open(page, sensor);
            Type(EntryOf(props, "Sensor Number"), "3");
            TapText(props, "Identify");
            // Sensor 3 is identified at the OCC hub's UID with pid 0x1000 and data 01.
            Assert.True(WaitFor(() => DriverLog(0).Contains("SET uid=" + Hub(0, "EC") + " sd=3 pid=0x1000 data=01"), 5));

            // Flash-identify mode: the OCC hub reports sensor 8 of sub-device 5, which gets identified.
            bool flashed = false;
            // The flag is set once FlashIdentified turns true. The |= keeps it set even if the
            // property later turns false.
            Panel(props).PropertyChanged += (o, e) => flashed |= e.PropertyName == "FlashIdentified" && Panel(props).FlashIdentified;
            // The icon button switches on IdentifyOCC, checked next.
            TapText(props, "\uE900");
            Assert.True(Ui(() => Panel(props).IdentifyOCC));
            Assert.Equal("OK", Query(0, "OSC occ 5 8 SENSOR_F ON"));
            // The reported sub-device 5 replaces the typed 3 in the entry.
            Assert.True(WaitFor(() => Read(EntryOf(props, "Sensor Number")) == "5", 5));
            Assert.True(WaitFor(() => DriverLog(0).Contains("SET uid=" + Hub(0, "EC") + " sd=5 pid=0x1000 data=01"), 5));
            Assert.True(WaitFor(() => flashed, 5));
            Close(props, "Save");
            // Save stores the reported number in the sensor's intPosition.
            Assert.Equal(5, Ui(() => ((OCCPropertiesModel)sensor.properties).intPosition));
        }

        /// <summary>Bottom bar Quick create: one device of each column, Create, Validate.</summary>
        internal static void QuickCreate(DriverOptionPage page, string input, string policy, string output)
        {
            Tap(Find<UIObjects.BottomQCreateBtn>(page, b => true));
            QuickCreatePopup quick = WaitForPopup<QuickCreatePopup>();
            // The popup's columns fill in after it appears.
            Assert.True(WaitFor(() => Descendants(quick).OfType<Button>().Count(b => b.BindingContext is QCreateButton && b.Width > 0) == 12, 5));
            int column = 0;
            foreach (string title in new[] { input, policy, output })
            {
                // c is copied on each pass so the lambda below reads this pass's column. Column 0
                // is input, 1 policy and 2 output.
                int c = column++;
                // The title must also belong to this column's TypeButtons, because a title such as
                // "Wall Switch" appears in more than one column.
                Tap(Find<Button>(quick, b => b.BindingContext is QCreateButton q && q.ButtonTitle == title && ((ViewModels.QuickCreateViewModel)quick.BindingContext).QCreateList[c].TypeButtons.Contains(q)));
            }
            TapText(quick, "Create");
            // Create asks for validation, and Validate closes every popup, as the wait for no top
            // popup checks.
            ValidateCreationPopup validate = WaitForPopup<ValidateCreationPopup>();
            TapText(validate, "Validate");
            Assert.True(WaitFor(() => TopPopup == null, 5), "top: " + TopPopup);
        }

        /// <summary>
        /// One Picker per switch button, each bound to an MPDDev.
        /// </summary>
        static Picker[] Rows(PropertiesPage props) => Ui(() => Descendants(props).OfType<Picker>().Where(p => p.BindingContext is MPDDev).ToArray());

        [Fact]
        public void J38WallSwitchButtonsAndIdentify()
        {
            DriverOptionPage page = OpenDriver(0);
            QuickCreate(page, "Wall Switch", "Wall Switch", "S.Colour Light");
            // The quick-created switch is on the board only after the popups close, hence the
            // wait.
            Assert.True(WaitFor(() => Vm(page).WhiteBoardBtns.Any(b => b.deviceType == DeviceType.switchType)));
            WhiteBoardBtn wallSwitch = Ui(() => Vm(page).WhiteBoardBtns.First(b => b.deviceType == DeviceType.switchType));
            // A reference to the properties is kept here; the assertions after Save read this same
            // object.
            MPDPropertiesModel saved = (MPDPropertiesModel)wallSwitch.properties;
            // One row per button, showing the actions the switch holds.
            PropertiesPage props = Open(page, wallSwitch);
            // Each of the 8 rows opens on the index Convertor.GetIndexFromActivation gives for the
            // stored activation of that button.
            Assert.Equal(Enumerable.Range(0, 8).Select(i => Convertor.GetIndexFromActivation(saved.activationTypeBtns[i])), Rows(props).Select(p => Ui(() => p.SelectedIndex)));
            // The number picker is the one bound to the page's view model rather than to an
            // MPDDev.
            Picker number = Find<Picker>(props, p => p.BindingContext is PropertiesPageViewModel);
            Ui(() => number.SelectedIndex = 1);
            // Index 4 in the third row is stored as activation 10 after Save, as the assertion
            // below expects.
            Ui(() => Rows(props)[2].SelectedIndex = 4);

            // Identify on: the MPD hub reports switch 2, button 3 (sensors 20 and 21).
            bool marked = false;
            MPDDev third = Ui(() => (MPDDev)Rows(props)[2].BindingContext);
            // The flag is set when the third row's Identified turns true.
            third.PropertyChanged += (o, e) => marked |= e.PropertyName == "Identified" && third.Identified;
            // The button reading "Identify Off" switches IdentifySwitch on.
            TapText(props, "Identify Off");
            Assert.True(Ui(() => Panel(props).IdentifySwitch));
            Assert.Equal("OK", Query(0, "OSC mpd 2 20 SENSOR_F ON"));
            Assert.True(WaitFor(() => marked, 5));
            Close(props, "Save");
            // Number index 1 is saved as intPosition 1, with 8 buttons and the third button's
            // activation at 10.
            Assert.Equal((1, 8, 10), Ui(() => (saved.intPosition, saved.buttonCount, saved.activationTypeBtns[2])));

            props = Open(page, wallSwitch);
            Assert.Equal(8, Rows(props).Length);
            Assert.Equal(4, Ui(() => Rows(props)[2].SelectedIndex));
            Assert.Equal(1, Ui(() => Find<Picker>(props, p => p.BindingContext is PropertiesPageViewModel).SelectedIndex));
            Close(props, "Cancel");
        }

        /// <summary>Seconds from the clock panel's time to this time of day.</summary>
        static double Off(PropertiesPage props, TimeSpan time) => Math.Abs((Ui(() => Find<TimePicker>(props, t => true).Time) - time).TotalSeconds);

        /// <summary>
        /// The day picker is the one whose items include "Sunday".
        /// </summary>
        static Picker DayPicker(PropertiesPage props) => Find<Picker>(props, p => p.Items.Contains("Sunday"));

        [Fact]
        public void J39ClockShowsAndSetsTheDriversTime()
        {
            // The driver's clock is set 3 hours ahead of this machine, at second 55, so the minute
            // turns over a few seconds after the panel opens.
            TimeSpan driverTime = DateTime.Now.TimeOfDay.Add(TimeSpan.FromHours(3));
            driverTime = new TimeSpan(driverTime.Hours % 24, driverTime.Minutes, 55);
            // The time goes as ASCII "hh:mm:ss", hex-encoded, to pid 81F1.
            Assert.Equal("OK", Query(0, "SET 81F1 0 " + Convert.ToHexString(Encoding.ASCII.GetBytes(driverTime.ToString(@"hh\:mm\:ss")))));
            // Day 03 is expected as index 3 in the day picker.
            Assert.Equal("OK", Query(0, "SET 81EE 0 03"));
            DriverOptionPage page = OpenDriver(0);
            WhiteBoardBtn clock = Place(page, "Clock", DropDownType.input);
            PropertiesPage props = Open(page, clock);
            Assert.True(Off(props, driverTime) < 5, "shown " + Ui(() => Find<TimePicker>(props, t => true).Time) + ", driver " + driverTime);
            Assert.Equal(3, Ui(() => DayPicker(props).SelectedIndex));
            // Over the minute the clock goes on a second at a time: no second shows for two.
            TimePicker picker = Find<TimePicker>(props, t => true);
            var changes = new System.Collections.Generic.List<(TimeSpan Time, long At)>();
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // Every 50 ms the shown time is sampled, and each change is recorded with the ms
            // elapsed. Sampling stops once second 2 has shown or 15 s have passed.
            while (watch.ElapsedMilliseconds < 15000 && !changes.Any(c => c.Time.Seconds == 2))
            {
                TimeSpan now = Ui(() => picker.Time);
                if (changes.Count == 0 || changes[^1].Time != now)
                    changes.Add((now, watch.ElapsedMilliseconds));
                Thread.Sleep(50);
            }
            Assert.Contains(changes, c => c.Time.Seconds == 2);
            // k runs from 2 to the last index, so the gap before the first change isn't checked. A
            // skipped second would show up as a gap of about 2000 ms, over the 1500 limit.
            Assert.True(Enumerable.Range(2, changes.Count - 2).All(k => changes[k].At - changes[k - 1].At < 1500), string.Join(" ", changes));

            // Device puts this machine's time in the panel.
            TapText(props, "Device");
            Assert.True(Off(props, DateTime.Now.TimeOfDay) < 3);
            Ui(() => DayPicker(props).SelectedIndex = 5);
            TapText(props, "Set");
            // Set sends day 05 to pid 81EE and at least one time to 81F1.
            Assert.True(WaitFor(() => DriverLog(0).Contains("pid=0x81EE data=05"), 5));
            Assert.True(Count(DriverLog(0), "pid=0x81F1 data=") >= 1);
            Assert.Equal("05", Query(0, "GET 81EE 0"));
            // The stored time comes back as hex of its ASCII text and is decoded before parsing.
            TimeSpan set = TimeSpan.Parse(Encoding.ASCII.GetString(Convert.FromHexString(Query(0, "GET 81F1 0"))));
            Assert.True(Math.Abs((set - DateTime.Now.TimeOfDay).TotalSeconds) < 5, "driver " + set);
            // The driver's confirmation leaves the panel open.
            Thread.Sleep(500);
            // After 500 ms the panel is still on the stack, so the driver's reply did not close
            // it.
            Assert.True(Ui(() => PopupNavigation.Instance.PopupStack.Contains(props)));
            Close(props, "Save");

            // The next opening reads the new time and day.
            page = OpenDriver(0);
            props = Open(page, Place(page, "Clock", DropDownType.input));
            Assert.True(Off(props, DateTime.Now.TimeOfDay) < 5);
            Assert.Equal(5, Ui(() => DayPicker(props).SelectedIndex));
            Close(props, "Cancel");
        }

        [Fact]
        public void J40PolicyPagesKeepTheirValues()
        {
            // Presence: an entry and the slider popups.
            DriverOptionPage page = OpenDriver(0);
            WhiteBoardBtn presence = Place(page, "Presence", DropDownType.policy);
            PropertiesPage props = Open(page, presence);
            Type(EntryOf(props, "Dim Level(%)"), "35");
            PickInSlider(props, "Upper Level(%)", 90);
            PickInSlider(props, "Dim level after...(minutes)", 20);
            Assert.Equal("90", Read(EntryOf(props, "Upper Level(%)")));
            Close(props, "Save");
            PresencePropertiesModel pres = (PresencePropertiesModel)presence.properties;
            // The slider popups and the entry are stored as target 90, dimLvl 35 and dimTime 20.
            Assert.Equal((90, 35, 20), Ui(() => ((int)pres.target, (int)pres.dimLvl, (int)pres.dimTime)));

            // Absence: the side menu has none; the driver's group 1 configuration (0x8503, absence bit) puts one on the board.
            Assert.Equal("OK", Query(0, "SET 8503 0 00020000"));
            // The finally clears the absence bit even if OpenDriver fails, so other tests don't
            // find an absence device on the board.
            try
            {
                page = OpenDriver(0);
            }
            finally
            {
                Assert.Equal("OK", Query(0, "SET 8503 0 00000000"));
            }
            WhiteBoardBtn absence = Ui(() => Vm(page).WhiteBoardBtns.First(b => b.deviceType == DeviceType.absence));
            props = Open(page, absence);
            Type(EntryOf(props, "Lower level (%)"), "12");
            PickInSlider(props, "Dim Level (%)", 45);
            Close(props, "Save");
            props = Open(page, absence);
            Assert.Equal(("12", "45"), (Read(EntryOf(props, "Lower level (%)")), Read(EntryOf(props, "Dim Level (%)"))));
            Close(props, "Cancel");

            // Wall switch policy: three pages.
            page = OpenDriver(0);
            WhiteBoardBtn wallSwitch = Place(page, "Wall Switch", DropDownType.policy);
            props = Open(page, wallSwitch);
            // The policy's pages are taken in visual-tree order: pages[0] is the first page shown.
            Models.PropertiesPageNoModel[] pages = Ui(() => Descendants(props).OfType<Models.PropertiesPageNoModel>().ToArray());
            Type(EntryOf(pages[0], "Lower Level(%)"), "15");
            NextPage(props, pages[1]);
            Type(EntryOf(pages[1], "Upper Level 3(%)"), "33");
            NextPage(props, pages[2]);
            // The second "Step Size (%)" row, on the third page.
            PickInSlider(pages[2], "Step Size (%)", 25, 1);
            Assert.Equal("25", Read(EntryOf(pages[2], "Step Size (%)", 1)));
            Close(props, "Save");
            WSwitchPropertiesModel ws = (WSwitchPropertiesModel)wallSwitch.properties;
            // The three pages are saved to switched_Lower, go2_Target3 and stepDDown_Step.
            Assert.Equal((15, 33, 25), Ui(() => ((int)ws.switched_Lower, (int)ws.go2_Target3, (int)ws.stepDDown_Step)));

            // Real-time clock policy: two pages.
            page = OpenDriver(0);
            WhiteBoardBtn rtc = Place(page, "Real Time Clock", DropDownType.policy);
            props = Open(page, rtc);
            pages = Ui(() => Descendants(props).OfType<Models.PropertiesPageNoModel>().ToArray());
            PickInSlider(pages[0], "Hour", 6);
            // The second "Minute" label has the entry, so nth is 1.
            Type(EntryOf(pages[0], "Minute", 1), "45");
            NextPage(props, pages[1]);
            // The Sunday switch is toggled on the second page.
            Ui(() => Row<Switch>(pages[1], "Sunday").IsToggled = true);
            Close(props, "Save");
            props = Open(page, rtc);
            pages = Ui(() => Descendants(props).OfType<Models.PropertiesPageNoModel>().ToArray());
            // Reopening shows the saved hour, minute and day.
            Assert.Equal(("6", "45"), (Read(EntryOf(pages[0], "Hour")), Read(EntryOf(pages[0], "Minute", 1))));
            Assert.True(Ui(() => Row<Switch>(pages[1], "Sunday").IsToggled));
            Close(props, "Cancel");

            // Cycle RGB: the phase time through its slider popup.
            page = OpenDriver(0);
            WhiteBoardBtn cycle = Place(page, "Cycle RGB", DropDownType.policy);
            props = Open(page, cycle);
            PickInSlider(props, "Phase time(seconds)", 120);
            Close(props, "Save");
            Assert.Equal(120, Ui(() => (int)((CycleRGBPropertiesModel)cycle.properties).PhaseTime));

            // Dynamic CCT: pick 09:00 on the curve's canvas, then set its temperature and intensity.
            page = OpenDriver(0);
            WhiteBoardBtn dcct = Place(page, "Dynamic CCT", DropDownType.policy);
            props = Open(page, dcct);
            SkiaSharp.Views.Forms.SKCanvasView time = Find<SkiaSharp.Views.Forms.SKCanvasView>(props, c => c.EnableTouchEvents);
            (float w, float h) = Ui(() => ((float)time.Width, (float)time.Height));
            // x is (int)w / 26 × 10 in integer steps: w = 520 gives 200. y sits 30 above the
            // canvas bottom.
            Ui(() => time.OnTouch(new SkiaSharp.Views.Forms.SKTouchEventArgs(1, SkiaSharp.Views.Forms.SKTouchAction.Pressed, new SkiaSharp.SKPoint((int)w / 26 * 10, h - 30), true)));
            Slider[] sliders = Ui(() => Descendants(props).OfType<Slider>().ToArray());
            // The curve's point at that time puts its two sliders at 36 and 80 before they are
            // changed.
            Assert.Equal((36, 80), Ui(() => ((int)sliders[0].Value, (int)sliders[1].Value)));
            Ui(() => sliders[0].Value = 45);
            Ui(() => sliders[1].Value = 60);
            Close(props, "Save");
            // dCCTs is indexed by hour, so entry 9 holds 09:00 with the new 45 and 60.
            DCCTConfiguration nine = Ui(() => ((DCCTPropertiesModel)dcct.properties).dCCTs[9]);
            Assert.Equal((9, 45, 60), (nine.time.Hour, nine.temperature, nine.intensity));
        }
    }
}
