/*
 * Tracks whether replies for one group have been confirmed, polling a shared reply list after a
 * delay and retrying a limited number of times. The constructor takes the ArtNetManager from
 * GetInstance and starts CheckList at once. CheckList waits nine seconds, reads each reply whose
 * group matches groupNumber and sets the config, parameter or map label by its type. It turns
 * activityRunning off once no matching reply is unconfirmed. Setters raise PropertyChanged only
 * when the value actually changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using garteNex.Enums;
using garteNex.Managers;

namespace garteNex.SendingViewModels
{
    public class OnOffViewModel : INotifyPropertyChanged
    {
        private ArtNetManager artnetManager;
        /// <summary>
        /// Counts finished passes of CheckList and caps how many follow-up passes start.
        /// </summary>
        private int count = 0;
        public OnOffViewModel()
        {
            artnetManager = ArtNetManager.GetInstance();
            // groupNumber is still 0 here, but CheckList reads it only after its delay, so a value
            // assigned within that delay is the one matched.
            CheckList();
        }

        private string _mode;
        public string mode
        {
            get { return _mode; }
            set
            {
                if (string.Equals(_mode, value, StringComparison.Ordinal))
                    return;

                _mode = value;
                OnPropertyChanged();
            }
        }

        private int _groupNumber;
        public int groupNumber
        {
            get { return _groupNumber; }
            set
            {
                if (_groupNumber == value)
                    return;

                _groupNumber = value;
                OnPropertyChanged();
            }
        }

        private string _configConfirmation = "Sending...";
        public string configConfirmation
        {
            get { return _configConfirmation; }
            set
            {
                if (string.Equals(_configConfirmation, value, StringComparison.Ordinal))
                    return;

                _configConfirmation = value;
                OnPropertyChanged();
            }
        }

        private string _paramConfirmation = "Sending...";
        public string paramConfirmation
        {
            get { return _paramConfirmation; }
            set
            {
                if (string.Equals(_paramConfirmation, value, StringComparison.Ordinal))
                    return;

                _paramConfirmation = value;
                OnPropertyChanged();
            }
        }

        private string _mapConfirmation = "Sending...";
        public string mapConfirmation
        {
            get { return _mapConfirmation; }
            set
            {
                if (string.Equals(_mapConfirmation, value, StringComparison.Ordinal))
                    return;

                _mapConfirmation = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts true before any pass has run; each pass of CheckList then sets it to whether a
        /// matching reply was unconfirmed.
        /// </summary>
        private bool _activityRunning = true;
        public bool activityRunning
        {
            get { return _activityRunning; }
            set
            {
                if (_activityRunning == value)
                    return;

                _activityRunning = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Async void, so callers cannot await it; each call returns at the delay and finishes its
        /// pass later.
        /// </summary>
        public async void CheckList()
        {
            bool check = false;
            await Task.Delay(TimeSpan.FromSeconds(9));
            // Later replies of the same type overwrite earlier labels, but check stays true once
            // any matching reply is unconfirmed. With no matching replies, the labels stay
            // "Sending..." and activityRunning becomes false.
            foreach (RDMObject obj in artnetManager.RDMReplyList)
            {
                if (obj.group == groupNumber)
                {
                    if (obj.type == TaskType.TaskConfig)
                    {
                        if (obj.Confirmation == true)
                        {
                            configConfirmation = "Received";
                        }
                        else
                        {
                            configConfirmation = "Resending...";
                            check = true;
                        }
                    }
                    else if (obj.type == TaskType.TaskParameter)
                    {
                        if (obj.Confirmation == true)
                        {
                            paramConfirmation = "Received";
                        }
                        else
                        {
                            paramConfirmation = "Resending...";
                            check = true;
                        }
                    }

                    else if (obj.type == TaskType.TaskMaping)
                    {
                        if (obj.Confirmation == true)
                        {
                            mapConfirmation = "Received";
                        }
                        else
                        {
                            mapConfirmation = "Resending...";
                            check = true;
                        }
                    }
                }
            }
            activityRunning = check;

            // The recursive call returns at its own delay before count++ runs, so the passes see
            // count 0, 1, 2, 3 and 4. That allows at most five passes, the first plus four
            // repeats, each about nine seconds after the last. If the final pass still finds an
            // unconfirmed reply, activityRunning stays true.
            if (check && count < 4)
                CheckList();

            count++;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
