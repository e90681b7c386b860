/*
 * Backs a popup that asks for a text value under a given title and gives it back to an
 * ImportExportPopupViewModel. Typed text is filtered as it is set. Save passes the filtered text
 * to SaveConfirmed and then closes the popup, while Cancel closes every open popup without saving.
 */
using System;
using System.Text.RegularExpressions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class AddTextPopupViewModel : BaseViewModel
    {
        private ImportExportPopupViewModel importExportPopupViewModel;

        private string text;
        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
        public string Text
        {
            get => text;
            set
            {
                // The check compares the incoming raw value with the stored filtered text, so
                // retyping text that filters to the same value still raises a change.
                if (string.Equals(text, value, StringComparison.Ordinal))
                    return;
                // Removes every character outside the allowed set, so "my file!.txt" becomes
                // "myfile.txt".
                text = Regex.Replace(value, "[^A-Za-z0-9-_.]+", "");
                OnPropertyChanged(nameof(Text));
            }
        }

        public AddTextPopupViewModel(string title, ImportExportPopupViewModel importExportPopupViewModel)
        {
            Title = title;
            this.importExportPopupViewModel = importExportPopupViewModel;
        }


        public Command Save_Command
        {
            // Each read of the property creates a new Command.
            get => new Command(async () =>
            {
                // SaveConfirmed runs before the popup is popped.
                importExportPopupViewModel.SaveConfirmed(Text);
                await PopupNavigation.Instance.PopAsync();
            });
        }

        public Command Cancel_Command
        {
            get => new Command(async () =>
            {
                // PopAllAsync also closes any popups underneath this one.
                await PopupNavigation.Instance.PopAllAsync();
            });
        }
    }
}
