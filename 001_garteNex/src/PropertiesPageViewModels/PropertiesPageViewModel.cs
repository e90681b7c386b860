using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using garteNex.Converters;
using garteNex.Enums;
using garteNex.Events;
using garteNex.Managers;
using garteNex.Models;
using garteNex.PropertiesViews;
using garteNex.Sockets;
using garteNex.UIObjects;
using garteNex.ViewModels;
using garteNex.Views;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace garteNex.PropertiesPageViewModels
{
    public class PropertiesPageViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The white board device type.
        /// </summary>
        private DeviceType whiteBoardDeviceType;

        /// <summary>
        /// The art net manager.
        /// </summary>
        private ArtNetManager artNetManager;

        /// <summary>
        /// The connected white board buttons.
        /// </summary>
        private ObservableCollection<ConnectedWhiteboardBtns> connectedBtns;

        /// <summary>
        /// The RGB intensity.
        /// </summary>
        private int rgbIntensity;

        /// <summary>
        /// The r level.
        /// </summary>
        private int rLevel;

        /// <summary>
        /// The g level.
        /// </summary>
        private int gLevel;

        /// <summary>
        /// The b level.
        /// </summary>
        private int bLevel;

        /// <summary>
        /// The length of the dmx address.
        /// </summary>
        private int dmxAddressLength;

        /// <summary>
        /// The hour.
        /// </summary>
        private int hour;

        /// <summary>
        /// The minutes.
        /// </summary>
        private int minutes;

        /// <summary>
        /// The seconds.
        /// </summary>
        private int seconds;

        /// <summary>
        /// The reset hour.
        /// </summary>
        private int resetHour;

        /// <summary>
        /// The reset minutes.
        /// </summary>
        private int resetMinutes;

        /// <summary>
        /// The reset seconds.
        /// </summary>
        private int resetSeconds;

        /// <summary>
        /// The identify switch.
        /// </summary>
        private bool identifySwitch;

        /// <summary>
        /// The day selected.
        /// </summary>
        private int daySelected;

        /// <summary>
        /// The white board button.
        /// </summary>
        private WhiteBoardBtn whiteBoardButton;

        /// <summary>
        /// The constant value type.
        /// </summary>
        private string constantValueType;

        /// <summary>
        /// The type name extension.
        /// </summary>
        private string typeNameExtension;

        /// <summary>
        /// The constant m name.
        /// </summary>
        private string constantMName;

        /// <summary>
        /// The channel list.
        /// </summary>
        private ObservableCollection<int> channelNumbers;

        /// <summary>
        /// The border color.
        /// </summary>
        private Color borderColor;

        /// <summary>
        /// The MPD dev.
        /// </summary>
        private ObservableCollection<MPDDev> mpdDevices;

        /// <summary>
        /// The type of the white board button.
        /// </summary>
        private string whiteBoardButtonType;

        /// <summary>
        /// The group.
        /// </summary>
        private int groupNumber;

        /// <summary>
        /// The type of the white board.
        /// </summary>
        private string whiteBoardTypeName;

        /// <summary>
        /// The identify OCC.
        /// </summary>
        private bool identifyOcc;

        /// <summary>
        /// The number of cct lights.
        /// </summary>
        private int cctLightCount;

        /// <summary>
        /// The w temp.
        /// </summary>
        private int warmTemperature;

        /// <summary>
        /// The c temp.
        /// </summary>
        private int coldTemperature;

        /// <summary>
        /// The sel temp.
        /// </summary>
        private int selectedTemperature;

        /// <summary>
        /// The CCT intensity.
        /// </summary>
        private int cctIntensity;

        /// <summary>
        /// The channel no list.
        /// </summary>
        private ObservableCollection<int> cctChannelNumbers;

        /// <summary>
        /// The date time.
        /// </summary>
        private DateTime dateTime;

        /// <summary>
        /// The testing clock.
        /// </summary>
        private TimeSpan testingClockTime;

        /// <summary>
        /// The driver clock.
        /// </summary>
        private TimeSpan _driverClock;

        /// <summary>
        /// The d cc ts.
        /// </summary>
        private ObservableCollection<DCCTConfiguration> dynamicCctConfigurations;

        /// <summary>
        /// The maximum temperature.
        /// </summary>
        private int maxTemperature;

        /// <summary>
        /// The minimum temperature.
        /// </summary>
        private int minTemperature;

        /// <summary>
        /// The value of the costant.
        /// </summary>
        private string _CostantValue;

        /// <summary>
        /// The w cct selected item.
        /// </summary>
        private int warmCctSelectedItem;

        /// <summary>
        /// The c cct selected item.
        /// </summary>
        private int coldCctSelectedItem;

        /// <summary>
        /// The target level.
        /// </summary>
        private int absenceTargetLevel;

        /// <summary>
        /// The base line level.
        /// </summary>
        private int absenceBaselineLevel;

        /// <summary>
        /// The trans time.
        /// </summary>
        private int absenceTransTime;

        /// <summary>
        /// The dim time.
        /// </summary>
        private int absenceDimTime;

        /// <summary>
        /// The dim level.
        /// </summary>
        private int absenceDimLevel;

        /// <summary>
        /// The base time.
        /// </summary>
        private int absenceBaseTime;

        /// <summary>
        /// The channel no.
        /// </summary>
        private int ambientChannelNo;

        /// <summary>
        /// The target lux l.
        /// </summary>
        private int targetLuxLow;

        /// <summary>
        /// The target lux h.
        /// </summary>
        private int targetLuxHigh;

        /// <summary>
        /// The dim up.
        /// </summary>
        private int daylightDimUp;

        /// <summary>
        /// The dim down.
        /// </summary>
        private int daylightDimDown;

        /// <summary>
        /// The treshold.
        /// </summary>
        private int daylightThreshold;

        /// <summary>
        /// The OCC enable.
        /// </summary>
        private bool occEnable;

        /// <summary>
        /// The OCC channel no.
        /// </summary>
        private int occChannelNo;

        /// <summary>
        /// The flash identified.
        /// </summary>
        private bool flashIdentified;

        /// <summary>
        /// The number of OCC.
        /// </summary>
        private int occCount;

        /// <summary>
        /// The presence target level.
        /// </summary>
        private int presenceTargetLevel;

        /// <summary>
        /// The presence baseline level.
        /// </summary>
        private int presenceBaselineLevel;

        /// <summary>
        /// The presence trans time.
        /// </summary>
        private int presenceTransTime;

        /// <summary>
        /// The presence dim time.
        /// </summary>
        private int presenceDimTime;

        /// <summary>
        /// The presence dim level.
        /// </summary>
        private int presenceDimLevel;

        /// <summary>
        /// The presence base time.
        /// </summary>
        private int presenceBaseTime;

        /// <summary>
        /// The switch count.
        /// </summary>
        private ObservableCollection<int> switchCount;

        /// <summary>
        /// The upper level.
        /// </summary>
        private int switchP1UpperLevel;

        /// <summary>
        /// The lower level.
        /// </summary>
        private int switchP1LowerLevel;

        /// <summary>
        /// The trans time.
        /// </summary>
        private int switchP1TransTime;

        /// <summary>
        /// The target level.
        /// </summary>
        private int switchP1TargetLevel;

        /// <summary>
        /// The base line level.
        /// </summary>
        private int switchP1BaselineLevel;

        /// <summary>
        /// The trans time.
        /// </summary>
        private int switchP1TransTime2;

        /// <summary>
        /// The dim time.
        /// </summary>
        private int switchP1DimTime;

        /// <summary>
        /// The dim level.
        /// </summary>
        private int switchP1DimLevel;

        /// <summary>
        /// The base time.
        /// </summary>
        private int switchP1BaseTime;

        /// <summary>
        /// The first socket target level.
        /// </summary>
        private int switchP2TargetLevel;

        /// <summary>
        /// The second socket target level.
        /// </summary>
        private int switchP2TargetLevel2;

        /// <summary>
        /// The third socket target level.
        /// </summary>
        private int switchP2TargetLevel3;

        /// <summary>
        /// The four socket target level.
        /// </summary>
        private int switchP2TargetLevel4;

        /// <summary>
        /// The five socket target level.
        /// </summary>
        private int switchP2TargetLevel5;

        /// <summary>
        /// The six socket target level.
        /// </summary>
        private int switchP2TargetLevel6;

        /// <summary>
        /// The seven socket target level.
        /// </summary>
        private int switchP2TargetLevel7;

        /// <summary>
        /// The eight socket target level.
        /// </summary>
        private int switchP2TargetLevel8;

        /// <summary>
        /// The socket target level .
        /// </summary>
        private int switchP2TargetLv2;

        /// <summary>
        /// The socket trans time.
        /// </summary>
        private int switchP2TransTime;

        /// <summary>
        /// The socket target level two.
        /// </summary>
        private int switchP2OverrideTarget;

        /// <summary>
        /// The socket trans time two.
        /// </summary>
        private int switchP2TransTime2;

        /// <summary>
        /// The socket over time.
        /// </summary>
        private int switchP2OverrideTime;

        /// <summary>
        /// The socket upper level.
        /// </summary>
        private int switchP2UpperLevel;

        /// <summary>
        /// The socket step size.
        /// </summary>
        private int switchP2StepSize;

        /// <summary>
        /// The socket trans time three.
        /// </summary>
        private int switchP2TransTime3;

        /// <summary>
        /// The socket baseline level.
        /// </summary>
        private int switchP2BaselineLevel;

        /// <summary>
        /// The size of the socket step 1.
        /// </summary>
        private int switchP2StepSize1;

        /// <summary>
        /// The socket trans time four.
        /// </summary>
        private int switchP2TransTime4;

        /// <summary>
        /// The red channel number.
        /// </summary>
        private int redChannel;

        /// <summary>
        /// The green channel number.
        /// </summary>
        private int greenChannel;

        /// <summary>
        /// The blue channel number.
        /// </summary>
        private int blueChannel;

        /// <summary>
        /// The on time hour.
        /// </summary>
        private int onTimeHour;

        /// <summary>
        /// The on time minute.
        /// </summary>
        private int onTimeMinute;

        /// <summary>
        /// The on time second.
        /// </summary>
        private int onTimeSecond;

        /// <summary>
        /// The off time hour.
        /// </summary>
        private int offTimeHour;

        /// <summary>
        /// The off time minute.
        /// </summary>
        private int offTimeMinute;

        /// <summary>
        /// The off time second.
        /// </summary>
        private int offTimeSecond;

        /// <summary>
        /// The on target level.
        /// </summary>
        private int onTargetLevel;

        /// <summary>
        /// The off target level.
        /// </summary>
        private int offTargetLevel;

        /// <summary>
        /// The trans time.
        /// </summary>
        private int rtcTransTime;

        /// <summary>
        /// The reset time span.
        /// </summary>
        private TimeSpan resetTimeSpan;

        /// <summary>
        /// The identify OCC sent.
        /// </summary>
        private bool identyOCCSent;

        /// <summary>
        /// The time start stop.
        /// </summary>
        private bool timeStartStop;

        /// <summary>
        /// The phase time.
        /// </summary>
        private int phaseTime;

        /// <summary>
        /// The sunday.
        /// </summary>
        private bool sunday;

        /// <summary>
        /// The monday.
        /// </summary>
        private bool monday;

        /// <summary>
        /// The tuesday.
        /// </summary>
        private bool tuesday;

        /// <summary>
        /// The wednesday.
        /// </summary>
        private bool wednesday;

        /// <summary>
        /// The thursday.
        /// </summary>
        private bool thursday;

        /// <summary>
        /// The friday.
        /// </summary>
        private bool friday;

        /// <summary>
        /// The saturday.
        /// </summary>
        private bool saturday;

        /// <summary>
        /// The number of MPD buttons.
        /// </summary>
        private int mpdButtonCount;

        /// <summary>
        /// The channel number.
        /// </summary>
        private int switchChannelNo;

        /// <summary>
        /// The MPD number.
        /// </summary>
        private int mpdNo;

        /// <summary>
        /// The index of the picker.
        /// </summary>
        private int pickerIndex;

        /// <summary>
        /// The index of the second picker.
        /// </summary>
        private int _pickerIndex2_SLight;

        /// <summary>
        /// The direct light slider.
        /// </summary>
        private int directLightLevel;

        /// <summary>
        /// The number of lights.
        /// </summary>
        private int numberOfLights;

        /// <summary>
        /// The minimum.
        /// </summary>
        private int minimumLevel;

        /// <summary>
        /// Occurs when property changed.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> identify switch.
        /// </summary>
        /// <value><c>true</c> if identify switch; otherwise, <c>false</c>.</value>
        public bool IdentifySwitch
        {
            get
            {
                return this.identifySwitch;
            }

            set
            {
                if (this.identifySwitch == value)
                {
                    return;
                }

                this.identifySwitch = value;
                this.OnPropertyChanged("IdentifySwitchCommand");
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the day selected.
        /// </summary>
        /// <value>The day selected.</value>
        public int DaySelected_ClockI
        {
            get
            {
                return this.daySelected;
            }

            set
            {
                if (this.daySelected == value)
                {
                    return;
                }

                this.daySelected = value;
                this.OnPropertyChanged("SetClock");
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the white board button.
        /// </summary>
        /// <value>The white board button.</value>
        public WhiteBoardBtn whiteBoardBtn
        {
            get
            {
                return this.whiteBoardButton;
            }

            private set
            {
                if (object.Equals(this.whiteBoardButton, value))
                {
                    return;
                }

                this.whiteBoardButton = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the type of the constant value.
        /// </summary>
        /// <value>The type of the constant value.</value>
        public string ConstantValueType
        {
            get
            {
                return this.constantValueType;
            }

            set
            {
                if (string.Equals(this.constantValueType, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.constantValueType = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the type name extension.
        /// </summary>
        /// <value>The type name extension.</value>
        public string typeExtension
        {
            get
            {
                return this.typeNameExtension;
            }

            set
            {
                if (string.Equals(this.typeNameExtension, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.typeNameExtension = value;
                // ConstantValue includes this suffix, so its display has to refresh too.
                this.OnPropertyChanged("ConstantValue");
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the name of the constant m.
        /// </summary>
        /// <value>The name of the constant m.</value>
        public string ConstantMName
        {
            get
            {
                return this.constantMName;
            }

            set
            {
                if (string.Equals(this.constantMName, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.constantMName = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the channel list.
        /// </summary>
        /// <value>The channel list.</value>
        public ObservableCollection<int> channelList
        {
            get
            {
                return this.channelNumbers;
            }

            set
            {
                if (object.Equals(this.channelList, value))
                {
                    return;
                }

                this.channelNumbers = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        /// <value>The color of the border.</value>
        public Color borderColour
        {
            get
            {
                return this.borderColor;
            }

            set
            {
                if (this.borderColor == value)
                {
                    return;
                }

                this.borderColor = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the MPD dev.
        /// </summary>
        /// <value>The MPD dev.</value>
        public ObservableCollection<MPDDev> mpdDev
        {
            get
            {
                return this.mpdDevices;
            }

            set
            {
                if (object.Equals(this.mpdDev, value))
                {
                    return;
                }

                this.mpdDevices = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the type of the white board button.
        /// </summary>
        /// <value>The type of the white board button.</value>
        public string whiteboardBtnType
        {
            get
            {
                return this.whiteBoardButtonType;
            }

            set
            {
                if (string.Equals(this.whiteBoardButtonType, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.whiteBoardButtonType = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the group
        /// </summary>
        /// <value>The group.</value>
        public int group
        {
            get
            {
                return this.groupNumber;
            }

            set
            {
                if (this.groupNumber == value)
                {
                    return;
                }

                this.groupNumber = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the type of the white board.
        /// </summary>
        /// <value>The type of the white board.</value>
        public string whiteBoardType
        {
            get
            {
                return this.whiteBoardTypeName;
            }

            set
            {
                if (string.Equals(this.whiteBoardTypeName, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.whiteBoardTypeName = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> identify OCC.
        /// </summary>
        /// <value><c>true</c> if identify OCC; otherwise, <c>false</c>.</value>
        public bool IdentifyOCC
        {
            get
            {
                return this.identifyOcc;
            }

            set
            {
                if (this.identifyOcc == value)
                {
                    return;
                }

                this.identifyOcc = value;
                this.OnPropertyChanged("FlashLightIdentifyCommand");
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the number of CCT lights.
        /// </summary>
        /// <value>The number of CCT lights.</value>
        public int numberOfCCTLights
        {
            get
            {
                return this.cctLightCount;
            }

            set
            {
                if (this.cctLightCount == value)
                {
                    return;
                }

                this.cctLightCount = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the w temprature.
        /// </summary>
        /// <value>The temprature.</value>
        public int wTemp
        {
            get
            {
                return this.warmTemperature;
            }

            set
            {
                if (this.warmTemperature == value)
                {
                    return;
                }

                this.warmTemperature = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the c Temprature.
        /// </summary>
        /// <value>The c temp.</value>
        public int cTemp
        {
            get
            {
                return this.coldTemperature;
            }

            set
            {
                if (this.coldTemperature == value)
                {
                    return;
                }

                this.coldTemperature = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the sel temprature.
        /// </summary>
        /// <value>The sel temp.</value>
        public int selTemp
        {
            get
            {
                return this.selectedTemperature;
            }

            set
            {
                if (this.selectedTemperature == value)
                {
                    return;
                }
                
                this.selectedTemperature = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the cc t_ intensity.
        /// </summary>
        /// <value>The cc t_ intensity.</value>
        public int cct_Intensity
        {
            get
            {
                return this.cctIntensity;
            }

            set
            {
                if (this.cctIntensity == value)
                {
                    return;
                }

                this.cctIntensity = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the channel no list_ cc t_ light_ o.
        /// </summary>
        /// <value>The channel no list_ cc t_ light_ o.</value>
        public ObservableCollection<int> channelNoList_CCTLight_O
        {
            get
            {
                return this.cctChannelNumbers;
            }

            set
            {
                if (object.Equals(this.channelNoList_CCTLight_O, value))
                {
                    return;
                }

                this.cctChannelNumbers = value;
                this.OnPropertyChanged();
            }
        }

        public TimeSpan testingClock
        {
            get
            {
                return this.testingClockTime;
            }

            set
            {
                if (TimeSpan.Equals(this.testingClockTime, value))
                {
                    return;
                }

                this.testingClockTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the d cc ts.
        /// </summary>
        /// <value>The d cc ts.</value>
        public ObservableCollection<DCCTConfiguration> dCCTs
        {
            get
            {
                return this.dynamicCctConfigurations;
            }

            set
            {
                if (object.Equals(this.dCCTs, value))
                {
                    return;
                }

                this.dynamicCctConfigurations = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the maximum temperature_ DCCT.
        /// </summary>
        /// <value>The maximum temperature_ DCCT.</value>
        public int maxTemperature_DCCT
        {
            get
            {
                return this.maxTemperature;
            }

            set
            {
                if (this.maxTemperature == value)
                {
                    return;
                }

                this.maxTemperature = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the minimum temperature_ DCCT.
        /// </summary>
        /// <value>The minimum temperature_ DCCT.</value>
        public int minTemperature_DCCT
        {
            get
            {
                return this.minTemperature;
            }
            set
            {
                if (this.minTemperature == value)
                {
                    return;
                }

                this.minTemperature = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value of the constant.
        /// </summary>
        /// <value>The value of the constant.</value>
        public string ConstantValue
        {
            get
            {
                // Shows the stored value with the unit suffix, for example "350 (mA)". The setter
                // compares against the raw value, without the suffix.
                return this._CostantValue + this.typeExtension;
            }

            set
            {
                if (string.Equals(this._CostantValue, value, StringComparison.Ordinal))
                {
                    return;
                }

                this._CostantValue = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the w cct selected item.
        /// </summary>
        /// <value>The w cct selected item.</value>
        public int W_CCTSelectedItem
        {
            get
            {
                return this.warmCctSelectedItem;
            }

            set
            {
                if (this.warmCctSelectedItem == value)
                {
                    return;
                }

                this.warmCctSelectedItem = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the c cct selected item.
        /// </summary>
        /// <value>The c cct selected item.</value>
        public int C_CCTSelectedItem
        {
            get
            {
                return this.coldCctSelectedItem;
            }

            set
            {
                if (this.coldCctSelectedItem == value)
                {
                    return;
                }

                this.coldCctSelectedItem = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target level ABS.
        /// </summary>
        /// <value>The target level ABS.</value>
        public int targetLvl_ABS
        {
            get
            {
                return this.absenceTargetLevel;
            }

            set
            {
                if (this.absenceTargetLevel == value)
                {
                    return;
                }

                this.absenceTargetLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the base line level_ AB.
        /// </summary>
        /// <value>The base line level_ AB.</value>
        public int baseLineLvl_ABS
        {
            get
            {
                return this.absenceBaselineLevel;
            }

            set
            {
                if (this.absenceBaselineLevel == value)
                {
                    return;
                }

                this.absenceBaselineLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the trans time ABS.
        /// </summary>
        /// <value>The trans time ABS.</value>
        public int transTime_ABS
        {
            get
            {
                return this.absenceTransTime;
            }

            set
            {
                if (this.absenceTransTime == value)
                {
                    return;
                }

                this.absenceTransTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the dim time_ AB.
        /// </summary>
        /// <value>The dim time_ AB.</value>
        public int dimTime_ABS
        {
            get
            {
                return this.absenceDimTime;
            }

            set
            {
                if (this.absenceDimTime == value)
                {
                    return;
                }

                this.absenceDimTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the dim level_ AB.
        /// </summary>
        /// <value>The dim level_ AB.</value>
        public int dimLvl_ABS
        {
            get
            {
                return this.absenceDimLevel;
            }

            set
            {
                if (this.absenceDimLevel == value)
                {
                    return;
                }

                this.absenceDimLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the base time_ AB.
        /// </summary>
        /// <value>The base time_ AB.</value>
        public int baseTime_ABS
        {
            get
            {
                return this.absenceBaseTime;
            }

            set
            {
                if (this.absenceBaseTime == value)
                {
                    return;
                }

                this.absenceBaseTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the channel no_ AM.
        /// </summary>
        /// <value>The channel no_ AM.</value>
        public int channelNo_AMB
        {
            get
            {
                return this.ambientChannelNo;
            }

            set
            {
                if (this.ambientChannelNo == value)
                {
                    return;
                }

                this.ambientChannelNo = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lux l_ DLH.
        /// </summary>
        /// <value>The target lux l_ DLH.</value>
        public int targetLuxL_DLH
        {
            get
            {
                return this.targetLuxLow;
            }

            set
            {
                if (this.targetLuxLow == value)
                {
                    return;
                }

                this.targetLuxLow = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lux h_ DLH.
        /// </summary>
        /// <value>The target lux h_ DLH.</value>
        public int targetLuxH_DLH
        {
            get
            {
                return this.targetLuxHigh;
            }

            set
            {
                if (this.targetLuxHigh == value)
                {
                    return;
                }

                this.targetLuxHigh = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the dim up_ DLH.
        /// </summary>
        /// <value>The dim up_ DLH.</value>
        public int dimUp_DLH
        {
            get
            {
                return this.daylightDimUp;
            }

            set
            {
                if (this.daylightDimUp == value)
                {
                    return;
                }

                this.daylightDimUp = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the dim down_ DLH.
        /// </summary>
        /// <value>The dim down_ DLH.</value>
        public int dimDown_DLH
        {
            get
            {
                return this.daylightDimDown;
            }

            set
            {
                if (this.daylightDimDown == value)
                {
                    return;
                }

                this.daylightDimDown = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the treshold_ DLH.
        /// </summary>
        /// <value>The treshold_ DLH.</value>
        public int treshold_DLH
        {
            get
            {
                return this.daylightThreshold;
            }

            set
            {
                if (this.daylightThreshold == value)
                {
                    return;
                }

                this.daylightThreshold = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> OCC_ enable.
        /// </summary>
        /// <value><c>true</c> if OCC_ enable; otherwise, <c>false</c>.</value>
        public bool oCC_Enable
        {
            get
            {
                return this.occEnable;
            }

            set
            {
                if (this.occEnable == value)
                {
                    return;
                }

                this.occEnable = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the channel no_ OCC.
        /// </summary>
        /// <value>The channel no_ OCC.</value>
        public int channelNo_OCC
        {
            get
            {
                return this.occChannelNo;
            }

            set
            {
                if (this.occChannelNo == value)
                {
                    return;
                }

                this.occChannelNo = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> flash identified.
        /// </summary>
        /// <value><c>true</c> if flash identified; otherwise, <c>false</c>.</value>
        public bool FlashIdentified
        {
            get
            {
                return this.flashIdentified;
            }

            set
            {
                if (this.flashIdentified == value)
                {
                    return;
                }

                this.flashIdentified = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the OCC count.
        /// </summary>
        /// <value>The OCC count.</value>
        public int oCCCount_OCC
        {
            get
            {
                return this.occCount;
            }

            set
            {
                if (this.occCount == value)
                {
                    return;
                }

                this.occCount = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the presence target level.
        /// </summary>
        /// <value>The presence target level.</value>
        public int targetLvl_Pres
        {
            get
            {
                return this.presenceTargetLevel;
            }

            set
            {
                if (this.presenceTargetLevel == value)
                {
                    return;
                }

                this.presenceTargetLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the presence baseline level.
        /// </summary>
        /// <value>The presence baseline level.</value>
        public int baseLineLvl_Pres
        {
            get
            {
                return this.presenceBaselineLevel;
            }

            set
            {
                if (this.presenceBaselineLevel == value)
                {
                    return;
                }

                this.presenceBaselineLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the presence trans time.
        /// </summary>
        /// <value>The presence trans time.</value>
        public int transTime_Pres
        {
            get
            {
                return this.presenceTransTime;
            }

            set
            {
                if (this.presenceTransTime == value)
                {
                    return;
                }

                this.presenceTransTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the presence dim time.
        /// </summary>
        /// <value>The presence dim time.</value>
        public int dimTime_Pres
        {
            get
            {
                return this.presenceDimTime;
            }

            set
            {
                if (this.presenceDimTime == value)
                {
                    return;
                }

                this.presenceDimTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the presence dim level.
        /// </summary>
        /// <value>The presence dim level.</value>
        public int dimLvl_Pres
        {
            get
            {
                return this.presenceDimLevel;
            }

            set
            {
                if (this.presenceDimLevel == value)
                {
                    return;
                }

                this.presenceDimLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the presence base time.
        /// </summary>
        /// <value>The presence base time.</value>
        public int baseTime_Pres
        {
            get
            {
                return this.presenceBaseTime;
            }

            set
            {
                if (this.presenceBaseTime == value)
                {
                    return;
                }

                this.presenceBaseTime = value;
                this.OnPropertyChanged();
            }
        }


        public ObservableCollection<int> switchCount_SwitchP
        {
            get
            {
                return this.switchCount;
            }

            set
            {
                if (object.Equals(this.switchCount_SwitchP, value))
                {
                    return;
                }

                this.switchCount = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the upper lvl_ switch p1.
        /// </summary>
        /// <value>The upper lvl_ switch p1.</value>
        public int upperLvl_SwitchP1
        {
            get
            {
                return this.switchP1UpperLevel;
            }

            set
            {
                if (this.switchP1UpperLevel == value)
                {
                    return;
                }

                this.switchP1UpperLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the lower lvl_ switch p1.
        /// </summary>
        /// <value>The lower lvl_ switch p1.</value>
        public int lowerLvl_SwitchP1
        {
            get
            {
                return this.switchP1LowerLevel;
            }

            set
            {
                if (this.switchP1LowerLevel == value)
                {
                    return;
                }

                this.switchP1LowerLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the trans time_ switch p1.
        /// </summary>
        /// <value>The trans time_ switch p1.</value>
        public int transTime_SwitchP1
        {
            get
            {
                return this.switchP1TransTime;
            }

            set
            {
                if (this.switchP1TransTime == value)
                {
                    return;
                }

                this.switchP1TransTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lvl_ switch p1.
        /// </summary>
        /// <value>The target lvl_ switch p1.</value>
        public int targetLvl_SwitchP1
        {
            get
            {
                return this.switchP1TargetLevel;
            }

            set
            {
                if (this.switchP1TargetLevel == value)
                {
                    return;
                }

                this.switchP1TargetLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the base line lvl_ switch p1.
        /// </summary>
        /// <value>The base line lvl_ switch p1.</value>
        public int baseLineLvl_SwitchP1
        {
            get
            {
                return this.switchP1BaselineLevel;
            }

            set
            {
                if (this.switchP1BaselineLevel == value)
                {
                    return;
                }

                this.switchP1BaselineLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the trans time2_ switch p1.
        /// </summary>
        /// <value>The trans time2_ switch p1.</value>
        public int transTime2_SwitchP1
        {
            get
            {
                return this.switchP1TransTime2;
            }

            set
            {
                if (this.switchP1TransTime2 == value)
                {
                    return;
                }

                this.switchP1TransTime2 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the dim time_ switch p1.
        /// </summary>
        /// <value>The dim time_ switch p1.</value>
        public int dimTime_SwitchP1
        {
            get
            {
                return this.switchP1DimTime;
            }

            set
            {
                if (this.switchP1DimTime == value)
                {
                    return;
                }

                this.switchP1DimTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the dim lvl_ switch p1.
        /// </summary>
        /// <value>The dim lvl_ switch p1.</value>
        public int dimLvl_SwitchP1
        {
            get
            {
                return this.switchP1DimLevel;
            }

            set
            {
                if (this.switchP1DimLevel == value)
                {
                    return;
                }

                this.switchP1DimLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the base time_ switch p1.
        /// </summary>
        /// <value>The base time_ switch p1.</value>
        public int baseTime_SwitchP1
        {
            get
            {
                return this.switchP1BaseTime;
            }

            set
            {
                if (this.switchP1BaseTime == value)
                {
                    return;
                }

                this.switchP1BaseTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lvl_ switch p2.
        /// </summary>
        /// <value>The target lvl_ switch p2.</value>
        public int targetLvl_SwitchP2
        {
            get
            {
                return this.switchP2TargetLevel;
            }

            set
            {
                if (this.switchP2TargetLevel == value)
                {
                    return;
                }

                this.switchP2TargetLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lvl_2_ switch p2.
        /// </summary>
        /// <value>The target lvl_2_ switch p2.</value>
        public int targetLvl_2_SwitchP2
        {
            get
            {
                return this.switchP2TargetLevel2;
            }

            set
            {
                if (this.switchP2TargetLevel2 == value)
                {
                    return;
                }

                this.switchP2TargetLevel2 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lvl_3_ switch p2.
        /// </summary>
        /// <value>The target lvl_3_ switch p2.</value>
        public int targetLvl_3_SwitchP2
        {
            get
            {
                return this.switchP2TargetLevel3;
            }

            set
            {
                if (this.switchP2TargetLevel3 == value)
                {
                    return;
                }

                this.switchP2TargetLevel3 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lvl_4_ switch p2.
        /// </summary>
        /// <value>The target lvl_4_ switch p2.</value>
        public int targetLvl_4_SwitchP2
        {
            get
            {
                return this.switchP2TargetLevel4;
            }

            set
            {
                if (this.switchP2TargetLevel4 == value)
                {
                    return;
                }

                this.switchP2TargetLevel4 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lvl_5_ switch p2.
        /// </summary>
        /// <value>The target lvl_5_ switch p2.</value>
        public int targetLvl_5_SwitchP2
        {
            get
            {
                return this.switchP2TargetLevel5;
            }

            set
            {
                if (this.switchP2TargetLevel5 == value)
                {
                    return;
                }

                this.switchP2TargetLevel5 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lvl_6_ switch p2.
        /// </summary>
        /// <value>The target lvl_6_ switch p2.</value>
        public int targetLvl_6_SwitchP2
        {
            get
            {
                return this.switchP2TargetLevel6;
            }

            set
            {
                if (this.switchP2TargetLevel6 == value)
                {
                    return;
                }

                this.switchP2TargetLevel6 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lvl_7_ switch p2.
        /// </summary>
        /// <value>The target lvl_7_ switch p2.</value>
        public int targetLvl_7_SwitchP2
        {
            get
            {
                return this.switchP2TargetLevel7;
            }

            set
            {
                if (this.switchP2TargetLevel7 == value)
                {
                    return;
                }

                this.switchP2TargetLevel7 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lvl_8_ switch p2.
        /// </summary>
        /// <value>The target lvl_8_ switch p2.</value>
        public int targetLvl_8_SwitchP2
        {
            get
            {
                return this.switchP2TargetLevel8;
            }

            set
            {
                if (this.switchP2TargetLevel8 == value)
                {
                    return;
                }

                this.switchP2TargetLevel8 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lv2_ switch p2.
        /// </summary>
        /// <value>The target lv2_ switch p2.</value>
        public int targetLv2_SwitchP2
        {
            get
            {
                return this.switchP2TargetLv2;
            }

            set
            {
                if (this.switchP2TargetLv2 == value)
                {
                    return;
                }

                this.switchP2TargetLv2 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the trans time_ switch p2.
        /// </summary>
        /// <value>The trans time_ switch p2.</value>
        public int transTime_SwitchP2
        {
            get
            {
                return this.switchP2TransTime;
            }

            set
            {
                if (this.switchP2TransTime == value)
                {
                    return;
                }

                this.switchP2TransTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the target lvl2_ switch p2.
        /// </summary>
        /// <value>The target lvl2_ switch p2.</value>
        public int targetLvl2_SwitchP2
        {
            get
            {
                return this.switchP2OverrideTarget;
            }

            set
            {
                if (this.switchP2OverrideTarget == value)
                {
                    return;
                }

                this.switchP2OverrideTarget = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the trans time2_ switch p2.
        /// </summary>
        /// <value>The trans time2_ switch p2.</value>
        public int transTime2_SwitchP2
        {
            get
            {
                return this.switchP2TransTime2;
            }

            set
            {
                if (this.switchP2TransTime2 == value)
                {
                    return;
                }

                this.switchP2TransTime2 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the overr time_ switch p2.
        /// </summary>
        /// <value>The overr time_ switch p2.</value>
        public int overrTime_SwitchP2
        {
            get
            {
                return this.switchP2OverrideTime;
            }

            set
            {
                if (this.switchP2OverrideTime == value)
                {
                    return;
                }

                this.switchP2OverrideTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the upper lvl_ switch p2.
        /// </summary>
        /// <value>The upper lvl_ switch p2.</value>
        public int upperLvl_SwitchP2
        {
            get
            {
                return this.switchP2UpperLevel;
            }

            set
            {
                if (this.switchP2UpperLevel == value)
                {
                    return;
                }

                this.switchP2UpperLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the size of the step_ switch p2.
        /// </summary>
        /// <value>The size of the step_ switch p2.</value>
        public int stepSize_SwitchP2
        {
            get
            {
                return this.switchP2StepSize;
            }

            set
            {
                if (this.switchP2StepSize == value)
                {
                    return;
                }

                this.switchP2StepSize = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the trans time3_ switch p2.
        /// </summary>
        /// <value>The trans time3_ switch p2.</value>
        public int transTime3_SwitchP2
        {
            get
            {
                return this.switchP2TransTime3;
            }

            set
            {
                if (this.switchP2TransTime3 == value)
                {
                    return;
                }

                this.switchP2TransTime3 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the size of the baseLine lvl_ switch p2.
        /// </summary>
        /// <value> baseline lvl_ switch p2.</value>
        public int baseLineLvl_SwitchP2
        {
            get
            {
                return this.switchP2BaselineLevel;
            }

            set
            {
                if (this.switchP2BaselineLevel == value)
                {
                    return;
                }

                this.switchP2BaselineLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the size of the step1_ switch p2.
        /// </summary>
        /// <value>The size of the step1_ switch p2.</value>
        public int stepSize1_SwitchP2
        {
            get
            {
                return this.switchP2StepSize1;
            }

            set
            {
                if (this.switchP2StepSize1 == value)
                {
                    return;
                }

                this.switchP2StepSize1 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the trans time4_ switch p2.
        /// </summary>
        /// <value>The trans time4_ switch p2.</value>
        public int transTime4_SwitchP2
        {
            get
            {
                return this.switchP2TransTime4;
            }

            set
            {
                if (this.switchP2TransTime4 == value)
                {
                    return;
                }

                this.switchP2TransTime4 = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the red level.
        /// </summary>
        /// <value>The red level.</value>
        public int RedLevel
        {
            get
            {
                return this.rLevel;
            }

            set
            {
                if (this.rLevel == value)
                {
                    return;
                }

                this.rLevel = value;
                this.OnPropertyChanged();
                // Any change to a colour level resends the scaled RGB output right away.
                this.RGBIntensityChanged();
            }
        }

        /// <summary>
        /// Gets or sets the green level.
        /// </summary>
        /// <value>The green level.</value>
        public int GreenLevel
        {
            get
            {
                return this.gLevel;
            }

            set
            {
                if (this.gLevel == value)
                {
                    return;
                }

                this.gLevel = value;
                this.OnPropertyChanged();
                this.RGBIntensityChanged();
            }
        }

        /// <summary>
        /// Gets or sets the blue level.
        /// </summary>
        /// <value>The blue level.</value>
        public int BlueLevel
        {
            get
            {
                return this.bLevel;
            }

            set
            {
                if (this.bLevel == value)
                {
                    return;
                }

                this.bLevel = value;
                this.OnPropertyChanged();
                this.RGBIntensityChanged();
            }
        }

        /// <summary>
        /// Gets or sets the RGB intensity.
        /// </summary>
        /// <value>The RGB intensity.</value>
        public int RGBIntensity
        {
            get
            {
                return this.rgbIntensity;
            }

            set
            {
                if (this.rgbIntensity == value)
                {
                    return;
                }

                this.rgbIntensity = value;
                this.OnPropertyChanged();
                // A new intensity resends the RGB output scaled by it.
                this.RGBIntensityChanged();
            }
        }

        /// <summary>
        /// Gets or sets the r channel.
        /// </summary>
        /// <value>The r channel.</value>
        public int RChannel
        {
            get
            {
                return this.redChannel;
            }

            set
            {
                if (this.redChannel == value)
                {
                    return;
                }

                this.redChannel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the g channel.
        /// </summary>
        /// <value>The g channel.</value>
        public int GChannel
        {
            get
            {
                return this.greenChannel;
            }

            set
            {
                if (this.greenChannel == value)
                {
                    return;
                }

                this.greenChannel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the b channel.
        /// </summary>
        /// <value>The b channel.</value>
        public int BChannel
        {
            get
            {
                return this.blueChannel;
            }

            set
            {
                if (this.blueChannel == value)
                {
                    return;
                }

                this.blueChannel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the on time hour_ RTC1.
        /// </summary>
        /// <value>The on time hour_ RTC1.</value>
        public int _onTimeHour_RTC1
        {
            get
            {
                return this.onTimeHour;
            }

            set
            {
                if (this.onTimeHour == value)
                {
                    return;
                }

                this.onTimeHour = value;
                // Also notifies the range-checked wrapper so that bindings to either name update.
                this.OnPropertyChanged("onTimeHour_RTC1");
                this.OnPropertyChanged("_onTimeHour_RTC1");
            }
        }

        /// <summary>
        /// Gets or sets the on time minute_ RTC1.
        /// </summary>
        /// <value>The on time minute_ RTC1.</value>
        public int _onTimeMinute_RTC1
        {
            get
            {
                return this.onTimeMinute;
            }

            set
            {
                if (this.onTimeMinute == value)
                {
                    return;
                }

                this.onTimeMinute = value;
                this.OnPropertyChanged("onTimeMinute_RTC1");
                this.OnPropertyChanged("_onTimeMinute_RTC1");
            }
        }

        /// <summary>
        /// Gets or sets the on time second_ RTC1.
        /// </summary>
        /// <value>The on time second_ RTC1.</value>
        public int _onTimeSecond_RTC1
        {
            get
            {
                return this.onTimeSecond;
            }

            set
            {
                if (this.onTimeSecond == value)
                {
                    return;
                }

                this.onTimeSecond = value;
                this.OnPropertyChanged("onTimeSecond_RTC1");
                this.OnPropertyChanged("_onTimeSecond_RTC1");
            }
        }

        /// <summary>
        /// Gets or sets the off time hour_ RTC1.
        /// </summary>
        /// <value>The off time hour_ RTC1.</value>
        public int _offTimeHour_RTC1
        {
            get
            {
                return this.offTimeHour;
            }

            set
            {
                if (this.offTimeHour == value)
                {
                    return;
                }

                this.offTimeHour = value;
                this.OnPropertyChanged("offTimeHour_RTC1");
                this.OnPropertyChanged("_offTimeHour_RTC1");
            }
        }

        /// <summary>
        /// Gets or sets the off time minute_ RTC1.
        /// </summary>
        /// <value>The off time minute_ RTC1.</value>
        public int _offTimeMinute_RTC1
        {
            get
            {
                return this.offTimeMinute;
            }

            set
            {
                if (this.offTimeMinute == value)
                {
                    return;
                }

                this.offTimeMinute = value;
                this.OnPropertyChanged("offTimeMinute_RTC1");
                this.OnPropertyChanged("_offTimeMinute_RTC1");
            }
        }

        /// <summary>
        /// Gets or sets the off time second_ RTC1.
        /// </summary>
        /// <value>The off time second_ RTC1.</value>
        public int _offTimeSecond_RTC1
        {
            get
            {
                return this.offTimeSecond;
            }

            set
            {
                if (this.offTimeSecond == value)
                {
                    return;
                }

                this.offTimeSecond = value;
                this.OnPropertyChanged("offTimeSecond_RTC1");
                this.OnPropertyChanged("_offTimeSecond_RTC1");
            }
        }

        /// <summary>
        /// Gets or sets the on time hour_ RTC1.
        /// </summary>
        /// <value>The on time hour_ RTC1.</value>
        public int onTimeHour_RTC1
        {
            get
            {
                return this._onTimeHour_RTC1;
            }

            set
            {
                if (this.onTimeHour_RTC1 == value)
                {
                    return;
                }
                else
                {
                    // Hours outside 0 to 23 are stored as 0. The backing property raises change
                    // notices under both names.
                    if (Enumerable.Range(0, 24).Contains(value))
                    {
                        this._onTimeHour_RTC1 = value;
                        this.OnPropertyChanged("onTimeHour_RTC1");
                    }
                    else
                    {
                        this._onTimeHour_RTC1 = 0;
                        this.OnPropertyChanged("onTimeHour_RTC1");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the on time minute_ RTC1.
        /// </summary>
        /// <value>The on time minute_ RTC1.</value>
        public int onTimeMinute_RTC1
        {
            get
            {
                return this._onTimeMinute_RTC1;
            }

            set
            {
                if (this.onTimeMinute_RTC1 == value)
                {
                    return;
                }
                else
                {
                    // Minutes outside 0 to 59 are stored as 0.
                    if (Enumerable.Range(0, 60).Contains(value))
                    {
                        this._onTimeMinute_RTC1 = value;
                        this.OnPropertyChanged("onTimeMinute_RTC1");
                    }
                    else
                    {
                        this._onTimeMinute_RTC1 = 0;
                        this.OnPropertyChanged("onTimeMinute_RTC1");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the on time second_ RTC1.
        /// </summary>
        /// <value>The on time second_ RTC1.</value>
        public int onTimeSecond_RTC1
        {
            get
            {
                return this._onTimeSecond_RTC1;
            }

            set
            {
                if (this.onTimeSecond_RTC1 == value)
                {
                    return;
                }
                else
                {
                    // Seconds outside 0 to 59 are stored as 0.
                    if (Enumerable.Range(0, 60).Contains(value))
                    {
                        this._onTimeSecond_RTC1 = value;
                        this.OnPropertyChanged("onTimeSecond_RTC1");
                    }
                    else
                    {
                        this._onTimeSecond_RTC1 = 0;
                        this.OnPropertyChanged("onTimeSecond_RTC1");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the off time hour_RTC1.
        /// </summary>
        /// <value>The off time hour_RTC1.</value>
        public int offTimeHour_RTC1
        {
            get
            {
                return this._offTimeHour_RTC1;
            }

            set
            {
                if (this.offTimeHour_RTC1 == value)
                {
                    return;
                }
                else
                {
                    // Hours outside 0 to 23 are stored as 0.
                    if (Enumerable.Range(0, 24).Contains(value))
                    {
                        this._offTimeHour_RTC1 = value;
                        this.OnPropertyChanged("offTimeHour_RTC1");
                    }
                    else
                    {
                        this._offTimeHour_RTC1 = 0;
                        this.OnPropertyChanged("offTimeHour_RTC1");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the off time minute_RTC1.
        /// </summary>
        /// <value>The off time minute_RTC1.</value>
        public int offTimeMinute_RTC1
        {
            get
            {
                return this._offTimeMinute_RTC1;
            }

            set
            {
                if (this.offTimeMinute_RTC1 == value)
                {
                    return;
                }
                else
                {
                    // Minutes outside 0 to 59 are stored as 0.
                    if (Enumerable.Range(0, 60).Contains(value))
                    {
                        this._offTimeMinute_RTC1 = value;
                        this.OnPropertyChanged("offTimeMinute_RTC1");
                    }
                    else
                    {
                        this._offTimeMinute_RTC1 = 0;
                        this.OnPropertyChanged("offTimeMinute_RTC1");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the off time second_RTC1.
        /// </summary>
        /// <value>The off time second_RTC1.</value>
        public int offTimeSecond_RTC1
        {
            get
            {
                return this._offTimeSecond_RTC1;
            }

            set
            {
                if (this.offTimeSecond_RTC1 == value)
                {
                    return;
                }
                else
                {
                    // Seconds outside 0 to 59 are stored as 0.
                    if (Enumerable.Range(0, 60).Contains(value))
                    {
                        this._offTimeSecond_RTC1 = value;
                        this.OnPropertyChanged("offTimeSecond_RTC1");
                    }
                    else
                    {
                        this._offTimeSecond_RTC1 = 0;
                        this.OnPropertyChanged("offTimeSecond_RTC1");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the on target level RTC1.
        /// </summary>
        /// <value>The on target level RTC1.</value>
        public int onTargetLevel_RTC1
        {
            get
            {
                return this.onTargetLevel;
            }

            set
            {
                if (this.onTargetLevel == value)
                {
                    return;
                }

                this.onTargetLevel = value;
                this.OnPropertyChanged("onTargetLevel_RTC1");
            }
        }

        /// <summary>
        /// Gets or sets the off target level_ RTC1.
        /// </summary>
        /// <value>The off target level_ RTC1.</value>
        public int offTargetLevel_RTC1
        {
            get
            {
                return this.offTargetLevel;
            }

            set
            {
                if (this.offTargetLevel == value)
                {
                    return;
                }

                this.offTargetLevel = value;
                this.OnPropertyChanged("offTargetLevel_RTC1");
            }
        }

        /// <summary>
        /// Gets or sets the trans time.
        /// </summary>
        /// <value>The trans time.</value>
        public int transTime_RTC1
        {
            get
            {
                return this.rtcTransTime;
            }

            set
            {
                if (this.rtcTransTime == value)
                {
                    return;
                }

                this.rtcTransTime = value;
                this.OnPropertyChanged("transTime_RTC1");
            }
        }

        /// <summary>
        /// Gets or sets the driver clock.
        /// </summary>
        /// <value>The driver clock.</value>
        public TimeSpan driverClock
        {
            get
            {
                return this._driverClock;
            }

            set
            {
                if (TimeSpan.Equals(this._driverClock, value))
                {
                    return;
                }

                this._driverClock = value;
                this.OnPropertyChanged("SetClock");
                // Keeps the timer's hour and minute in step with any new clock value. Seconds stay
                // under the timer's own counter.
                this.hour = this._driverClock.Hours;
                this.minutes = this._driverClock.Minutes;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> time start stop.
        /// </summary>
        /// <value><c>true</c> if time start stop; otherwise, <c>false</c>.</value>
        public bool TimeStartStop
        {
            get
            {
                return this.timeStartStop;
            }

            set
            {
                if (this.timeStartStop == value)
                {
                    return;
                }

                this.timeStartStop = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the phase time_ cycle.
        /// </summary>
        /// <value>The phase time_ cycle.</value>
        public int phaseTime_Cycle
        {
            get
            {
                return this.phaseTime;
            }

            set
            {
                if (this.phaseTime == value)
                {
                    return;
                }

                this.phaseTime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> sunday_ RTC2.
        /// </summary>
        /// <value><c>true</c> if sunday_ RTC2; otherwise, <c>false</c>.</value>
        public bool sunday_RTC2
        {
            get
            {
                return this.sunday;
            }

            set
            {
                if (this.sunday == value)
                {
                    return;
                }

                this.sunday = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> monday_ RTC2.
        /// </summary>
        /// <value><c>true</c> if monday_ RTC2; otherwise, <c>false</c>.</value>
        public bool monday_RTC2
        {
            get
            {
                return this.monday;
            }

            set
            {
                if (this.monday == value)
                {
                    return;
                }

                this.monday = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> tuesday_ RTC2.
        /// </summary>
        /// <value><c>true</c> if tuesday_ RTC2; otherwise, <c>false</c>.</value>
        public bool tuesday_RTC2
        {
            get
            {
                return this.tuesday;
            }

            set
            {
                if (this.tuesday == value)
                {
                    return;
                }

                this.tuesday = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> wednesday_ RTC2.
        /// </summary>
        /// <value><c>true</c> if wednesday_ RTC2; otherwise, <c>false</c>.</value>
        public bool wednesday_RTC2
        {
            get
            {
                return this.wednesday;
            }

            set
            {
                if (this.wednesday == value)
                {
                    return;
                }

                this.wednesday = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> thursday_ RTC2.
        /// </summary>
        /// <value><c>true</c> if thursday_ RTC2; otherwise, <c>false</c>.</value>
        public bool thursday_RTC2
        {
            get
            {
                return this.thursday;
            }

            set
            {
                if (this.thursday == value)
                {
                    return;
                }

                this.thursday = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> friday_ RTC2.
        /// </summary>
        /// <value><c>true</c> if friday_ RTC2; otherwise, <c>false</c>.</value>
        public bool friday_RTC2
        {
            get
            {
                return this.friday;
            }

            set
            {
                if (this.friday == value)
                {
                    return;
                }

                this.friday = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="garteNex.PropertiesPageViewModels.PropertiesPageViewModel"/> saturday_ RTC2.
        /// </summary>
        /// <value><c>true</c> if saturday_ RTC2; otherwise, <c>false</c>.</value>
        public bool saturday_RTC2
        {
            get
            {
                return this.saturday;
            }

            set
            {
                if (this.saturday == value)
                {
                    return;
                }

                this.saturday = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the mpd button count_ switchI.
        /// </summary>
        /// <value>The mpd button count_ switchI.</value>
        public int mpdButtonCount_SwitchI
        {
            get
            {
                return this.mpdButtonCount;
            }

            set
            {
                if (this.mpdButtonCount == value)
                {
                    return;
                }

                this.mpdButtonCount = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the channel no_ switchI.
        /// </summary>
        /// <value>The channel no_ switchI.</value>
        public int channelNo_SwitchI
        {
            get
            {
                return this.switchChannelNo;
            }

            set
            {
                if (this.switchChannelNo == value)
                {
                    return;
                }

                this.switchChannelNo = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the mpd no_ switchI.
        /// </summary>
        /// <value>The mpd no_ switchI.</value>
        public int mpdNo_SwitchI
        {
            get
            {
                return this.mpdNo;
            }

            set
            {
                if (this.mpdNo == value)
                {
                    return;
                }

                this.mpdNo = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the index of the picker_ s light.
        /// </summary>
        /// <value>The index of the picker_ s light.</value>
        public int pickerIndex_SLight
        {
            get
            {
                return this.pickerIndex;
            }

            set
            {
                if (this.pickerIndex == value)
                {
                    return;
                }

                this.pickerIndex = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the direct level of the l slider_ s light.
        /// </summary>
        /// <value>The direct level of the l slider_ s light.</value>
        public int directLSlider_SLight
        {
            get
            {
                return this.directLightLevel;
            }

            set
            {
                if (this.directLightLevel == value)
                {
                    return;
                }

                this.directLightLevel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the number of lights_ s light.
        /// </summary>
        /// <value>The number of lights_ s light.</value>
        public int numberOfLights_SLight
        {
            get
            {
                return this.numberOfLights;
            }

            set
            {
                if (this.numberOfLights == value)
                {
                    return;
                }

                this.numberOfLights = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the minimum_ s light.
        /// </summary>
        /// <value>The minimum_ s light.</value>
        public int minimum_SLight
        {
            get
            {
                return this.minimumLevel;
            }

            set
            {
                if (this.minimumLevel == value)
                {
                    return;
                }

                this.minimumLevel = value;
                this.OnPropertyChanged();
            }
        }

        public PropertiesPageViewModel(string deviceTitle, WhiteBoardBtn whiteboardBtn)
        {
            // Starts RGBIntensity at 1, the intensity slider's minimum.
            rgbIntensity = 1;

            rLevel = 1;
            bLevel = 3;
            gLevel = 2;

            channelNumbers = new ObservableCollection<int>();
            mpdDevices = new ObservableCollection<MPDDev>();
            groupNumber = 1;

            warmTemperature = 27;
            coldTemperature = 65;
            selectedTemperature = 50;

            cctChannelNumbers = new ObservableCollection<int>();
            testingClockTime = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            maxTemperature = 65;
            minTemperature = 27;
            warmCctSelectedItem = 1;
            coldCctSelectedItem = 2;
            targetLuxLow = 100;
            occEnable = true;
            occChannelNo = 1;
            occCount = 12;
            switchCount = new ObservableCollection<int>();
            timeStartStop = true;
            numberOfLights = 48;
            minimumLevel = 1;

            // Reuses the shared ArtOsc socket and starts it if it is not running. This view model
            // subscribes to every incoming packet and never unsubscribes.
            Sockets.ArtOscSocket artOscSocket;
            if (DriverOptionPageViewModel.ThisInstance.artOscSocket != null)
            {
                artOscSocket = DriverOptionPageViewModel.ThisInstance.artOscSocket;
            }
            else
            {
                DriverOptionPageViewModel.ThisInstance.StartArtOsc();
                artOscSocket = DriverOptionPageViewModel.ThisInstance.artOscSocket;
            }

            artOscSocket.NewPacket += Artosc_NewPacket;
            this.artNetManager = ArtNetManager.GetInstance();
            if (this.artNetManager.currentDriver.driverType == DriverType.ConstantVoltage )
            {              
                // Shows the voltage read from the driver, or the text "null" while none has
                // arrived.
                if (this.artNetManager.currentDriver.ConstantValues != null)
                {
                    this.ConstantValue = this.artNetManager.currentDriver.ConstantValues[0].ToString();
                }else
                {
                    ConstantValue = "null";
                }
            }
           
            this.whiteboardBtnType = deviceTitle;
            this.whiteBoardBtn = whiteboardBtn;
            this.whiteBoardType = whiteboardBtn.type.ToString();
            this.whiteBoardDeviceType = whiteboardBtn.deviceType;
            this.artNetManager = ArtNetManager.GetInstance();
            this.connectedBtns = DriverOptionPage.GetConnectedWhiteboardBtns();

            DriverType driverType = this.artNetManager.currentDriver.driverType;
            switch (driverType)
            {
                case DriverType.ConstantCurrent:
                    this.ConstantValueType = "Current";
                    this.typeExtension = " (mA)";
                    break;
                case DriverType.ConstantVoltage:
                    this.ConstantValueType = "Voltage";
                    this.typeExtension = " (V)";
                    break;
            }

            driverType = this.artNetManager.currentDriver.driverType;
            // Removes "Constant" from the driver type name, so "ConstantCurrent" becomes "Current"
            // in the label.
            var typeName = driverType.ToString().Replace("Constant","");
            this.ConstantMName = "Change " + typeName + typeExtension;
            // Channels are numbered from 1 to the number of light DMX addresses. An empty address
            // list gives an empty picker.
            this.channelList = new ObservableCollection<int>(Enumerable.Range(1, this.artNetManager.currentDriver.lightDMXAddresses.Length));

            if (this.artNetManager.currentDriver.lightDMXAddresses.Length != 0)
            {
                this.dmxAddressLength = this.artNetManager.currentDriver.lightDMXAddresses.Length;
                if (this.dmxAddressLength > 0)
                {
                    this.numberOfLights_SLight = dmxAddressLength;
                    for (int index = 1; index <= dmxAddressLength; index++)
                    {
                        this.channelNoList_CCTLight_O.Add(index);
                    }
                }
            }

            if (this.artNetManager.currentDriver.mpdPH.devCount > 0)
            {
                for (int i = 1; i <= this.artNetManager.currentDriver.mpdPH.devCount; i++)
                {
                    this.switchCount_SwitchP.Add(i);
                }
            }

            if (this.artNetManager.currentDriver.occPH.devCount > 0)
            {
                // A single occupancy device turns OCC off, and more than one sets the count shown.
                // With none, the defaults from the constructor stay.
                if (this.artNetManager.currentDriver.occPH.devCount == 1)
                {
                    this.oCC_Enable = false;
                }
                else
                {
                    this.oCCCount_OCC = this.artNetManager.currentDriver.occPH.devCount;
                }
            }

            foreach (ConnectedWhiteboardBtns connectedBtn in this.connectedBtns)
            {
                if (whiteboardBtn == connectedBtn.leftBtn && connectedBtn.rightBtn.deviceType == DeviceType.cctColour)
                {
                    // When this button is the left side of a connection to a CCT colour device,
                    // the DCCT range is taken from that device's cold and warm temperatures.
                    this.maxTemperature_DCCT = ((CctPropertiesModel)connectedBtn.rightBtn.properties).cTemperature;
                    this.minTemperature_DCCT = ((CctPropertiesModel)connectedBtn.rightBtn.properties).wTemperature;
                }
            }

            switch (this.whiteBoardDeviceType)
            {
                case DeviceType.singleColour:
                    ((WhiteBoardOutput)this.whiteBoardBtn).NewChannel += PropertiesPageViewModel_NewChannel;
                    // A non-zero channel already assigned loads that channel's constant value
                    // before the channel is reset from groupNo.
                    if (((WhiteBoardOutput)this.whiteBoardBtn).Channel1 != 0)
                    {
                        PropertiesPageViewModel_NewChannel(this, new NewChannelEventArgs(((WhiteBoardOutput)this.whiteBoardBtn).Channel1));
                    }
                    ((WhiteBoardOutput)this.whiteBoardBtn).Channel1 = Convert.ToInt32(this.whiteBoardBtn.groupNo);
                    StaticInformation.GetInstance().SetChSelected(((WhiteBoardOutput)this.whiteBoardBtn).Channel1, DeviceType.singleColour, 1);
                    break;
                case DeviceType.cctColour:
                    if (((CctPropertiesModel)this.whiteBoardBtn.properties).wTemperature != 0)
                    {
                        this.wTemp = ((CctPropertiesModel)this.whiteBoardBtn.properties).wTemperature;
                    }
                    if (((CctPropertiesModel)this.whiteBoardBtn.properties).cTemperature != 0)
                    {
                        this.cTemp = ((CctPropertiesModel)this.whiteBoardBtn.properties).cTemperature;
                    }
                    if (((CctPropertiesModel)this.whiteBoardBtn.properties).sTemperature != 0)
                    {
                        this.selTemp = ((CctPropertiesModel)this.whiteBoardBtn.properties).sTemperature;
                    }

                    ((WhiteBoardOutput)this.whiteBoardBtn).Channel1 = Convert.ToInt32(this.whiteBoardBtn.groupNo);
                    ((WhiteBoardOutput)this.whiteBoardBtn).Channel2 = Convert.ToInt32(this.whiteBoardBtn.groupNo2);
                    ((WhiteBoardOutput)this.whiteBoardBtn).NewChannel += PropertiesPageViewModel_NewChannel;
                    if (((WhiteBoardOutput)this.whiteBoardBtn).Channel1 != 0)
                    {
                        PropertiesPageViewModel_NewChannel(this, new NewChannelEventArgs(((WhiteBoardOutput)this.whiteBoardBtn).Channel1));
                    }
                    break;
                case DeviceType.occupancy:
                    // A stored position of zero or less is shown as channel 1.
                    this.channelNo_OCC = ((OCCPropertiesModel)this.whiteBoardBtn.properties).intPosition <= 0 ? 1 : ((OCCPropertiesModel)this.whiteBoardBtn.properties).intPosition;
                    break;
                case DeviceType.presence:
                    this.targetLvl_Pres = ((PresencePropertiesModel)this.whiteBoardBtn.properties).target;
                    this.baseLineLvl_Pres = ((PresencePropertiesModel)this.whiteBoardBtn.properties).baseline;
                    this.transTime_Pres = ((PresencePropertiesModel)this.whiteBoardBtn.properties).transition;
                    this.dimTime_Pres = ((PresencePropertiesModel)this.whiteBoardBtn.properties).dimTime;
                    this.dimLvl_Pres = ((PresencePropertiesModel)this.whiteBoardBtn.properties).dimLvl;
                    this.baseTime_Pres = ((PresencePropertiesModel)this.whiteBoardBtn.properties).baseTime;
                    break;
                case DeviceType.absence:
                    this.targetLvl_ABS = ((AbsencePropertiesModel)this.whiteBoardBtn.properties).target;
                    this.baseLineLvl_ABS = ((AbsencePropertiesModel)this.whiteBoardBtn.properties).baseline;
                    this.transTime_ABS = ((AbsencePropertiesModel)this.whiteBoardBtn.properties).transition;
                    this.dimTime_ABS = ((AbsencePropertiesModel)this.whiteBoardBtn.properties).dimTime;
                    this.dimLvl_ABS = ((AbsencePropertiesModel)this.whiteBoardBtn.properties).dimLvl;
                    this.baseTime_ABS = ((AbsencePropertiesModel)this.whiteBoardBtn.properties).baseTime;
                    break;
                case DeviceType.dlh:
                    // targetLuxL is held as two bytes and read here as a 16-bit integer.
                    this.targetLuxL_DLH = BitConverter.ToInt16(((DayLightPropertiesModel)this.whiteBoardBtn.properties).targetLuxL, 0);

                    this.targetLuxH_DLH = ((DayLightPropertiesModel)this.whiteBoardBtn.properties).targetLuxH;
                    this.dimUp_DLH = ((DayLightPropertiesModel)this.whiteBoardBtn.properties).dimUp;
                    this.dimDown_DLH = ((DayLightPropertiesModel)this.whiteBoardBtn.properties).dimDown;
                    this.treshold_DLH = ((DayLightPropertiesModel)this.whiteBoardBtn.properties).treshold;
                    break;
                case DeviceType.clock:
                    #region set RTC1
                    // Reads the driver clock and starts the one-second update timer. The reset
                    // fields capture this starting time.
                    this.GetTheTime(0);
                    this.hour = this.driverClock.Hours;
                    this.minutes = this.driverClock.Minutes;
                    this.seconds = this.driverClock.Seconds;
                    this.resetHour = this.driverClock.Hours;
                    this.resetMinutes = this.driverClock.Minutes;
                    this.resetSeconds = this.driverClock.Seconds;
                    this.DaySelected_ClockI = this.artNetManager.currentDriver.SelectedDay;
                    #endregion
                    break;
                case DeviceType.rtcPolicy:
                    // RTC times are read as hour, minute and second bytes. The range-checking
                    // setters turn an out-of-range hour or minute into 0.
                    this.onTimeHour_RTC1 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOnTime[0];
                    this.onTimeMinute_RTC1 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOnTime[1];
                    this.onTimeSecond_RTC1 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOnTime[2];
                    this.offTimeHour_RTC1 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOffTime[0];
                    this.offTimeMinute_RTC1 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOffTime[1];
                    this.offTimeSecond_RTC1 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOffTime[2];
                    this.onTargetLevel_RTC1 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOnTarget;
                    this.offTargetLevel_RTC1 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOffTarget;
                    this.transTime_RTC1 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyTrans;
                    #region set boolDays
                    if (((RTCPropertiesModel)this.whiteBoardBtn.properties).boolDays != null)
                    {
                        // boolDays is stored from Saturday at index 0 to Sunday at index 6, the
                        // order SaveCommand writes.
                        this.sunday_RTC2 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).boolDays[6];
                        this.monday_RTC2 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).boolDays[5];
                        this.tuesday_RTC2 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).boolDays[4];
                        this.wednesday_RTC2 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).boolDays[3];
                        this.thursday_RTC2 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).boolDays[2];
                        this.friday_RTC2 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).boolDays[1];
                        this.saturday_RTC2 = ((RTCPropertiesModel)this.whiteBoardBtn.properties).boolDays[0];
                    }
                    #endregion
                    break;
                case DeviceType.switchType:
                    this.mpdNo_SwitchI = ((MPDPropertiesModel)this.whiteBoardBtn.properties).mpdGroup;
                    this.channelNo_SwitchI = ((MPDPropertiesModel)this.whiteBoardBtn.properties).intPosition;
                    // The stored buttonCount is one higher than the picker value, and SaveCommand
                    // adds the one back. The field is set, not the property, so CreateNibbles does
                    // not build rows before the loop below adds the eight entries.
                    this.mpdButtonCount = ((MPDPropertiesModel)this.whiteBoardBtn.properties).buttonCount - 1;
                    for (int i = 0; i < 8; i++)
                    {
                        // Always adds eight button entries, so activationTypeBtns must hold at
                        // least eight items.
                        this.mpdDev.Add(new MPDDev { count = i + 1, indexUp = Convertor.GetIndexFromActivation(((MPDPropertiesModel)this.whiteBoardBtn.properties).activationTypeBtns[i]) });
                    }
                    break;
                case DeviceType.rgbCycle:
                    this.phaseTime_Cycle = ((CycleRGBPropertiesModel)this.whiteBoardBtn.properties).PhaseTime;
                    break;
                case DeviceType.rgbLight:
                    {
                        ((WhiteBoardOutput)this.whiteBoardBtn).NewChannel += PropertiesPageViewModel_NewChannel;
                        ((WhiteBoardOutput)this.whiteBoardBtn).Channel1 = Convert.ToInt32(this.whiteBoardBtn.groupNo);
                        ((WhiteBoardOutput)this.whiteBoardBtn).Channel2 = Convert.ToInt32(this.whiteBoardBtn.groupNo2);
                        ((WhiteBoardOutput)this.whiteBoardBtn).Channel3 = Convert.ToInt32(this.whiteBoardBtn.groupNo3);
                        if (((WhiteBoardOutput)this.whiteBoardBtn).Channel1 != 0)
                        {
                            PropertiesPageViewModel_NewChannel(this, new NewChannelEventArgs(((WhiteBoardOutput)this.whiteBoardBtn).Channel1));
                        }
                        break;
                    }

                case DeviceType.wallSwitch:
                    this.upperLvl_SwitchP1 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).switched_Upper;
                    this.lowerLvl_SwitchP1 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).switched_Lower;
                    this.transTime_SwitchP1 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).switched_Trans;
                    this.targetLvl_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target;
                    this.targetLvl_2_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target2;
                    this.targetLvl_3_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target3;
                    this.targetLvl_4_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target4;
                    this.targetLvl_5_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target5;
                    this.targetLvl_6_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target6;
                    this.targetLvl_7_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target7;
                    this.targetLvl_8_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target8;
                    this.transTime_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Trans;
                    this.targetLvl2_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2O_Target;
                    this.transTime2_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2O_Trans;
                    this.overrTime_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2O_OvTime;
                    this.targetLvl_SwitchP1 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_Target;
                    this.baseLineLvl_SwitchP1 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_BaseL;
                    this.transTime2_SwitchP1 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_Trans;
                    this.dimTime_SwitchP1 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_DimTime;
                    this.dimLvl_SwitchP1 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_DimLvl;
                    this.baseTime_SwitchP1 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_BaseT;
                    this.upperLvl_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDUp_Upper;
                    this.stepSize_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDUp_Step;
                    this.transTime3_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDUp_Trans;
                    this.baseLineLvl_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDDown_Base;
                    this.stepSize1_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDDown_Step;
                    this.transTime4_SwitchP2 = ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDDown_Trans;
                    break;
                case DeviceType.cctDynamic:
                    if (((DCCTPropertiesModel)this.whiteBoardBtn.properties).dCCTs != null)
                    {
                        this.dCCTs = new ObservableCollection<DCCTConfiguration>();
                        foreach (DCCTConfiguration item in ((DCCTPropertiesModel)this.whiteBoardBtn.properties).dCCTs)
                        {
                            this.dCCTs.Add(item);
                        }
                    }
                    else
                    {
                        this.dCCTs = new ObservableCollection<DCCTConfiguration>();
                        this.maxTemperature_DCCT = 65;
                        this.minTemperature_DCCT = 27;
                    }
                    break;
                default:
                    break;
            }
        }

        private void PropertiesPageViewModel_NewChannel(object sender, NewChannelEventArgs e)
        {
            if (this.artNetManager.currentDriver.driverType == DriverType.ConstantCurrent)
            {
                // Channels are 1-based while ConstantValues is 0-based. Only constant-current
                // drivers update the shown value per channel.
                this.ConstantValue = this.artNetManager.currentDriver.ConstantValues[e.Channel - 1].ToString();
            }
        }
        /// <summary>
        /// Gets the identify single light.
        /// </summary>
        /// <value>The identify single light.</value>
        public Command IdentifySingleLight
        {
            get
            {
                return new Command(async () =>
                {
                    // Flashes the light between 100 and 10 three times, 100 ms apart, then
                    // restores the slider level.
                    this.artNetManager.ChangeLightValue(100, ((WhiteBoardOutput)this.whiteBoardBtn).Channel1);
                    await Task.Delay(100);
                    this.artNetManager.ChangeLightValue(10, ((WhiteBoardOutput)this.whiteBoardBtn).Channel1);
                    await Task.Delay(100);
                    this.artNetManager.ChangeLightValue(100, ((WhiteBoardOutput)this.whiteBoardBtn).Channel1);
                    await Task.Delay(100);
                    this.artNetManager.ChangeLightValue(10, ((WhiteBoardOutput)this.whiteBoardBtn).Channel1);
                    await Task.Delay(100);
                    this.artNetManager.ChangeLightValue(100, ((WhiteBoardOutput)this.whiteBoardBtn).Channel1);
                    await Task.Delay(100);
                    this.artNetManager.ChangeLightValue(10, ((WhiteBoardOutput)this.whiteBoardBtn).Channel1);
                    await Task.Delay(100);
                    this.artNetManager.ChangeLightValue(this.directLSlider_SLight, ((WhiteBoardOutput)this.whiteBoardBtn).Channel1);
                });
            }
        }

        /// <summary>
        /// Gets the identify CCT light.
        /// </summary>
        /// <value>The identify CCT light.</value>
        public Command IdentifyCCTLight
        {
            get
            {
                return new Command(async () =>
                {
                    // Flashes the CCT pair between 100 and 10 three times, then restores
                    // cct_Intensity.
                    this.DirectCCTControl(100);
                    await Task.Delay(100);
                    this.DirectCCTControl(10);
                    await Task.Delay(100);
                    this.DirectCCTControl(100);
                    await Task.Delay(100);
                    this.DirectCCTControl(10);
                    await Task.Delay(100);
                    this.DirectCCTControl(100);
                    await Task.Delay(100);
                    this.DirectCCTControl(10);
                    await Task.Delay(100);
                    this.DirectCCTControl(this.cct_Intensity);
                });
            }
        }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        public Command CancelCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await PopupNavigation.Instance.PopAsync(true);
                });
            }
        }

        /// <summary>
        /// Gets the set clock.
        /// </summary>
        /// <value>The set clock.</value>
        public Command SetClock
        {
            get
            {
                return new Command(() =>
                {
                    // Sends the time as unpadded ASCII "H:M:S" text, so 9:05:07 is sent as
                    // "9:5:7". The selected day is sent after it.
                    byte[] time = Encoding.ASCII.GetBytes(driverClock.Hours.ToString() + ":" + this.driverClock.Minutes.ToString() + ":" + this.driverClock.Seconds.ToString());
                    this.artNetManager.SetDriverClock(time);
                    this.artNetManager.ChangeSelectedDay(this.DaySelected_ClockI);
                });
            }
        }

        /// <summary>
        /// Gets the set temp.
        /// </summary>
        /// <value>The set temp.</value>
        public Command SetTemp
        {
            get
            {
                return new Command(async () =>
                {
                    DriverOptionPageViewModel.GetCurrentBoard().CCTValue = new CCTValues() { minTemp = this.wTemp, maxTemp = this.cTemp, selTemp = this.selTemp };
                });
            }
        }

        /// <summary>
        /// Gets the device clock.
        /// </summary>
        /// <value>The device clock.</value>
        public Command DeviceClock
        {
            get
            {
                return new Command(() =>
                {
                    this.hour = DateTime.Now.Hour;
                    this.minutes = DateTime.Now.Minute;
                    this.seconds = DateTime.Now.Second;

                    TimeSpan time = new TimeSpan(this.hour, this.minutes, this.seconds);
                    this.driverClock = time;
                });
            }
        }

        /// <summary>
        /// Gets the change constant command.
        /// </summary>
        /// <value>The change constant command.</value>
        public Command ChangeConstantCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (this.artNetManager.currentDriver.driverType == DriverType.ConstantCurrent)
                    {
                        try
                        {
                            await PopupNavigation.Instance.PushAsync(new ChangeCurrentPopup(this), true);
                        }
                        catch (Exception)
                        {
                            await PopupNavigation.Instance.PushAsync(new DisplayMessagePopup("Error", "Invalid output channels. Please select valid output channels and try again", true), true);
                        }
                    }
                    else
                    {
                        await PopupNavigation.Instance.PushAsync(new ChangeVoltagePopup(this), true);
                    }
                });
            }
        }
        /// <summary>
        /// Gets the reset clock.
        /// </summary>
        /// <value>The reset clock.</value>
        public Command ResetClock
        {
            get {
                return new Command(() =>
                {
                    // resetTimeSpan is set only by the running timer. It stays zero until the
                    // first tick.
                    this.driverClock = this.resetTimeSpan;
                    });

}
        }

        /// <summary>
        /// Gets the identify OCC command.
        /// </summary>
        /// <value>The identify OCC command.</value>
        public Command IdentifyOCCCommand
        {
            get { return new Command(async (sender) => {
                // Ignores repeated taps until six seconds have passed since the last identify
                // request.
                if (!this.identyOCCSent)
                {
                    this.identyOCCSent = true;
                    this.artNetManager.IdentifyOCC(this.channelNo_OCC);
                    await Task.Delay(TimeSpan.FromSeconds(6));
                    this.identyOCCSent = false;
                }
                
            });           }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>The save command.</value>
        public Command SaveCommand
        {
            get {
                return new Command(async () =>
                {
                    switch (
                    this.whiteBoardDeviceType )
                    {
                        // The 1-based channel is split into a byte index and a bit inside that byte.
                        case DeviceType.singleColour:
                                              
                            ((SLightPropertiesModel)this.whiteBoardBtn.properties).byteIndex = (((WhiteBoardOutput)this.whiteBoardBtn).Channel1 - 1) / 8;
                            ((SLightPropertiesModel)this.whiteBoardBtn.properties).intPosition = (((WhiteBoardOutput)this.whiteBoardBtn).Channel1 - 1) % 8;
                            ((SLightPropertiesModel)this.whiteBoardBtn.properties).position = (byte)Math.Pow(2, (((WhiteBoardOutput)this.whiteBoardBtn).Channel1 - 1) % 8);
                            this.whiteBoardBtn.groupNo = ((WhiteBoardOutput)this.whiteBoardBtn).Channel1.ToString();
                            StaticInformation.GetInstance().SetChInUse(((WhiteBoardOutput)this.whiteBoardBtn).Channel1);
                            break;
                        // Warm byte indexes are offset by 6, while cold ones are not.
                        case DeviceType.cctColour:
                            this.whiteBoardBtn.groupNo = ((WhiteBoardOutput)this.whiteBoardBtn).Channel1.ToString();
                            StaticInformation.GetInstance().SetChInUse(((WhiteBoardOutput)this.whiteBoardBtn).Channel1);
                            this.whiteBoardBtn.groupNo2 = ((WhiteBoardOutput)this.whiteBoardBtn).Channel2.ToString();
                            StaticInformation.GetInstance().SetChInUse(((WhiteBoardOutput)this.whiteBoardBtn).Channel2);
                            ((CctPropertiesModel)this.whiteBoardBtn.properties).warmByte = (((WhiteBoardOutput)this.whiteBoardBtn).Channel1 - 1) / 8 + 6;
                            ((CctPropertiesModel)this.whiteBoardBtn.properties).coldByte = (((WhiteBoardOutput)this.whiteBoardBtn).Channel2 - 1) / 8;
                            ((CctPropertiesModel)this.whiteBoardBtn.properties).wIntPosition = ((WhiteBoardOutput)this.whiteBoardBtn).Channel1;
                            ((CctPropertiesModel)this.whiteBoardBtn.properties).cIntPosition = ((WhiteBoardOutput)this.whiteBoardBtn).Channel2;
                            ((CctPropertiesModel)this.whiteBoardBtn.properties).WPosition = (byte)Math.Pow(2, (((WhiteBoardOutput)this.whiteBoardBtn).Channel1 - 1) % 8);
                            ((CctPropertiesModel)this.whiteBoardBtn.properties).CPosition = (byte)Math.Pow(2, (((WhiteBoardOutput)this.whiteBoardBtn).Channel2 - 1) % 8);
                            ((CctPropertiesModel)this.whiteBoardBtn.properties).sTemperature = this.selTemp;
                            ((CctPropertiesModel)this.whiteBoardBtn.properties).wTemperature = this.wTemp;
                            ((CctPropertiesModel)this.whiteBoardBtn.properties).cTemperature = this.cTemp;
                            break;
                        case DeviceType.occupancy:
                            ((OCCPropertiesModel)this.whiteBoardBtn.properties).intPosition = this.channelNo_OCC;
                            // Occupancy channels 1 to 8 map to bits 0 to 7 of byte 6, and channels
                            // 9 to 16 map to byte 7. Channel 10 gives byte 7 and mask 2.
                            if (this.channelNo_OCC < 9)
                            {
                                ((OCCPropertiesModel)this.whiteBoardBtn.properties).byteIndex = 6;
                                ((OCCPropertiesModel)this.whiteBoardBtn.properties).position = (byte)Math.Pow(2, this.channelNo_OCC - 1);
                            }
                            else
                            {
                                ((OCCPropertiesModel)this.whiteBoardBtn.properties).byteIndex = 7;
                                ((OCCPropertiesModel)this.whiteBoardBtn.properties).position = (byte)Math.Pow(2, this.channelNo_OCC - 9);
                            }
                            break;
                        case DeviceType.cctDynamic:
                            if (this.dCCTs != null)
                            {
                                ((DCCTPropertiesModel)this.whiteBoardBtn.properties).dCCTs = this.dCCTs.ToList();
                            }
                            break;
                        // Levels and times are stored as bytes, so values above 255 wrap. 300 is
                        // stored as 44.
                        case DeviceType.presence:
                            ((PresencePropertiesModel)this.whiteBoardBtn.properties).target = (byte)this.targetLvl_Pres;
                            ((PresencePropertiesModel)this.whiteBoardBtn.properties).baseline = (byte)this.baseLineLvl_Pres;
                            ((PresencePropertiesModel)this.whiteBoardBtn.properties).transition = (byte)this.transTime_Pres;
                            ((PresencePropertiesModel)this.whiteBoardBtn.properties).dimTime = (byte)this.dimTime_Pres;
                            ((PresencePropertiesModel)this.whiteBoardBtn.properties).dimLvl = (byte)this.dimLvl_Pres;
                            ((PresencePropertiesModel)this.whiteBoardBtn.properties).baseTime = (byte)this.baseTime_Pres;
                            break;
                        case DeviceType.absence:
                            ((AbsencePropertiesModel)this.whiteBoardBtn.properties).target = (byte)this.targetLvl_ABS;
                            ((AbsencePropertiesModel)this.whiteBoardBtn.properties).baseline = (byte)this.baseLineLvl_ABS;
                            ((AbsencePropertiesModel)this.whiteBoardBtn.properties).transition = (byte)this.transTime_ABS;
                            ((AbsencePropertiesModel)this.whiteBoardBtn.properties).dimTime = (byte)this.dimTime_ABS;
                            ((AbsencePropertiesModel)this.whiteBoardBtn.properties).dimLvl = (byte)this.dimLvl_ABS;
                            ((AbsencePropertiesModel)this.whiteBoardBtn.properties).baseTime = (byte)this.baseTime_ABS;
                            break;
                        case DeviceType.dlh:
                            // Only the two low bytes of the lux value are kept, in the platform's
                            // byte order. The constructor reads them back with
                            // BitConverter.ToInt16.
                            byte[] lux = BitConverter.GetBytes(this.targetLuxL_DLH);
                            ((DayLightPropertiesModel)this.whiteBoardBtn.properties).targetLuxL = new byte[] { lux[0], lux[1] };
                            ((DayLightPropertiesModel)this.whiteBoardBtn.properties).targetLuxH = (byte)this.targetLuxH_DLH;
                            ((DayLightPropertiesModel)this.whiteBoardBtn.properties).dimUp = (byte)this.dimUp_DLH;
                            ((DayLightPropertiesModel)this.whiteBoardBtn.properties).dimDown = (byte)this.dimDown_DLH;
                            ((DayLightPropertiesModel)this.whiteBoardBtn.properties).treshold = (byte)this.treshold_DLH;
                            break;
                        case DeviceType.wallSwitch:
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).switched_Upper = (byte)this.upperLvl_SwitchP1;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).switched_Lower = (byte)this.lowerLvl_SwitchP1;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).switched_Trans = (byte)this.transTime_SwitchP1;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target = (byte)this.targetLvl_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target2 = (byte)this.targetLvl_2_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target3 = (byte)this.targetLvl_3_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target4 = (byte)this.targetLvl_4_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target5 = (byte)this.targetLvl_5_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target6 = (byte)this.targetLvl_6_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target7 = (byte)this.targetLvl_7_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Target8 = (byte)this.targetLvl_8_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2_Trans = (byte)this.transTime_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2O_Target = (byte)this.targetLvl2_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2O_Trans = (byte)this.transTime2_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2O_OvTime = (byte)this.overrTime_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_Target = (byte)this.targetLvl_SwitchP1;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_BaseL = (byte)this.baseLineLvl_SwitchP1;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_Trans = (byte)this.transTime2_SwitchP1;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_DimTime = (byte)this.dimTime_SwitchP1;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_DimLvl = (byte)this.dimLvl_SwitchP1;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).go2T_BaseT = (byte)this.baseTime_SwitchP1;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDUp_Upper = (byte)this.upperLvl_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDUp_Step = (byte)this.stepSize_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDUp_Trans = (byte)this.transTime3_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDDown_Base = (byte)this.baseLineLvl_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDDown_Step = (byte)this.stepSize1_SwitchP2;
                            ((WSwitchPropertiesModel)this.whiteBoardBtn.properties).stepDDown_Trans = (byte)this.transTime4_SwitchP2;
                            break;
                        case DeviceType.rtcPolicy:
                            ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOnTime[0] = (byte)this.onTimeHour_RTC1;
                            ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOnTime[1] = (byte)this.onTimeMinute_RTC1;
                            ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOnTime[2] = (byte)this.onTimeSecond_RTC1;
                            ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOffTime[0] = (byte)this.offTimeHour_RTC1;
                            ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOffTime[1] = (byte)this.offTimeMinute_RTC1;
                            ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOffTime[2] = (byte)this.offTimeSecond_RTC1;
                            ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOnTarget = (byte)this.onTargetLevel_RTC1;
                            ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyOffTarget = (byte)this.offTargetLevel_RTC1;
                            ((RTCPropertiesModel)this.whiteBoardBtn.properties).DailyTrans = (byte)this.transTime_RTC1;
                            #region load boolDays
                            // The array is stored from Saturday down to Sunday, matching the
                            // reverse order used when loading. Index 0 is Saturday and index 6 is
                            // Sunday.
                            bool[] boolDaysToSunday = { this.saturday_RTC2, this.friday_RTC2, this.thursday_RTC2, this.wednesday_RTC2, this.tuesday_RTC2, this.monday_RTC2, this.sunday_RTC2 };
                            ((RTCPropertiesModel)this.whiteBoardBtn.properties).boolDays = boolDaysToSunday;
                            // BitArray.CopyTo packs element 0 into the lowest bit. Saturday
                            // becomes bit 0 and Sunday bit 6, so Monday to Friday alone gives
                            // 0b0111110 = 62.
                            BitArray bits = new BitArray(boolDaysToSunday);

                            byte[] bytes = new byte[1];
                            bits.CopyTo(bytes, 0);
                            ((RTCPropertiesModel)this.whiteBoardBtn.properties).WeeklyDays = bytes[0];

                            #endregion
                            break;
                        case DeviceType.rgbCycle:
                            ((CycleRGBPropertiesModel)this.whiteBoardBtn.properties).PhaseTime = this.phaseTime_Cycle;
                            break;
                        // Each colour uses its own byte-index offset: red 0, green 6 and blue 12.
                        // The bit masks come from the 1-based channel, so channel 9 gives mask 1.
                        case DeviceType.rgbLight:
                            this.whiteBoardBtn.groupNo = ((WhiteBoardOutput)this.whiteBoardBtn).Channel1.ToString();
                            StaticInformation.GetInstance().SetChInUse(((WhiteBoardOutput)this.whiteBoardBtn).Channel1);
                            this.whiteBoardBtn.groupNo2 = ((WhiteBoardOutput)this.whiteBoardBtn).Channel2.ToString();
                            StaticInformation.GetInstance().SetChInUse(((WhiteBoardOutput)this.whiteBoardBtn).Channel2);
                            this.whiteBoardBtn.groupNo3 = ((WhiteBoardOutput)this.whiteBoardBtn).Channel3.ToString();
                            StaticInformation.GetInstance().SetChInUse(((WhiteBoardOutput)this.whiteBoardBtn).Channel3);
                            ((RGBLightPropertiesModel)this.whiteBoardBtn.properties).RChannel = ((WhiteBoardOutput)this.whiteBoardBtn).Channel1;
                            ((RGBLightPropertiesModel)this.whiteBoardBtn.properties).GChannel = ((WhiteBoardOutput)this.whiteBoardBtn).Channel2;
                            ((RGBLightPropertiesModel)this.whiteBoardBtn.properties).BChannel = ((WhiteBoardOutput)this.whiteBoardBtn).Channel3;
                            ((RGBLightPropertiesModel)this.whiteBoardBtn.properties).RBytePosition = (((WhiteBoardOutput)this.whiteBoardBtn).Channel1 - 1) / 8;
                            ((RGBLightPropertiesModel)this.whiteBoardBtn.properties).GBytePosition = (((WhiteBoardOutput)this.whiteBoardBtn).Channel2 - 1) / 8 + 6;
                            ((RGBLightPropertiesModel)this.whiteBoardBtn.properties).BBytePosition = (((WhiteBoardOutput)this.whiteBoardBtn).Channel3 - 1) / 8 + 12;
                            ((RGBLightPropertiesModel)this.whiteBoardBtn.properties).RChannelByte = (int)Math.Pow(2, (((WhiteBoardOutput)this.whiteBoardBtn).Channel1 - 1) % 8);
                            ((RGBLightPropertiesModel)this.whiteBoardBtn.properties).GChannelByte = (int)Math.Pow(2, (((WhiteBoardOutput)this.whiteBoardBtn).Channel2 - 1) % 8);
                            ((RGBLightPropertiesModel)this.whiteBoardBtn.properties).BChannelByte = (int)Math.Pow(2, (((WhiteBoardOutput)this.whiteBoardBtn).Channel3 - 1) % 8);
                            break;
                        case DeviceType.switchType:
                            ((MPDPropertiesModel)this.whiteBoardBtn.properties).activationType = new byte[4];
                            ((MPDPropertiesModel)this.whiteBoardBtn.properties).mpdGroup = this.mpdNo_SwitchI;
                            ((MPDPropertiesModel)this.whiteBoardBtn.properties).intPosition = this.channelNo_SwitchI;
                            ((MPDPropertiesModel)this.whiteBoardBtn.properties).buttonCount = (this.mpdButtonCount_SwitchI + 1);
                            // For MPD group 0 the 1-based channel goes in the low nibble, and for
                            // group 1 it goes in the high nibble. Channel 2 in group 1 gives (3 <<
                            // 4) = 48. Any other group leaves position unchanged.
                            switch (this.mpdNo_SwitchI)
                            {
                                case 0:
                                    ((MPDPropertiesModel)this.whiteBoardBtn.properties).position = BitConverter.GetBytes(this.channelNo_SwitchI + 1)[0];
                                    break;
                                case 1:
                                    ((MPDPropertiesModel)this.whiteBoardBtn.properties).position = BitConverter.GetBytes((this.channelNo_SwitchI + 1) << 4)[0];
                                    break;
                            }
                            // Two buttons share each activation byte: even-indexed buttons use the
                            // low nibble and odd-indexed buttons the high nibble. activationType
                            // is cleared to four zero bytes first, so the OR builds each byte from
                            // scratch and covers eight buttons.
                            for (int i = 0; i < this.mpdDev.Count; i++)
                            {
                                switch (i % 2)
                                {
                                    case 0:
                                        ((MPDPropertiesModel)this.whiteBoardBtn.properties).activationType[i / 2] |= BitConverter.GetBytes(Convertor.GetActiveFromIndex(this.mpdDev[i].indexUp))[0];
                                        break;
                                    case 1:
                                        ((MPDPropertiesModel)this.whiteBoardBtn.properties).activationType[i / 2] |= BitConverter.GetBytes(Convertor.GetActiveFromIndex(this.mpdDev[i].indexUp) << 4)[0];
                                        break;
                                }
                                ((MPDPropertiesModel)this.whiteBoardBtn.properties).activationTypeBtns[i] = Convertor.GetActiveFromIndex(this.mpdDev[i].indexUp);
                            }
                            break;
                        default:
                            break;
                    }
                    // Marks the board button green once the properties have been written back,
                    // then closes the popup.
                    this.whiteBoardBtn.confirmationClr = Xamarin.Forms.Color.Green;
                    await PopupNavigation.Instance.PopAsync(true);
                });
            }
        }

        /// <summary>
        /// Gets the identify switch command.
        /// </summary>
        /// <value>The identify switch command.</value>
        public Command IdentifySwitchCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Toggles switch identify mode. While it is on, incoming packets highlight the
                    // pressed button.
                    this.IdentifySwitch = this.IdentifySwitch == true ? false : true;
                });
            }
        }

        /// <summary>
        /// Gets the flash light identify command.
        /// </summary>
        /// <value>The flash light identify command.</value>
        public Command FlashLightIdentifyCommand
        {
            get
            {
                return new Command(() =>
                {
                    this.IdentifyOCC = this.IdentifyOCC == true ? false : true;
                });
            }
        }

        public Command Channel_Change_Command
        {
            get
            {
                return new Command(async () =>
                {
                    switch (this.whiteBoardBtn.deviceType)
                    {
                        case DeviceType.singleColour:
                            StaticInformation.GetInstance().SetChSelected(((WhiteBoardOutput)this.whiteBoardBtn).Channel1, this.whiteBoardBtn.deviceType, 1);
                            break;
                        case DeviceType.cctColour:
                            StaticInformation.GetInstance().SetChSelected(((WhiteBoardOutput)this.whiteBoardBtn).Channel1, this.whiteBoardBtn.deviceType, 1);
                            StaticInformation.GetInstance().SetChSelected(((WhiteBoardOutput)this.whiteBoardBtn).Channel2, this.whiteBoardBtn.deviceType, 2);
                            break;
                        case DeviceType.rgbLight:
                            StaticInformation.GetInstance().SetChSelected(((WhiteBoardOutput)this.whiteBoardBtn).Channel1, this.whiteBoardBtn.deviceType, 1);
                            StaticInformation.GetInstance().SetChSelected(((WhiteBoardOutput)this.whiteBoardBtn).Channel2, this.whiteBoardBtn.deviceType, 2);
                            StaticInformation.GetInstance().SetChSelected(((WhiteBoardOutput)this.whiteBoardBtn).Channel3, this.whiteBoardBtn.deviceType, 3);
                            break;
                    }
                    // Marks the current channels as selected before opening the picker, so they
                    // are shown as taken by this device.
                    await PopupNavigation.Instance.PushAsync(new ChannelSelectPopup((WhiteBoardOutput)this.whiteBoardBtn), true);
                });
            }
        }

        /// <summary>
        /// Gets the defaults command.
        /// </summary>
        /// <value>The defaults command.</value>
        public Command DefaultsCommand {
            get
            {
                // Resets absence, presence, switch, daylight and schedule fields to default values
                // whatever the device type. The RTC on/off seconds and several transition times
                // are left unchanged.
                return new Command(() =>
                {
                    this.targetLvl_ABS = 100;
                    this.dimLvl_ABS = 50;
                    this.baseTime_ABS = 15;
                    this.dimTime_ABS = 15;
                    this.targetLvl_Pres = 100;
                    this.dimLvl_Pres = 50;
                    this.baseTime_Pres = 15;
                    this.dimTime_Pres = 15;
                    this.targetLvl_8_SwitchP2 = 80;
                    this.targetLvl_7_SwitchP2 = 70;
                    this.targetLvl_6_SwitchP2 = 60;
                    this.targetLvl_5_SwitchP2 = 50;
                    this.targetLvl_4_SwitchP2 = 40;
                    this.targetLvl_3_SwitchP2 = 30;
                    this.targetLvl_2_SwitchP2 = 20;
                    this.targetLvl_SwitchP2 = 10;
                    this.targetLvl_SwitchP1 = 100;
                    this.upperLvl_SwitchP1 = 100;
                    this.dimLvl_SwitchP1 = 50;
                    this.baseTime_SwitchP1 = 15;
                    this.dimTime_SwitchP1 = 15;
                    this.overrTime_SwitchP2 = 10;
                    this.upperLvl_SwitchP2 = 100;
                    this.targetLvl2_SwitchP2 = 100;
                    this.dimUp_DLH = 100;
                    this.dimDown_DLH = 100;
                    this.treshold_DLH = 10;
                    this.targetLuxL_DLH = 400;
                    this.stepSize1_SwitchP2 = 20;
                    this.stepSize_SwitchP2 = 20;
                    this.sunday_RTC2 = false;
                    this.saturday_RTC2 = false;
                    this.monday_RTC2 = true;
                    this.tuesday_RTC2 = true;
                    this.wednesday_RTC2 = true;
                    this.thursday_RTC2 = true;
                    this.friday_RTC2 = true;
                    this.offTimeHour_RTC1 = 18;
                    this.offTimeMinute_RTC1 = 30;
                    this.onTimeHour_RTC1 = 7;
                    this.onTimeMinute_RTC1 = 0;
                    this.onTargetLevel_RTC1 = 100;
                });
            }
        }

        /// <summary>
        /// Gets the identify RGB command.
        /// </summary>
        /// <value>The identify RGB command.</value>
        public Command IdentifyRGBCommand { get
            {
                return new Command(async () =>
                {
                    this.artNetManager.IdentifyRGB(this.RChannel, this.GChannel, this.BChannel);
                });
            }
        }

        /// <summary>
        /// Both handlers cast every packet to ArtOscRDMPacket. Each runs only while its identify
        /// mode is switched on.
        /// </summary>
        private void Artosc_NewPacket(object sender, ArtNet.Sockets.NewPacketEventArgs<Packets.ArtOscPacket> e)
        {
            if (this.IdentifySwitch)
            {
                this.HandleIdentifySwitch((Packets.ArtOscRDMPacket)e.Packet);
            }

            if (this.IdentifyOCC)
            {
                this.HandleIdentifyFlashOCC((Packets.ArtOscRDMPacket)e.Packet);
            }

        }

        private async void HandleIdentifyFlashOCC(Packets.ArtOscRDMPacket packet)
        {
            // Reacts only to packets whose UID matches the occupancy device and whose sensor
            // number is 8. UIDs are compared as hyphenated hex strings.
            if (BitConverter.ToString(this.artNetManager.currentDriver.occPH.uid).Equals(BitConverter.ToString(packet.Uid)) && packet.SensorNumber == 8)
            {
                // Sets the selected occupancy channel to the sub-device that sent the packet, then
                // flashes that sensor and blinks the FlashIdentified indicator twice.
                this.channelNo_OCC = packet.Subdevice;
                this.artNetManager.IdentifyOCC(this.channelNo_OCC);
                this.FlashIdentified = true;
                await Task.Delay(TimeSpan.FromMilliseconds(200));
                this.FlashIdentified = false;
                await Task.Delay(TimeSpan.FromMilliseconds(200));
                this.FlashIdentified = true;
                await Task.Delay(TimeSpan.FromMilliseconds(200));
                this.FlashIdentified = false;
            }
        }

        private async void HandleIdentifySwitch(Packets.ArtOscRDMPacket packet)
        {
            if (BitConverter.ToString(this.artNetManager.currentDriver.mpdPH.uid).Equals(BitConverter.ToString(packet.Uid)))
            {
                // Two sensor numbers map to each button, and the first button is at sensor 16.
                // Sensor 16 or 17 gives index 0, and sensor 30 gives index 7. Indexes outside the
                // mpdDev list are ignored.
                int buttonIndex = packet.SensorNumber / 2 - 8;
                if (buttonIndex < 0 || buttonIndex >= this.mpdDev.Count)
                {
                    return;
                }

                // The packet's Subdevice is 1-based, while channelNo_SwitchI is 0-based.
                this.channelNo_SwitchI = packet.Subdevice - 1;
                MPDDev button = this.mpdDev[buttonIndex];
                button.Identified = true;
                await Task.Delay(TimeSpan.FromMilliseconds(300));
                button.Identified = false;
            }
        }

        private async void GetTheTime(int reserved)
        {
            DriverClockObject driverClockObject = this.artNetManager.currentDriver.clock;
            // Moves the driver's last reported time forward by the time elapsed since it was
            // received. For example, a reading of 10:00:00 received at 09:59:50 local time and
            // opened at 10:00:05 gives 10:00:15.
            var timeDifference = DateTime.Now.TimeOfDay.Subtract(driverClockObject.ReceiveTime);
            this.driverClock = driverClockObject.DriverTime.Add(timeDifference);
            this.hour = this.driverClock.Hours;
            this.minutes = this.driverClock.Minutes;
            this.seconds = this.driverClock.Seconds;
            this.resetHour = this.driverClock.Hours;
            this.resetMinutes = this.driverClock.Minutes;
            this.resetSeconds = this.driverClock.Seconds;
            // Starts a one-second timer. It keeps running while TimeStartStop is true, and each
            // call to this method starts another one.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                return this.UpdateTimeOnTimer();
            });
        }

        public async void HighLight()
        {
            for (int index = 0; index < 6; index++)
            {
                this.borderColour = Color.DarkRed;
                await Task.Delay(TimeSpan.FromSeconds(0.5));
                this.borderColour = Color.Transparent;
                await Task.Delay(TimeSpan.FromSeconds(0.5));
            }
        }

        private bool UpdateTimeOnTimer()
        {
            // A tick can pass 60 seconds, which TimeSpan rolls over into the next minute, so the
            // tick after it goes on from second 1. Hour and minutes are refreshed from driverClock
            // through its setter.
            if (this.seconds == 61)
            {
                this.seconds = 1;
            }

            // The post-increment builds the TimeSpan from the current seconds and then advances
            // the counter for the next tick. The TimeSpan constructor carries seconds of 60 or
            // more into the minutes.
            TimeSpan time = new TimeSpan(this.hour, this.minutes, this.seconds++);
            // The reset time keeps the hour and minute captured at load but takes the running
            // seconds value.
            this.resetTimeSpan = new TimeSpan(this.resetHour, this.resetMinutes, this.seconds);
            this.driverClock = time;
            // Returning false from the Device.StartTimer callback stops the timer, so clearing
            // TimeStartStop ends the clock updates.
            return this.TimeStartStop;
        }

        private void CreateNibbles()
        {
            // Grows or shrinks mpdDev so that it holds mpdButtonCount_SwitchI + 1 entries. New
            // entries are numbered on from the current count.
            int difference = this.mpdButtonCount_SwitchI + 1 - this.mpdDev.Count;
            if (difference > 0)
            {
                for (int i = 0; i < difference; i++)
                {
                    this.mpdDev.Add(new MPDDev { count = this.mpdDev.Count + 1 });
                }
                return;
            }
            else
            {
                for (int i = this.mpdDev.Count - 1; i > this.mpdButtonCount_SwitchI; i--)
                {
                    this.mpdDev.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Sends the RGB levels, scaled by the RGB intensity, to the light.
        /// </summary>
        private void RGBIntensityChanged()
        {
            // Scales each colour level by RGBIntensity out of 255. With RGBIntensity 51, a red
            // level of 200 sends 200 * 51 / 255 = 40.
            int red = this.RedLevel * this.RGBIntensity / 255;
            int green = this.GreenLevel * this.RGBIntensity / 255;
            int blue =  this.BlueLevel * this.RGBIntensity / 255;

            this.artNetManager.ChangeRGBLight(red, ((WhiteBoardOutput)this.whiteBoardBtn).Channel1, green, ((WhiteBoardOutput)this.whiteBoardBtn).Channel2, blue, ((WhiteBoardOutput)this.whiteBoardBtn).Channel3);
        }

        private void DirectLightControl()
        {
            this.artNetManager.ChangeLightValue(this.directLSlider_SLight, ((WhiteBoardOutput)this.whiteBoardBtn).Channel1);
        }

        private void DirectCCTControl(int amount)
        {
            // Maps the selected temperature to a 0..255 warm share between wTemp and cTemp. With
            // wTemp 27, cTemp 65 and selTemp 50, (50 - 27) * 255 / 38 = 154, which leaves 101 for
            // the cold share. A range of one temperature has no share to send.
            if (this.cTemp == this.wTemp)
            {
                return;
            }
            int sliderValue = (this.selTemp - this.wTemp) * 255 / (this.cTemp - this.wTemp);
            int sliderValue2 = 255 - sliderValue;

            // Scales both shares by amount as a percentage. With amount 10 and a warm share of
            // 154, 154 * 10 / 100 = 15. Math.Abs keeps the value non-negative when selTemp lies
            // outside the warm-cold range.
            int warm = Math.Abs(sliderValue * amount / 100);
            int cold = Math.Abs(sliderValue2 * amount / 100);
            // Channel2 receives the warm value and Channel1 receives the cold one.
            this.artNetManager.ChangeCCTValue(((WhiteBoardOutput)this.whiteBoardBtn).Channel2, warm, ((WhiteBoardOutput)this.whiteBoardBtn).Channel1, cold);
        }

        /// <summary>
        /// Raises the property changed event.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            // Setting a property by name here has side effects. Changing the button count resizes
            // mpdDev, changing the slider drives the light, and changing a CCT value resends the
            // warm/cold output.
            if (propertyName == "mpdButtonCount_SwitchI")
            {
                this.CreateNibbles();
            }

            if (propertyName == "directLSlider_SLight")
            {
                this.DirectLightControl();
            }

            if (propertyName == "cct_Intensity" ||
                propertyName == "wTemp" ||
                propertyName == "cTemp" ||
                propertyName == "selTemp")
            {
                this.DirectCCTControl(this.cct_Intensity);
            }
        }
    }
}
