/*
 * Bindable record of received information: a ReceivedInfoEnum type, text, a received string, a
 * flag and a text colour. It implements INotifyPropertyChanged itself rather than through
 * BaseViewModel. Each setter returns early on an equal value and otherwise raises PropertyChanged
 * with the property's name.
 */
using garteNex.Enums;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace garteNex.Models
{
    public class ReceivedInfoModel : INotifyPropertyChanged
    {
        private ReceivedInfoEnum receivedInfoEnum;
        public ReceivedInfoEnum RecInfoType
        {
            get { return receivedInfoEnum; }
            set
            {
                if (receivedInfoEnum == value)
                    return;

                receivedInfoEnum = value;
                OnPropertyChanged(nameof(RecInfoType));
            }
        }

        private string info;
        public string Information
        {
            get { return info; }
            set
            {
                if (String.Equals(info, value, StringComparison.Ordinal))
                    return;

                info = value;
                OnPropertyChanged(nameof(Information));
            }
        }

        /// <summary>
        /// ReceivedString shows "..." until another value is assigned, and TextColor starts as
        /// black.
        /// </summary>
        private string recieved = "...";
        public string ReceivedString
        {
            get { return recieved; }
            set
            {
                if (String.Equals(recieved, value, StringComparison.Ordinal))
                    return;

                recieved = value;
                OnPropertyChanged(nameof(ReceivedString));
            }
        }

        private bool receivedBool;
        public bool ReceivedBool
        {
            get { return receivedBool; }
            set
            {
                if (receivedBool == value)
                    return;

                receivedBool = value;
                OnPropertyChanged(nameof(ReceivedBool));
            }
        }

        private Color textColor = Color.Black;
        public Color TextColor
        {
            get { return textColor; }
            set
            {
                if (textColor == value)
                    return;

                textColor = value;
                OnPropertyChanged(nameof(TextColor));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setters pass the name explicitly, so CallerMemberName only fills it in when a caller
        /// leaves it out; with no subscribers, the null-conditional Invoke does nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
