/*
 * A bindable model holding a warning flag, an output number and a message. Each setter compares
 * the new value with the stored one and calls OnPropertyChanged only on a real change. Assigning
 * the same value again therefore stays silent.
 */
using garteNex.ViewModels;

namespace garteNex.Models
{
    public class OutputArtOscModel : BaseViewModel
    {
        private bool outputWarning;
        public bool OutputWarning
        {
            get => outputWarning;
            set
            {
                if (outputWarning == value)
                    return;
                outputWarning = value;
                OnPropertyChanged(nameof(OutputWarning));
            }
        }

        private int outputNo;
        public int OutputNo
        {
            get => outputNo;
            set
            {
                if (outputNo == value)
                    return;
                outputNo = value;
                OnPropertyChanged(nameof(OutputNo));
            }
        }

        private string message;
        public string Message
        {
            get => message;
            set
            {
                // Strings compare by content here, so an equal string with a different reference
                // raises no event.
                if (message == value)
                    return;
                message = value;
                OnPropertyChanged(nameof(Message));
            }
        }
    }
}
