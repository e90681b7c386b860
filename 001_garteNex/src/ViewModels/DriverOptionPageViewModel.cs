/*
 * Drives the group whiteboard editor. It keeps four boards (CompleteBoard), each with its own
 * whiteboard and link collection, plus four matching side menus, and only one board is selected at
 * a time. GroupChanged moves the selected board into WhiteBoardBtns, CurrentBoard and the page's
 * _ConnectedButtons, and the commands then act on those. Several members are static, and
 * ThisInstance points to the most recently built view model, so static helpers such as
 * ClearWhiteBoard and ResetRules reach the live instance. SendProperties folds each board's links
 * into one WhiteBoardConglomerate per group for SendingPopup, and ArtOsc lamp-warning packets
 * update DriverArtOscRespViewModel's output list by subdevice.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using garteNex.Enums;
using garteNex.Models;
using garteNex.Packets;
using garteNex.Sockets;
using garteNex.UIObjects;
using garteNex.Views;
using Xamarin.Forms;
using garteNex.Managers;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using System.Collections.Specialized;
using Plugin.FilePicker.Abstractions;
namespace garteNex.ViewModels {
	public class DriverOptionPageViewModel : BaseViewModel, INotifyPropertyChanged {
		readonly DriverOptionPage driverOptionPage;
		readonly Managers.Driver driverInfo;

		public ObservableCollection<SideMenu> GroupSideMenus { get; }

		private string grTitle = string.Empty;

		/// <summary>
		/// The four arrow image sources differ only in glyph; ShowHideCommand and GroupChanged swap
		/// them onto a side-menu object's arrowHead to show whether it is open or closed.
		/// </summary>
		private FontImageSource arrowDown = new FontImageSource {
			Color = Color.White,
			Glyph = "\uf0dd",
			FontFamily = (string)(OnPlatform<string>)Application.Current.Resources ["FontAwesomeSolid"]
		};
		private FontImageSource arrowUp = new FontImageSource {
			Color = Color.White,
			Glyph = "\uf0de",
			FontFamily = (string)(OnPlatform<string>)Application.Current.Resources ["FontAwesomeSolid"]
		};


		private FontImageSource arrowLeft = new FontImageSource {
			Color = Color.White,
			Glyph = "\uf0d9",
			FontFamily = (string)(OnPlatform<string>)Application.Current.Resources ["FontAwesomeSolid"]
		};
		private FontImageSource arrowRight = new FontImageSource {
			Color = Color.White,
			Glyph = "\uf0da",
			FontFamily = (string)(OnPlatform<string>)Application.Current.Resources ["FontAwesomeSolid"]
		};
		public ArtOscSocket artOscSocket;
		/// <summary>
		/// Set while a show/hide animation runs, so another tap on a dropdown is ignored until the
		/// animation finishes.
		/// </summary>
		bool changeTriggered = false;
		private MainPage mainPage;
		private DriverManager driverManager;
		private ArtNetManager artnetManager;
		private static string _GroupTitle;
		public List<WhiteBoardConglomerate> boardConglomerates { get; } = new List<WhiteBoardConglomerate> ();
		private HistoryManager historyManager;
		private bool GroupMenuVisible;
		private StaticInformation staticInformation;
		public static DriverOptionPageViewModel ThisInstance;
		static SideMenu _sideMenu = new SideMenu ();
		private static SideMenuRules sideMenuRules;
		/// <summary>
		/// Index 0 to 3 of the selected board in WhiteBoardBtnList, written by GroupChanged.
		/// </summary>
		static int CurrentGroup = 0;
		public DriverOptionPageViewModel (DriverOptionPage driverOptionPage)
		{
			// Set first so static members that go through ThisInstance, such as ResetRules, see
			// this object.
			ThisInstance = this;
			DriverArtOscRespViewModel._ArtOscOutputList = new ObservableCollection<OutputArtOscModel> ();

			sideMenuRules = new SideMenuRules ();
			this.driverOptionPage = driverOptionPage;
			driverInfo = driverOptionPage.driverInfo;
			GroupSideMenus = new ObservableCollection<SideMenu> ();
			// One side menu per group; index i here pairs with the i-th board in
			// WhiteBoardBtnList, which GroupChanged relies on.
			for (int i = 0; i < 4; i++) {
				GroupSideMenus.Add (new SideMenu ());
			}
			CurrentSideMenu = GroupSideMenus [0];
			WhiteBoardBtnList = new WhiteBoards ();
			this.mainPage = MainPage.GetInstance ();
			driverManager = DriverManager.GetInstance ();
			artnetManager = ArtNetManager.GetInstance ();
			historyManager = HistoryManager.GetInstance ();
			staticInformation = StaticInformation.GetInstance2 ();
			// The version text differs by platform: with version 1.2 and build 34, iOS shows
			// 34.1.2, UWP shows 1.2 and other platforms show 1.2.34.
			if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS) {
				version = VersionTracking.CurrentBuild + "." + VersionTracking.CurrentVersion;
			} else if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.UWP) {
				version = VersionTracking.CurrentVersion;
			} else {
				version = VersionTracking.CurrentVersion + "." + VersionTracking.CurrentBuild;
			}
			// Needs driverOptionPage and WhiteBoardBtnList set above, since it fills the list and
			// writes the page's _ConnectedButtons.
			NewWhiteBoardList ();
		}
		private string _version;
		public string version {
			get { return _version; }
			set { if (string.Equals (_version, value, StringComparison.Ordinal)) { return; } _version = value; RaisePropertyChanged ("version"); }
		}
		private bool _candUnlink;
		public bool CanUnlink {
			get { return _candUnlink; }
			internal set {
				if (_candUnlink == value) return;
				_candUnlink = value;
				RaisePropertyChanged ("CanUnlink");
			}
		}
		public string GroupTitle {
			get => _GroupTitle;
			set { if (_GroupTitle == value) return; _GroupTitle = value; RaisePropertyChanged ("GroupTitle"); }
		}
		private SideMenuGroupSelect _groupSelectBtn;
		public SideMenuGroupSelect GroupSelectBtn {
			get {
				return _groupSelectBtn;
			}
			private set { if (Equals (_groupSelectBtn, value)) return; _groupSelectBtn = value; RaisePropertyChanged ("GroupSelectBtn"); }
		}
		public static CompleteBoard CurrentBoard { get; set; }
		/// <summary>
		/// Backed by the static _sideMenu so the static CheckSideMenuRules can read and replace it;
		/// CallerMemberName makes the notification name CurrentSideMenu.
		/// </summary>
		public SideMenu CurrentSideMenu {
			get { return _sideMenu; }
			set {
				if (Equals (CurrentSideMenu, value)) return;
				_sideMenu = value;
				OnPropertyChanged ();
			}
		}
		private WhiteBoards _WhiteBoardBtnList;
		public WhiteBoards WhiteBoardBtnList {
			get => _WhiteBoardBtnList;
			set {
				if (Equals (_WhiteBoardBtnList, value))
					return;
				_WhiteBoardBtnList = value;
				// SendProperties is raised too, so bindings re-read that command along with the
				// list.
				RaisePropertyChanged ("SendProperties");
				RaisePropertyChanged ("WhiteBoardBtnList");
			}
		}
		Color _warningButtonColour = Color.White;
		public Xamarin.Forms.Color warningButtonColour {
			get { return _warningButtonColour; }
			set {
				if (_warningButtonColour == value) return;
				_warningButtonColour = value;
				RaisePropertyChanged ("warningButtonColour");
			}
		}
		private SideMenuRuleModel _currentRules;
		public SideMenuRuleModel CurrentRules {
			get { return _currentRules; }
			set {
				if (Equals (_currentRules, value)) return;
				_currentRules = value;
				RaisePropertyChanged ("CurrentRules");
			}

		}
		/// <summary>
		/// Static so ClearWhiteBoard and CheckSideMenuRules can reach the selected board's
		/// whiteboard without an instance.
		/// </summary>
		static WhiteBoard _WhiteBoardBtns = new WhiteBoard ();
		public WhiteBoard WhiteBoardBtns {
			get { return _WhiteBoardBtns; }
			set { if (Equals (_WhiteBoardBtns, value)) return; _WhiteBoardBtns = value; RaisePropertyChanged ("WhiteBoardBtns"); }
		}


		internal void StartArtOsc ()
		{
			try {
				// Opens the socket from the current driver's local IP to the driver's IP; if
				// construction throws, artOscSocket stays as it was and no packet handler is
				// attached.
				artOscSocket = new ArtOscSocket (ArtNetManager.GetInstance ().currentDriver.artnet.LocalIP, ArtNetManager.GetInstance ().currentDriver.IP);
				artOscSocket.NewPacket += ArtOscSocket_NewPacket;
			} catch (Exception) {
			}
		}

		private void ArtOscSocket_NewPacket (object sender, ArtNet.Sockets.NewPacketEventArgs<ArtOscPacket> e)
		{
			ArtOscRDMPacket packet = ((ArtOscRDMPacket)e.Packet);
			OscParameterEnum parameter = packet.Parameter;

			// Only LampWarning packets update anything; subdevices count from 1, so subdevice 1
			// writes row 0 of the output list.
			if (parameter == OscParameterEnum.LampWarning) {
				DriverArtOscRespViewModel._ArtOscOutputList [packet.Subdevice - 1].Message = packet.Argument;
			}
		}
		public void NonStaticCheckRules ()
		{
			// Uses a fresh SideMenuRules on the current board's whiteboard and assigns through the
			// property, so the change is announced.
			var cur = new SideMenuRules ();
			CurrentSideMenu = cur.CheckRulesNonStatic (CurrentBoard.whiteBoard, CurrentSideMenu);
		}

		public static void CheckSideMenuRules ()
		{
			// Reads and writes the static fields directly, so no property change is raised here.
			_sideMenu = SideMenuRules.CheckRules (_WhiteBoardBtns, _sideMenu);
		}

		private void DrawTouchPoints (object sender, NotifyCollectionChangedEventArgs e)
		{
			DriverOptionPage.GetInstance ().DrawChanges (WhiteBoardBtns);
		}

		/// <summary>
		/// Rebuilds all four boards, titling each from the current driver's GroupNames (which needs
		/// at least four entries) and falling back to "Group N" when a name is empty. Group 1
		/// starts selected and gray and the rest transparent, and GroupChanged then loads group 1
		/// as the active board.
		/// </summary>
		public void ResetWhiteBoardList ()
		{
			WhiteBoardBtnList.Clear ();
			for (int i = 1; i <= 4; i++) {
				var tempObj = new WhiteBoard ();
				// Both handlers redraw the page whenever this board's contents change.
				tempObj.CollectionChanged += DrawTouchPoints;
				tempObj.CollectionChanged += WhiteBoardBtns_CollectionChanged;
				// Each pass assigns WhiteBoardBtns, so after the loop it holds the fourth board
				// until GroupChanged points it back at the selected one.
				WhiteBoardBtns = tempObj;
				if (i == 1) {
					var grp = new CompleteBoard {
						Selected = true,
						Title = string.IsNullOrEmpty (artnetManager.currentDriver.GroupNames [i - 1]) ? "Group 1" : artnetManager.currentDriver.GroupNames [i - 1],
						BackGroundClr = Color.Gray,
						Group = i,
						whiteBoard = tempObj,
						connected = new ObservableCollection<ConnectedWhiteboardBtns> ()
					};
					CurrentBoard = grp;
					// The page's link collection is this board's own collection, so links drawn on
					// the page land in group 1.
					driverOptionPage._ConnectedButtons = CurrentBoard.connected;
					WhiteBoardBtnList.Add (grp);
				} else {
					WhiteBoardBtnList.Add (new CompleteBoard {
						Selected = false,
						Title = string.IsNullOrEmpty (artnetManager.currentDriver.GroupNames [i - 1]) ? "Group " + i.ToString () : artnetManager.currentDriver.GroupNames [i - 1],
						BackGroundClr = Color.Transparent,
						Group = i,
						whiteBoard = tempObj,
						connected = new ObservableCollection<ConnectedWhiteboardBtns> ()
					});

				}
			}
			GroupChanged ();
		}

		private void WhiteBoardBtns_CollectionChanged (object sender, NotifyCollectionChangedEventArgs e)
		{
			driverOptionPage.DrawChanges (WhiteBoardBtns);
		}

		/// <summary>
		/// The same four-board build as ResetWhiteBoardList, but without titles and without calling
		/// GroupChanged; the constructor uses it.
		/// </summary>
		private void NewWhiteBoardList ()
		{
			WhiteBoardBtnList.Clear ();
			for (int i = 1; i <= 4; i++) {
				var tempObj = new WhiteBoard ();
				tempObj.CollectionChanged += DrawTouchPoints;
				tempObj.CollectionChanged += WhiteBoardBtns_CollectionChanged;
				WhiteBoardBtns = tempObj;
				if (i == 1) {
					var grp = new CompleteBoard {
						Selected = true,
						BackGroundClr = Color.Gray,
						Group = i,
						whiteBoard = tempObj,
						connected = new ObservableCollection<ConnectedWhiteboardBtns> ()
					};
					CurrentBoard = grp;
					driverOptionPage._ConnectedButtons = CurrentBoard.connected;
					WhiteBoardBtnList.Add (grp);
				} else {
					WhiteBoardBtnList.Add (new CompleteBoard {
						Selected = false,
						BackGroundClr = Color.Transparent,
						Group = i,
						whiteBoard = tempObj,
						connected = new ObservableCollection<ConnectedWhiteboardBtns> ()

					});

				}
			}
		}

		/// <summary>
		/// Clears only the selected board, then returns outputs no longer held, clears the page's
		/// links and rechecks the menu rules. ResetRules must run after Clear so the removed lights
		/// no longer count as held.
		/// </summary>
		public static void ClearWhiteBoard ()
		{
			_WhiteBoardBtns.Clear ();
			ResetRules ();
			DriverOptionPage.ClearConnected ();
			CheckSideMenuRules ();
		}

		/// <summary>
		/// Gives back to the pool every output that no light on any of the four boards holds, by
		/// device type as the delete path does: one for singleColour, two for cctColour, three for rgbLight.
		/// </summary>
		private static void ResetRules ()
		{
			List<int> held = new List<int> ();
			foreach (CompleteBoard board in ThisInstance.WhiteBoardBtnList) {
				foreach (WhiteBoardOutput light in board.whiteBoard.OfType<WhiteBoardOutput> ()) {
					held.AddRange (new [] { light.Channel1, light.Channel2, light.Channel3 }.Take (light.deviceType == DeviceType.rgbLight ? 3 : light.deviceType == DeviceType.cctColour ? 2 : 1));
				}
			}
			// Example: if the boards hold outputs 3 and 4 and LightOutputs lists 1 to 4, only 1
			// and 2 are marked available.
			foreach (ChannelDescr output in StaticInformation.GetInstance2 ().LightOutputs) {
				if (!held.Contains (output.ChannelNo)) {
					StaticInformation.GetInstance2 ().SetAvailable (output.ChannelNo);
				}
			}
		}

		public void ChangeTitle (string name)
		{
			// Writes the static backing field directly, so bound views are not notified; the
			// GroupTitle setter is the notifying path.
			_GroupTitle = name;
		}

		private async void SendPopup (List<WhiteBoardConglomerate> boardConglomerates)
		{
			SendingPopup send = new SendingPopup (boardConglomerates, driverInfo);
			await PopupNavigation.Instance.PushAsync (send, true);
		}

		public static CompleteBoard GetCurrentBoard ()
		{
			return CurrentBoard;
		}

		public void GroupChanged ()
		{
			// i counts boards in list order, so GroupSideMenus[i] is the selected group's menu. If
			// several boards are selected the last one wins; if none is, only the arrow and menu
			// state are reset.
			int i = 0;
			foreach (CompleteBoard gr in WhiteBoardBtnList) {
				if (gr.Selected) {
					GroupTitle = "- " + gr.Title;
					// Group numbers are unique in the lists built here, so this returns gr itself.
					var selectedGroup = WhiteBoardBtnList.Where (itm => itm.Group == gr.Group).FirstOrDefault ();
					WhiteBoardBtns = selectedGroup.whiteBoard;
					CurrentBoard = selectedGroup;
					driverOptionPage._ConnectedButtons = selectedGroup.connected;
					driverOptionPage.canvasView.InvalidateSurface ();
					CurrentGroup = i;
					CurrentSideMenu = GroupSideMenus [i];
				}
				i++;
			}
			if (GroupSelectBtn != null) {
				GroupSelectBtn.arrowHead = arrowRight;
			}
			GroupMenuVisible = false;
			// Runs after WhiteBoardBtns and CurrentSideMenu have switched, so the rules apply to
			// the newly selected group.
			CheckSideMenuRules ();
		}

		public Command ImportExport_Command {
			get {
				return new Command (async () => {
					await PopupNavigation.Instance.PushAsync (new ImportExportPopup (), true);
				});
			}
		}

		public Command ClearAll_Clicked {
			get {
				return new Command (async () => {
					// Only opens a ValidationPopup with this message; nothing is cleared here.
					string Message = "Clearing the Whiteboard";
					await PopupNavigation.Instance.PushAsync (new ValidationPopup (Message), true);
				});
			}
		}

		public Command QCreateCommand {
			get {
				return new Command (async () => {
					await PopupNavigation.Instance.PushAsync (new QuickCreatePopup (), true);
				});
			}
		}

		public Command ShowHideCommand {
			get {
				return new Command (async (object sender) => {
					SideMenuObject sideMenuObj = (sender as SideMenuObject);
					// Dropdowns other than the group selector open and close with an animation;
					// the group selector instead toggles GroupSelectPopup, tracked by
					// GroupMenuVisible.
					if (sideMenuObj.downType != DropDownType.group) {
						if (!changeTriggered) {
							changeTriggered = true;
							if (sideMenuObj.rowHeight > 0) {
								foreach (SideMenuDevice dev in sideMenuObj.device) {
									dev.visibility = false;
									// Collapsing hides each device in turn and shrinks the row in
									// 5-unit steps every 5 ms until it fits the devices still
									// shown at 40 each. With 3 devices and a height of 135, it
									// stops at 80, then 40, then 0.
									while (sideMenuObj.rowHeight > (sideMenuObj.device.Count - (sideMenuObj.device.IndexOf (dev) + 1)) * 40) {
										sideMenuObj.rowHeight -= 5;
										await Task.Delay (5);
									}
								}
								sideMenuObj.rowHeight = 0;
								sideMenuObj.arrowHead = arrowDown;
							} else {
								foreach (SideMenuDevice dev in sideMenuObj.device) {
									// Expanding grows the row past (index+1)*45 before showing
									// each device; from 0 with 3 devices it stops at 50, 95 and
									// 140.
									while (sideMenuObj.rowHeight <= (sideMenuObj.device.IndexOf (dev) + 1) * 45) {
										sideMenuObj.rowHeight = sideMenuObj.rowHeight + 5;
										await Task.Delay (5);
									}
									dev.visibility = true;
								}
								sideMenuObj.arrowHead = arrowUp;
							}
							changeTriggered = false;
						}
					} else if (GroupMenuVisible) {
						sideMenuObj.arrowHead = arrowRight;
						GroupMenuVisible = false;
						// Any exception from PopAllAsync is ignored, and the menu is still marked
						// closed.
						try { await PopupNavigation.Instance.PopAllAsync (); } catch (Exception) {
						}
					} else {
						// Kept so GroupChanged can reset this button's arrow after a group is
						// picked.
						GroupSelectBtn = (SideMenuGroupSelect)sideMenuObj;
						await PopupNavigation.Instance.PushAsync (new GroupSelectPopup (this), true);
						sideMenuObj.arrowHead = arrowLeft;
						GroupMenuVisible = true;
					}
				});
			}
		}

		public ICommand AccessProperties {
			get {
				return new Command (async (object sender) => {
					WhiteBoardBtn whiteBoard = sender as WhiteBoardBtn;
					// In unlink mode, a tap removes every link touching the button instead of
					// opening its properties. The links are removed from the board's own
					// collection, which Send and Save read.
					if (CanUnlink) {
						// Matches are collected first because removing from the collection while
						// enumerating it would throw.
						List<ConnectedWhiteboardBtns> itemToDelete = new List<ConnectedWhiteboardBtns> ();
						foreach (var itm in driverOptionPage._ConnectedButtons) {
							if (itm.leftBtn == whiteBoard || itm.rightBtn == whiteBoard) {
								itemToDelete.Add (itm);
							}
						}
						foreach (var itm in itemToDelete) {
							driverOptionPage._ConnectedButtons.Remove (itm);
						}
						driverOptionPage.canvasView.InvalidateSurface ();
					} else {
						// While delete_grant is true, a tap opens nothing.
						if (!delete_grant)
							await PopupNavigation.Instance.PushAsync (new PropertiesPage (whiteBoard), true);
					}
				});
			}
		}

		public Command BackCommand {
			get {
				return new Command (() => {
					try {
						// Undoes the newest history entry: its thisObj says whether the last
						// addition was a link or a board item, and the last element of that list
						// is removed.
						if (historyManager.Count > 0) {
							HistoryEnum id = historyManager.Last ().thisObj;
							if (id == HistoryEnum.connected) {
								var connected = DriverOptionPage.GetConnectedWhiteboardBtns ();
								if (connected.Count > 0)
									connected.RemoveAt (connected.Count - 1);
							} else if (id == HistoryEnum.board) {
								if (WhiteBoardBtns.Count > 0)
									WhiteBoardBtns.RemoveAt (WhiteBoardBtns.Count - 1);
							}
							// The history entry is dropped even when the target list was empty; an
							// exception before this line is swallowed and leaves the history
							// unchanged.
							historyManager.RemoveAt (historyManager.Count - 1);
						}
					} catch (Exception) {
					}
				});
			}
		}
		internal bool delete_grant = false;
		public ICommand SendProperties {
			get {
				return new Command (() => {
					var do_not_read = driverOptionPage._ConnectedButtons;
					// Builds one conglomerate per board in list order, four in all, from each
					// board's own links rather than only the page's current collection.
					foreach (CompleteBoard item in WhiteBoardBtnList) {
						WhiteBoardConglomerate conglomerate = new WhiteBoardConglomerate ();
						foreach (ConnectedWhiteboardBtns eachConnected in item.connected) {
							// A link is sorted only by the type of its left button: a policy on
							// the left adds a policy and an output, an input on the left adds an
							// input and a policy, and any other type is skipped. The Contains
							// checks keep each button once per group even if it is linked several
							// times.
							if (eachConnected.leftBtn.type == DropDownType.policy) {
								if (!conglomerate.policies.Contains (eachConnected.leftBtn))
									conglomerate.policies.Add (eachConnected.leftBtn); //policy
								if (!conglomerate.outputs.Contains (eachConnected.rightBtn))
									conglomerate.outputs.Add (eachConnected.rightBtn); //output
							} else if (eachConnected.leftBtn.type == DropDownType.input) {
								if (!conglomerate.policies.Contains (eachConnected.rightBtn))
									conglomerate.policies.Add (eachConnected.rightBtn); //policy
								if (!conglomerate.inputs.Contains (eachConnected.leftBtn))
									conglomerate.inputs.Add (eachConnected.leftBtn); //input
							}
						}
						// Each conglomerate carries its board's CCT value and its group number, 1
						// to 4.
						conglomerate.CCTValues = item.CCTValue;
						conglomerate.groupNo = item.Group;
						// SendingPopup empties boardConglomerates once its packets are out, so
						// each send starts from an empty list.
						boardConglomerates.Add (conglomerate);
					}
					SendPopup (boardConglomerates);
				});
			}
		}

		#region INotifyPropertyChanged Implementation

		public event PropertyChangedEventHandler PropertyChanged;

		public void RaisePropertyChanged (string propertyName)
		{

			// Copying the delegate first means a handler removed between the null check and the
			// call cannot cause a null invoke.
			var changed = PropertyChanged;
			if (changed == null)
				return;

			changed.Invoke (this, new PropertyChangedEventArgs (propertyName));
		}

		/// <summary>
		/// CallerMemberName fills in the calling property's name when none is given.
		/// </summary>
		protected virtual void OnPropertyChanged ([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			var changed = PropertyChanged;
			if (changed == null)
				return;

			changed.Invoke (this, new PropertyChangedEventArgs (propertyName));
		}
		#endregion
	}
}
