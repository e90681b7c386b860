using System;
using System.IO;
using System.Linq;
using garteNex.Enums;
using garteNex.Managers;
using garteNex.Models;
using garteNex.SendingViewModels;
using garteNex.SendingViews;
using garteNex.UIObjects;
using garteNex.ViewModels;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using static garteNex.Tests.AppSession;

namespace garteNex.Tests
{
    /// <summary>
    /// On driver 1 ("Stage Thor"): sending the whiteboard, and the saved configurations of
    /// the bottom bar's Import/Export popup. Each test has its own local data folder.
    /// </summary>
    public class J14SendAndConfigurationsTests : IDisposable
    {
        /// <summary>
        /// XDG_DATA_HOME as it was before the test, possibly null, put back by Dispose; setting
        /// null removes the variable.
        /// </summary>
        readonly string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        /// <summary>The app's local data folder (LocalApplicationData follows XDG_DATA_HOME here), fresh for each test.</summary>
        readonly string data = Directory.CreateTempSubdirectory("gnx-data-").FullName;

        /// <summary>Where the user's files are, outside the app's folder.</summary>
        readonly string files = Directory.CreateTempSubdirectory("gnx-files-").FullName;

        public J14SendAndConfigurationsTests()
        {
            // Pointed at the fresh folder before any step of the test, so each save and import
            // writes there.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
        }

        public void Dispose()
        {
            // Closes any popup and goes back to the main page first, so the next test starts
            // there.
            Home();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            // Cleared so a later test's Import and Export use no file or folder set here.
            Environment.SetEnvironmentVariable("GARTENEX_PICK_FILE", null);
            Environment.SetEnvironmentVariable("GARTENEX_SHARE_DIR", null);
            Directory.Delete(data, true);
            Directory.Delete(files, true);
        }

        static DriverOptionPageViewModel Vm => Ui(() => DriverOptionPageViewModel.ThisInstance);

        /// <summary>Opens driver 1's page from its card and waits until the driver's state has been read.</summary>
        static DriverOptionPage OpenThor()
        {
            MainPage main = J02MainPageTests.Discovered();
            Driver thor = J02MainPageTests.Found(1);
            J02MainPageTests.TapGesture(Find<Frame>(main, f => f.BindingContext == thor && f.GestureRecognizers.Count > 0));
            WaitForPopup<DriverInfoReceivePopup>();
            // Done only when the manager reports the group receive finished and every popup has
            // closed, within 30 seconds; a failure names the popup still on top.
            Assert.True(WaitFor(() => ArtNetManager.GetInstance().FinishedGroupReceive && PopupNavigation.Instance.PopupStack.Count == 0, 30), "top: " + TopPopup);
            return (DriverOptionPage)Ui(() => main.Navigation.NavigationStack.Last());
        }

        /// <summary>
        /// Each bottom bar button has its own type, so the first descendant of that type is the
        /// one.
        /// </summary>
        static T BottomBar<T>(DriverOptionPage page) where T : BottomBarBtn => Find<T>(page, b => true);

        /// <summary>Bottom bar Quick create on board 1: a sensor, a presence policy and the given kind of light; Create, Validate.</summary>
        static string[] QuickCreate(DriverOptionPage page, DeviceType light)
        {
            Tap(BottomBar<BottomQCreateBtn>(page));
            QuickCreatePopup quick = WaitForPopup<QuickCreatePopup>();
            foreach (DeviceType type in new[] { DeviceType.occupancy, DeviceType.presence, light })
                Tap(Find<Button>(quick, b => (b.BindingContext as QCreateButton)?.DeviceType == type));
            Press(quick, "Create");
            ValidateCreationPopup validate = WaitForPopup<ValidateCreationPopup>();
            Ui(() => Find<Picker>(validate, p => true).SelectedIndex = 0);
            TapText(validate, "Validate");
            // Waits until every popup has closed and board 1 holds devices, then snapshots all
            // boards.
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0 && Vm.WhiteBoardBtnList[0].whiteBoard.Count > 0));
            return Boards();
        }

        /// <summary>
        /// An RGB Light with groupNo 8 and groupNo2 9 gives "RGB Light 8/9"; a device with no
        /// number, such as a Presence policy, ends in a bare space, "Presence ".
        /// </summary>
        static string Name(WhiteBoardBtn button) => button.deviceTitle + " " + button.groupNo + (button.groupNo2 != null ? "/" + button.groupNo2 : "");

        /// <summary>What the boards show: per group its devices (title and number) and its links, in a fixed order.</summary>
        static string[] Boards() => Ui(() => Vm.WhiteBoardBtnList.Select(b =>
            b.Group + ": " + string.Join(", ", b.whiteBoard.Select(Name).OrderBy(n => n, StringComparer.Ordinal))
            + " / " + string.Join(", ", b.connected.Select(c => Name(c.leftBtn) + ">" + Name(c.rightBtn)).OrderBy(n => n, StringComparer.Ordinal))).ToArray());

        static void AssertBoards(string[] expected)
        {
            // The wait's result is ignored; the assertion after it reports expected and actual
            // boards when they never matched within 10 seconds.
            WaitFor(() => Boards().SequenceEqual(expected));
            Assert.Equal(expected, Boards());
        }

        /// <summary>A button as the user can press it: a greyed-out one is input-transparent (the popups' triggers).</summary>
        static bool Enabled(Element root, string text) => Ui(() => !Find<Button>(root, b => b.Text == text).InputTransparent);

        static void Press(Element root, string text)
        {
            // A button the user could not press fails the test instead of being tapped.
            Assert.True(Enabled(root, text), text + " is disabled");
            TapText(root, text);
        }

        static ImportExportPopup OpenImportExport(DriverOptionPage page)
        {
            Tap(BottomBar<BottomBarImpExpBtn>(page));
            return WaitForPopup<ImportExportPopup>();
        }

        static void Close(ImportExportPopup popup)
        {
            Press(popup, "Close");
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
        }

        /// <summary>The rows of the saved configurations list as the list view makes them.</summary>
        static Frame[] Rows(ImportExportPopup popup) => Ui(() =>
        {
            // The rows come from the first list view's templated cells; each cell must be a
            // ViewCell whose view is a Frame bound to a PacketBreakdownModel.
            ITemplatedItemsList<Cell> cells = ((ITemplatedItemsView<Cell>)Descendants(popup).OfType<ListView>().First()).TemplatedItems;
            return Enumerable.Range(0, cells.Count).Select(i => (Frame)((ViewCell)cells[i]).View).ToArray();
        });

        /// <summary>
        /// Ordinal order, so a name with a suffix such as "(1)" follows the name it copies.
        /// </summary>
        static string[] RowNames(ImportExportPopup popup) => Ui(() => Rows(popup).Select(r => ((PacketBreakdownModel)r.BindingContext).Name).OrderBy(n => n, StringComparer.Ordinal).ToArray());

        /// <summary>
        /// Single fails the test when no row, or more than one, has the name.
        /// </summary>
        static Frame Row(ImportExportPopup popup, string name) => Ui(() => Rows(popup).Single(r => ((PacketBreakdownModel)r.BindingContext).Name == name));

        static void Select(ImportExportPopup popup, string name) => J02MainPageTests.TapGesture(Row(popup, name));

        /// <summary>Save in the popup: the name typed into AddTextPopup; returns the listed name (name and time).</summary>
        static string Save(ImportExportPopup popup, string name)
        {
            Press(popup, "Save");
            AddTextPopup add = WaitForPopup<AddTextPopup>();
            Ui(() => Find<Entry>(add, e => true).Text = name);
            TapText(add, "Save");
            // The Import/Export popup is on top again once AddTextPopup has closed.
            Assert.True(WaitFor(() => TopPopup == popup));
            // The app lists the typed name followed by digits (J15 checks ten for "Hall"), so the
            // row is found by its prefix.
            return RowNames(popup).Single(n => n.StartsWith(name, StringComparison.Ordinal));
        }

        /// <summary>Two saved configurations: "Hall" (single-colour lights) and "Stage" (CCT lights, shown on the boards now).</summary>
        (string hall, string[] hallBoards, string stage, string[] stageBoards, ImportExportPopup popup) SaveTwo(DriverOptionPage page)
        {
            // Hall is saved from single-colour lights and its popup closed; Stage then follows
            // from CCT lights, and its popup is returned still open, with Stage's boards on show.
            string[] hallBoards = QuickCreate(page, DeviceType.singleColour);
            ImportExportPopup popup = OpenImportExport(page);
            string hall = Save(popup, "Hall");
            Close(popup);
            string[] stageBoards = QuickCreate(page, DeviceType.cctColour);
            // The two quick creates must give different boards, or Load could not tell the
            // configurations apart.
            Assert.NotEqual(hallBoards, stageBoards);
            popup = OpenImportExport(page);
            string stage = Save(popup, "Stage");
            return (hall, hallBoards, stage, stageBoards, popup);
        }

        /// <summary>
        /// The file a listed configuration is stored in: listed name "Foyer" gives idsDB-Foyer.db
        /// in the test's data folder.
        /// </summary>
        string DataFile(string name) => Path.Combine(data, "idsDB-" + name + ".db");

        /// <summary>
        /// Read whole at each call, so counts and searches see every line written so far.
        /// </summary>
        static string ThorLog() => File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("GARTENEX_DRIVER_LOGS"), "driver2.log"));

        /// <summary>
        /// Counts the SET lines whose pid starts with 0x85; J16 compares this count before and
        /// after loading.
        /// </summary>
        static int GroupSets() => ThorLog().Split('\n').Count(l => l.StartsWith("SET ", StringComparison.Ordinal) && l.Contains(" pid=0x85"));

        [Fact]
        public void J14SendIsReadBackFromTheDriver()
        {
            DriverOptionPage page = OpenThor();
            // Group 3 gets presence and a light whose output is picked in its properties popup (12: byte 1, bit 3).
            Group(page, 2);
            J30PropertiesTests.Place(page, "Presence", DropDownType.policy);
            PropertiesPage props = J30PropertiesTests.Open(page, J30PropertiesTests.Place(page, "S.Colour Light", DropDownType.output, 600));
            J30PropertiesTests.TapBeside(props, "Output Channel");
            J30PropertiesTests.PickChannels(12);
            J30PropertiesTests.Close(props, "Save");
            // Group 4 gets Cycle RGB and an RGB light on 8, 9, 10 (red: byte 0, bit 8); quick create
            // below counts only single-colour and CCT outputs as taken, so group 1 also uses them.
            Group(page, 3);
            J30PropertiesTests.Place(page, "Cycle RGB", DropDownType.policy);
            props = J30PropertiesTests.Open(page, J30PropertiesTests.Place(page, "RGB Light", DropDownType.output, 600));
            J30PropertiesTests.TapBeside(props, "Red");
            J30PropertiesTests.PickChannels(8, 9, 10);
            J30PropertiesTests.Close(props, "Save");
            Group(page, 0);
            string[] sent = QuickCreate(page, DeviceType.cctColour);
            // Board 3 as Boards writes it: Presence has no number, so it reads "Presence ", and
            // the link runs from the policy to the light on output 12.
            Assert.Equal("3: Presence , S.Colour Light 12 / Presence >S.Colour Light 12", sent[2]);
            Send(page);
            Assert.Contains("pid=0x8502 data=04", ThorLog());

            // Reopening goes back through the main page and reads the driver again, so the boards
            // now come from what the driver holds.
            page = OpenThor();
            // Group 4 is rebuilt in the fixed cycle layout, with the light still on 8.
            Assert.True(WaitFor(() => Boards().Take(3).SequenceEqual(sent.Take(3)) && Boards()[3].Contains("RGB Light 8/9")), string.Join("\n", Boards()));
            string[] rebuilt = Boards();
            // The boards rebuilt from the driver go back to it unchanged (cold output 8 included).
            Send(page);
            OpenThor();
            AssertBoards(rebuilt);
        }

        internal static void Group(DriverOptionPage page, int index)
        {
            // Group rows count from index 0, so index 2 opens group 3; tapping the row's first
            // element picks it and closes the groups popup.
            Tap(J09DriverPageTests.GroupRow(J09DriverPageTests.OpenGroups(page), index)[0]);
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
        }

        static void Send(DriverOptionPage page)
        {
            Tap(BottomBar<BottomBarSendBtn>(page));
            SendingPopup sending = WaitForPopup<SendingPopup>();
            // Sending may take up to 45 seconds; the popup's views are read after it has left the
            // stack.
            Assert.True(WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(sending), 45), "the sending popup stays open");
            OnOffViewModel[] rows = Ui(() => Descendants(sending).OfType<OnOffView>().Select(v => (OnOffViewModel)v.BindingContext).ToArray());
            // One row per group, in group order; group 1 holds the CCT lights of the quick create,
            // hence cctStatic.
            Assert.Equal(new[] { 1, 2, 3, 4 }, rows.Select(r => r.groupNumber));
            Assert.Equal("cctStatic", rows[0].mode);
            // Each row must confirm config, parameters and map: "Received Received Received".
            Assert.All(rows, r => Assert.Equal("Received Received Received", r.configConfirmation + " " + r.paramConfirmation + " " + r.mapConfirmation));
        }

        [Fact]
        public void J15SaveListsTheNamedConfiguration()
        {
            DriverOptionPage page = OpenThor();
            var saved = SaveTwo(page);
            // The listed name is the typed one plus ten digits.
            Assert.Matches("^Hall[0-9]{10}$", saved.hall);
            Assert.Equal(new[] { saved.hall, saved.stage }, RowNames(saved.popup));
            // The data folder holds exactly the two saved files, in the same ordinal order as the
            // rows.
            Assert.Equal(new[] { DataFile(saved.hall), DataFile(saved.stage) }, Directory.GetFiles(data).OrderBy(f => f, StringComparer.Ordinal));
            Assert.All(Rows(saved.popup), r => Assert.True(((PacketBreakdownModel)r.BindingContext).NotCorrupt));
        }

        [Fact]
        public void J16LoadShowsTheConfigurationWithoutSending()
        {
            DriverOptionPage page = OpenThor();
            var saved = SaveTwo(page);
            // The count of group SET requests before loading; it must not change, since Load shows
            // boards without sending.
            int sets = GroupSets();
            // Load stays greyed out until a row is selected.
            Assert.False(Enabled(saved.popup, "Load"));
            Select(saved.popup, saved.hall);
            Press(saved.popup, "Load");
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0));
            AssertBoards(saved.hallBoards);

            Select(OpenImportExport(page), saved.stage);
            // The popup reopened above was not kept, so TopPopup is the one pressed.
            Press(TopPopup, "Load");
            AssertBoards(saved.stageBoards);
            Assert.Equal(sets, GroupSets());
        }

        [Fact]
        public void J17ImportCopiesThePickedFile()
        {
            DriverOptionPage page = OpenThor();
            var saved = SaveTwo(page);
            ImportExportPopup popup = saved.popup;
            Press(popup, "Import");
            // GARTENEX_PICK_FILE is still unset, and Import adds no row.
            Assert.Equal(new[] { saved.hall, saved.stage }, RowNames(popup));

            string foyer = Path.Combine(files, "Foyer.db");
            File.Copy(DataFile(saved.hall), foyer);
            Environment.SetEnvironmentVariable("GARTENEX_PICK_FILE", foyer);
            Press(popup, "Import");
            // A file outside the app's naming is listed by its name without ".db", and stored as
            // idsDB-Foyer.db with the same bytes.
            Assert.True(WaitFor(() => RowNames(popup).Contains("Foyer")));
            Assert.Equal(File.ReadAllBytes(foyer), File.ReadAllBytes(DataFile("Foyer")));

            // A file of the app's own naming that is already in the list comes in as a copy: "(1)".
            string again = Path.Combine(files, "idsDB-" + saved.stage + ".db");
            File.Copy(DataFile(saved.stage), again);
            Environment.SetEnvironmentVariable("GARTENEX_PICK_FILE", again);
            Press(popup, "Import");
            Assert.True(WaitFor(() => RowNames(popup).Length == 4));
            // Ordinal order puts Foyer first and the copy, with "(1)" appended, right after
            // Stage's row.
            Assert.Equal(new[] { "Foyer", saved.hall, saved.stage, saved.stage + "(1)" }, RowNames(popup));

            Select(popup, saved.stage + "(1)");
            // Loading the copy shows Stage's boards, so the copied file holds Stage's
            // configuration.
            Press(popup, "Load");
            AssertBoards(saved.stageBoards);
        }

        [Fact]
        public void J17ImportedNonDatabaseIsAnUnreadableRow()
        {
            DriverOptionPage page = OpenThor();
            var saved = SaveTwo(page);
            string notes = Path.Combine(files, "notes.txt");
            File.WriteAllText(notes, "not a configuration");
            Environment.SetEnvironmentVariable("GARTENEX_PICK_FILE", notes);
            Press(saved.popup, "Import");
            // Unlike Foyer.db, notes.txt keeps its extension in the list.
            Assert.True(WaitFor(() => RowNames(saved.popup).Contains("notes.txt")));
            // This background colour marks a row the app cannot read as a configuration.
            Assert.Equal(Color.FromHex("#ffbfb9"), Ui(() => Row(saved.popup, "notes.txt").BackgroundColor));

            Select(saved.popup, "notes.txt");
            Assert.False(Enabled(saved.popup, "Load"));
            Assert.False(Enabled(saved.popup, "Export"));
            // Only Delete stays available for the unreadable row.
            Assert.True(Enabled(saved.popup, "Delete"));
        }

        [Fact]
        public void J18ExportSharesTheFile()
        {
            DriverOptionPage page = OpenThor();
            var saved = SaveTwo(page);
            string share = Path.Combine(files, "shared");
            Environment.SetEnvironmentVariable("GARTENEX_SHARE_DIR", share);
            Assert.False(Enabled(saved.popup, "Export"));
            Select(saved.popup, saved.hall);
            Press(saved.popup, "Export");
            // The share stub copies under the data file's own name into GARTENEX_SHARE_DIR.
            string copy = Path.Combine(share, "idsDB-" + saved.hall + ".db");
            Assert.True(WaitFor(() => File.Exists(copy)));
            Assert.Equal(File.ReadAllBytes(DataFile(saved.hall)), File.ReadAllBytes(copy));
            Assert.Single(Directory.GetFiles(share));
        }

        [Fact]
        public void J19DeleteRemovesTheRowAndItsFile()
        {
            DriverOptionPage page = OpenThor();
            var saved = SaveTwo(page);
            Assert.False(Enabled(saved.popup, "Delete"));
            Select(saved.popup, saved.hall);
            Press(saved.popup, "Delete");
            // The row and its file go together; nothing else is left in the data folder.
            Assert.Equal(new[] { saved.stage }, RowNames(saved.popup));
            Assert.Equal(new[] { DataFile(saved.stage) }, Directory.GetFiles(data));
            Assert.False(Enabled(saved.popup, "Delete"));
            // With the selected row gone, nothing is selected, so both buttons are greyed out
            // again.
            Assert.False(Enabled(saved.popup, "Load"));

            Close(saved.popup);
            // Reopening the popup still lists only Stage.
            Assert.Equal(new[] { saved.stage }, RowNames(OpenImportExport(page)));
        }
    }
}
