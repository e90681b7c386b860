/*
 * Defines icon buttons for a bottom toolbar. A base Button subclass carries a BottomButtonType
 * tag, and each subclass's constructor sets its own tag, a transparent background and a white
 * font-glyph image. Click handling can tell the buttons apart by reading type instead of testing
 * the subclass. Every constructor reads a font family from Application.Current.Resources, so the
 * application resources must already be loaded before any of these buttons is created.
 */
using garteNex.Enums;
using Xamarin.Forms;

namespace garteNex.UIObjects
{
    public class BottomBarBtn : Button
    {
        /// <summary>
        /// Backing field for type; it holds the enum's default value until a subclass constructor
        /// assigns its own tag.
        /// </summary>
        BottomButtonType _Type;
        public BottomButtonType type
        {
            get => _Type;
            set
            {
                // Assigning the current value again returns early, so PropertyChanged for type is
                // raised only on a real change.
                if (_Type == value) return;
                _Type = value;
                OnPropertyChanged();
            }
        }
    }


    public class BottomBarResetBtn : BottomBarBtn
    {
        public BottomBarResetBtn()
        {

            // The tag is set in the constructor, so its PropertyChanged is raised before the
            // creator can attach any handler.
            type = BottomButtonType.reset;
            BackgroundColor = Color.Transparent;
            // The resource is cast to OnPlatform<string> and then converted implicitly to the
            // string for the running platform. A missing key, or a resource of another type,
            // throws here during construction.
            ImageSource = new FontImageSource()
            {
                Color = Color.White,
                Glyph = "\uf12d",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
        }
    }

    public class BottomBarImpExpBtn : BottomBarBtn
    {
        public BottomBarImpExpBtn()
        {

            // Unlike the other buttons, this one takes its glyph from the Icomoon resource font
            // rather than FontAwesomeSolid.
            type = BottomButtonType.impexp;
            BackgroundColor = Color.Transparent;
            ImageSource = new FontImageSource() {
                Color = Color.White,
                Glyph = "\ue967",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["Icomoon"] };
        }
    }

    public class BottomBarBackBtn : BottomBarBtn
    {
        public BottomBarBackBtn()
        {

            type = BottomButtonType.back;
            BackgroundColor = Color.Transparent;
            ImageSource = new FontImageSource()
            {
                Color = Color.White,
                Glyph = "\uf1da",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
        }
    }


    public class BottomQCreateBtn : BottomBarBtn
    {
        public BottomQCreateBtn()
        {

            type = BottomButtonType.qcreate;
            BackgroundColor = Color.Transparent;
            ImageSource = new FontImageSource()
            {
                Color = Color.White,
                Glyph = "\uf055",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
        }
    }
    public class BottomBarDeleteBtn : BottomBarBtn
    {
        public BottomBarDeleteBtn()
        {

            type = BottomButtonType.delete;
            BackgroundColor = Color.Transparent;
            ImageSource = new FontImageSource()
            {
                Color = Color.White,
                Glyph = "\uf2ed",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
        }
    }

    public class BottomBarConnectBtn : BottomBarBtn
    {
        public BottomBarConnectBtn()
        {

            type = BottomButtonType.connect;
            BackgroundColor = Color.Transparent;
            ImageSource = new FontImageSource()
            {
                Color = Color.White,
                Glyph = "\uf0c1",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
        }
    }
    public class BottomBarSendBtn : BottomBarBtn
    {
        public BottomBarSendBtn()
        {

            type = BottomButtonType.send;
            BackgroundColor = Color.Transparent;
            ImageSource = new FontImageSource()
            {
                Color = Color.White,
                Glyph = "\uf019",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
        }
    }
    public class BottomBarExpandBtn : BottomBarBtn
    {
        public BottomBarExpandBtn()
        {

            type = BottomButtonType.expand;
            BackgroundColor = Color.Transparent;
            ImageSource = new FontImageSource()
            {
                Color = Color.White,
                Glyph = "\uf31e",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
        }
    }
    /// <summary>
    /// Each subclass differs only in its tag and glyph, so a new button follows this same
    /// constructor pattern with its own enum member.
    /// </summary>
    public class BottomBarUnlinkBtn : BottomBarBtn
    {
        public BottomBarUnlinkBtn()
        {

            type = BottomButtonType.unlink;
            BackgroundColor = Color.Transparent;
            ImageSource = new FontImageSource()
            {
                Color = Color.White,
                Glyph = "\uf127",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
        }
    }
}
