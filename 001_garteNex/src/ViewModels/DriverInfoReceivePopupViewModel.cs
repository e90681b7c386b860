/*
 * Tracks a checklist of information items awaited from a driver and closes its popup once every
 * item has arrived. Callers add items with InfoToReceive and report each arrival with
 * ReceivedMessage, which marks matching items as received and then runs CheckIfComplete.
 * SkipCommand closes the popup without waiting.
 */
using System;
using System.Collections.ObjectModel;

using Xamarin.Forms;

using garteNex.Models;
using garteNex.Enums;
using Rg.Plugins.Popup.Services;

namespace garteNex.ViewModels
{
    public class DriverInfoReceivePopupViewModel : BaseViewModel
    {
        private string _Progress = "Waiting for the information...";

        public string Progress
        {
            get => _Progress;
            set
            {
                if (String.Equals(_Progress,value,StringComparison.Ordinal))
                {
                    return;
                }
                _Progress = value;
                OnPropertyChanged("Progress");
            }
        }

        private ObservableCollection<ReceivedInfoModel> _ReceivedInfo = new ObservableCollection<ReceivedInfoModel>();

        public ObservableCollection<ReceivedInfoModel> ReceivedInfo
        {
            get => _ReceivedInfo;
            set
            {
                if (Equals(ReceivedInfo,value))
                {
                    return;
                }
                _ReceivedInfo = value;
                OnPropertyChanged("ReceivedInfo");
            }
        }

        /// <summary>
        /// StopCheck becomes true after the first ReceivedMessage call, and nothing in this class
        /// sets it back to false.
        /// </summary>
        private bool _StopCheck;

        public bool StopCheck
        {
            get => _StopCheck;
            private set
            {
                if (_StopCheck == value)
                {
                    return;
                }
                _StopCheck = value;
                OnPropertyChanged("StopCheck");
            }
        }

        public DriverInfoReceivePopupViewModel()
        {
        }

        /// <summary>
        /// Only ReceivedMessage in this class sets an item's ReceivedBool to true.
        /// </summary>
        public void InfoToReceive(string info, ReceivedInfoEnum infoType)
        {
            ReceivedInfo.Add(new ReceivedInfoModel() { Information = info, RecInfoType = infoType });
        }

        public async void CheckIfComplete()
        {
            // Starts true, so an empty list counts as complete and the popup is popped. Any item
            // that is not true sets it to false, and later items cannot set it back because only
            // false values are assigned.
            bool isComplete = true;

            foreach (ReceivedInfoModel recMod in ReceivedInfo)
            {
                if (recMod.ReceivedBool != true)
                {
                    isComplete = recMod.ReceivedBool;
                }
            }
            if (isComplete)
            {
                // Any exception from the pop is caught and ignored.
                try
                {
                    await PopupNavigation.Instance.PopAsync(true);
                }
                catch (Exception)
                { }
            }
        }

        public void ReceivedMessage(ReceivedInfoEnum recType)
        {

            // Every item of the matching type is marked, not just the first one; items of other
            // types are left untouched.
            for (int i = 0; i < ReceivedInfo.Count; i++)
            {
                ReceivedInfoModel recMod = ReceivedInfo[i];
                if (recMod.RecInfoType == recType)
                {
                    recMod.ReceivedBool = true;
                    recMod.TextColor = Color.Green;
                    recMod.ReceivedString = "Ok";
                }
            }
            // Completion is checked on each call, so the popup closes on the message that marks
            // the last outstanding item.
            CheckIfComplete();
            StopCheck = true;

        }


        public Command SkipCommand
        {
            get
            {
                return new Command(async () =>
                {
                            await PopupNavigation.Instance.PopAsync(true);
                        
                    
                });
            }
        }

    }
}
