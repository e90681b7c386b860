// Stand-in for what the Android platform's renderers do for Forms pages: they make every element
// "platform enabled" (so layouts measure and arrange), lay pages out at the screen's size and
// send Appearing / Disappearing as pages are shown, pushed and popped. Nothing is drawn.
using System;
using Xamarin.Forms;

namespace Xamarin.Forms.Platform.Android
{
    internal static class Screen
    {
        public static readonly Rectangle Bounds = new Rectangle(0, 0, 1280, 800);

        // Watches an application: elements that join it are enabled, and each page that appears
        // (popups too, whose Parent is the application) is enabled as a whole and laid out again.
        public static void Attach(Application application)
        {
            application.DescendantAdded += OnDescendantAdded;
            application.PageAppearing += OnPageAppearing;
            Tablet.Launcher.Watch(application);
        }

        public static void Show(Page page)
        {
            if (page == null)
            {
                return;
            }
            Enable(page);
            if (page is NavigationPage navigation)
            {
                navigation.Pushed -= OnPushed;
                navigation.Pushed += OnPushed;
                navigation.Popped -= OnPopped;
                navigation.Popped += OnPopped;
                navigation.PoppedToRoot -= OnPopped;
                navigation.PoppedToRoot += OnPopped;
            }
            page.Layout(Bounds);
            page.SendAppearing();
        }

        static void OnPushed(object sender, NavigationEventArgs e)
        {
            var navigation = (NavigationPage)sender;
            var controller = (INavigationPageController)navigation;
            if (controller.StackDepth > 1)
            {
                controller.Peek(1).SendDisappearing();
            }
            Enable(e.Page);
            navigation.ForceLayout();
            e.Page.SendAppearing();
        }

        // Popped and PoppedToRoot: the page that was on top goes, the new top appears.
        static void OnPopped(object sender, NavigationEventArgs e)
        {
            var navigation = (NavigationPage)sender;
            Page top = e is PoppedToRootEventArgs root ? Last(root) : e.Page;
            top?.SendDisappearing();
            navigation.ForceLayout();
            navigation.CurrentPage?.SendAppearing();
        }

        static Page Last(PoppedToRootEventArgs e)
        {
            Page last = null;
            foreach (Page page in e.PoppedPages)
            {
                last = page;
            }
            return last;
        }

        static void OnDescendantAdded(object sender, ElementEventArgs e)
        {
            Enable(e.Element);
        }

        static void OnPageAppearing(object sender, Page page)
        {
            if (page.Parent is Application application && page != application.MainPage)
            {
                // A page set over the application (a popup): enable what it was built with and
                // lay it out again, now that its elements measure.
                Enable(page);
                if (page.Width > 0 && page.Height > 0)
                {
                    page.ForceLayout();
                }
                else
                {
                    page.Layout(Bounds);
                }
            }
        }

        static void Enable(Element element)
        {
            if (element is VisualElement visual)
            {
                visual.IsPlatformEnabled = true;
            }
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                Enable(child);
            }
        }
    }
}
