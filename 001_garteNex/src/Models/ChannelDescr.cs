/*
 * Describes one channel for data binding. Each setter raises a change notification only when the
 * new value differs from the stored one. Available and Selected move the channel between its two
 * states and set a background colour. Selected picks that colour from the device type and the
 * channel number.
 */
using garteNex.Converters;
using garteNex.Enums;
using garteNex.ViewModels;
using Xamarin.Forms;

namespace garteNex.Models
{
    public class ChannelDescr : BaseViewModel
    {
        ChannelStatus status;
        int chNo;
        /// <summary>
        /// Starts transparent, which matches the state that Available restores.
        /// </summary>
        Color backgroundClr = Color.Transparent;

        public ChannelStatus Status
        {
            get => status;
            set
            {
                // Returning early on an equal value stops bound views from refreshing when nothing
                // changed; the other two setters follow the same rule.
                if (status == value)
                    return;
                status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public int ChannelNo
        {
            get => chNo;
            set
            {
                if (chNo == value)
                    return;
                chNo = value;
                OnPropertyChanged(nameof(ChannelNo));
            }
        }

        public Color BackgroundClr
        {
            get => backgroundClr;
            set
            {
                if (backgroundClr == value)
                    return;
                backgroundClr = value;
                OnPropertyChanged(nameof(BackgroundClr));
            }
        }

        /// <summary>
        /// Returns the channel to NotSelected with a transparent background.
        /// </summary>
        internal void Available(int channel)
        {
            Status = ChannelStatus.NotSelected;
            BackgroundClr = Color.Transparent;
        }

        /// <summary>
        /// Marks the channel selected, then picks its colour. Single-colour devices always get
        /// white. For CCT, channel 1 is orange and channel 2 is light blue. For RGB, channels 1, 2
        /// and 3 are red, green and blue. Any other channel number or device type leaves the
        /// earlier colour in place: a CCT channel 3 keeps whatever background it already had.
        /// </summary>
        internal void Selected(DeviceType type, int ChNo)
        {
            Status = ChannelStatus.Selected;
            
            switch (type)
            {
                case DeviceType.singleColour:
                    BackgroundClr = Color.White;
                    break;

                case DeviceType.cctColour:
                    switch (ChNo)
                    {
                        case 1:
                            BackgroundClr = Color.Orange;
                            break;
                        case 2:
                            BackgroundClr = Color.LightBlue;
                            break;
                    }
                    break;

                case DeviceType.rgbLight:
                    switch (ChNo)
                    {
                        case 1:
                            BackgroundClr = Color.Red;
                            break;
                        case 2:
                            BackgroundClr = Color.Green;
                            break;
                        case 3:
                            BackgroundClr = Color.Blue;
                            break;
                    }
                    break;
            }
        }
    }
}
