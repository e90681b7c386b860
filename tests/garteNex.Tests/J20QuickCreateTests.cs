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
    /// <summary>Quick create (J20) and advanced quick create (J21) on driver 0 "Hall Force" (12 outputs, 8 OCC sensors, 2 switches).</summary>
    public class J20QuickCreateTests
    {
        /// <summary>Driver 0's page, its state read (the progress popup closed).</summary>
        static DriverOptionPage OpenDriver0()
        {
            MainPage page = J02MainPageTests.Discovered();
            J02MainPageTests.TapGesture(Find<Frame>(page, f => f.BindingContext == J02MainPageTests.Found(0) && f.GestureRecognizers.Count > 0));
            Assert.True(WaitFor(() => page.Navigation.NavigationStack.LastOrDefault() is DriverOptionPage));
            Driver driver = J02MainPageTests.Found(0);
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0 && driver.occPH.devCount == 8
                && driver.mpdPH.devCount == 2 && driver.lightDMXAddresses?.Length == 12, 20));
            // A user waits until the progress popup has come and gone.
            System.Threading.Thread.Sleep(1000);
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
            return (DriverOptionPage)Ui(() => page.Navigation.NavigationStack.Last());
        }

        /// <summary>A finger's tap: it reaches the button only when the button takes input.</summary>
        static void UserTap(Button button)
        {
            Assert.True(Ui(() => button.IsEnabled && !button.InputTransparent), "'" + button.Text + "' does not take a tap");
            Tap(button);
        }

        static bool TakesTap(Button button) => Ui(() => button.IsEnabled && !button.InputTransparent);

        static Button Choice(QuickCreatePopup popup, int column, string title)
            => Find<Button>(popup, b => b.BindingContext is QCreateButton q && q.listIndex == column && q.ButtonTitle == title);

        static QuickCreatePopup OpenQuickCreate(DriverOptionPage page)
        {
            UserTap(Find<BottomQCreateBtn>(page, b => true));
            return WaitForPopup<QuickCreatePopup>();
        }

        /// <summary>Picks the group in the overwrite popup and validates; waits until the board holds count items.</summary>
        static CompleteBoard Validate(int group, int count)
        {
            ValidateCreationPopup validate = WaitForPopup<ValidateCreationPopup>();
            Ui(() => Find<Picker>(validate, p => true).SelectedIndex = group);
            TapText(validate, "Validate");
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
            CompleteBoard board = Ui(() => DriverOptionPageViewModel.ThisInstance.WhiteBoardBtnList[group]);
            Assert.True(WaitFor(() => board.whiteBoard.Count == count), "board holds " + Ui(() => board.whiteBoard.Count));
            return board;
        }

        static List<int> Outputs(WhiteBoardBtn b) => b.deviceType == DeviceType.cctColour
            ? new List<int> { int.Parse(b.groupNo), int.Parse(b.groupNo2) }
            : b.deviceType == DeviceType.singleColour ? new List<int> { int.Parse(b.groupNo) } : new List<int>();

        /// <summary>Outputs that lights on the other boards hold.</summary>
        static HashSet<int> UsedElsewhere(int group) => Ui(() => new HashSet<int>(DriverOptionPageViewModel.ThisInstance.WhiteBoardBtnList
            .Where((b, i) => i != group).SelectMany(b => b.whiteBoard).SelectMany(Outputs)));

        static bool Linked(CompleteBoard board, WhiteBoardBtn left, WhiteBoardBtn right)
            => Ui(() => board.connected.Any(c => c.leftBtn == left && c.rightBtn == right));

        [Fact]
        public void J20QuickCreateFillsTheChosenBoard()
        {
            DriverOptionPage page = OpenDriver0();
            QuickCreatePopup popup = OpenQuickCreate(page);
            Button create = Find<Button>(popup, b => b.Text == "Create");
            Button advanced = Find<Button>(popup, b => b.Text == "Advanced");

            // Trial: a sensor with the wall-switch policy does not fit; the sensor is cleared and Create stays off.
            UserTap(Choice(popup, 0, "Sensor"));
            UserTap(Choice(popup, 2, "S.Colour Light"));
            Assert.False(TakesTap(create));
            UserTap(Choice(popup, 1, "Wall Switch"));
            var vm = (QuickCreateViewModel)Ui(() => popup.BindingContext);
            Assert.Null(Ui(() => vm.inputBtn));
            Assert.False(TakesTap(create));
            Assert.False(TakesTap(advanced));

            // Sensors, presence, single-colour lights on group 1.
            UserTap(Choice(popup, 0, "Sensor"));
            Assert.Null(Ui(() => vm.policyBtn));
            Assert.False(TakesTap(create));
            UserTap(Choice(popup, 1, "Presence"));
            Assert.True(WaitFor(() => !create.InputTransparent));
            Assert.True(TakesTap(advanced));
            HashSet<int> used = UsedElsewhere(0);
            int[] free = Enumerable.Range(1, 12).Where(o => !used.Contains(o)).ToArray();
            UserTap(create);
            CompleteBoard board = Validate(0, 8 + 1 + free.Length);

            WhiteBoardBtn[] items = Ui(() => board.whiteBoard.ToArray());
            WhiteBoardBtn[] sensors = items.Where(b => b.deviceType == DeviceType.occupancy).ToArray();
            WhiteBoardBtn policy = items.Single(b => b.deviceType == DeviceType.presence);
            WhiteBoardBtn[] lights = items.Where(b => b.deviceType == DeviceType.singleColour).ToArray();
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
            UserTap(Choice(popup, 0, "Sensor"));
            UserTap(Choice(popup, 1, "Presence"));
            UserTap(Choice(popup, 2, "S.Colour Light"));
            UserTap(Find<Button>(popup, b => b.Text == "Create"));
            used = UsedElsewhere(1);
            free = Enumerable.Range(1, 12).Where(o => !used.Contains(o)).ToArray();
            board = Validate(1, 8 + 1 + free.Length);
            Assert.Equal(free, Ui(() => board.whiteBoard.SelectMany(Outputs).ToArray()));
            Assert.Equal(2, Ui(() => DriverOptionPageViewModel.ThisInstance.WhiteBoardBtnList[0].whiteBoard.Count(b => b.deviceType == DeviceType.switchType)));
        }
    }
}
