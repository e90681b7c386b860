/*
 * Backs a popup where the user picks the output channels for one light: one channel for a
 * single-colour device, two for CCT and three for RGB. Each tap runs Select_Command, which fills,
 * clears or resets the CurrentBtn slots in order and colours the tapped ChannelDescr to show its
 * slot, but leaves the light's channels unchanged. Set_Command then writes a complete selection
 * into the light's Channel and groupNo members, updates channel usage in the StaticInformation
 * singleton through SetAvailable and SetChInUse, and closes the popup. The light given to the
 * constructor is edited in place.
 */
using System;

using Xamarin.Forms;
using System.Collections.ObjectModel;

using garteNex.Models;
using garteNex.Enums;

using Rg.Plugins.Popup.Services;
using garteNex.Managers;
using garteNex.UIObjects;

namespace garteNex.ViewModels
{
    /// <summary>
    /// The three CurrentBtn slots hold the chosen channels in slot order. Select_Command fills slot
    /// 2 only while slot 1 is set, and slot 3 only while slots 1 and 2 are set, but deselecting
    /// slot 1 can leave slot 2 filled on its own.
    /// </summary>
    public class ChannelSelectPopupViewModel : BaseViewModel
    {
        private ChannelDescr _CurrentBtn1;
        /// <summary>
        /// An equal value returns early with no notification. Otherwise the setter also raises a
        /// change for Select_Command, whose getter builds a new Command on every read, so bound
        /// views fetch a fresh command after each slot change; the other setters follow the same
        /// pattern.
        /// </summary>
        public ChannelDescr CurrentBtn1
        {
            get => _CurrentBtn1;
            set
            {
                if (Equals(_CurrentBtn1, value))
                {
                    return;
                }
                _CurrentBtn1 = value;
                OnPropertyChanged("Select_Command");
                OnPropertyChanged("CurrentBtn1");
            }
        }

        private ChannelDescr _CurrentBtn2;
        public ChannelDescr CurrentBtn2
        {
            get => _CurrentBtn2;
            set
            {
                if (Equals(_CurrentBtn2, value))
                {
                    return;
                }
                _CurrentBtn2 = value;
                OnPropertyChanged("Select_Command");
                OnPropertyChanged("CurrentBtn2");
            }
        }
        private ChannelDescr _CurrentBtn3;
        public ChannelDescr CurrentBtn3
        {
            get => _CurrentBtn3;
            set
            {
                if (Equals(_CurrentBtn3, value))
                {
                    return;
                }
                _CurrentBtn3 = value;
                OnPropertyChanged("Select_Command");
                OnPropertyChanged("CurrentBtn3");
            }
        }
        /// <summary>
        /// The light being configured. Light is a reference type, since Set_Command assigns to its
        /// members through this property, so those writes change the caller's object.
        /// </summary>
        private WhiteBoardOutput _Light;
        public WhiteBoardOutput Light
        {
            get => _Light;
            set
            {
                if (Equals(_Light, value))
                {
                    return;
                }
                _Light = value;
                OnPropertyChanged("Select_Command");
                OnPropertyChanged("Light");
            }
        }

        /// <summary>
        /// Starts as an empty collection so it is not null before the constructor assigns the list
        /// taken from StaticInformation.
        /// </summary>
        private ObservableCollection<ChannelDescr> _ChannelsToSelect = new ObservableCollection<ChannelDescr>();
        public ObservableCollection<ChannelDescr> ChannelsToSelect
        {
            get => _ChannelsToSelect;
            set
            {
                if (Equals(_ChannelsToSelect, value))
                {
                    return;
                }
                _ChannelsToSelect = value;
                OnPropertyChanged("ChannelsToSelect");
            }
        }
        /// <summary>
        /// No slot is pre-filled, so the popup opens with nothing selected even when the light
        /// already has channels.
        /// </summary>
        public ChannelSelectPopupViewModel(WhiteBoardOutput light)
        {
            Light = light;
            ChannelsToSelect = StaticInformation.GetInstance().LightOutputs;
        }

        public Command Select_Command
        {
            get
            {
                return new Command((sender) =>
                {
                    // The command parameter is the tapped channel; taps on a channel whose Status
                    // is InUse do nothing at all.
                    ChannelDescr clickedChen = sender as ChannelDescr;

                    if (clickedChen.Status != ChannelStatus.InUse)
                    {
                        switch (Light.deviceType)
                        {
                            // Single-colour uses one slot. The previous choice is cleared and the
                            // tapped channel takes its place, highlighted white. Tapping the
                            // current choice again clears and then reselects the same object, so
                            // it stays selected.
                            case DeviceType.singleColour:
                                // Each handled tap first calls SetAvailable on the light's current
                                // channel or channels in StaticInformation, before any slot
                                // changes.
                                StaticInformation.GetInstance().SetAvailable(Light.Channel1);
                                if (CurrentBtn1 != null)
                                {
                                    CurrentBtn1.Status = ChannelStatus.NotSelected;
                                    CurrentBtn1.BackgroundClr = Color.Transparent;
                                }
                                clickedChen.Status = ChannelStatus.Selected;
                                CurrentBtn1 = clickedChen;
                                CurrentBtn1.BackgroundClr = Color.White;
                                break;
                            // CCT uses two slots, orange then light blue. Example: tap 3 fills
                            // slot 1, then tap 5 fills slot 2. After that, tapping 3 clears only
                            // slot 1, while any other tap, including 5, falls to the last branch
                            // and clears both slots.
                            case DeviceType.cctColour:
                                StaticInformation.GetInstance().SetAvailable(Light.Channel1);
                                StaticInformation.GetInstance().SetAvailable(Light.Channel2);
                                if (CurrentBtn1 == null)
                                {
                                    clickedChen.Status = ChannelStatus.Selected;
                                    CurrentBtn1 = clickedChen;
                                    CurrentBtn1.BackgroundClr = Color.Orange;
                                    // A channel may sit in only one slot. If slot 1 was cleared
                                    // while slot 2 kept channel 5, tapping 5 moves it to slot 1
                                    // and empties slot 2. Its Status stays Selected because it is
                                    // the same channel.
                                    if (CurrentBtn2 != null && CurrentBtn2.ChannelNo == clickedChen.ChannelNo)
                                    {
                                        CurrentBtn2 = null;
                                    }
                                }
                                else
                                {
                                    // Tapping slot 1's own channel deselects just slot 1; slot 2
                                    // keeps its channel.
                                    if (CurrentBtn1.ChannelNo == clickedChen.ChannelNo)
                                    {
                                        CurrentBtn1.Status = ChannelStatus.NotSelected;
                                        CurrentBtn1.BackgroundClr = Color.Transparent;
                                        CurrentBtn1 = null;
                                    }
                                    else if (CurrentBtn2 == null && CurrentBtn1.ChannelNo != clickedChen.ChannelNo)
                                    {
                                        clickedChen.Status = ChannelStatus.Selected;
                                        CurrentBtn2 = clickedChen;
                                        clickedChen.Status = ChannelStatus.Selected;
                                        CurrentBtn2.BackgroundClr = Color.LightBlue;
                                        CurrentBtn1.BackgroundClr = Color.Orange;
                                    }
                                    else
                                    {
                                        // Slot 2 is already filled here, so the selection is
                                        // reset: both slots are cleared and the tapped channel is
                                        // not selected.
                                        CurrentBtn1.Status = ChannelStatus.NotSelected;
                                        CurrentBtn1.BackgroundClr = Color.Transparent;
                                        CurrentBtn1 = null;
                                        if (CurrentBtn2 != null)
                                        {
                                            CurrentBtn2.Status = ChannelStatus.NotSelected;
                                            CurrentBtn2.BackgroundClr = Color.Transparent;
                                            CurrentBtn2 = null;
                                        }

                                    }
                                }
                                break;
                            // RGB uses three slots, highlighted red, green and blue, which fill in
                            // that order by the same pattern as CCT.
                            case DeviceType.rgbLight:
                                StaticInformation.GetInstance().SetAvailable(Light.Channel1);
                                StaticInformation.GetInstance().SetAvailable(Light.Channel2);
                                StaticInformation.GetInstance().SetAvailable(Light.Channel3);
                                if (CurrentBtn1 == null)
                                {
                                    clickedChen.Status = ChannelStatus.Selected;
                                    CurrentBtn1 = clickedChen;
                                    CurrentBtn1.BackgroundClr = Color.Red;
                                    // As in the CCT case, a channel that moves into slot 1 is
                                    // removed from slot 2 or slot 3 so it holds just one slot.
                                    if (CurrentBtn2 != null && CurrentBtn2.ChannelNo == clickedChen.ChannelNo)
                                    {
                                        CurrentBtn2 = null;
                                    }
                                    if (CurrentBtn3 != null && CurrentBtn3.ChannelNo == clickedChen.ChannelNo)
                                    {
                                        CurrentBtn3 = null;
                                    }
                                }
                                else
                                {
                                    // Tapping a filled slot's own channel deselects only that
                                    // slot. The checks run slot 1, then slot 2, then slot 3.
                                    if (CurrentBtn1.ChannelNo == clickedChen.ChannelNo)
                                    {
                                        CurrentBtn1.Status = ChannelStatus.NotSelected;
                                        CurrentBtn1.BackgroundClr = Color.Transparent;
                                        CurrentBtn1 = null;
                                    }
                                    else if (CurrentBtn2 == null && CurrentBtn1.ChannelNo != clickedChen.ChannelNo)
                                    {
                                        clickedChen.Status = ChannelStatus.Selected;
                                        CurrentBtn2 = clickedChen;
                                        CurrentBtn2.BackgroundClr = Color.Green;
                                        if (CurrentBtn1 != null && CurrentBtn1.ChannelNo == clickedChen.ChannelNo)
                                        {
                                            CurrentBtn1 = null;
                                        }
                                        if (CurrentBtn3 != null && CurrentBtn3.ChannelNo == clickedChen.ChannelNo)
                                        {
                                            CurrentBtn3 = null;
                                        }
                                    }

                                    else
                                    {
                                        // Reached only with slots 1 and 2 both filled and the tap
                                        // differing from slot 1.
                                        if (CurrentBtn2.ChannelNo == clickedChen.ChannelNo)
                                        {
                                            CurrentBtn2.Status = ChannelStatus.NotSelected;
                                            CurrentBtn2.BackgroundClr = Color.Transparent;
                                            CurrentBtn2 = null;

                                        }
                                        else if (CurrentBtn3 == null && CurrentBtn1.ChannelNo != clickedChen.ChannelNo && CurrentBtn2.ChannelNo != clickedChen.ChannelNo)
                                        {
                                            // Reached only when slot 3 is empty and the tap
                                            // differs from both slot 1 and slot 2.
                                            clickedChen.Status = ChannelStatus.Selected;
                                            CurrentBtn3 = clickedChen;
                                            CurrentBtn3.BackgroundClr = Color.Blue;
                                            if (CurrentBtn1 != null && CurrentBtn1.ChannelNo == clickedChen.ChannelNo)
                                            {
                                                CurrentBtn1 = null;
                                            }
                                            if (CurrentBtn2 != null && CurrentBtn2.ChannelNo == clickedChen.ChannelNo)
                                            {
                                                CurrentBtn2 = null;
                                            }
                                        }
                                        else
                                        {
                                            // Slot 3 is always filled here, because every case
                                            // with it empty and the tap differing from slots 1 and
                                            // 2 went to the previous branch.
                                            if (CurrentBtn3.ChannelNo == clickedChen.ChannelNo)
                                            {
                                                CurrentBtn3.Status = ChannelStatus.NotSelected;
                                                CurrentBtn3.BackgroundClr = Color.Transparent;
                                                CurrentBtn3 = null;
                                            }
                                            else
                                            {
                                                // A tap on a fourth channel while all three slots
                                                // are full clears every slot and selects nothing.
                                                if (CurrentBtn1 != null)
                                                {
                                                    CurrentBtn1.Status = ChannelStatus.NotSelected;
                                                    CurrentBtn1.BackgroundClr = Color.Transparent;
                                                    CurrentBtn1 = null;
                                                }
                                                if (CurrentBtn2 != null)
                                                {
                                                    CurrentBtn2.Status = ChannelStatus.NotSelected;
                                                    CurrentBtn2.BackgroundClr = Color.Transparent;
                                                    CurrentBtn2 = null;
                                                }
                                                if (CurrentBtn3 != null)
                                                {
                                                    CurrentBtn3.Status = ChannelStatus.NotSelected;
                                                    CurrentBtn3.BackgroundClr = Color.Transparent;
                                                    CurrentBtn3 = null;
                                                }
                                            }



                                        }
                                    }
                                }
                                break;

                        }

                    }
                    return;
                });
            }
        }

        /// <summary>
        /// Writes the selection into the light only when every slot its device type needs is
        /// filled. Otherwise the light's channel numbers stay as they were. The popup closes
        /// afterwards in every case.
        /// </summary>
        public Command Set_Command
        {
            get
            {
                return new Command(async () =>
                {
                    switch (Light.deviceType)
                    {
                        case DeviceType.singleColour:
                            if (CurrentBtn1 != null)
                            {
                                // The old channel is released before the new one is marked in use,
                                // so choosing the light's existing channel again still leaves it
                                // marked in use.
                                StaticInformation.GetInstance().SetAvailable(Light.Channel1);
                                // groupNo holds the channel number as text, so channel 4 gives
                                // "4".
                                Light.groupNo = CurrentBtn1.ChannelNo.ToString();
                                Light.Channel1 = CurrentBtn1.ChannelNo;
                                StaticInformation.GetInstance().SetChInUse(CurrentBtn1.ChannelNo);
                            }
                            break;
                        case DeviceType.cctColour:
                            // Example: a CCT light on channels 1 and 2 with slots holding 4 and 6
                            // ends with Channel1 4, groupNo "4", Channel2 6 and groupNo2 "6".
                            // Channels 1 and 2 are released and 4 and 6 are marked in use.
                            if (CurrentBtn1 != null && CurrentBtn2 != null)
                            {
                                StaticInformation.GetInstance().SetAvailable(Light.Channel1);
                                StaticInformation.GetInstance().SetAvailable(Light.Channel2);

                                Light.groupNo = CurrentBtn1.ChannelNo.ToString();
                                Light.Channel1 = CurrentBtn1.ChannelNo;
                                Light.groupNo2 = CurrentBtn2.ChannelNo.ToString();
                                Light.Channel2 = CurrentBtn2.ChannelNo;

                                StaticInformation.GetInstance().SetChInUse(CurrentBtn1.ChannelNo);
                                StaticInformation.GetInstance().SetChInUse(CurrentBtn2.ChannelNo);
                            }
                            else
                            {
                                // With an incomplete selection the light keeps its channels, and
                                // they are marked in use again after the SetAvailable calls that
                                // Select_Command made on each tap.
                                StaticInformation.GetInstance().SetChInUse(Light.Channel1);
                                StaticInformation.GetInstance().SetChInUse(Light.Channel2);
                            }
                            break;
                        case DeviceType.rgbLight:
                            if (CurrentBtn1 != null && CurrentBtn2 != null && CurrentBtn3 != null)
                            {
                                StaticInformation.GetInstance().SetAvailable(Light.Channel1);
                                StaticInformation.GetInstance().SetAvailable(Light.Channel2);
                                StaticInformation.GetInstance().SetAvailable(Light.Channel3);

                                Light.groupNo = CurrentBtn1.ChannelNo.ToString();
                                Light.Channel1 = CurrentBtn1.ChannelNo;
                                Light.groupNo2 = CurrentBtn2.ChannelNo.ToString();
                                Light.Channel2 = CurrentBtn2.ChannelNo;
                                Light.groupNo3 = CurrentBtn3.ChannelNo.ToString();
                                Light.Channel3 = CurrentBtn3.ChannelNo;

                                StaticInformation.GetInstance().SetChInUse(CurrentBtn1.ChannelNo);
                                StaticInformation.GetInstance().SetChInUse(CurrentBtn2.ChannelNo);
                                StaticInformation.GetInstance().SetChInUse(CurrentBtn3.ChannelNo);
                            }
                            else
                            {
                                // This is the same restoring step for the three RGB channels when
                                // a slot is still empty.
                                StaticInformation.GetInstance().SetChInUse(Light.Channel1);
                                StaticInformation.GetInstance().SetChInUse(Light.Channel2);
                                StaticInformation.GetInstance().SetChInUse(Light.Channel3);
                            }
                            break;
                    }
                    // Closes the popup with animation, including when nothing was written to the
                    // light.
                    await PopupNavigation.Instance.PopAsync(true);
                });

            }

        }



    }
}
