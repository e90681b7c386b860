/*
 * Holds the title, message text and error flag shown by a message popup, plus a command that
 * closes it. Each property raises a change only when its value differs. Strings are compared
 * ordinally, so a change in case alone still notifies.
 */
using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class DisplayMessagePopupViewModel : BaseViewModel
    {

        private string _Message;

        public string Message
        {
            get => _Message;
            set
            {
                if (String.Equals(_Message,value, StringComparison.Ordinal))
                {
                    return;
                }
                _Message = value;
                OnPropertyChanged("Message");
            }
        }


        private string _PageTitle;

        public string PageTitle
        {
            get => _PageTitle;
            set
            {
                if (String.Equals(_PageTitle, value, StringComparison.Ordinal))
                {
                    return;
                }
                _PageTitle = value;
                OnPropertyChanged("PageTitle");
            }
        }

        /// <summary>
        /// Error is only stored and notified; nothing in this class reads it.
        /// </summary>
        private bool _Error;

        public bool Error
        {
            get => _Error;
            set
            {
                if (_Error == value)
                {
                    return;
                }
                _Error = value;
                
                OnPropertyChanged("Error");
            }
        }

        public DisplayMessagePopupViewModel(string title,string message,bool error)
        {
            PageTitle = title;
            Message = message;
            Error = error;
        }

        public Command ClosePopup_Command
        {
            get
            {
                return new Command(async () =>
                {
                    // PopAllAsync closes every popup on the stack, not just this one, so any popup
                    // beneath it is dismissed too.
                    await PopupNavigation.Instance.PopAllAsync(true);
                });
            }
        }
    }
}
