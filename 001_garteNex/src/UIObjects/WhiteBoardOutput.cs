/*
 * Configures a whiteboard item of the output kind with three channel numbers and a left-hand touch
 * point. Its OnPropertyChanged override moves the left point when touchPointY changes and raises
 * NewChannel when Channel1 changes. On a deviceType change it fills in starting group numbers and
 * labels for the single-colour, CCT and RGB light types. Channel2 and Channel3 notify bindings but
 * raise no NewChannel.
 */
using System;
using garteNex.Enums;
using garteNex.SkiaRendering;
using Xamarin.Forms;
using System.ComponentModel;
using garteNex.Events;
using System.Runtime.CompilerServices;

namespace garteNex.UIObjects
{
    public class WhiteBoardOutput : WhiteBoardBtn, INotifyPropertyChanged
    {
        public event EventHandler<NewChannelEventArgs> NewChannel;


        int _channel1;
        public int Channel1
        {
            get => _channel1;
            set
            {
                if (_channel1 == value)
                    return;

                _channel1 = value;
                OnPropertyChanged();
            }
        }


        int _channel2;
        public int Channel2
        {
            get => _channel2;
            set
            {
                if (_channel2 == value)
                    return;

                _channel2 = value;
                OnPropertyChanged();
            }
        }


        int _channel3;
        public int Channel3
        {
            get => _channel3;
            set
            {
                if (_channel3 == value)
                    return;

                _channel3 = value;
                OnPropertyChanged();
            }
        }

        public WhiteBoardOutput(SkiaSharp.Views.Forms.SKCanvasView canvasView)
        {

            this.canvasView = canvasView;
            btnBkColour = Color.FromHex("#d4a86b");
            type = DropDownType.output;
            sourceType = new FontImageSource
            {
                Color = Color.White,
                Glyph = "\uF0EB",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
            groupVis = true;
            noDesc = "Ch";
            // transX and transY are still 0 here, so the point starts at (0, 0) until touchPointY
            // is set.
            touchPointLeft = new TouchPoint((float)transX, (float)transY);
        }

        public new event PropertyChangedEventHandler PropertyChanged;
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            if (propertyName == nameof(touchPointY))
            {
                if (touchPointLeft != null)
                {
                    touchPointLeft.Center = new SkiaSharp.SKPoint((float)touchPointX - 3, (float)touchPointY + 25);
                    canvasView.InvalidateSurface();
                }
            }

            if (propertyName == nameof(Channel1))
            {
                // NewChannel carries only Channel1's new value. It fires after the setter's
                // equality check, so setting the same channel again raises nothing.
                NewChannel?.Invoke(this, new NewChannelEventArgs(Channel1));

            }

            if (propertyName == nameof(deviceType))
            {
                // Each assignment below goes back through this override. None of them sets
                // deviceType, touchPointY or Channel1, so no further branch runs.
                if (deviceType == DeviceType.singleColour)
                {
                    groupNo = "0";
                }
                else if (deviceType == DeviceType.cctColour)
                {
                    groupNo = "0";
                    // For CCT, space becomes a newline and the labels become "W" and "C",
                    // replacing the constructor's "Ch", with a second group number of "0".
                    space = "\n";
                    noDesc = "W";
                    noDesc2 = "C";
                    groupNo2 = "0";
                }
                else if (deviceType == DeviceType.rgbLight)
                {
                    groupNo = "0";
                    groupNo2 = "0";
                    groupNo3 = "0";
                }
            }
        }
    }
}
