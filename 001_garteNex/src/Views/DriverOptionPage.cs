/*
 * Drives a driver-configuration whiteboard. On construction it opens a progress popup, asks the
 * singleton ArtNetManager for the driver's settings and starts ArtOsc. It then lets the user drag
 * side-menu devices onto a Skia canvas, where they are linked by device-type rules. Links live in
 * a static ObservableCollection shared by every page instance, and any change to it repaints the
 * canvas. The paint handler draws cubic curves between touch points in design units scaled by
 * Absolut.Height. Bottom-bar buttons switch between connect, delete and unlink modes by toggling
 * input transparency, canvas touch and view-model flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using garteNex.Enums;
using garteNex.Managers;
using garteNex.Models;
using garteNex.SkiaRendering;
using garteNex.UIObjects;
using garteNex.ViewModels;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace garteNex.Views
{
	public partial class DriverOptionPage : InteractivePage
	{
		/// <summary>
		/// Last translation of a dragged side-menu item, kept during Running so Completed can
		/// compute where it was dropped.
		/// </summary>
		private double retainX = 0;
		private double retainY = 0;
		bool panStarted = false;
		/// <summary>
		/// Bottom-bar button currently highlighted, so that switching to another mode can clear its
		/// colour.
		/// </summary>
		private Button previousSelect;
		/// <summary>
		/// Static, so every page instance sees the same links; each entry pairs a left (source) and
		/// right (target) whiteboard item that the paint handler joins with a curve.
		/// </summary>
		static ObservableCollection<ConnectedWhiteboardBtns> ConnectedButtons = new ObservableCollection<ConnectedWhiteboardBtns>();
		DriverOptionPageViewModel driverOptionPageViewModel;
		SKImageInfo info;
		SKSurface surface;
		SKCanvas canvas;
		WhiteBoard hy;
		/// <summary>
		/// Reassigned on every paint from the view model; PropertyChanged is raised only when
		/// Equals reports a different object.
		/// </summary>
		public WhiteBoard whiteBoardList
		{
			get => hy;
			set
			{
				if (Equals(hy, value))
				{
					return;
				}

				hy = value;
				OnPropertyChanged();
			}
		}
		/// <summary>
		/// The setter replaces the static collection for all instances.
		/// </summary>
		public ObservableCollection<ConnectedWhiteboardBtns> _ConnectedButtons
		{
			get => ConnectedButtons;
			set
			{
				if (Equals(_ConnectedButtons, value))
				{
					return;
				}

				ConnectedButtons = value;
				OnPropertyChanged();
			}
		}

		public struct UdpState
		{
			public UdpClient u;
			public IPEndPoint e;
		}
		ArtNetManager artnetManager;
		HistoryManager historyManager;
		public static bool messageReceived = false;
		bool delete_grant = false;
		/// <summary>
		/// Static and overwritten by each constructor, so driverInfo reflects the most recently
		/// constructed page.
		/// </summary>
		public static Driver _driverInfo;
		public Driver driverInfo { get { return _driverInfo; } }
		DriverManager driverManager;
		/// <summary>
		/// Most recently constructed page, returned by GetInstance.
		/// </summary>
		static DriverOptionPage instance;
		byte[] buffer;
		private UdpClient udpClient = null;
		private IPEndPoint LocalEndPoint;
		List<SideMenuObject> temp = new List<SideMenuObject>();
		/// <summary>
		/// The order matters: InitializeComponent must run before the named views are used, and the
		/// shared links are cleared before the change handler is attached. currentDriver is set
		/// before GetStaticInformation and before Prerequisits2, which branches on the driver type.
		/// </summary>
		public DriverOptionPage(Driver driverInfo)
		{
			NavigationPage.SetHasNavigationBar(this, false);
			InitializeComponent();
			instance = this;
			_driverInfo = driverInfo;
			driverOptionPageViewModel = new DriverOptionPageViewModel(this);
			BindingContext = driverOptionPageViewModel;
			driverManager = DriverManager.GetInstance();


			// Keeps both button holders above the other children of the grid.
			GridContent.RaiseChild(buttonHolder);
			GridContent.RaiseChild(buttonHolder2);

			DisplayInfo mainDisplayInfo = DeviceDisplay.MainDisplayInfo;

			baseCanvasView = canvasView;
			artnetManager = ArtNetManager.GetInstance();
			historyManager = HistoryManager.GetInstance();
			ClearConnected();
			ConnectedButtons.CollectionChanged += ConnectedButtons_CollectionChanged;
			artnetManager.currentDriver = driverInfo;

			artnetManager.GetStaticInformation();
			// Makes the grid twice the larger screen dimension, whatever the orientation; for
			// example a 1080 by 2340 display gives a HeightRequest of 4680.
			if (mainDisplayInfo.Height > mainDisplayInfo.Width)
			{
				GridContent.HeightRequest = mainDisplayInfo.Height * 2;
			}
			else
			{
				GridContent.HeightRequest = mainDisplayInfo.Width * 2;
			}

			// Not awaited, so the constructor returns before the popup is pushed and the requests
			// are sent.
			Prerequisits();
		}
		public static DriverOptionPage GetInstance()
		{
			return instance;
		}
		/// <summary>
		/// Clearing raises CollectionChanged, so any attached page repaints.
		/// </summary>
		public static void ClearConnected()
		{
			ConnectedButtons.Clear();
		}
		/// <summary>
		/// Disposes the view model's ArtOsc socket and detaches the repaint handler; OnAppearing
		/// attaches it again.
		/// </summary>
		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			driverOptionPageViewModel.artOscSocket.Dispose();
			ConnectedButtons.CollectionChanged -= ConnectedButtons_CollectionChanged;
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Removing first keeps the handler attached once, even though the constructor has
			// already subscribed; otherwise the first appearance would make each change repaint
			// twice.
			ConnectedButtons.CollectionChanged -= ConnectedButtons_CollectionChanged;
			ConnectedButtons.CollectionChanged += ConnectedButtons_CollectionChanged;
			baseCanvasView.InvalidateSurface();
		}
		/// <summary>
		/// Looks up three named grids in the control template and fills them with a back button, a
		/// Groups popup button and an ArtOsc popup button. Both popups share this page's view
		/// model.
		/// </summary>
		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			Grid backButtonGrid = (Grid) GetTemplateChild("BackBtnStack");
			Button backBtn = new Button()
			{
				ImageSource = new FontImageSource()
				{
					Color = Color.White,
					Glyph = "\uF060",
					FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"],
				},
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Command = new Command(async () =>
				{
					// Any exception from PopAsync is swallowed, so a failed pop leaves the page
					// open instead of crashing the command.
					try
					{
						await Navigation.PopAsync();
					}
					catch (Exception)
					{

					}
				}),
			};

			backButtonGrid.Children.Add(backBtn);

			Grid groupButtonGrid = (Grid)GetTemplateChild("GroupBtn");
			Button switchButton = new Button()
			{
				Text = "Groups",
				FontAttributes = FontAttributes.Bold,
				FontSize = 23,
				BackgroundColor = Color.Transparent,
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Command = new Command(async () =>
				{
					await PopupNavigation.Instance.PushAsync(new GroupSelectPopup(driverOptionPageViewModel), true);
				}),
			};

			groupButtonGrid.Children.Add(switchButton);

			Grid artOscButtonGrid = (Grid)GetTemplateChild("ArtOscBtn");
			Button artOscButton = new Button()
			{
				ImageSource = new FontImageSource()
				{
					Color = Color.White,
					Glyph = "\uf071",
					FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"],
				},
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Command = new Command(async () =>
				{
					await PopupNavigation.Instance.PushAsync(new DriverArtOscResponse(driverOptionPageViewModel), true);
				}),
			};

			artOscButtonGrid.Children.Add(artOscButton);

		}
		/// <summary>
		/// Repaints whenever a link is added or removed.
		/// </summary>
		private void ConnectedButtons_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			baseCanvasView.InvalidateSurface();
		}

		/// <summary>
		/// Calls Prerequisits2 without awaiting it.
		/// </summary>
		async void Prerequisits()
		{
			Prerequisits2();
		}

		/// <summary>
		/// Pushes the progress popup and registers one labelled entry per ReceivedInfoEnum value.
		/// It then hands the popup's view model to ArtNetManager, so replies can update it, and
		/// sends the requests.
		/// </summary>
		public async void Prerequisits2()
		{
			DriverInfoReceivePopup driverInfoReceivePopup = new DriverInfoReceivePopup();

			var driverInfoReceivePopupViewModel = driverInfoReceivePopup.BindingContext as DriverInfoReceivePopupViewModel;
			await PopupNavigation.Instance.PushAsync(driverInfoReceivePopup, true);

			driverInfoReceivePopupViewModel.InfoToReceive("Getting Universe: ", ReceivedInfoEnum.universe);
			driverInfoReceivePopupViewModel.InfoToReceive("Getting Occupancy Sensor count: ", ReceivedInfoEnum.occCount);
			driverInfoReceivePopupViewModel.InfoToReceive("Getting Switch Panel count: ", ReceivedInfoEnum.mpdCount);
			driverInfoReceivePopupViewModel.InfoToReceive("Getting MPA count: ", ReceivedInfoEnum.mpaCount);
			driverInfoReceivePopupViewModel.InfoToReceive("Getting Light values from each channel: ", ReceivedInfoEnum.lights);
			driverInfoReceivePopupViewModel.InfoToReceive("Getting Light current/voltage: ", ReceivedInfoEnum.constantValues);
			driverInfoReceivePopupViewModel.InfoToReceive("Getting Group labels: ", ReceivedInfoEnum.groupLabels);
			driverInfoReceivePopupViewModel.InfoToReceive("Getting Driver's Clock: ", ReceivedInfoEnum.time);
			driverInfoReceivePopupViewModel.InfoToReceive("Getting Driver's Group configuration: ", ReceivedInfoEnum.groupConfiguration);
			// Group receive state is reset before any request goes out, so collection of group
			// data starts empty.
			artnetManager.GroupPackets.Clear();
			artnetManager.FinishedGroupReceive = false;
			// Must be set before the Get calls below so that replies find the popup view model.
			artnetManager.DriverInfoReceiveVM = driverInfoReceivePopupViewModel;
			GetUniverse(0);
			GetMPDCount();
			GetMPACount();
			GetOCCCount();
			GetLightValues();
			GetGroupNames();
			GetDriverClock();
			// Voltage values are requested only for ConstantVoltage drivers; every other request
			// is sent regardless of type.
			if (artnetManager.currentDriver.driverType == DriverType.ConstantVoltage)
			{
				GetVoltageValues();
			}
			GetMaxConstantValue();
			GetGroupConfiguration();
			GetDriverDay();
			SetArtOsc();
			// These four settings are sent after all information requests have been issued.
			artnetManager.ChangeDMXDali(true);
			artnetManager.ChangeIMuneTO(true);
			artnetManager.ChangeDMXTimeout(0);
			artnetManager.ChangeStaticEffect(false);


		}
		/// <summary>
		/// Starts ArtOsc in the manager first, then in the view model.
		/// </summary>
		async void SetArtOsc()
		{
			artnetManager.StartArtOsc();
			driverOptionPageViewModel.StartArtOsc();
		}

		/// <summary>
		/// Each Get wrapper below forwards directly to the singleton ArtNetManager.
		/// </summary>
		void GetDriverDay()
		{
			artnetManager.GetDriverDay();
		}

		void GetVoltageValues()
		{
			artnetManager.GetVoltageValues();
		}

		void GetGroupConfiguration()
		{
			artnetManager.GetGroupConfiguration();
		}
		void GetMaxConstantValue()
		{
			artnetManager.GetMaxConstantValue();
		}


		void GetDriverClock()
		{
			artnetManager.GetDriverClock();
		}

		/// <summary>
		/// The view model is passed so the manager can deliver group names to it.
		/// </summary>
		void GetGroupNames()
		{
			artnetManager.GetGroupNames(driverOptionPageViewModel);
		}
		void GetMPACount()
		{
			artnetManager.GetMPACount();
		}
		void GetMPDCount()
		{
			artnetManager.GetMPDCount();
		}
		void GetOCCCount()
		{
			artnetManager.GetOCCCount();
		}


		public static ObservableCollection<ConnectedWhiteboardBtns> GetConnectedWhiteboardBtns()
		{
			return ConnectedButtons;
		}
		void GetLightValues()
		{
			artnetManager.GetLightValues();
		}

		/// <summary>
		/// The argument c is ignored.
		/// </summary>
		void GetUniverse(int c)
		{
			artnetManager.GetUniverse();
		}
		/// <summary>
		/// Clears the canvas and scales it from design units to pixels. For each whiteboard item it
		/// draws curves to its left and right touch points, then draws every shared link.
		/// </summary>
		void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
		{
			info = args.Info;
			surface = args.Surface;
			canvas = surface.Canvas;
			canvas.Clear();

			whiteBoardList = driverOptionPageViewModel.WhiteBoardBtns;

			// Design height maps onto the pixel height; for example a 2000 px tall surface with
			// Absolut.Height 1000 scales by 2.
			canvas.Scale(args.Info.Height / (float) Absolut.Height);

			foreach (WhiteBoardBtn itm in whiteBoardList)
			{
				if (itm.touchPointLeft != null)
				{
					using (SKPath path = new SKPath())
					{
						// The tangent offset is half the horizontal gap, so the curve leaves and
						// arrives horizontally. With touchPointX 100 and the left point's center
						// at 40, distance is 30 and the start tangent sits at x 70.
						double distance = Math.Abs(itm.touchPointX - (itm.touchPointLeft.Center.X)) / 2;
						// Curves start 25 units below the item's top-left.
						SKPoint start = new SKPoint((float) itm.touchPointX, (float) itm.touchPointY + 25);
						SKPoint startTangent = new SKPoint((float) (start.X - distance), start.Y);
						SKPoint endTangent = new SKPoint((float) (itm.touchPointLeft.Center.X - (itm.touchPointLeft.Radius / 2) + distance), itm.touchPointLeft.Center.Y);
						SKPoint end = new SKPoint((float) itm.touchPointLeft.Center.X, itm.touchPointLeft.Center.Y);


						path.MoveTo(start);
						path.CubicTo(startTangent, endTangent, end);
						// Each path is drawn twice: whiteStrokePaint first, then strokePaint on
						// top.
						canvas.DrawPath(path, whiteStrokePaint);
						canvas.DrawPath(path, strokePaint);
					}
					// The touch point is painted after the curve so its circle covers the curve's
					// end.
					itm.touchPointLeft.Paint(canvas);

				}
				if (itm.touchPointRight != null)
				{
					using (SKPath path = new SKPath())
					{
						// The right-side start lies 175 units plus half the radius to the right of
						// the item. With X 100, radius 20 and the right point's center at 400,
						// start x is 285 and distance is (400 - 285) / 2 = 57.5.
						double distance = Math.Abs(((itm.touchPointX + (itm.touchPointRight.Radius / 2) + 175))
							- itm.touchPointRight.Center.X) / 2;
						SKPoint start = new SKPoint((float) itm.touchPointX + 175 + (itm.touchPointRight.Radius / 2), (float) itm.touchPointY + 25);
						SKPoint startTangent = new SKPoint((float) (start.X + distance), start.Y);
						SKPoint endTangent = new SKPoint((float) (itm.touchPointRight.Center.X - distance), itm.touchPointRight.Center.Y);
						SKPoint end = new SKPoint((float) itm.touchPointRight.Center.X, itm.touchPointRight.Center.Y);


						path.MoveTo(start);
						path.CubicTo(startTangent, endTangent, end);
						canvas.DrawPath(path, whiteStrokePaint);
						canvas.DrawPath(path, strokePaint);
					}
					itm.touchPointRight.Paint(canvas);

				}
				// Each link runs from the left item's right edge to the right item's left edge,
				// with tangents set to half the horizontal gap between the two items' x positions.
				foreach (ConnectedWhiteboardBtns item in ConnectedButtons)
				{
					using (SKPath path = new SKPath())
					{
						float distance = Math.Abs((float) item.leftBtn.touchPointX - (float) item.rightBtn.touchPointX) / 2;
						SKPoint start = new SKPoint((float) item.leftBtn.touchPointX + 175 + (item.leftBtn.touchPointRight.Radius / 2), (float) item.leftBtn.touchPointY + 25);
						SKPoint startTangent = new SKPoint((start.X + distance), start.Y);
						SKPoint end = new SKPoint((float) item.rightBtn.touchPointX, (float) item.rightBtn.touchPointY + 25);
						SKPoint endTangent = new SKPoint((end.X - distance), end.Y);


						path.MoveTo(start);
						path.CubicTo(startTangent, endTangent, end);
						canvas.DrawPath(path, whiteStrokePaint);
						canvas.DrawPath(path, strokePaint);
						// Both endpoints are repainted over the curve.
						item.rightBtn.touchPointLeft.Paint(canvas);
						item.leftBtn.touchPointRight.Paint(canvas);
					}

				}
			}
		}
		/// <summary>
		/// The argument is ignored; it only triggers a repaint.
		/// </summary>
		public void DrawChanges(ObservableCollection<WhiteBoardBtn> whiteBoardBtns)
		{
			baseCanvasView.InvalidateSurface();
		}

		/// <summary>
		/// Background colour serves as toggle state: Transparent means off and SandyBrown means on.
		/// Turning a mode on clears the highlight of the previously chosen button.
		/// </summary>
		void BB_Clicked(object sender, EventArgs args)
		{
			BottomBarBtn btn = sender as BottomBarBtn;
			switch (btn.type)
			{
				case BottomButtonType.connect:
					if (btn.BackgroundColor == Color.Transparent)
					{
						driverOptionPageViewModel.delete_grant = false;
						// With the grid input-transparent and canvas touch enabled, touches reach
						// the canvas touch points for drawing links instead of the item grids.
						GridContent.InputTransparent = true;
						canvasView.EnableTouchEvents = true;
						btn.BackgroundColor = Color.SandyBrown;
						if (previousSelect != null && previousSelect != btn)
						{
							previousSelect.BackgroundColor = Color.Transparent;
						}
						previousSelect = btn;
						driverOptionPageViewModel.CanUnlink = false;
					}
					else
					{
						driverOptionPageViewModel.AccessProperties.CanExecute(true);
						GridContent.InputTransparent = false;
						canvasView.EnableTouchEvents = false;
						btn.BackgroundColor = Color.Transparent;
						driverOptionPageViewModel.CanUnlink = false;
					}
					break;
				case BottomButtonType.delete:
					if (btn.BackgroundColor == Color.Transparent)
					{
						driverOptionPageViewModel.AccessProperties.CanExecute(false);
						// Delete_Activated removes an item only while this flag is set.
						driverOptionPageViewModel.delete_grant = true;
						GridContent.InputTransparent = false;
						canvasView.EnableTouchEvents = false;
						driverOptionPageViewModel.CanUnlink = false;
						btn.BackgroundColor = Color.SandyBrown;
						if (previousSelect != null && previousSelect != btn)
						{
							previousSelect.BackgroundColor = Color.Transparent;
						}
						previousSelect = btn;
					}
					else
					{
						driverOptionPageViewModel.AccessProperties.CanExecute(true);
						driverOptionPageViewModel.delete_grant = false;
						GridContent.InputTransparent = false;
						btn.BackgroundColor = Color.Transparent;
						driverOptionPageViewModel.CanUnlink = false;
					}
					break;
				case BottomButtonType.unlink:
					if (btn.BackgroundColor == Color.Transparent)
					{
						driverOptionPageViewModel.delete_grant = false;
						GridContent.InputTransparent = false;
						canvasView.EnableTouchEvents = false;
						// Unlink mode only sets CanUnlink here; the canvas stays non-interactive.
						driverOptionPageViewModel.CanUnlink = true;
						driverOptionPageViewModel.AccessProperties.CanExecute(true);
						btn.BackgroundColor = Color.SandyBrown;
						if (previousSelect != null && previousSelect != btn)
						{
							previousSelect.BackgroundColor = Color.Transparent;
						}
						previousSelect = btn;
					}
					else
					{
						driverOptionPageViewModel.CanUnlink = false;
						driverOptionPageViewModel.AccessProperties.CanExecute(true);
						GridContent.InputTransparent = false;
						canvasView.EnableTouchEvents = false;
						btn.BackgroundColor = Color.Transparent;
					}
					break;
				// Send and expand do nothing in this handler.
				case BottomButtonType.send:
					break;
				case BottomButtonType.expand:
					break;
			}
		}
		/// <summary>
		/// Drags a side-menu device onto the whiteboard. Android adds the running total to the
		/// current translation; other platforms set it directly. On Completed it builds the
		/// matching whiteboard item at the drop point, links it to compatible items, records
		/// history and recomputes the side menu.
		/// </summary>
		void OnPan(object sender, PanUpdatedEventArgs e)
		{
			Grid panView = sender as Grid;
			var itm = panView.BindingContext;
			WhiteBoard board = driverOptionPageViewModel.WhiteBoardBtns;
			SideMenuDevice device = panView.BindingContext as SideMenuDevice;
			// On Android, scroll input is blocked during the drag and restored on Canceled or
			// Completed.
			if (Device.RuntimePlatform == "Android")
			{
				ScrollActivity.InputTransparent = true;
			}
			switch (e.StatusType)
			{
				case GestureStatus.Started:
					// Raising the item in its StackLayout draws it above its siblings while it
					// moves.
					var a = panView.Parent as StackLayout;
					a.RaiseChild(panView);
					break;
				case GestureStatus.Running:

					if (Device.RuntimePlatform == "Android")
					{
						panView.TranslationX = panView.TranslationX + e.TotalX;
						panView.TranslationY = panView.TranslationY + e.TotalY;
						retainX = panView.TranslationX;
						retainY = panView.TranslationY;
					}
					else
					{
						panView.TranslationX = e.TotalX;
						panView.TranslationY = e.TotalY;
						retainX = e.TotalX;
						retainY = e.TotalY;
					}

					break;
				case GestureStatus.Canceled:
					panView.TranslationX = 0;
					panView.TranslationY = 0;
					ScrollActivity.InputTransparent = false;
					panStarted = false;

					break;
				case GestureStatus.Completed:
					// this section completes the drag of a side menu object into the canvas white board
					ScrollActivity.InputTransparent = false;

					(double actualX, double actualY) = MainPage.GetScreenCoordinates(panView);

					// Drop position: retainX 500 with width 200 gives newX 300, and retainY 150
					// with actualY 400 gives newY 550.
					double newX = retainX - panView.Width;
					double newY = retainY + actualY;

					// Replaced by the subtype matching device.type; for any other type the plain
					// item keeps no title or position.
					WhiteBoardBtn wb = new WhiteBoardBtn();
					switch (device.type)
					{
						case (DropDownType.input):
							wb = new WhiteBoardInput(canvasView);
							wb.deviceTitle = device.deviceTitle;
							wb.deviceType = device.deviceType;
							wb.touchPointX = newX;
							wb.touchPointY = newY;
							break;
						case (DropDownType.output):

							wb = new WhiteBoardOutput(canvasView);
							wb.deviceTitle = device.deviceTitle;
							wb.deviceType = device.deviceType;
							wb.touchPointX = newX;
							wb.touchPointY = newY;
							break;
						case (DropDownType.policy):
							wb = new WhiteBoardPolicy(canvasView);
							wb.deviceTitle = device.deviceTitle;
							wb.deviceType = device.deviceType;
							wb.touchPointX = newX;
							wb.touchPointY = newY;
							break;
					}

					// A drop left of the board resets the view and returns, so nothing is added. A
					// negative y is clamped to 0 and the item is still added.
					if (newX < 0)
					{
						wb.newX = wb.transX = 0;
						panView.TranslationX = 0;
						panView.TranslationY = 0;
						return;
					}
					else
					{
						wb.newX = wb.transX = newX;
					}

					if (newY < 0)
					{
						wb.newY = wb.transY = 0;
						panView.TranslationX = 0;
						panView.TranslationY = 0;
					}
					else
					{
						wb.newY = wb.transY = newY;
					}

					// The properties table is built before the item joins the board.
					wb.propertiesTable();
					panView.TranslationX = 0;
					panView.TranslationY = 0;

					// The first item has nothing to link to, so the repaint is requested here. In
					// the other branch, links added to the shared collection trigger repaints
					// through CollectionChanged.
					if (board.Count == 0)
					{
						board.Add(wb);
						historyManager.Add(new HistoryObj(HistoryEnum.board));
						ScrollActivity.InputTransparent = false;
						baseCanvasView.InvalidateSurface();
					}
					else
					{
						// Runs before board.Add so the new item is never compared with itself.
						ConnectButtons(wb, ConnectedButtons, driverOptionPageViewModel.WhiteBoardBtns);
						board.Add(wb);
						historyManager.Add(new HistoryObj(HistoryEnum.board));
					}
					panStarted = false;
					// The side menu is rebuilt from rules over the updated board.
					driverOptionPageViewModel.CurrentSideMenu = SideMenuRules.CheckRules(driverOptionPageViewModel.WhiteBoardBtns, driverOptionPageViewModel.CurrentSideMenu);
					break;

			}
		}

		/// <summary>
		/// For each existing item, the new button's type selects which types it may link to. The
		/// source always goes in leftBtn, whichever item is new. Dropping a wallSwitch onto a board
		/// holding a cctColour and a switchType yields the links wallSwitch→cctColour and
		/// switchType→wallSwitch. The parameter hides the static field of the same name.
		/// </summary>
		public void ConnectButtons(WhiteBoardBtn button, ObservableCollection<ConnectedWhiteboardBtns> ConnectedButtons, WhiteBoard WhiteBoardBtns)
		{
			foreach (WhiteBoardBtn itm in WhiteBoardBtns)
			{
				switch (button.deviceType)
				{
					case (DeviceType.presence):
					case (DeviceType.absence):
						if (itm.deviceType == DeviceType.cctColour || itm.deviceType == DeviceType.singleColour)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = button, rightBtn = itm });
						}
						else if (itm.deviceType == DeviceType.occupancy)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = itm, rightBtn = button });
						}
						// Most branches record a history entry per existing item, even when no
						// link was made. The cctColour branch records none, and cctDynamic and
						// rgbCycle record two when linking to a clock.
						historyManager.Add(new HistoryObj(HistoryEnum.connected));
						break;
					case (DeviceType.dlh):
						if (itm.deviceType == DeviceType.cctColour || itm.deviceType == DeviceType.singleColour)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = button, rightBtn = itm });
						}
						historyManager.Add(new HistoryObj(HistoryEnum.connected));
						break;
					case (DeviceType.wallSwitch):
						if (itm.deviceType == DeviceType.cctColour || itm.deviceType == DeviceType.singleColour)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = button, rightBtn = itm });
						}
						else if (itm.deviceType == DeviceType.switchType)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = itm, rightBtn = button });
						}
						historyManager.Add(new HistoryObj(HistoryEnum.connected));
						break;
					case (DeviceType.rtcPolicy):
						if (itm.deviceType == DeviceType.cctColour || itm.deviceType == DeviceType.singleColour || itm.deviceType == DeviceType.rgbLight)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = button, rightBtn = itm });
						}
						else if (itm.deviceType == DeviceType.clock)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = itm, rightBtn = button });
						}
						historyManager.Add(new HistoryObj(HistoryEnum.connected));
						break;
					case (DeviceType.cctDynamic):
						if (itm.deviceType == DeviceType.cctColour)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = button, rightBtn = itm });
						}
						else if (itm.deviceType == DeviceType.clock)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = itm, rightBtn = button });
							historyManager.Add(new HistoryObj(HistoryEnum.connected));
						}
						historyManager.Add(new HistoryObj(HistoryEnum.connected));
						break;
					case (DeviceType.cctColour):
						if (itm.deviceType == DeviceType.dlh || itm.deviceType == DeviceType.rtcPolicy || itm.deviceType == DeviceType.absence || itm.deviceType == DeviceType.presence || itm.deviceType == DeviceType.wallSwitch || itm.deviceType == DeviceType.cctDynamic)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = itm, rightBtn = button });
						}
						break;
					case (DeviceType.singleColour):
						if (itm.deviceType == DeviceType.presence || itm.deviceType == DeviceType.rtcPolicy || itm.deviceType == DeviceType.dlh || itm.deviceType == DeviceType.absence || itm.deviceType == DeviceType.wallSwitch)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = itm, rightBtn = button });
						}
						historyManager.Add(new HistoryObj(HistoryEnum.connected));
						break;
					case (DeviceType.occupancy):
						if (itm.deviceType == DeviceType.presence || itm.deviceType == DeviceType.absence)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = button, rightBtn = itm });
						}
						historyManager.Add(new HistoryObj(HistoryEnum.connected));
						break;
					case (DeviceType.clock):
						if (itm.deviceType == DeviceType.cctDynamic || itm.deviceType == DeviceType.rgbCycle || itm.deviceType == DeviceType.rtcPolicy)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = button, rightBtn = itm });
						}
						historyManager.Add(new HistoryObj(HistoryEnum.connected));
						break;
					case (DeviceType.switchType):
						if (itm.deviceType == DeviceType.wallSwitch)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = button, rightBtn = itm });
						}
						historyManager.Add(new HistoryObj(HistoryEnum.connected));
						break;
					case (DeviceType.rgbLight):
						if (itm.deviceType == DeviceType.rgbCycle || itm.deviceType == DeviceType.rtcPolicy)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = itm, rightBtn = button });
						}
						historyManager.Add(new HistoryObj(HistoryEnum.connected));
						break;
					case (DeviceType.rgbCycle):
						if (itm.deviceType == DeviceType.rgbLight)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = button, rightBtn = itm });
						}
						else if (itm.deviceType == DeviceType.clock)
						{
							ConnectedButtons.Add(new ConnectedWhiteboardBtns { leftBtn = itm, rightBtn = button });
							historyManager.Add(new HistoryObj(HistoryEnum.connected));
						}
						historyManager.Add(new HistoryObj(HistoryEnum.connected));
						break;
				}
			}
		}
		/// <summary>
		/// Clears and refills the same collection instance rather than replacing it.
		/// </summary>
		void RearangeList(List<SideMenuObject> temp)
		{
			driverOptionPageViewModel.CurrentSideMenu.Clear();
			foreach (SideMenuObject item in temp)
			{
				driverOptionPageViewModel.CurrentSideMenu.Add(item);
			}
		}
		/// <summary>
		/// Moves an item already on the board. Non-Android platforms add the drag total to the
		/// position saved at the end of the previous drag; Android accumulates onto the current
		/// translation. touchPointX/Y are updated live so the curves follow, and the canvas
		/// repaints on every event.
		/// </summary>
		void WhiteBoardPan(object sender, PanUpdatedEventArgs e)
		{
			Grid panView = sender as Grid;
			WhiteBoardBtn device = panView.BindingContext as WhiteBoardBtn;
			if (Device.RuntimePlatform == "Android")
			{
				ScrollActivity.InputTransparent = true;
			}
			switch (e.StatusType)
			{
				case GestureStatus.Running:
					if (Device.RuntimePlatform == "Android")
					{
						panView.TranslationX = panView.TranslationX + e.TotalX;
						panView.TranslationY = panView.TranslationY + e.TotalY;
					}
					else
					{
						panView.TranslationX = device.newX + e.TotalX;
						panView.TranslationY = device.newY + e.TotalY;
					}
					device.touchPointX = panView.TranslationX;
					device.touchPointY = panView.TranslationY;
					break;
				case GestureStatus.Canceled:
					// Canceled saves newX/newY but not transX/transY; only Completed updates
					// those.
					device.newX = panView.TranslationX;
					device.newY = panView.TranslationY;
					ScrollActivity.InputTransparent = false;
					break;
				case GestureStatus.Completed:
					device.newX = panView.TranslationX;
					device.newY = panView.TranslationY;
					device.transX = device.newX;
					device.transY = device.newY;
					ScrollActivity.InputTransparent = false;
					break;
			}
			baseCanvasView.InvalidateSurface();
		}
		/// <summary>
		/// On Android and iOS, scrolling is locked while a finger moves and unlocked on release,
		/// cancel or exit. The touch is then offered to every item's touch points, and the canvas
		/// repaints once if any of them asks.
		/// </summary>
		public override void OnTouchEffectAction(object sender, SKTouchEventArgs args)
		{
			base.OnTouchEffectAction(sender, args);
			args.Handled = true;
			bool anim = false;

			if (Device.RuntimePlatform == "Android" ||
				Device.RuntimePlatform == "iOS")
			{
				switch (args.ActionType)
				{
					case SKTouchAction.Moved:
						ScrollActivity.Orientation = ScrollOrientation.Neither;
						ScrollActivity.IsEnabled = false;
						ScrollActivity.InputTransparent = true;
						ScrollActivity.CascadeInputTransparent = true;
						break;
					case SKTouchAction.Released:
					case SKTouchAction.Cancelled:
					case SKTouchAction.Exited:
						ScrollActivity.Orientation = ScrollOrientation.Vertical;
						ScrollActivity.InputTransparent = false;
						ScrollActivity.IsEnabled = true;
						ScrollActivity.CascadeInputTransparent = false;
						break;
				}
			}

			foreach (WhiteBoardBtn itm in whiteBoardList)
			{
				// rat divided by its square is 1/rat. For example, a canvas 2000 px tall shown in
				// a 1000-unit view gives rat 2, then 0.5, so a touch at (300, 400) becomes (150,
				// 200).
				float rat = baseCanvasView.CanvasSize.Height / (float) baseCanvasView.Height;
				rat /= (float) Math.Pow(rat, 2);
				SKPoint touchPoint = new SKPoint(rat * (float) args.Location.X, rat * (float) args.Location.Y);
				if (itm.touchPointLeft != null)
				{
					// Or-ing the results means one request from any touch point is enough to
					// trigger the single repaint below.
					anim |= itm.touchPointLeft.ProcessTouchEvent(itm, whiteBoardList, ConnectedButtons, args.Id, args.ActionType, touchPoint);
				}

				if (itm.touchPointRight != null)
				{
					anim |= itm.touchPointRight.ProcessTouchEvent(itm, whiteBoardList, ConnectedButtons, args.Id, args.ActionType, touchPoint);
				}
			}

			if (anim)
			{
				baseCanvasView.InvalidateSurface();
			}
		}
		/// <summary>
		/// Acts only in delete mode. Links touching the item are collected first and removed
		/// afterwards, because removing from ConnectedButtons while enumerating it would throw.
		/// </summary>
		void Delete_Activated(object sender, EventArgs e)
		{
			WhiteBoardGrid ab = (sender as WhiteBoardGrid);
			WhiteBoardBtn button = ab.BindingContext as WhiteBoardBtn;
			ObservableCollection<ConnectedWhiteboardBtns> temp = new ObservableCollection<ConnectedWhiteboardBtns>();
			if (driverOptionPageViewModel.delete_grant == true)
			{
				foreach (ConnectedWhiteboardBtns line in ConnectedButtons)
				{
					if (line.leftBtn == button)
					{
						temp.Add(line);
					}
					if (line.rightBtn == button)
					{
						temp.Add(line);
					}
				}
				for (int i = 0; i < temp.Count; i++)
				{
					ConnectedButtons.Remove(temp[i]);
				}

				// Output channels go back to StaticInformation by type: one channel for
				// singleColour, two for cctColour and three for rgbLight. Each case casts the item
				// to WhiteBoardOutput.
				switch (button.deviceType)
				{
					case DeviceType.singleColour:
						StaticInformation.GetInstance().SetAvailable(((WhiteBoardOutput) button).Channel1);
						break;
					case DeviceType.cctColour:
						StaticInformation.GetInstance().SetAvailable(((WhiteBoardOutput) button).Channel1);
						StaticInformation.GetInstance().SetAvailable(((WhiteBoardOutput) button).Channel2);
						break;
					case DeviceType.rgbLight:
						StaticInformation.GetInstance().SetAvailable(((WhiteBoardOutput) button).Channel1);
						StaticInformation.GetInstance().SetAvailable(((WhiteBoardOutput) button).Channel2);
						StaticInformation.GetInstance().SetAvailable(((WhiteBoardOutput) button).Channel3);
						break;
				}

				driverOptionPageViewModel.WhiteBoardBtns.Remove(button);
			}
			// The repaint and the rules check run even when delete mode is off.
			baseCanvasView.InvalidateSurface();
			driverOptionPageViewModel.NonStaticCheckRules();
		}


	}
}
