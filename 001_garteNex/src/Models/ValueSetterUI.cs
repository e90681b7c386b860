using System.ComponentModel;
using Xamarin.Forms;
using System.Runtime.CompilerServices;

namespace garteNex.Models
{
    /// <summary>
    /// Holds bindable state where every setter stores a new value and raises PropertyChanged only
    /// when it differs from the stored one, so listeners never get events for unchanged
    /// assignments.
    /// </summary>
    public class ValueSetterUI : INotifyPropertyChanged
    {
        private int _MaxValue;
        private int _MinValue;
        private double _Value;
        private bool _ValueChanging;
        /// <summary>
        /// Setting MaxValue to its current value, for example 10 to 10, returns before the event
        /// and does nothing.
        /// </summary>
        public int MaxValue { get => _MaxValue; set { if (_MaxValue == value) return; _MaxValue = value; OnPropertyChanged(); } }
        public int MinValue { get => _MinValue; set { if (_MinValue == value) return; _MinValue = value; OnPropertyChanged(); } }
        public double Value { get => _Value; set { if (_Value == value) return; _Value = value; OnPropertyChanged(); } }
        public bool ValueChanging { get => _ValueChanging; set { if (_ValueChanging == value) return; _ValueChanging = value; OnPropertyChanged(); } }

        /// <summary>
        /// All three background colors start as Color.Black until a caller assigns another color.
        /// </summary>
        private Color _lblUpBackground = Color.Black;
        public Color lblUpBackground { get => _lblUpBackground; set { if (_lblUpBackground == value) return; _lblUpBackground = value; OnPropertyChanged(); } }

       private Color _lblMidBackground = Color.Black;
        public Color lblMidBackground { get => _lblMidBackground; set { if (_lblMidBackground == value) return; _lblMidBackground = value; OnPropertyChanged(); } }

       private Color _lblDownBackground = Color.Black;
        public Color lblDownBackground { get => _lblDownBackground; set { if (_lblDownBackground == value) return; _lblDownBackground = value; OnPropertyChanged(); } }

        private int _digit;
        /// <summary>
        /// The internal setter lets code in this assembly change digit, while outside code such as
        /// bindings can only read it.
        /// </summary>
        public int digit { get => _digit; internal set { if (_digit == value) return; _digit = value; OnPropertyChanged(); } }

        private bool _Commavis;
        public bool CommaVis { get => _Commavis; internal set { if (_Commavis == value) return; _Commavis = value; OnPropertyChanged(); } }

        private bool _SignVis;
        public bool SignVis { get => _SignVis; internal set { if (_SignVis == value) return; _SignVis = value; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so a call inside Value's setter
        /// reports "Value".
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers the null-conditional call skips the invoke.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
