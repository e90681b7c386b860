/*
 * Renames one group board. Initialize shows the board's current title, and ApplyCommand writes the
 * typed name to the board and to ArtNetManager's group names, then closes every open popup.
 * CancelCommand only closes them.
 */
using garteNex.UIObjects;
using garteNex.Views;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;

namespace garteNex.ViewModels
{
    public class EditGroupPopupViewModel : BaseViewModel
    {
        private string _newName;
        public string newName
        {
            get { return _newName; }
            set
            {
                if (string.Equals(_newName, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _newName = value;
                OnPropertyChanged();
            }
        }

        private string _GroupName;
        public string GroupName
        {
            get { return _GroupName; }
            set
            {
                if (string.Equals(_GroupName, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _GroupName = value;
                OnPropertyChanged();
            }
        }

        private CompleteBoard _Cboard;
        public CompleteBoard CompleteBoard
        {
            get { return _Cboard; }
            internal set
            {
                if (Equals(_Cboard, value))
                    return;
                _Cboard = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CompleteBoard must be set first; GroupName shows the old title while newName holds the
        /// edit.
        /// </summary>
        public void Initialize()
        {
            GroupName = this.CompleteBoard.Title;
        }

        public Command ApplyCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The board title changes at once, and the same name goes to ArtNetManager
                    // with the board's group number, 1 to 4 for boards built by
                    // DriverOptionPageViewModel.
                    this.CompleteBoard.Title = newName;
                    var instance = DriverOptionPageViewModel.ThisInstance;
                    Managers.ArtNetManager.GetInstance().SetGroupName(this.CompleteBoard.Group, newName);
                    // PopAllAsync closes every popup on the stack, not just this one.
                    await PopupNavigation.Instance.PopAllAsync();
                });
            }
        }

        public Command CancelCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await PopupNavigation.Instance.PopAllAsync();
                });
            }
        }
    }
}
