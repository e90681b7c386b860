/*
 * Backs a popup that lists a driver option page's whiteboard groups and lets the user pick or edit
 * one. The owner must set driverOptionPageVM and then call Initialize, which takes that page's
 * WhiteBoardBtnList and sizes the list from it. Choosing a group rewrites the Selected flag and
 * background of every board in that list, notifies the option page through GroupChanged and closes
 * the popup. Property setters raise a change notification only when the value actually differs.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using garteNex.Models;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;

namespace garteNex.ViewModels
{
    public class GroupSelectPopupViewModel : BaseViewModel
    {
        private double _listHeight;
        public double listHeight
        {
            get
            {
                return _listHeight;
            }
            set
            {
                if (_listHeight == value) return;
                _listHeight = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Row height used to size the list. At 40 per board, three boards give a list height of
        /// 120.
        /// </summary>
        private double _cellHeight = 40;
        public double cellHeight
        {
            get
            {
                return _cellHeight;
            }
            set
            {
                if (_cellHeight== value) return;
                _cellHeight = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// The top margin is 50 plus the status bar height reported by the platform IStatusBar
        /// service, read once when the view model is built.
        /// </summary>
        private Thickness _margin = new Thickness(0, 50 + DependencyService.Get<Interfaces.IStatusBar>().GetHeight(), 10, 10);
        public Thickness margin
        {
            get
            {
                return _margin;
            }
            set
            {
                if (_margin == value) return;
                _margin = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<GroupObject> _groups = new ObservableCollection<GroupObject>();
        public ObservableCollection<GroupObject> groups
        {
            get { return _groups; }
            set
            {
                if (object.Equals(groups, value)) return;
                _groups = value;
                OnPropertyChanged();
            }
        }

		private WhiteBoards _WbList = new WhiteBoards();
		
		public WhiteBoards WBList
		{
			get { return _WbList; }
			private set
			{
				if (object.Equals(_WbList, value)) return;
				_WbList = value;
                OnPropertyChanged();
			}
		}

        private DriverOptionPageViewModel _driverOptionPageVM;
		public DriverOptionPageViewModel driverOptionPageVM
		{
			get { return _driverOptionPageVM; }
			internal set
			{
				if (object.Equals(driverOptionPageVM, value)) return;
				_driverOptionPageVM = value;
                OnPropertyChanged();
			}
		}

        public GroupSelectPopupViewModel()
        {
        }

        /// <summary>
        /// driverOptionPageVM must be set first, or the first line throws a NullReferenceException.
        /// The height is not recomputed if the board count changes later.
        /// </summary>
        internal void Initialize()
        {
            WBList = driverOptionPageVM.WhiteBoardBtnList;
            listHeight = WBList.Count * cellHeight;

        }

        public Command EditCommand
        {
            get
            {
                // The tapped button's BindingContext is taken as that row's board, and the edit
                // popup is pushed on top of this one.
                return new Command(async (sender) =>
                {
				    CompleteBoard whiteboard = (sender as Button).BindingContext as CompleteBoard;
                    await PopupNavigation.Instance.PushAsync(new EditGroupPopup(whiteboard), true);
                    return;
                });

            }

        }

        public Command SelectAndCloseCommand
        {
            get
            {
                return new Command(async (sender) =>
                {
                    CompleteBoard onBoard = (sender as Button).BindingContext as CompleteBoard;
					// Boards are matched by ID, so only boards sharing the tapped board's ID end
					// up selected and gray. Every other board is cleared to transparent.
					foreach(CompleteBoard whiteboard in WBList)
					{
						if(whiteboard.ID == onBoard.ID)
						{
										//Set as selected
										
                            whiteboard.Selected = true;
                            whiteboard.BackGroundClr = Color.Gray;

						}else
						{
							whiteboard.Selected=false;
							whiteboard.BackGroundClr = Color.Transparent;
						}
					}
					
					// This runs before the popup closes, so the option page sees the new selection
					// first.
					driverOptionPageVM.GroupChanged();

                    await PopupNavigation.Instance.PopAsync(true);

                });
            }
		}

    }
}
