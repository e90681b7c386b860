/*
 * Holds a time, an intensity, a temperature and two touch points, and tells listeners such as
 * bound views when any of them changes. Each setter compares the new value with the stored one and
 * returns early when they match, so PropertyChanged fires only on a real change and carries the
 * property's name as a literal string.
 */
using garteNex.SkiaRendering;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace garteNex.PropertiesViews
{
    public class DCCTConfiguration : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private DateTime _time;
        public DateTime time
        {
            get
            {
                return _time;
            }
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind is not stored and raises nothing.
                if (DateTime.Equals(_time, value))
                    return;

                _time = value;
                RaisePropertyChanged("time");
            }
        }

        private int _intensity;
        public int intensity
        {
            get
            {
                return _intensity;
            }
            set
            {
                if (_intensity == value)
                    return;

                _intensity = value;
                RaisePropertyChanged("intensity");
            }
        }

        private int _temperature;
        public int temperature
        {
            get
            {
                return _temperature;
            }
            set
            {
                if (_temperature == value)
                    return;

                _temperature = value;
                RaisePropertyChanged("temperature");
            }
        }

        private TouchPoint _touch;
        public TouchPoint touch
        {
            get
            {
                return _touch;
            }
            set
            {
                // object.Equals returns true when both are null or the same reference, and
                // otherwise defers to TouchPoint's own Equals.
                if (Equals(_touch, value))
                    return;

                _touch = value;
                RaisePropertyChanged("touch");
            }
        }

        private TouchPoint _midNightTouch;
        public TouchPoint midNightTouch
        {
            get
            {
                return _midNightTouch;
            }
            set
            {
                if (Equals(_midNightTouch, value))
                    return;

                _midNightTouch = value;
                RaisePropertyChanged("midNightTouch");
            }
        }

        public void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and the call does nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// CallerMemberName fills in the calling member's name when none is passed, so a setter
        /// could call this without a literal.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
