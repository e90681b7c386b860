/*
 * Confirms which group a newly created item goes into. It starts with the whiteboard group
 * currently shown on the driver options page and lets the user pick another by index. On
 * validation it marks that group as the only selected one, notifies the driver options page,
 * passes the group to whichever creator opened the popup and closes every popup. State comes from
 * the static DriverOptionPageViewModel instance, so that page must exist first.
 */
using garteNex.Managers;
using garteNex.UIObjects;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class ValidateCreationPopupViewModel : BaseViewModel
    {
        QuickCreateViewModel quickCreateViewModel;
        DriverOptionPageViewModel driverOVM;
        AdvancedQuickCreatePopupViewModel advancedQuick;

        public WhiteBoards WhiteboardList { get; }

        string _labelTxt;
        public string LabelTxt
        {
            get => _labelTxt;
            set
            {
                if (_labelTxt == value)
                    return;
                _labelTxt = value;
                OnPropertyChanged();

            }
        }

        public ValidateCreationPopupViewModel(BaseViewModel baseView)
        {
            driverOVM = DriverOptionPageViewModel.ThisInstance;
            var currentBoard = DriverOptionPageViewModel.GetCurrentBoard();
            LabelTxt = currentBoard.Title;
            WhiteboardList = driverOVM.WhiteBoardBtnList;
            // IndexOf returns -1 when the current board is not in the list. ValidateCommand
            // indexes with this value, so it must point at an existing board.
            SelectedGroupIndex = WhiteboardList.IndexOf(currentBoard);
        }

        /// <summary>
        /// The chained call first builds a separate instance through the BaseViewModel constructor
        /// to use as the argument, then runs that constructor on this instance as well. The only
        /// thing added here is the creator reference.
        /// </summary>
        public ValidateCreationPopupViewModel(QuickCreateViewModel quickCreateViewModel) : this(new ValidateCreationPopupViewModel((BaseViewModel)quickCreateViewModel))
        {
            this.quickCreateViewModel = quickCreateViewModel;
        }

        public ValidateCreationPopupViewModel(AdvancedQuickCreatePopupViewModel advancedQuick) : this(new ValidateCreationPopupViewModel((BaseViewModel)advancedQuick))
        {
            this.advancedQuick = advancedQuick;
        }

        int _selectedGroupIndex;
        public int SelectedGroupIndex
        {
            get => _selectedGroupIndex;
            set
            {
                if (_selectedGroupIndex == value)
                    return;

                _selectedGroupIndex = value;
                OnPropertyChanged();
            }


        }
        public Command ValidateCommand
        {
            get
            {
                return new Command(async () =>
                {

                    foreach (var item in WhiteboardList) { item.Selected = false; }
                    WhiteboardList[SelectedGroupIndex].Selected = true;
                    driverOVM.GroupChanged();

                    // The quick-create source is tried first; when neither creator is set, only
                    // the selection and the group change are applied.
                    if (quickCreateViewModel != null)
                        quickCreateViewModel.CreateValidated(WhiteboardList[SelectedGroupIndex]); 
                    else if (advancedQuick != null)
                        advancedQuick.CreateValidated(WhiteboardList[SelectedGroupIndex]);


                    await PopupNavigation.Instance.PopAllAsync();
                });
            }
        }

        public Command ClosePopupCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await PopupNavigation.Instance.PopAsync();

                });
            }
        }




    }
}
