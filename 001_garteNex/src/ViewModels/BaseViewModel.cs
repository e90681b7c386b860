/*
 * Base for the view models that raises INotifyPropertyChanged so bound views refresh. SetProperty
 * is the common way for a setter to store a value and announce it, and it announces only when the
 * value really differs.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System;
namespace garteNex.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set value for property for IsBusy. 
        /// </summary>
        bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (isBusy == value)
                    return;
                SetProperty(ref isBusy, value);
            }
        }

        /// <summary>
        /// Set value for property for Title. 
        /// </summary>
        string title = string.Empty;
        public string Title
        {
            get { return title; }
            set
            {
                // The comparison is ordinal, so strings that differ only in case still count as a
                // change.
                if (string.Equals(title, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref title, value);
            }
        }

        /// <summary>
        /// To notify Property Changed.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName]string propertyName = "", Action onChanged = null)
        {
            // Uses the type's default equality, so an equal value returns false without assigning
            // or notifying. Otherwise onChanged runs before listeners hear of the change, and
            // CallerMemberName fills in the caller's property name.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;
            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Reads the event into a local once, so the null check and the invoke use the same
            // delegate.
            var changed = PropertyChanged;
            if (changed == null)
                return;
            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
    }
}
