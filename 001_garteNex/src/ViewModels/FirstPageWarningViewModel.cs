/*
 * Holds the startup warning text and the two answers to it. Skip closes the warning and then
 * starts MainPageVM's search, while Quit ends the process with exit code 0.
 */
using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using garteNex.Managers;
namespace garteNex.ViewModels
{
    public class FirstPageWarningViewModel : BaseViewModel
    {
        private string _message = "This is a powerful application which can alter hardware settings capable of causing material damage to your LED installation. Please ensure that you understand the application and each function fully before making any changes. Lumenfield Controls Inc. accepts no liability for damage or loss caused by misuse of the software. Click OK to accept this and the full product terms and conditions.";
        public string WarningMessage
        {
            get { return _message; }
            set
            {
                if (string.Equals(_message, value, StringComparison.Ordinal)) return;
                _message = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Must be set before Skip_Command runs, since Skip calls StartSearch on it.
        /// </summary>
        private MainPageViewModel _mp;
        public MainPageViewModel MainPageVM
        {
            get { return _mp; }
            internal set
            {
                if (Equals(_mp, value)) return;
                _mp = value;
                OnPropertyChanged();
            }
        }

        public Command Skip_Command
        {
            get
            {
                // The popup is popped first, and the search starts only after that completes.
                return new Command(async () => { await PopupNavigation.Instance.PopAsync(); MainPageVM.StartSearch(); });
            }
        }

        public Command Quit_Command
        {
            get
            {
                return new Command(() =>
                {
                    // Ends the whole process at once, so no navigation or cleanup in the app runs
                    // afterwards.
                    System.Environment.Exit(0);
                });
            }
        }
    }
}
