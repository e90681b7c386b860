/*
 * Warning popup with a title and description that reports back to the view model that opened it
 * when confirmed. The opener and a PopupType are stored at construction. ValidateCommand uses the
 * type to choose which concrete view model to cast the opener to, calls SetValidated on it, then
 * closes the popup.
 */
using garteNex.Enums;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace garteNex.ViewModels
{
    public class WarningPopupViewModel : BaseViewModel
    {
        BaseViewModel page;
        PopupType popType;

        /// <summary>
        /// page must be the view model that matches popType, or the cast in ValidateCommand throws
        /// InvalidCastException.
        /// </summary>
        public WarningPopupViewModel(BaseViewModel page, PopupType popType, string title, string description)
        {
            this.page = page;
            this.popType = popType;
            MessageTitle = title;
            MessageDescription = description;
        }

        string _messageTitle;
        public string MessageTitle
        {
            get => _messageTitle;
            set
            {
                if (_messageTitle == value)
                    return;
                _messageTitle = value;
                OnPropertyChanged();

            }
        }

        string _messageDescription;
        public string MessageDescription
        {
            get => _messageDescription;
            set
            {
                if (_messageDescription == value)
                    return;
                _messageDescription = value;
                OnPropertyChanged();

            }
        }

        /// <summary>
        /// Cancel closes the popup without notifying the opener.
        /// </summary>
        public Command CancelCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await PopupNavigation.Instance.PopAsync();
                });
            }
        }

        public Command ValidateCommand
        {
            get
            {
                return new Command(async () =>
                {
                    switch (popType)
                    {
                        case PopupType.currentPopup:
                            ((ChangeCurrentPopupViewModel)(object)page).SetValidated();
                            break;
                        case PopupType.voltagePopup:
                            ((ChangeVoltagePopupViewModel)(object)page).SetValidated();
                            // Any other PopupType value skips the callback and only closes the
                            // popup.
                            break;
                    }
                    await PopupNavigation.Instance.PopAsync();

                });
            }
        }
    }
}
