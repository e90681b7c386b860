/*
 * Backs the extra-menu popup: a fixed list of four entries, where picking one runs the matching
 * action. Setting selectedItem raises its change and then executes AccessSelected. That command
 * closes the popup, clears AppViewModel.isExtraMenu and acts on the chosen text. The list height
 * is the entry count times the row height, worked out once in the constructor.
 */
using System;
using System.Collections.ObjectModel;
using garteNex.Models;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using System.Threading.Tasks;
using garteNex.Managers;

namespace garteNex.ViewModels
{
    public class ExtraMenuPopupViewModel : BaseViewModel
    {
        private string _selectedItem;
        public string selectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Selecting the entry that is already selected returns here, so its action does
                // not run a second time.
                if(string.Equals(_selectedItem, value, StringComparison.Ordinal))
                {
                    return;
                }
                _selectedItem = value;
                OnPropertyChanged();
                // The command is built fresh on each read of AccessSelected and reads
                // _selectedItem, which was set just above.
                AccessSelected.Execute(_selectedItem);
            }
        }

        private double _cellHeight = 40;
        public double cellHeight
        {
            get { return _cellHeight; }
            set
            {
                if (_cellHeight == value) return;
                _cellHeight = value;
                OnPropertyChanged();
            }
        }

        private double _listHeight;
        public double listHeight
        {
            get { return _listHeight; }
            set
            {
                if (_listHeight == value) return;
                _listHeight = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The switch in AccessSelected matches these exact strings, so renaming an entry needs the
        /// same change there.
        /// </summary>
        private ObservableCollection<string> _extraMenuList = new ObservableCollection<string>
        {
            "Scan Network", "About garteNex", "Contact Us", "Licence"
        };
        public ObservableCollection<string> extraMenuList
        {
            get
            {
                return _extraMenuList;
            }
            set
            {
                if (Equals(_extraMenuList, value)) return;
                _extraMenuList = value;
                OnPropertyChanged();
            }
        }

        public ExtraMenuPopupViewModel()
        {
            // 4 entries times 40 gives 160; later changes to cellHeight or the list do not
            // recompute this.
            listHeight = extraMenuList.Count * cellHeight;
        }

        public Command AccessSelected
        {
            get
            {
                return new Command(async () =>
                {
                    // The menu popup is closed before acting, so the About, Contact and Licence
                    // popups are pushed after it is gone.
                    await PopupNavigation.Instance.PopAsync();
                    AppViewModel.isExtraMenu = false;
                    switch (_selectedItem)
                    {
                        case "Scan Network":
                            ArtNetManager.GetInstance().DiscoverNetWorkIps();
                            // Device discovery starts one second after IP discovery is started.
                            await Task.Delay(TimeSpan.FromSeconds(1));
                            ArtNetManager.GetInstance().DiscoverNetworkDevices();
                            break;
                        case "About garteNex":
                            await PopupNavigation.Instance.PushAsync(new AboutUsPopup(), true);
                            break;
                        case "Contact Us":
                            await PopupNavigation.Instance.PushAsync(new ContactUsPopup(), true);
                            break;
                        case "Licence":
                            await PopupNavigation.Instance.PushAsync(new LicencePopup(), true);
                            break;
                        // Any other text only closes the menu.
                        default:
                            break;
                    }
                });
            }
        }
    }
}
