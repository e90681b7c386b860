/*
 * Tests driver 0's option page as a user would. Every test first reaches the page through Opening,
 * Open or PresenceAndLight, then acts through tap and pan gesture recognizers, canvas touches and
 * bottom-bar buttons, all on the app's main thread through AppSession.Ui. Query sets driver values
 * over UDP before a test and puts them back in a finally block. DriverLog shows what the app wrote
 * to the driver. The tests share one app session, the popup stack and the static
 * DriverOptionPageViewModel.CurrentBoard, so each one rebuilds the state it needs from Open, which
 * empties the first group's board, and leaves the driver as it found it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using garteNex.Enums;
using garteNex.Managers;
using garteNex.UIObjects;
using garteNex.ViewModels;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xunit;
using static garteNex.Tests.AppSession;

namespace garteNex.Tests
{
    /// <summary>The driver page's jobs against driver 0, "Hall Force".</summary>
    public class J09DriverPageTests
    {
        /// <summary>A text query to driver 0's stand-in (UDP 6455), its answer.</summary>
        static string Query(string text)
        {
            // The client is unbound, so Send gives it an ephemeral local port and the answer comes
            // back to that port. It is disposed after this single exchange.
            using (UdpClient udp = new UdpClient())
            {
                // Receive throws a SocketException if no answer comes within 3000 ms, which fails
                // the test instead of hanging it.
                udp.Client.ReceiveTimeout = 3000;
                byte[] data = Encoding.ASCII.GetBytes(text);
                // J02MainPageTests.Ips[0] is the address the tests use for driver 0.
                udp.Send(data, data.Length, new IPEndPoint(IPAddress.Parse(J02MainPageTests.Ips[0]), 6455));
                // Receive fills in the sender, which is not checked: the first datagram on the
                // port is taken as the answer.
                IPEndPoint from = null;
                return Encoding.ASCII.GetString(udp.Receive(ref from));
            }
        }

        /// <summary>
        /// Convert.ToHexString writes two uppercase digits per byte, e.g. "Stairs" becomes
        /// "537461697273". The same form is used to write names to the driver and to match the
        /// log's data= field.
        /// </summary>
        static string Hex(string text) => Convert.ToHexString(Encoding.ASCII.GetBytes(text));

        /// <summary>
        /// The file is read whole on each access, so a check sees everything logged up to then. If
        /// GARTENEX_DRIVER_LOGS is unset, Path.Combine throws ArgumentNullException.
        /// </summary>
        static string DriverLog => File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("GARTENEX_DRIVER_LOGS"), "driver1.log"));

        /// <summary>Taps driver 0's card; returns the page, the progress popup shown when it opened and the popup's rows then.</summary>
        static (DriverOptionPage, DriverInfoReceivePopup, string[]) Opening()
        {
            // Waiting for the search label first means a popup found later belongs to the card
            // tap, not to the search.
            MainPage main = J02MainPageTests.Discovered();
            // The search closes every popup when it completes.
            Assert.True(WaitFor(() => ((MainPageViewModel)main.BindingContext).DriverSearchLabel == "Search Complete!"));
            // Several elements can share the driver's binding context. Requiring gesture
            // recognizers picks the tappable card frame.
            Frame card = Find<Frame>(main, f => f.BindingContext == J02MainPageTests.Found(0) && f.GestureRecognizers.Count > 0);
            return Ui(() =>
            {
                // The commands run inside the same Ui call that reads the popup. That captures the
                // rows before any driver reply can change them, which is why J09 can expect every
                // row to end in ": ...".
                foreach (TapGestureRecognizer tap in card.GestureRecognizers.OfType<TapGestureRecognizer>())
                    tap.Command.Execute(tap.CommandParameter);
                DriverInfoReceivePopup popup = PopupNavigation.Instance.PopupStack.OfType<DriverInfoReceivePopup>().LastOrDefault();
                // The command must push the page within this call, because the last entry of the
                // navigation stack is taken as the driver page.
                return ((DriverOptionPage)main.Navigation.NavigationStack.Last(), popup, Rows(popup));
            });
        }

        /// <summary>
        /// Each row is its Information text followed by ReceivedString, such as a row ending ":
        /// ..." while pending and ": Ok" when answered. The array is a snapshot taken on call.
        /// </summary>
        static string[] Rows(DriverInfoReceivePopup popup)
            => ((DriverInfoReceivePopupViewModel)popup.BindingContext).ReceivedInfo.Select(r => r.Information + r.ReceivedString).ToArray();

        /// <summary>Driver 0's page, read and with the progress popup gone, its first group's board emptied.</summary>
        static DriverOptionPage Open()
        {
            DriverOptionPage page = Opening().Item1;
            // Twenty seconds rather than the default ten, since reading every group can take
            // longer.
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0, 20));
            // Only a non-empty board is reset, because Reset on an empty board would not need the
            // validation popup that follows.
            if (Ui(() => Vm(page).WhiteBoardBtns.Count) > 0)
            {
                Tap(Find<BottomBarResetBtn>(page, b => true));
                TapText(WaitForPopup<ValidationPopup>(), "\uf00c");
                Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
            }
            return page;
        }

        static DriverOptionPageViewModel Vm(DriverOptionPage page) => Ui(() => (DriverOptionPageViewModel)page.BindingContext);

        /// <summary>The links of the board shown, as Send reads them: "left->right".</summary>
        static List<string> Links(DriverOptionPage page)
            => Ui(() => DriverOptionPageViewModel.CurrentBoard.connected.Select(c => c.leftBtn.deviceTitle + "->" + c.rightBtn.deviceTitle).ToList());

        /// <summary>
        /// Titles are in WhiteBoardBtns order, which is placement order when placed by hand and
        /// reading order after opening.
        /// </summary>
        static List<string> Board(DriverOptionPage page) => Ui(() => Vm(page).WhiteBoardBtns.Select(b => b.deviceTitle).ToList());

        /// <summary>Whether a touch on the view reaches it: visible and not input-transparent, nor any parent cascading it.</summary>
        static bool Reachable(VisualElement view)
        {
            // Approximates a hit test by visibility and input transparency alone; bounds and
            // overlapping views are not checked. An input-transparent Layout blocks its children
            // only when CascadeInputTransparent is set, while any other input-transparent parent
            // always blocks.
            return Ui(() =>
            {
                if (view.InputTransparent || !view.IsVisible)
                    return false;
                for (Element e = view.Parent; e != null; e = e.Parent)
                    if (e is VisualElement v && (!v.IsVisible || (v.InputTransparent && (!(v is Layout l) || l.CascadeInputTransparent))))
                        return false;
                return true;
            });
        }

        /// <summary>A finger drags the view by (dx, dy) through its pan gesture, if a touch reaches it.</summary>
        static void Drag(View view, double dx, double dy)
        {
            // Returning quietly, instead of failing, lets a test drag an item that cannot be
            // touched and then check that nothing changed.
            if (!Reachable(view))
                return;
            Ui(() =>
            {
                // Each pan sends one start, one update with the whole offset (dx, dy) and one
                // completion, all with gesture id 1, so the handler's final total translation
                // equals the requested offset.
                foreach (IPanGestureController pan in view.GestureRecognizers.OfType<PanGestureRecognizer>())
                {
                    pan.SendPanStarted(view, 1);
                    pan.SendPan(view, dx, dy, 1);
                    pan.SendPanCompleted(view, 1);
                }
            });
        }

        static void TapView(View view)
        {
            // Unlike Drag, a tap on a view no touch can reach fails the test.
            Assert.True(Reachable(view));
            Ui(() =>
            {
                foreach (TapGestureRecognizer tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    tap.SendTapped(view);
            });
        }

        /// <summary>
        /// Among the elements bound to the same SideMenuObject, only the section header carries
        /// gesture recognizers.
        /// </summary>
        static StackLayout Section(DriverOptionPage page, string title)
            => Find<StackLayout>(page, s => s.BindingContext is SideMenuObject o && o.title == title && s.GestureRecognizers.Count > 0);

        static void Expand(DriverOptionPage page, string title)
        {
            // A rowHeight of 0 marks a collapsed section. Tapping only then means Expand never
            // closes a section that is already open.
            SideMenuObject section = Ui(() => (SideMenuObject)Section(page, title).BindingContext);
            if (Ui(() => section.rowHeight) == 0)
                TapView(Section(page, title));
            // Waits until every device of the section is visible, that is, until the opening
            // animation has finished.
            Assert.True(WaitFor(() => section.device.All(d => d.visibility)));
        }

        /// <summary>The draggable menu item of a device (the layer with the pan gesture).</summary>
        static Grid MenuItem(DriverOptionPage page, DeviceType type)
            => Find<Grid>(page, g => g.BindingContext is SideMenuDevice d && d.deviceType == type && g.GestureRecognizers.OfType<PanGestureRecognizer>().Any());

        /// <summary>
        /// Returns null when no board item has that title, which J22 and J25 rely on to show a
        /// device is gone.
        /// </summary>
        static View BoardItem(DriverOptionPage page, string title)
            => Find<View>(page, v => v is garteNex.Models.WhiteBoardGrid && v.BindingContext is WhiteBoardBtn b && b.deviceTitle == title);

        /// <summary>A finger takes a side menu device at its middle and lets it go at screen x (on the tablet's
        /// 1280 wide screen), dy lower.</summary>
        static void Place(DriverOptionPage page, DeviceType type, double x, double dy = 0)
        {
            // The drop point must lie on the tablet's 1280-wide screen.
            Assert.InRange(x, 0, 1280);
            Grid item = MenuItem(page, type);
            // Worked example: an item at screen x 40 and 200 wide has its middle at 140, so a drop
            // at x 500 drags it by 360.
            double middle = Ui(() => MainPage.GetScreenCoordinates(item).Item1 + item.Width / 2);
            Drag(item, x - middle, dy);
        }

        /// <summary>The board of the last tests: Presence and a single colour light, linked on placing.</summary>
        static DriverOptionPage PresenceAndLight()
        {
            DriverOptionPage page = Open();
            Expand(page, "Policies");
            Expand(page, "Lights");
            Place(page, DeviceType.presence, 500);
            Place(page, DeviceType.singleColour, 1000);
            // Presence comes first because it was placed first.
            Assert.Equal(new[] { "Presence", "S.Colour Light" }, Board(page));
            return page;
        }

        /// <summary>
        /// The SET queries run before Opening so that the page's reading finds them. The finally
        /// block puts back the defaults even when an assertion fails.
        /// </summary>
        [Fact]
        public void J09OpeningReadsTheDriver()
        {
            // On the driver: group 1 on/off with the presence rule on output 1, group 2 with the absence
            // rule on output 2 and its own levels and times (task parameters 6-11), and group 2 named.
            Query("SET 8503 0 00010000");
            Query("SET 850B 0 01");
            Query("SET 8504 0 00020000");
            Query("SET 850C 0 02");
            Query("SET 8508 0 000000000000FF33050A7F14");
            Query("SET 8528 0 " + Hex("Entrance"));
            try
            {
                (DriverOptionPage page, DriverInfoReceivePopup popup, string[] rows) = Opening();
                // Nine rows are expected, all still pending when the popup opens.
                Assert.Equal(9, rows.Length);
                Assert.All(rows, r => Assert.EndsWith(": ...", r));
                // The popup leaves the stack once the reading completes, and by then every row
                // must read Ok.
                Assert.True(WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(popup), 20));
                Assert.All(Ui(() => Rows(popup)), r => Assert.EndsWith(": Ok", r));

                DriverOptionPageViewModel vm = Vm(page);
                // The board fills as answers arrive, so it is awaited rather than read at once.
                Assert.True(WaitFor(() => Board(page).Count == 2), string.Join(",", Board(page)));
                // Only group 2's name comes from the driver; the others keep their "Group n"
                // titles.
                Assert.Equal(new[] { "Group 1", "Entrance", "Group 3", "Group 4" }, Ui(() => vm.WhiteBoardBtnList.Select(b => b.Title).ToArray()));
                // After reading, the light comes before the rule: the reverse of the order
                // PresenceAndLight places them in.
                Assert.Equal(new[] { "S.Colour Light", "Presence" }, Board(page));
                Assert.Equal("Presence->S.Colour Light", Assert.Single(Links(page)));
                Assert.NotNull(BoardItem(page, "Presence"));
                // The page opens on the first group.
                Assert.EndsWith("- Group 1", HeaderTitle(page));
                CompleteBoard second = Ui(() => vm.WhiteBoardBtnList[1]);
                Assert.Equal(new[] { "S.Colour Light", "Absence" }, Ui(() => second.whiteBoard.Select(b => b.deviceTitle).ToArray()));
                Assert.Single(Ui(() => second.connected.ToList()));
                Models.AbsencePropertiesModel absence = Ui(() => (Models.AbsencePropertiesModel)second.whiteBoard[1].properties);
                // The properties are cast to int so that the tuple compares with the int literals.
                Assert.Equal((100, 20, 5, 10, 50, 20), Ui(() => ((int)absence.target, (int)absence.baseline, (int)absence.transition, (int)absence.dimTime, (int)absence.dimLvl, (int)absence.baseTime)));
            }
            finally
            {
                // Restores the driver's default group outputs and the name "Group 2", which later
                // tests such as J25 expect.
                Query("SET 8503 0 00000000");
                Query("SET 850B 0 00");
                Query("SET 8504 0 00000000");
                Query("SET 850C 0 00");
                Query("SET 8508 0 00");
                Query("SET 8528 0 " + Hex("Group 2"));
            }
        }

        [Fact]
        public void J10SectionsExpandAndCollapse()
        {
            DriverOptionPage page = Open();
            SideMenuObject controllers = Ui(() => (SideMenuObject)Section(page, "Controllers").BindingContext);
            // The occupancy item sits in the collapsed Controllers section, so no touch reaches it
            // yet.
            Assert.False(Reachable(MenuItem(page, DeviceType.occupancy)));
            Expand(page, "Controllers");
            Assert.True(Reachable(MenuItem(page, DeviceType.occupancy)));
            Assert.Equal("\uf0de", Ui(() => ((FontImageSource)controllers.arrowHead).Glyph));
            TapView(Section(page, "Controllers"));
            // A second tap on the header collapses the section: its height goes back to 0 and
            // every device is hidden.
            Assert.True(WaitFor(() => controllers.rowHeight == 0 && controllers.device.All(d => !d.visibility)));
            Assert.False(Reachable(MenuItem(page, DeviceType.occupancy)));

            // Taps during the animation are ignored: the section ends open, and it still closes on a tap.
            SideMenuObject policies = Ui(() => (SideMenuObject)Section(page, "Policies").BindingContext);
            // Three taps 40 ms apart all fall within the opening animation.
            for (int tap = 0; tap < 3; tap++)
            {
                TapView(Section(page, "Policies"));
                System.Threading.Thread.Sleep(40);
            }
            Assert.True(WaitFor(() => policies.device.All(d => d.visibility)));
            // Once the animation has ended, a single tap closes the section again.
            TapView(Section(page, "Policies"));
            Assert.True(WaitFor(() => policies.rowHeight == 0 && policies.device.All(d => !d.visibility)));
        }

        [Fact]
        public void J11DragFromTheMenuOntoTheBoard()
        {
            DriverOptionPage page = PresenceAndLight();
            Assert.Equal("Presence->S.Colour Light", Assert.Single(Links(page)));
            // The presence rule lands right of the side menu, left of where the finger let it go.
            Assert.InRange(Ui(() => Vm(page).WhiteBoardBtns[0].transX), Ui(() => page.FindByName<View>("buttonHolder2").Bounds.Right), 500);
            Assert.NotNull(BoardItem(page, "S.Colour Light"));

            // Rules: a presence rule and a single colour light leave no room for RGB or a wall switch rule.
            Grid rgb = MenuItem(page, DeviceType.rgbLight);
            Assert.Equal(SideMenuState.Disabled, Ui(() => ((SideMenuDevice)rgb.BindingContext).StateInMenu));
            Assert.Equal(SideMenuState.Disabled, Ui(() => ((SideMenuDevice)MenuItem(page, DeviceType.wallSwitch).BindingContext).StateInMenu));
            // Only the RGB light and the wall switch are disabled; another single colour light
            // stays allowed.
            Assert.Equal(SideMenuState.Enabled, Ui(() => ((SideMenuDevice)MenuItem(page, DeviceType.singleColour).BindingContext).StateInMenu));

            // A greyed item does not move; one dropped back onto the menu adds nothing, and the page still takes touches.
            Place(page, DeviceType.rgbLight, 1000, 100);
            // After the drag on the disabled RGB item, other menu items must still take touches.
            Assert.True(Reachable(MenuItem(page, DeviceType.singleColour)));
            // Dropped at x 100, the light lands back on the side menu and adds nothing to the
            // board.
            Place(page, DeviceType.singleColour, 100, 100);
            Assert.Equal(2, Board(page).Count);
            Assert.True(Reachable(MenuItem(page, DeviceType.singleColour)));
        }

        [Fact]
        public void J12DragADeviceOnTheBoard()
        {
            DriverOptionPage page = PresenceAndLight();
            View presence = BoardItem(page, "Presence");
            WhiteBoardBtn button = Ui(() => (WhiteBoardBtn)presence.BindingContext);
            (double x, double y) = Ui(() => (presence.TranslationX, presence.TranslationY));
            // Moves the Presence item 120 right and 80 down through its own pan gesture.
            Drag(presence, 120, 80);
            // Precision 0 compares the values rounded to whole units.
            Assert.Equal(x + 120, Ui(() => presence.TranslationX), 0);
            Assert.Equal((x + 120, y + 80), Ui(() => (button.transX, button.transY)));
            // The right touch point's centre stays 25 below the button's transY; e.g. a transY of
            // 300 after the drag puts it at 405.
            Assert.Equal(y + 80 + 25, Ui(() => button.touchPointRight.Center.Y), 0);
        }

        [Fact]
        public void J13TapADeviceOpensItsProperties()
        {
            DriverOptionPage page = PresenceAndLight();
            TapView(BoardItem(page, "S.Colour Light"));
            // Fails the test if no PropertiesPage reaches the top of the stack within ten seconds.
            WaitForPopup<PropertiesPage>();
        }

        /// <summary>Gives the light this output in its properties and saves.</summary>
        static void Output(DriverOptionPage page, WhiteBoardBtn light, int output)
        {
            // Uses J30's helpers: open the properties, tap beside the "Output Channel" field, pick
            // the channel, then close with Save.
            PropertiesPage props = J30PropertiesTests.Open(page, light);
            J30PropertiesTests.TapBeside(props, "Output Channel");
            J30PropertiesTests.PickChannels(output);
            J30PropertiesTests.Close(props, "Save");
        }

        [Fact]
        public void J22ResetClearsTheBoard()
        {
            DriverOptionPage page = PresenceAndLight();
            // Group 1's light takes output 5, a light in group 2 output 6.
            Output(page, Ui(() => Vm(page).WhiteBoardBtns[1]), 5);
            // Group(page, 1) switches to the second group, where the second light is placed; the
            // page then goes back to group 1.
            J14SendAndConfigurationsTests.Group(page, 1);
            Output(page, J30PropertiesTests.Place(page, "S.Colour Light", DropDownType.output), 6);
            J14SendAndConfigurationsTests.Group(page, 0);
            Tap(Find<BottomBarResetBtn>(page, b => true));
            // The other validation button cancels, so the board keeps both devices.
            TapText(WaitForPopup<ValidationPopup>(), "\uf00d");
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
            Assert.Equal(2, Board(page).Count);

            Tap(Find<BottomBarResetBtn>(page, b => true));
            TapText(WaitForPopup<ValidationPopup>(), "\uf00c");
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
            Assert.Empty(Board(page));
            Assert.Empty(Links(page));
            Assert.Null(BoardItem(page, "Presence"));
            // With the board cleared, the rule that disabled the RGB light no longer applies.
            Assert.Equal(SideMenuState.Enabled, Ui(() => ((SideMenuDevice)MenuItem(page, DeviceType.rgbLight).BindingContext).StateInMenu));

            // The cleared light's output goes back to the pool; group 2's light keeps its own.
            Assert.Equal(ChannelStatus.InUse, J30PropertiesTests.Status(6));
            // A new light in group 1 can take output 5 again, which proves the reset freed it.
            WhiteBoardOutput light = (WhiteBoardOutput)J30PropertiesTests.Place(page, "S.Colour Light", DropDownType.output);
            Output(page, light, 5);
            Assert.Equal(5, Ui(() => light.Channel1));
        }

        [Fact]
        public void J23BackUndoesPlacementsAndLinks()
        {
            DriverOptionPage page = PresenceAndLight();
            BottomBarBackBtn back = Find<BottomBarBackBtn>(page, b => true);
            // Three backs undo in this order: the first leaves only Presence, the second removes
            // the link, the third removes Presence.
            Tap(back);
            Assert.Equal(new[] { "Presence" }, Board(page));
            Tap(back);
            Assert.Empty(Links(page));
            Tap(back);
            Assert.Empty(Board(page));
        }

        /// <summary>
        /// Pointer id 7 is the same for every event, so a Pressed, Moved, Released sequence forms
        /// one stroke. The finger is in contact for every action except Released.
        /// </summary>
        static void Touch(DriverOptionPage page, SKTouchAction action, SKPoint at)
            => Ui(() => page.canvasView.OnTouch(new SKTouchEventArgs(7, action, at, action != SKTouchAction.Released)));

        [Fact]
        public void J24ConnectDeleteAndUnlinkModes()
        {
            DriverOptionPage page = PresenceAndLight();
            Expand(page, "Controllers");
            // Both controllers are dropped lower than the two existing devices, and the board
            // links each of them as it is placed.
            Place(page, DeviceType.occupancy, 450, 300);
            Place(page, DeviceType.dlh, 700, 450);
            Assert.Equal(new[] { "Presence->S.Colour Light", "Sensor->Presence", "Day Light Harvesting->S.Colour Light" }, Links(page));

            // Unlink: a tap on the sensor takes its link off the board that Send uses.
            BottomBarUnlinkBtn unlink = Find<BottomBarUnlinkBtn>(page, b => true);
            // The first tap turns unlink mode on and the tap at the end turns it off, so later
            // modes start from a neutral board.
            Tap(unlink);
            TapView(BoardItem(page, "Sensor"));
            Assert.Equal(2, Links(page).Count);
            Assert.DoesNotContain("Sensor->Presence", Links(page));
            // In unlink mode a tap on a device opens no popup, unlike the properties popup of J13.
            Assert.Equal(0, Ui(() => PopupNavigation.Instance.PopupStack.Count));
            Tap(unlink);

            // Connect: a finger drawn on the canvas from the sensor's right point to the presence rule's left
            // point links them (with a daylight rule, which takes no link from a sensor, on the board).
            Tap(Find<BottomBarConnectBtn>(page, b => true));
            // In connect mode the side menu takes no touches.
            Assert.False(Reachable(MenuItem(page, DeviceType.occupancy)));
            (SKPoint from, SKPoint to) = Ui(() => (Vm(page).WhiteBoardBtns.First(b => b.deviceTitle == "Sensor").touchPointRight.Center,
                Vm(page).WhiteBoardBtns.First(b => b.deviceTitle == "Presence").touchPointLeft.Center));
            // The midpoint move gives the stroke a path between the two points before it is
            // released.
            Touch(page, SKTouchAction.Pressed, from);
            Touch(page, SKTouchAction.Moved, new SKPoint((from.X + to.X) / 2, (from.Y + to.Y) / 2));
            Touch(page, SKTouchAction.Released, to);
            Assert.Contains("Sensor->Presence", Links(page));
            // From a light's left point: the presence rule's right point takes a link, the sensor's does not.
            SKPoint lamp = Ui(() => Vm(page).WhiteBoardBtns.First(b => b.deviceTitle == "S.Colour Light").touchPointLeft.Center);
            // The second target is the sensor's right point, kept in from since the first stroke.
            foreach (SKPoint target in new[] { Ui(() => Vm(page).WhiteBoardBtns.First(b => b.deviceTitle == "Presence").touchPointRight.Center), from })
            {
                Touch(page, SKTouchAction.Pressed, lamp);
                Touch(page, SKTouchAction.Moved, new SKPoint((lamp.X + target.X) / 2, (lamp.Y + target.Y) / 2));
                Touch(page, SKTouchAction.Released, target);
            }
            // The drawn link is added beside the one made on placing, so "Presence->S.Colour
            // Light" appears twice.
            Assert.Equal(2, Links(page).Count(l => l == "Presence->S.Colour Light"));
            Assert.DoesNotContain("Sensor->S.Colour Light", Links(page));
            Tap(Find<BottomBarConnectBtn>(page, b => true));

            // Delete: a tap removes the device and its links.
            BottomBarDeleteBtn delete = Find<BottomBarDeleteBtn>(page, b => true);
            Tap(delete);
            TapView(BoardItem(page, "Presence"));
            // Delete keeps the order of the remaining devices.
            Assert.Equal(new[] { "S.Colour Light", "Sensor", "Day Light Harvesting" }, Board(page));
            // Every link touching Presence goes with it: both copies of its link to the light and
            // the sensor's link to it.
            Assert.Equal(new[] { "Day Light Harvesting->S.Colour Light" }, Links(page));
            Assert.Equal(0, Ui(() => PopupNavigation.Instance.PopupStack.Count));
            Tap(delete);
        }

        internal static GroupSelectPopup OpenGroups(DriverOptionPage page)
        {
            // A late reply of the page's reading can still close a popup just after it opens: the tap is repeated then.
            for (int tries = 0; !(TopPopup is GroupSelectPopup) && tries < 3; tries++)
            {
                TapText(page, "Groups");
                WaitFor(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is GroupSelectPopup, 2);
            }
            return WaitForPopup<GroupSelectPopup>();
        }

        /// <summary>The buttons of a group's row in the list, as the list shows them.</summary>
        internal static Button[] GroupRow(GroupSelectPopup popup, int index)
            => Ui(() =>
            {
                ListView list = Descendants(popup).OfType<ListView>().First();
                // Indexing TemplatedItems creates the row's cell if the list has not made it yet.
                ViewCell cell = (ViewCell)((ITemplatedItemsView<Cell>)list).TemplatedItems[index];
                // Buttons come in tree order. The tests use [0] as the name button, which selects
                // the group, and [1] as the edit button.
                return Descendants(cell.View).OfType<Button>().ToArray();
            });

        /// <summary>
        /// Joins the spans of every formatted label and takes the first text starting with
        /// "briveDor". First throws if there is none.
        /// </summary>
        static string HeaderTitle(DriverOptionPage page)
            => Ui(() => Descendants(page).OfType<Label>().Where(l => l.FormattedText != null).Select(l => string.Concat(l.FormattedText.Spans.Select(s => s.Text))).First(t => t.StartsWith("briveDor")));

        [Fact]
        public void J25GroupsSwitchesTheBoard()
        {
            DriverOptionPage page = PresenceAndLight();
            SideMenu first = Ui(() => Vm(page).CurrentSideMenu);
            GroupSelectPopup groups = OpenGroups(page);
            // Row 1 switches to the second group, whose board is empty.
            Tap(GroupRow(groups, 1)[0]);
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
            Assert.Empty(Board(page));
            Assert.Null(BoardItem(page, "Presence"));
            // Each group has its own side menu, so the rule states reset as well.
            Assert.NotSame(first, Ui(() => Vm(page).CurrentSideMenu));
            Assert.EndsWith("- Group 2", HeaderTitle(page));
            Assert.Equal(SideMenuState.Enabled, Ui(() => ((SideMenuDevice)MenuItem(page, DeviceType.rgbLight).BindingContext).StateInMenu));

            // Back on group 0, the board placed earlier is shown again.
            Tap(GroupRow(OpenGroups(page), 0)[0]);
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
            Assert.Equal(new[] { "Presence", "S.Colour Light" }, Board(page));
            Assert.EndsWith("- Group 1", HeaderTitle(page));
        }

        [Fact]
        public void J26RenameAGroupOnTheDriver()
        {
            DriverOptionPage page = Open();
            try
            {
                // Row 2's edit button opens the editor for the third group.
                Tap(GroupRow(OpenGroups(page), 2)[1]);
                EditGroupPopup edit = WaitForPopup<EditGroupPopup>();
                Ui(() => Descendants(edit).OfType<Entry>().First().Text = "Stairs");
                TapText(edit, "Apply");
                // Waits until the app's copy of the driver holds the new name.
                Assert.True(WaitFor(() => ArtNetManager.GetInstance().currentDriver.GroupNames[2] == "Stairs"));
                // The app wrote the name to pid 0x8529 as ASCII hex, the same pid the finally
                // block restores through SET 8529.
                Assert.Contains("pid=0x8529 data=" + Hex("Stairs"), DriverLog);
                Assert.Equal("Stairs", Ui(() => Vm(page).WhiteBoardBtnList[2].Title));
                Assert.Equal("Stairs", Ui(() => GroupRow(OpenGroups(page), 2)[0].Text));
            }
            finally
            {
                // Restores the default third name, whether or not the rename succeeded.
                Query("SET 8529 0 " + Hex("Group 3"));
            }
        }

        [Fact]
        public void J27ArtOscLampWarnings()
        {
            DriverOptionPage page = Open();
            // The warnings button is found by its glyph, since it has no text.
            Tap(Find<Button>(page, b => b.ImageSource is FontImageSource f && f.Glyph == "\uf071"));
            DriverArtOscResponse warnings = WaitForPopup<DriverArtOscResponse>();
            // Twelve lamps report O/C before the change.
            Assert.Equal(12, Ui(() => Descendants(warnings).OfType<Label>().Count(l => l.Text == "O/C")));
            // The driver answers "OK" when it accepts the lamp state for device 3.
            Assert.Equal("OK", Query("OSC dev 3 0 LAMP_STATE_S SHORT"));
            // The open popup updates itself, without being closed and reopened.
            Assert.True(WaitFor(() => Descendants(warnings).OfType<Label>().Any(l => l.Text != null && l.Text.Trim() == "SHORT")));
            Assert.Equal(11, Ui(() => Descendants(warnings).OfType<Label>().Count(l => l.Text == "O/C")));
        }
    }
}
