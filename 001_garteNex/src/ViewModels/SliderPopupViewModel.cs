/*
 * Bindable state for a slider popup: the current value, a type label, and the minimum and maximum
 * bounds. Each property raises PropertyChanged only when its value actually changes.
 */
using Xamarin.Forms;
using Rg.Plugins.Popup.Enums;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using garteNex.Managers;
using garteNex.Enums;
using garteNex.UIObjects;

namespace garteNex.ViewModels
{
    public class SliderPopupViewModel : BaseViewModel
    {
        public SliderPopupViewModel()
        {
        }

        /// <summary>
        /// Nothing here keeps sliderValue between minimSlide and maximSlide.
        /// </summary>
        private int _sliderValue;
        public int sliderValue
        {
            get => _sliderValue;
            set
            {

                // Returning on an equal value also stops a two-way binding from looping when it
                // writes back the value it just read.
                if (_sliderValue == value)
                {
                    return;
                }

                _sliderValue = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Strings are compared with ==, so a new string with equal contents raises no
        /// notification.
        /// </summary>
        private string _sliderType;
        public string sliderType
        {
            get => _sliderType;
            set
            {

                if (_sliderType == value)
                {
                    return;
                }

                _sliderType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Until set, the bounds are 0 (the int default) and 100.
        /// </summary>
        private int _maximSlide = 100;
        public int maximSlide
        {
            get => _maximSlide;
            set
            {

                if (_maximSlide == value)
                {
                    return;
                }

                _maximSlide = value;
                OnPropertyChanged();
            }
        }

        private int _minimSlide;
        public int minimSlide
        {
            get => _minimSlide;
            set
            {

                if (_minimSlide == value)
                {
                    return;
                }

                _minimSlide = value;
                OnPropertyChanged();
            }
        }
    }
}
