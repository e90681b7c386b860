using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Tablet;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestCollectionOrderer("garteNex.Tests.ByClassName", "garteNex.Tests")]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace garteNex.Tests
{
    /// <summary>
    /// One app per test process, started as the launcher starts it (MainActivity on the stand-in
    /// tablet) when a test first needs it. Tests act on it as a user, on its main thread.
    /// </summary>
    public static class AppSession
    {
        static AppSession()
        {
            Launcher.Start(typeof(garteNex.Droid.MainActivity).Assembly);
        }

        public static T Ui<T>(Func<T> function) => UiThread.Invoke(function);

        public static void Ui(Action action) => UiThread.Invoke(action);

        /// <summary>Waits until the condition, read on the main thread, holds.</summary>
        public static bool WaitFor(Func<bool> condition, double seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (Ui(condition))
                    return true;
                Thread.Sleep(50);
            }
            return Ui(condition);
        }

        public static PopupPage TopPopup => Ui(() => PopupNavigation.Instance.PopupStack.LastOrDefault());

        public static T WaitForPopup<T>(double seconds = 10) where T : PopupPage
        {
            Assert.True(WaitFor(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is T, seconds), "no " + typeof(T).Name + ", top: " + TopPopup);
            return (T)TopPopup;
        }

        public static IEnumerable<Element> Descendants(Element root)
        {
            foreach (Element child in ((IElementController)root).LogicalChildren)
            {
                yield return child;
                foreach (Element e in Descendants(child))
                    yield return e;
            }
        }

        public static T Find<T>(Element root, Func<T, bool> match) where T : Element
            => Ui(() => Descendants(root).OfType<T>().FirstOrDefault(match));

        public static void Tap(Button button) => Ui(() => button.SendClicked());

        public static void TapText(Element root, string text)
        {
            Button button = Find<Button>(root, b => b.Text == text);
            Assert.NotNull(button);
            Tap(button);
        }

        /// <summary>The main page with no popup open, the startup warning accepted.</summary>
        public static MainPage Home()
        {
            WaitFor(() => PopupNavigation.Instance.PopupStack.Count > 0, 3);
            Ui(() =>
            {
                if (PopupNavigation.Instance.PopupStack.LastOrDefault() is Views.FirstPageWarning warning)
                    Descendants(warning).OfType<Button>().First(b => b.Text == "Ok!").SendClicked();
            });
            Assert.True(WaitFor(() => !(PopupNavigation.Instance.PopupStack.FirstOrDefault() is Views.FirstPageWarning)));
            UiThread.InvokeAsync(async () =>
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    await PopupNavigation.Instance.PopAllAsync();
                await MainPage.GetInstance().Navigation.PopToRootAsync();
            }).Wait();
            return MainPage.GetInstance();
        }
    }

    /// <summary>Runs the test classes, one collection each, in the order of their names (the startup warning first).</summary>
    public class ByClassName : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
            => testCollections.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
    }
}
