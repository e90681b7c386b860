/*
 * Drives the app's quick-create and advanced quick-create popups on driver 0 the way a user would,
 * then checks what the chosen board holds. Each test starts from OpenDriver0, which waits until
 * the driver's sensor, switch and output data have been read. Popups are filled through UserTap,
 * and Validate picks the target board and waits for its item count. Lights are checked by the
 * outputs they hold (Outputs, UsedElsewhere) and by their links to the policy item. TapAndWatch
 * and DriverLog read the driver itself over UDP and from its log file, so the tests need the
 * GARTENEX_DRIVER_LOGS and GARTENEX_DRIVER_UIDS variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using garteNex.Enums;
using garteNex.Managers;
using garteNex.Models;
using garteNex.UIObjects;
using garteNex.ViewModels;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using static garteNex.Tests.AppSession;

namespace garteNex.Tests
{
    /// <summary>Quick create and advanced quick create on driver 0 "Hall Force" (12 outputs, 8 OCC sensors, 2 switches).</summary>
    public class J20QuickCreateTests
    {
        /// <summary>Driver 0's page, its state read (the progress popup closed).</summary>
        static DriverOptionPage OpenDriver0(int sensors = 8)
        {
            // Reuses the main page with driver discovery already done, then opens driver 0 by
            // tapping the frame bound to it that has a gesture recognizer.
            MainPage page = J02MainPageTests.Discovered();
            J02MainPageTests.TapGesture(Find<Frame>(page, f => f.BindingContext == J02MainPageTests.Found(0) && f.GestureRecognizers.Count > 0));
            Assert.True(WaitFor(() => page.Navigation.NavigationStack.LastOrDefault() is DriverOptionPage));
            Driver driver = J02MainPageTests.Found(0);
            // The page counts as ready only when no popup is open and the driver holds the
            // expected sensor count, 2 switch devices and 12 DMX addresses; the longer timeout
            // covers that read.
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0 && driver.occPH.devCount == sensors
                && driver.mpdPH.devCount == 2 && driver.lightDMXAddresses?.Length == 12, 20));
            // A user waits until the progress popup has come and gone.
            System.Threading.Thread.Sleep(1000);
            // Waits a second time because the first wait can pass before the progress popup has
            // even been pushed.
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
            return (DriverOptionPage)Ui(() => page.Navigation.NavigationStack.Last());
        }

        /// <summary>A finger's tap: it reaches the button only when the button takes input.</summary>
        static void UserTap(Button button)
        {
            // Fails with the button's text rather than tapping a disabled or input-transparent
            // button, which a real finger could not reach.
            Assert.True(Ui(() => button.IsEnabled && !button.InputTransparent), "'" + button.Text + "' does not take a tap");
            Tap(button);
        }

        /// <summary>
        /// Same check as UserTap but returns the answer, so tests can assert that a button is off.
        /// </summary>
        static bool TakesTap(Button button) => Ui(() => button.IsEnabled && !button.InputTransparent);

        /// <summary>
        /// Finds the choice button by its bound QCreateButton: column 0 is the input, column 1 the
        /// policy, column 2 the light, as the tests use them.
        /// </summary>
        static Button Choice(QuickCreatePopup popup, int column, string title)
            => Find<Button>(popup, b => b.BindingContext is QCreateButton q && q.listIndex == column && q.ButtonTitle == title);

        static QuickCreatePopup OpenQuickCreate(DriverOptionPage page)
        {
            // Only one BottomQCreateBtn is expected on the page, so the predicate accepts the
            // first found.
            UserTap(Find<BottomQCreateBtn>(page, b => true));
            return WaitForPopup<QuickCreatePopup>();
        }

        /// <summary>Picks the group in the overwrite popup and validates; waits until the board holds count items.</summary>
        static CompleteBoard Validate(int group, int count)
        {
            ValidateCreationPopup validate = WaitForPopup<ValidateCreationPopup>();
            // The picker index is the board index, and the same index is used below to read
            // WhiteBoardBtnList.
            Ui(() => Find<Picker>(validate, p => true).SelectedIndex = group);
            TapText(validate, "Validate");
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
            CompleteBoard board = Ui(() => DriverOptionPageViewModel.ThisInstance.WhiteBoardBtnList[group]);
            // A negative count skips the wait for callers that do not know the size in advance;
            // the failure message shows the count actually reached.
            Assert.True(count < 0 || WaitFor(() => board.whiteBoard.Count == count), "board holds " + Ui(() => board.whiteBoard.Count));
            return board;
        }

        /// <summary>
        /// Single-colour lights give one output and CCT lights two (groupNo, groupNo2); every other
        /// type gives none, so sensors, switches and policies drop out of output counts. For
        /// example, a CCT light with groupNo "5" and groupNo2 "6" gives [5, 6].
        /// </summary>
        static List<int> Outputs(WhiteBoardBtn b) => b.deviceType == DeviceType.cctColour
            ? new List<int> { int.Parse(b.groupNo), int.Parse(b.groupNo2) }
            : b.deviceType == DeviceType.singleColour ? new List<int> { int.Parse(b.groupNo) } : new List<int>();

        /// <summary>Outputs that lights on the other boards hold.</summary>
        static HashSet<int> UsedElsewhere(int group) => Ui(() => new HashSet<int>(DriverOptionPageViewModel.ThisInstance.WhiteBoardBtnList
            .Where((b, i) => i != group).SelectMany(b => b.whiteBoard).SelectMany(Outputs)));

        /// <summary>Empties every board that holds lights: quick create into it (which makes it the shown board), then the bottom bar reset.</summary>
        static void ClearLights(DriverOptionPage page)
        {
            // Checks the four boards, and only those holding at least one light are recreated and
            // reset.
            for (int group = 0; group < 4; group++)
            {
                // Copies the loop variable so each lambda reads a fixed board index instead of the
                // shared loop variable.
                int g = group;
                if (!Ui(() => DriverOptionPageViewModel.ThisInstance.WhiteBoardBtnList[g].whiteBoard.Any(b => Outputs(b).Count > 0)))
                    continue;
                // Quick create targets the board picked in the overwrite popup, so creating into
                // board g first makes it the board the reset acts on.
                QuickCreatePopup popup = OpenQuickCreate(page);
                UserTap(Choice(popup, 0, "Sensor"));
                UserTap(Choice(popup, 1, "Presence"));
                UserTap(Choice(popup, 2, "S.Colour Light"));
                UserTap(Find<Button>(popup, b => b.Text == "Create"));
                // The new count is not checked here because the board is about to be emptied.
                CompleteBoard board = Validate(g, -1);
                UserTap(Find<BottomBarResetBtn>(page, b => true));
                TapText(WaitForPopup<ValidationPopup>(), "\uf00c");
                // Done when the board is empty and every popup has closed.
                Assert.True(WaitFor(() => board.whiteBoard.Count == 0 && PopupNavigation.Instance.PopupStack.Count == 0));
            }
        }

        /// <summary>A row of a list view as the platform builds it: the content of the list's row template, bound to the row's item.</summary>
        static View Row(ListView list, object item) => Ui(() =>
        {
            // Builds the row from the list's own template, so tests reach the same pickers and
            // gestures the platform row has without the list having rendered it.
            var cell = (ViewCell)list.ItemTemplate.CreateContent();
            cell.BindingContext = item;
            // Setting the list as parent places the cell in the list's element tree, as a
            // platform-built row is.
            cell.Parent = list;
            return cell.View;
        });

        /// <summary>
        /// Re-read on every access, so callers take a length mark first and search only the text
        /// written after it.
        /// </summary>
        static string DriverLog => System.IO.File.ReadAllText(System.IO.Path.Combine(Environment.GetEnvironmentVariable("GARTENEX_DRIVER_LOGS"), "driver1.log"));

        /// <summary>Driver 0's output levels from its DMX query.</summary>
        static byte[] Levels()
        {
            using (var udp = new System.Net.Sockets.UdpClient())
            {
                // A driver that does not answer throws after 2 s instead of blocking the test.
                udp.Client.ReceiveTimeout = 2000;
                udp.Connect(J02MainPageTests.Ips[0], 6455);
                udp.Send(System.Text.Encoding.ASCII.GetBytes("DMX"), 3);
                var from = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
                // The reply is hex text; decoded, byte o-1 is the level of output o.
                return Convert.FromHexString(System.Text.Encoding.ASCII.GetString(udp.Receive(ref from)));
            }
        }

        /// <summary>Taps a light row and reads the driver's levels for 1.5 s: the levels seen on the given outputs; no other output moves.</summary>
        static HashSet<string> TapAndWatch(View row, params int[] outputs)
        {
            // The snapshot before the tap is the reference that the unwatched outputs must keep.
            byte[] before = Levels();
            J02MainPageTests.TapGesture(row);
            var seen = new HashSet<string>();
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 1500)
            {
                byte[] now = Levels();
                // Records each sample of the watched outputs as one comma-joined string, for
                // example "100,10" for outputs 5 and 6, so the caller can check which combinations
                // appeared.
                seen.Add(string.Join(",", outputs.Select(o => now[o - 1])));
                // Every sample also asserts that no unwatched output changed, so a flash on the
                // wrong output fails at once.
                Assert.Equal(before.Where((v, i) => !outputs.Contains(i + 1)), now.Where((v, i) => !outputs.Contains(i + 1)));
            }
            return seen;
        }

        /// <summary>
        /// Direction matters: inputs link to the policy (left) and the policy links to lights
        /// (right).
        /// </summary>
        static bool Linked(CompleteBoard board, WhiteBoardBtn left, WhiteBoardBtn right)
            => Ui(() => board.connected.Any(c => c.leftBtn == left && c.rightBtn == right));

        [Fact]
        public void J20QuickCreateFillsTheChosenBoard()
        {
            // Choosing input, policy and light in any order should enable Create and Advanced only
            // once all three fit.
            DriverOptionPage page = OpenDriver0();
            QuickCreatePopup popup = OpenQuickCreate(page);
            Button create = Find<Button>(popup, b => b.Text == "Create");
            Button advanced = Find<Button>(popup, b => b.Text == "Advanced");

            // Presence, single-colour lights and sensors fit together, in any order of choosing.
            UserTap(Choice(popup, 1, "Presence"));
            UserTap(Choice(popup, 2, "S.Colour Light"));
            Assert.False(TakesTap(create));
            Assert.False(TakesTap(advanced));
            UserTap(Choice(popup, 0, "Sensor"));
            Assert.True(WaitFor(() => TakesTap(create) && TakesTap(advanced)));

            // Trial: the wall-switch policy does not fit a sensor: the sensor is cleared and Create is off until
            // a fitting choice is made again (choosing the sensor then clears the wall-switch policy).
            var vm = (QuickCreateViewModel)Ui(() => popup.BindingContext);
            UserTap(Choice(popup, 1, "Wall Switch"));
            // The wall-switch policy cleared the sensor input, so inputBtn is null.
            Assert.Null(Ui(() => vm.inputBtn));
            Assert.False(TakesTap(create));
            Assert.False(TakesTap(advanced));
            UserTap(Choice(popup, 0, "Sensor"));
            // Choosing the sensor again clears the unfitting policy, so neither column is set
            // until Presence is chosen.
            Assert.Null(Ui(() => vm.policyBtn));
            Assert.False(TakesTap(create));
            UserTap(Choice(popup, 1, "Presence"));
            Assert.True(WaitFor(() => TakesTap(create)));
            // Lights go only on outputs no other board holds; with nothing elsewhere, free is
            // 1..12 and board 0 must hold 8 sensors + 1 policy + 12 lights = 21 items.
            HashSet<int> used = UsedElsewhere(0);
            int[] free = Enumerable.Range(1, 12).Where(o => !used.Contains(o)).ToArray();
            UserTap(create);
            CompleteBoard board = Validate(0, 8 + 1 + free.Length);

            WhiteBoardBtn[] items = Ui(() => board.whiteBoard.ToArray());
            WhiteBoardBtn[] sensors = items.Where(b => b.deviceType == DeviceType.occupancy).ToArray();
            WhiteBoardBtn policy = items.Single(b => b.deviceType == DeviceType.presence);
            WhiteBoardBtn[] lights = items.Where(b => b.deviceType == DeviceType.singleColour).ToArray();
            // Sensors take group numbers 1 to 8 in order, and lights cover exactly the free
            // outputs in ascending order.
            Assert.Equal(Enumerable.Range(1, 8).Select(n => n.ToString()), sensors.Select(s => s.groupNo));
            Assert.Equal(free, lights.SelectMany(Outputs));
            Assert.All(sensors, s => Assert.True(Linked(board, s, policy)));
            Assert.All(lights, l => Assert.True(Linked(board, policy, l)));

            // Overwrite group 1 with wall switches and CCT lights: its own outputs are free again, pairs of them per light.
            popup = OpenQuickCreate(page);
            UserTap(Choice(popup, 0, "Wall Switch"));
            UserTap(Choice(popup, 1, "Wall Switch"));
            UserTap(Choice(popup, 2, "CCT Light"));
            UserTap(Find<Button>(popup, b => b.Text == "Create"));
            // CCT lights take outputs in pairs, so the count is free.Length / 2; with 7 free
            // outputs that gives 3 lights on the first 6, and the seventh output stays unused.
            board = Validate(0, 2 + 1 + free.Length / 2);
            items = Ui(() => board.whiteBoard.ToArray());
            WhiteBoardBtn[] switches = items.Where(b => b.deviceType == DeviceType.switchType).ToArray();
            policy = items.Single(b => b.deviceType == DeviceType.wallSwitch);
            lights = items.Where(b => b.deviceType == DeviceType.cctColour).ToArray();
            Assert.Equal(new[] { "1", "2" }, switches.Select(s => s.groupNo));
            Assert.Equal(free.Take(free.Length / 2 * 2), lights.SelectMany(Outputs));
            Assert.All(switches, s => Assert.True(Linked(board, s, policy)));
            Assert.All(lights, l => Assert.True(Linked(board, policy, l)));

            // Group 2: outputs held on group 1 are left out.
            popup = OpenQuickCreate(page);
            UserTap(Choice(popup, 2, "S.Colour Light"));
            // Single-colour lights offer every policy but the dynamic CCT and RGB cycle ones (greyed).
            Assert.Equal(new[] { 1.0, 1.0, 1.0, 1.0, 0.9, 0.9 }, Ui(() => ((QuickCreateViewModel)popup.BindingContext).QCreateList[1].TypeButtons.Select(b => b.Opacity).ToArray()));
            UserTap(Choice(popup, 0, "Sensor"));
            UserTap(Choice(popup, 1, "Presence"));
            UserTap(Find<Button>(popup, b => b.Text == "Create"));
            // Board 1's free outputs are those not held by any other board, including board 0's
            // CCT lights.
            used = UsedElsewhere(1);
            free = Enumerable.Range(1, 12).Where(o => !used.Contains(o)).ToArray();
            board = Validate(1, 8 + 1 + free.Length);
            Assert.Equal(free, Ui(() => board.whiteBoard.SelectMany(Outputs).ToArray()));
            // Overwriting board 1 must leave board 0's two wall switches in place.
            Assert.Equal(2, Ui(() => DriverOptionPageViewModel.ThisInstance.WhiteBoardBtnList[0].whiteBoard.Count(b => b.deviceType == DeviceType.switchType)));

            // An RGB light keeps a cycle input chosen before it, and clears a policy that does not fit it.
            popup = OpenQuickCreate(page);
            vm = (QuickCreateViewModel)Ui(() => popup.BindingContext);
            UserTap(Choice(popup, 0, "Cycle"));
            UserTap(Choice(popup, 1, "Dynamic CCT"));
            UserTap(Choice(popup, 2, "RGB Light N/A"));
            // After the RGB choice the cycle input remains and the Dynamic CCT policy is gone;
            // tapping RGB again must not clear the input either.
            Assert.Equal((DeviceType?)DeviceType.cycleInput, Ui(() => vm.inputBtn?.DeviceType));
            Assert.Null(Ui(() => vm.policyBtn));
            UserTap(Choice(popup, 2, "RGB Light N/A"));
            Assert.Equal((DeviceType?)DeviceType.cycleInput, Ui(() => vm.inputBtn?.DeviceType));
            // Cancel leaves every board unchanged.
            TapText(popup, "Cancel");
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));

            // With every output held by a light, the advanced panel opens with no light to place.
            Assert.Equal(12, UsedElsewhere(-1).Count);
            popup = OpenQuickCreate(page);
            UserTap(Choice(popup, 0, "Sensor"));
            UserTap(Choice(popup, 1, "Presence"));
            UserTap(Choice(popup, 2, "S.Colour Light"));
            UserTap(Find<Button>(popup, b => b.Text == "Advanced"));
            AdvancedQuickCreatePopup panel = WaitForPopup<AdvancedQuickCreatePopup>();
            Assert.Empty(Ui(() => ((AdvancedQuickCreatePopupViewModel)panel.BindingContext).LightChannels));
            TapText(panel, "Close");
            // Closing the panel returns to the quick-create popup underneath rather than closing
            // both.
            Assert.True(WaitFor(() => TopPopup == popup));
            TapText(popup, "Cancel");
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));

            // A hub with ten sensors: sensors 9 and 10 take bits 0 and 1 of the second sensor byte.
            Assert.Equal("OK", J30PropertiesTests.Query(0, "SET 0060 0 0A occ"));
            try
            {
                // Reopens the page so the driver is read again with the new sensor count.
                popup = OpenQuickCreate(OpenDriver0(10));
                UserTap(Choice(popup, 0, "Sensor"));
                UserTap(Choice(popup, 1, "Presence"));
                UserTap(Choice(popup, 2, "S.Colour Light"));
                UserTap(Find<Button>(popup, b => b.Text == "Create"));
                board = Validate(2, -1);
                Assert.True(WaitFor(() => board.whiteBoard.Count(b => b.deviceType == DeviceType.occupancy) == 10));
                OCCPropertiesModel[] occ = Ui(() => board.whiteBoard.Where(b => b.deviceType == DeviceType.occupancy).Select(b => (OCCPropertiesModel)b.properties).ToArray());
                // Skip(7) takes sensors 8, 9 and 10: sensor 8 is bit 7 of byte 6 (position 128)
                // and sensors 9 and 10 are bits 0 and 1 of byte 7 (positions 1 and 2).
                Assert.Equal(new[] { (6, 128), (7, 1), (7, 2) }, occ.Skip(7).Select(o => ((int)o.byteIndex, (int)o.position)));
            }
            finally
            {
                // Restores the hub setting even when an assertion fails, so later tests find the
                // eight sensors OpenDriver0 expects by default.
                J30PropertiesTests.Query(0, "SET 0060 0 08 occ");
            }
        }

        [Fact]
        public void J21AdvancedQuickCreateWithIdentify()
        {
            // Clears every light first so all 12 outputs are free for the advanced panel's light
            // pickers.
            DriverOptionPage page = OpenDriver0();
            ClearLights(page);
            QuickCreatePopup quick = OpenQuickCreate(page);
            UserTap(Choice(quick, 0, "Sensor"));
            UserTap(Choice(quick, 1, "Presence"));
            UserTap(Choice(quick, 2, "S.Colour Light"));
            UserTap(Find<Button>(quick, b => b.Text == "Advanced"));
            AdvancedQuickCreatePopup popup = WaitForPopup<AdvancedQuickCreatePopup>();
            var vm = (AdvancedQuickCreatePopupViewModel)Ui(() => popup.BindingContext);

            // Three sensors: the second is sensor 5, the third sensor 7.
            Picker sensorCount = Find<Picker>(popup, p => p.ItemsSource == vm.ListOfSensorNumbers);
            ListView sensorList = Find<ListView>(popup, l => l.StyleId == "SensorListView");
            // The sensor list sits two levels below its visible container, which must be shown for
            // a sensor input.
            Assert.True(Ui(() => ((View)sensorList.Parent.Parent).IsVisible));
            // Picker index n gives n + 1 sensors, so index 2 gives three rows.
            Ui(() => sensorCount.SelectedIndex = 2);
            object[] sensors = Ui(() => sensorList.ItemsSource.Cast<object>().ToArray());
            Assert.Equal(3, sensors.Length);
            View second = Row(sensorList, sensors[1]);
            // The second row's only picker sets its sensor number; the first row keeps its
            // default, which the board later shows as sensor 1.
            Ui(() => Descendants(second).OfType<Picker>().Single().SelectedItem = 5);
            Ui(() => Descendants(Row(sensorList, sensors[2])).OfType<Picker>().Single().SelectedItem = 7);

            // Tapping the second sensor's row identifies sensor 5 on the OCC hub, and turns it off after 5 s.
            string occ = Environment.GetEnvironmentVariable("GARTENEX_DRIVER_UIDS").Split(',')[0].Remove(4, 2).Insert(4, "EC");
            // Only log text written after this mark is searched, so earlier identify commands
            // cannot satisfy the checks.
            int mark = DriverLog.Length;
            J02MainPageTests.TapGesture(second);
            Assert.True(WaitFor(() => DriverLog.Substring(mark).Contains("SET uid=" + occ + " sd=5 pid=0x1000 data=01"), 3));
            // Right after the tap, only the on command may have been sent; the off command is
            // awaited below with a longer timeout.
            Assert.DoesNotContain("sd=5 pid=0x1000 data=00", DriverLog.Substring(mark));

            // Two lights, on outputs 4 and 9; tapping the second's row flashes output 9 only.
            Picker lightCount = Find<Picker>(popup, p => p.ItemsSource == vm.NumberOfAvailableChannels);
            ListView lightList = Find<ListView>(popup, l => l.StyleId == "LightListView");
            // Index 1 gives two light rows, whose pickers choose the output each light uses.
            Ui(() => lightCount.SelectedIndex = 1);
            object[] lights = Ui(() => lightList.ItemsSource.Cast<object>().ToArray());
            Assert.Equal(2, lights.Length);
            Ui(() => Descendants(Row(lightList, lights[0])).OfType<Picker>().Single().SelectedItem = 4);
            View light = Row(lightList, lights[1]);
            Ui(() => Descendants(light).OfType<Picker>().Single().SelectedItem = 9);
            // Watches output 9 only, so any change on output 4 or any other output fails inside
            // TapAndWatch.
            HashSet<string> seen = TapAndWatch(light, 9);
            // Full (100 %) and 10 % in turn.
            Assert.True(seen.Contains("25") && (seen.Contains("254") || seen.Contains("255")), string.Join(" ", seen));
            Assert.True(WaitFor(() => DriverLog.Substring(mark).Contains("SET uid=" + occ + " sd=5 pid=0x1000 data=00"), 6));

            // Create on group 3: three sensors linked to the policy, linked to lights on outputs 4 and 9.
            UserTap(Find<Button>(popup, b => b.Text == "Create"));
            // Expects 3 sensors + 1 policy + 2 lights = 6 items on board 2.
            CompleteBoard board = Validate(2, 3 + 1 + 2);
            WhiteBoardBtn[] items = Ui(() => board.whiteBoard.ToArray());
            WhiteBoardBtn policy = items.Single(b => b.deviceType == DeviceType.presence);
            WhiteBoardBtn[] sensorItems = items.Where(b => b.deviceType == DeviceType.occupancy).ToArray();
            WhiteBoardBtn[] lightItems = items.Where(b => b.deviceType == DeviceType.singleColour).ToArray();
            Assert.Equal(new[] { "1", "5", "7" }, sensorItems.Select(b => b.groupNo));
            Assert.Equal(new[] { 4, 9 }, lightItems.SelectMany(Outputs));
            Assert.All(sensorItems, b => Assert.True(Linked(board, b, policy)));
            Assert.All(lightItems, b => Assert.True(Linked(board, policy, b)));

            // Two wall switches and one CCT light on outputs 5 (warm) and 6 (cold): its row flashes both.
            quick = OpenQuickCreate(page);
            UserTap(Choice(quick, 0, "Wall Switch"));
            UserTap(Choice(quick, 1, "Wall Switch"));
            UserTap(Choice(quick, 2, "CCT Light"));
            UserTap(Find<Button>(quick, b => b.Text == "Advanced"));
            popup = WaitForPopup<AdvancedQuickCreatePopup>();
            vm = (AdvancedQuickCreatePopupViewModel)Ui(() => popup.BindingContext);
            // Index 1 gives two wall-switch rows, checked through the sensor list below.
            Ui(() => Find<Picker>(popup, p => p.ItemsSource == vm.ListOfSensorNumbers).SelectedIndex = 1);
            sensorList = Find<ListView>(popup, l => l.StyleId == "SensorListView");
            Assert.Equal(2, Ui(() => sensorList.ItemsSource.Cast<object>().Count()));
            lightList = Find<ListView>(popup, l => l.StyleId == "LightListView");
            // One CCT light gives a single row with two channel pickers, the first set to output 5
            // and the second to output 6.
            light = Row(lightList, Ui(() => lightList.ItemsSource.Cast<object>().Single()));
            Picker[] channels = Ui(() => Descendants(light).OfType<Picker>().ToArray());
            Ui(() => { channels[0].SelectedItem = 5; channels[1].SelectedItem = 6; });
            seen = TapAndWatch(light, 5, 6);
            // Both CCT outputs must show 100,100 and 10,10 while no other output moves.
            Assert.True(seen.Contains("100,100") && seen.Contains("10,10"), string.Join(" ", seen));

            UserTap(Find<Button>(popup, b => b.Text == "Create"));
            // Expects 2 switches + 1 policy + 1 CCT light = 4 items on board 3.
            board = Validate(3, 2 + 1 + 1);
            items = Ui(() => board.whiteBoard.ToArray());
            policy = items.Single(b => b.deviceType == DeviceType.wallSwitch);
            WhiteBoardBtn[] switches = items.Where(b => b.deviceType == DeviceType.switchType).ToArray();
            Assert.Equal(new[] { "1", "2" }, switches.Select(b => b.groupNo));
            WhiteBoardBtn cct = items.Single(b => b.deviceType == DeviceType.cctColour);
            // The CCT light holds output 5 as groupNo and output 6 as groupNo2, the order its
            // pickers were set.
            Assert.Equal(new[] { 5, 6 }, Outputs(cct));
            Assert.All(switches, b => Assert.True(Linked(board, b, policy)));
            Assert.True(Linked(board, policy, cct));
        }
    }
}
