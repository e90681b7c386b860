/*
 * View model binding one selected DCCT configuration to a properties page. The intensity and
 * temperature properties read from and write to `currentdCCT`. Changing either one raises
 * PropertyChanged and, when a page was passed in, asks that page to redraw. Choosing a new
 * `currentdCCT` re-announces both values so bound controls read them again. The constructors fix a
 * 27 to 65 range and size a grid to 60% of the smaller screen side.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using garteNex.PropertiesViews;

using Xamarin.Forms;

namespace garteNex.PropertiesPageViewModels
{
    public class PropertiesPageDCCT_PViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backs `getMax`; only the constructor sets it, to 65.
        /// </summary>
        private int m_X;
        public int getMax
        {
            get { return m_X; }
            private set
            {
                if (m_X == value) return;
                m_X = value;
                RaisePropertyChanged(nameof(getMax));
            }
        }
        /// <summary>
        /// Backs `getMin`; only the constructor sets it, to 27.
        /// </summary>
        private int m_Y;
        public int getMin
        {
            get { return m_Y; }
            private set
            {
                if (m_Y == value) return;
                m_Y = value;
                RaisePropertyChanged(nameof(getMin));
            }
        }

        private ObservableCollection<DCCTConfiguration> dCCTs = new ObservableCollection<DCCTConfiguration>() { };
        private Color m_borderColour = Color.Transparent;
        public Color borderColour
        {
            get => m_borderColour;
            set
            {
                if (m_borderColour == value) return;
                m_borderColour = value;
                RaisePropertyChanged(nameof(borderColour));
            }
        }

        /// <summary>
        /// With no configuration selected this reads 0, and writes are dropped because there is
        /// nowhere to store them.
        /// </summary>
        public int intensity
        {
            get
            {
                if (currentdCCT == null)
                {
                    return 0;
                }
                return currentdCCT.intensity;
            }
            set
            {
                // Comparing against the getter skips both the notification and the redraw when a
                // binding writes back the same value.
                if (intensity == value) return;

                if (currentdCCT != null)
                {
                    currentdCCT.intensity = value;

                    // Goes through `OnPropertyChanged` rather than `RaisePropertyChanged` so the
                    // page is redrawn as well.
                    OnPropertyChanged(nameof(intensity));
                }
            }
        }

        /// <summary>
        /// Follows the same read-through and write-through pattern as `intensity`, including 0 when
        /// nothing is selected.
        /// </summary>
        public int temperature
        {
            get
            {
                if (currentdCCT == null)
                {
                    return 0;
                }
                return currentdCCT.temperature;
            }
            set
            {
                if (temperature == value) return;

                if (currentdCCT != null)
                {
                    currentdCCT.temperature = value;

                    OnPropertyChanged(nameof(temperature));
                }
            }
        }

        private DCCTConfiguration m_currentdCCT;
        public DCCTConfiguration currentdCCT
        {
            get => m_currentdCCT;
            set
            {
                // `object.Equals` copes with null on either side, so clearing or first setting the
                // selection is handled.
                if (object.Equals(m_currentdCCT, value)) return;
                m_currentdCCT = value;
                // Dependent properties are raised so bindings fetch the new configuration's
                // values; no redraw is requested here.
                RaisePropertyChanged(nameof(intensity));
                RaisePropertyChanged(nameof(temperature));
                RaisePropertyChanged(nameof(currentdCCT));

            }
        }

        GridLength m_gridHeight;
        public GridLength gridHeight
        {
            get => m_gridHeight;
            set
            {
                // `GridLength` is compared by value, so assigning an identical length raises
                // nothing.
                if (System.Collections.Generic.EqualityComparer<GridLength>.Default.Equals(m_gridHeight, value)) return;
                m_gridHeight = value;
                RaisePropertyChanged(nameof(gridHeight));
            }
        }

        private PropertiesPageDCCT_P propertiesPageDCCT_P;

        public PropertiesPageDCCT_PViewModel(ObservableCollection<DCCTConfiguration> dCCTs)
        {
            this.dCCTs = dCCTs;

            getMax = 65;
            getMin = 27;

            SetCanvasSize();
        }

        /// <summary>
        /// Uses 60% of the smaller screen dimension as an absolute height, for example (1920, 1080)
        /// gives 1080 × 0.6 = 648. Equal sides take the else branch with the same result.
        /// </summary>
        public void SetCanvasSize()
        {
            if (MainPage.GetScreenSize().Item1 > MainPage.GetScreenSize().Item2)
            {
                gridHeight = (GridLength)(MainPage.GetScreenSize().Item2 * 0.6);
            }
            else
            {
                gridHeight = (GridLength)(MainPage.GetScreenSize().Item1 * 0.6);
            }
        }

        /// <summary>
        /// The page reference is stored only after the chained constructor finishes, so setup
        /// assignments cannot trigger a redraw.
        /// </summary>
        public PropertiesPageDCCT_PViewModel(ObservableCollection<DCCTConfiguration> dCCTs, PropertiesPageDCCT_P propertiesPageDCCT_P) : this(dCCTs)
        {
            this.propertiesPageDCCT_P = propertiesPageDCCT_P;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only notifies listeners and never redraws the page.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            if (propertyName == nameof(intensity) || propertyName == nameof(temperature))
            {
                // Null when built with the single-argument constructor, in which case no redraw
                // happens.
                propertiesPageDCCT_P?.redrawTimeTouched();
            }
        }
    }
}
