// Stand-in for Rg.Plugins.Popup's navigation: a stack of popups over the application's current
// page; pushed pages join Application.Current, are laid out at its page's size and appear.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);
    }

    public static class PopupNavigation
    {
        static readonly PopupNavigationImpl instance = new PopupNavigationImpl();

        public static IPopupNavigation Instance => instance;

        internal static Task Remove(PopupPage page) => instance.RemoveAsync(page);
    }

    class PopupNavigationImpl : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (stack)
                {
                    return stack.ToArray();
                }
            }
        }

        /// <summary>
        /// The animate argument is ignored here and in every pop, so nothing is animated, while
        /// Rg.Plugins.Popup animates the push and pop when it is true.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            return OnMainThread(() =>
            {
                lock (stack)
                {
                    if (stack.Contains(page))
                    {
                        throw new InvalidOperationException("This Page is already in PopupStack");
                    }
                    stack.Add(page);
                }
                Application app = Application.Current;
                page.Parent = app;
                Page main = app?.MainPage;
                if (main != null && main.Width > 0 && main.Height > 0)
                {
                    page.Layout(new Rectangle(0, 0, main.Width, main.Height));
                }
                page.SendAppearing();
            });
        }

        public Task PopAsync(bool animate = true)
        {
            return OnMainThread(() =>
            {
                PopupPage top;
                lock (stack)
                {
                    if (stack.Count == 0)
                    {
                        throw new IndexOutOfRangeException("No Page in PopupStack");
                    }
                    top = stack[stack.Count - 1];
                }
                Close(top);
            });
        }

        public Task PopAllAsync(bool animate = true)
        {
            return OnMainThread(() =>
            {
                PopupPage[] pages;
                lock (stack)
                {
                    if (stack.Count == 0)
                    {
                        throw new IndexOutOfRangeException("No Page in PopupStack");
                    }
                    pages = stack.ToArray();
                }
                for (int i = pages.Length - 1; i >= 0; i--)
                {
                    Close(pages[i]);
                }
            });
        }

        internal Task RemoveAsync(PopupPage page)
        {
            return OnMainThread(() =>
            {
                lock (stack)
                {
                    if (!stack.Contains(page))
                    {
                        return;
                    }
                }
                Close(page);
            });
        }

        /// <summary>
        /// Closing only drops the page from the stack, sends its disappearing and detaches it from
        /// the application; there is no platform view to remove, as the plugin has.
        /// </summary>
        void Close(PopupPage page)
        {
            lock (stack)
            {
                stack.Remove(page);
            }
            page.SendDisappearing();
            page.Parent = null;
        }

        static Task OnMainThread(Action action)
        {
            if (Device.IsInvokeRequired)
            {
                return Device.InvokeOnMainThreadAsync(action);
            }
            try
            {
                action();
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }
    }
}
