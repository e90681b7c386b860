/*
 * Holds the bindable state of one item on a SkiaSharp whiteboard: labels, group numbers, colours,
 * position, icon, left and right touch points, the canvas it draws on, and a properties model
 * chosen by device type. Every property setter returns early when the new value equals the stored
 * one. Otherwise it raises PropertyChanged through the overridable OnPropertyChanged, so bindings
 * update only on real changes. Subclasses override OnPropertyChanged to react to particular
 * properties. propertiesTable builds its model from the current deviceType, so it reflects only a
 * deviceType set before the call.
 */
using SkiaSharp.Views.Forms;
using garteNex.Enums;
using garteNex.Models;
using garteNex.SkiaRendering;
using SkiaSharp;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace garteNex.UIObjects
{
    /// <summary>
    /// OnPropertyChanged is virtual and is called from every setter. A subclass override therefore
    /// sees each change, including changes made by this class's constructors.
    /// </summary>
    public class WhiteBoardBtn : INotifyPropertyChanged
    {
        bool _lblEnabled;
        public bool lblEnabled
        {
            get => _lblEnabled;
            set
            {
                // Equal values return before the field is written, so setting a property to its
                // current value raises no notification.
                if (_lblEnabled == value)
                    return;

                _lblEnabled = value;
                OnPropertyChanged();
            }
        }

        string _space;
        public string space
        {
            get => _space;
            set
            {
                // string.Equals treats two nulls as equal, so writing null over null is also a
                // no-op. The comparison is ordinal and case-sensitive.
                if (string.Equals(_space, value))
                    return;

                _space = value;
                OnPropertyChanged();
            }
        }

        string _noDesc;
        public string noDesc
        {
            get => _noDesc;
            set
            {
                if (string.Equals(_noDesc, value))
                    return;

                _noDesc = value;
                OnPropertyChanged();
            }
        }

        string _noDesc2;
        public string noDesc2
        {
            get => _noDesc2;
            set
            {
                if (string.Equals(_noDesc2, value))
                    return;

                _noDesc2 = value;
                OnPropertyChanged();
            }
        }

        string _noDesc3;
        public string noDesc3
        {
            get => _noDesc3;
            set
            {
                if (string.Equals(_noDesc3, value))
                    return;

                _noDesc3 = value;
                OnPropertyChanged();
            }
        }

        GroupMode _groupMode;
        public GroupMode groupMode
        {
            get => _groupMode;
            set
            {
                if (_groupMode == value)
                    return;

                _groupMode = value;
                OnPropertyChanged();
            }
        }

        PropertyModel _properties;
        public PropertyModel properties
        {
            get => _properties;
            set
            {
                // The static object.Equals checks for null and then calls the model's own Equals.
                // Two distinct instances count as equal only if the model type overrides Equals;
                // without that, assigning a new instance notifies.
                if (Equals(_properties, value))
                    return;

                _properties = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Defaults to black, paired with a starting opacity of 0.8 in confirmationOpacity.
        /// </summary>
        Color _confirmationClr = Color.Black;
        public Color confirmationClr
        {
            get => _confirmationClr;
            set
            {
                if (_confirmationClr == value)
                    return;
                _confirmationClr = value;


                OnPropertyChanged();
            }
        }


        double _confirmationOpacity = 0.8;
        public double confirmationOpacity
        {
            get => _confirmationOpacity;
            set
            {
                // Doubles are compared with ==, so any tiny difference, such as 0.8 against
                // 0.80000001, counts as a change and notifies. NaN never equals itself, so
                // assigning NaN notifies every time.
                if (_confirmationOpacity == value)
                    return;
                _confirmationOpacity = value;
                OnPropertyChanged();
            }
        }

        double _width;
        public double width
        {
            get => _width;
            set
            {
                if (_width == value)
                    return;
                _width = value;
                OnPropertyChanged();
            }
        }

        double _transX;
        public double transX
        {
            get => _transX;
            set
            {
                if (_transX == value)
                    return;

                _transX = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// groupNo starts as an empty string, while groupNo2 and groupNo3 start as null. The
        /// string.Equals check treats these as different, so setting groupNo2 to "" notifies.
        /// </summary>
        string _groupNo = "";
        public string groupNo
        {
            get => _groupNo;
            set
            {
                if (string.Equals(_groupNo, value))
                    return;

                _groupNo = value;
                OnPropertyChanged();
            }
        }

        string _groupNo2;
        public string groupNo2
        {
            get => _groupNo2;
            set
            {
                if (string.Equals(_groupNo2, value))
                    return;

                _groupNo2 = value;
                OnPropertyChanged();
            }
        }

        string _groupNo3;
        public string groupNo3
        {
            get => _groupNo3;
            set
            {
                if (string.Equals(_groupNo3, value))
                    return;

                _groupNo3 = value;
                OnPropertyChanged();
            }
        }

        bool _groupVis;
        public bool groupVis
        {
            get => _groupVis;
            set
            {
                if (_groupVis == value)
                    return;

                _groupVis = value;
                OnPropertyChanged();
            }
        }

        double _transY;
        public double transY
        {
            get => _transY;
            set
            {
                if (_transY == value)
                    return;

                _transY = value;
                OnPropertyChanged();
            }
        }

        string _deviceTitle;
        public string deviceTitle
        {
            get => _deviceTitle;
            set
            {
                if (string.Equals(_deviceTitle, value))
                    return;

                _deviceTitle = value;
                OnPropertyChanged();
            }
        }

        Color _btnBkColour;
        public Color btnBkColour
        {
            get => _btnBkColour;
            set
            {
                if (_btnBkColour == value)
                    return;

                _btnBkColour = value;
                OnPropertyChanged();
            }
        }

        DeviceType _deviceType;
        public DeviceType deviceType
        {
            get => _deviceType;
            set
            {
                if (_deviceType == value)
                    return;

                _deviceType = value;
                OnPropertyChanged();
            }
        }



        double _newY;
        public double newY
        {
            get => _newY;
            set
            {
                if (_newY == value)
                    return;

                _newY = value;

                OnPropertyChanged();
            }
        }

        double _newX;
        public double newX
        {
            get => _newX;
            set
            {
                if (_newX == value)
                    return;

                _newX = value;

                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Starts at DropDownType.Empty, and each subclass constructor replaces it with its own
        /// kind.
        /// </summary>
        DropDownType _type = DropDownType.Empty;
        public DropDownType type
        {
            get => _type;
            set
            {
                if (_type == value)
                    return;

                _type = value;
                OnPropertyChanged();
            }
        }


        ImageSource _sourceType;
        public ImageSource sourceType
        {
            get => _sourceType;
            set
            {
                if (Equals(_sourceType, value))
                    return;

                _sourceType = value;
                OnPropertyChanged();
            }
        }

        TouchPoint _touchPointLeft;
        public TouchPoint touchPointLeft
        {
            get => _touchPointLeft;
            set
            {
                // TouchPoint is compared with object.Equals, so replacing a point with another
                // instance notifies unless TouchPoint defines value equality. Changing a point's
                // Center in place raises nothing here, which is why the subclasses call
                // InvalidateSurface themselves after moving a point.
                if (Equals(_touchPointLeft, value))
                    return;

                _touchPointLeft = value;

                OnPropertyChanged();
            }
        }

        TouchPoint _touchPointRight;
        public TouchPoint touchPointRight
        {
            get => _touchPointRight;
            set
            {
                if (Equals(_touchPointRight, value))
                    return;

                _touchPointRight = value;

                OnPropertyChanged();
            }
        }

        SKCanvasView _canvasView;
        public SKCanvasView canvasView
        {
            get => _canvasView;
            // The setter is internal, so only code in this assembly, such as the subclass
            // constructors, can attach a canvas.
            internal set
            {
                if (Equals(_canvasView, value))
                    return;

                _canvasView = value;

                OnPropertyChanged();
            }
        }



        double _touchPointX;
        /// <summary>
        /// touchPointX and touchPointY are the anchor the subclasses use to place their touch
        /// points. The subclasses react only to touchPointY, so X must be set before Y for a new
        /// position to take effect.
        /// </summary>
        public double touchPointX
        {
            get => _touchPointX;
            set
            {
                if (_touchPointX == value)
                    return;

                _touchPointX = value;

                OnPropertyChanged();
            }
        }



        double _touchPointY;
        public double touchPointY
        {
            get => _touchPointY;
            set
            {
                if (_touchPointY == value)
                    return;

                _touchPointY = value;

                OnPropertyChanged();
            }
        }



        /// <summary>
        /// Leaves canvasView null. The subclass constructors here use this constructor and assign
        /// canvasView themselves.
        /// </summary>
        public WhiteBoardBtn()
        {
        }

        /// <summary>
        /// Assigns through the property setter, so the virtual OnPropertyChanged already fires from
        /// inside the constructor.
        /// </summary>
        public WhiteBoardBtn(SKCanvasView canvasView) => this.canvasView = canvasView;

        /// <summary>
        /// Replaces properties with a fresh model for the current deviceType, discarding any
        /// previous model and its values. A deviceType value not matched by any case leaves
        /// properties unchanged.
        /// </summary>
        public virtual void propertiesTable()
        {

            switch (deviceType)
            {
                case DeviceType.dlh:
                    properties = new DayLightPropertiesModel();
                    break;
                case DeviceType.absence:
                    properties = new AbsencePropertiesModel();
                    break;
                case DeviceType.presence:
                    properties = new PresencePropertiesModel();
                    break;

                case DeviceType.wallSwitch:
                    properties = new WSwitchPropertiesModel();
                    break;

                case DeviceType.rtcPolicy:
                    properties = new RTCPropertiesModel();
                    break;

                case DeviceType.occupancy:
                    properties = new OCCPropertiesModel();
                    break;

                case DeviceType.switchType:
                    properties = new MPDPropertiesModel();
                    break;

                case DeviceType.singleColour:
                    properties = new SLightPropertiesModel();
                    break;

                case DeviceType.cctColour:
                    properties = new CctPropertiesModel();
                    break;

                case DeviceType.rgbLight:
                    properties = new RGBLightPropertiesModel();
                    break;

                case DeviceType.cctDynamic:
                    properties = new DCCTPropertiesModel();
                    break;

                case DeviceType.rgbCycle:
                    properties = new CycleRGBPropertiesModel();
                    break;
            }
        }


        /// <summary>
        /// Each subclass here declares its own PropertyChanged with new and raises that event from
        /// its override. Subscribers attached to this event through a WhiteBoardBtn-typed reference
        /// therefore receive nothing from those subclasses.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in propertyName with the calling property's name, so setters can
        /// call this with no argument. With no handlers attached, the call does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
