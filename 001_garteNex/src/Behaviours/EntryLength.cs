/*
 * A Xamarin.Forms behavior that limits the length of an Entry's text. It subscribes to TextChanged
 * when it is attached and unsubscribes when it is detached. On each change it drops the last
 * character while the text is longer than MaxLength. Both properties raise a change notification
 * only when the value really changes, so bindings see no event when the same value is set again.
 */
using System.Collections.Generic;

using Xamarin.Forms;

namespace garteNex.Behaviours
{
    public class EntryLength : Behavior<Entry>
    {
        int maxLength;
        public int MaxLength
        {
            set
            {
                if (maxLength != value)
                {
                    maxLength = value;
                    OnPropertyChanged("MaxLength");
                }
            }
            get
            {
                return maxLength;
            }
        }
        bool checkip;
        public bool isIP
        {
            set
            {
                if (checkip != value)
                {
                    checkip = value;
                    OnPropertyChanged("isIP");
                }
            }
            get
            {
                return checkip;
            }
        }
        protected override void OnAttachedTo(Entry entry)
        {
            base.OnAttachedTo(entry);

            entry.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            base.OnDetachingFrom(entry);

            // Removing the handler stops a detached entry from still calling into this behavior.
            entry.TextChanged -= OnEntryTextChanged;
        }

        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            Entry entry = (Entry)sender;
            // Null text is skipped. MaxLength defaults to 0, so until it is set, any non-empty
            // text gets trimmed. Example: with MaxLength 5, typing "123456" becomes "12345".
            if (entry.Text != null && entry.Text.Length > MaxLength)
            {
                string entryText = entry.Text;

                entryText = entryText.Remove(entryText.Length - 1); // Remove Last character
                
                // Setting Text raises TextChanged again. Text that is several characters too long
                // is therefore cut by one character on each pass until it fits. The character
                // removed is always the last one, even if the user typed in the middle.
                entry.Text = entryText;

            }            
        }

    }
}
