/*
 * Supplies app-wide view state: a status bar height for layout and a command that opens or closes
 * an extra menu popup. The open state lives in the static isExtraMenu, so every instance shares
 * it, as does every Command that ShowExtraMenu builds.
 */
using System;
using garteNex.Interfaces;
using garteNex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class AppViewModel
    {
        public double statusBarHeight { get; set; } = 50;

        public AppViewModel()
        {
            try
            {
                // Adds the platform's status bar height to a base of 50. If the dependency service
                // call throws, the property keeps its initial 50.
                statusBarHeight = 50 + DependencyService.Get<IStatusBar>().GetHeight();
            }
            catch(Exception)
            {

            }
        }

        public static bool isExtraMenu
        {
            get;
            set;
        }

        public Command ShowExtraMenu
        {
            get
            {
                return new Command(async () =>
                {
                    isExtraMenu = !isExtraMenu;
                    if (isExtraMenu)
                    {
                        await PopupNavigation.Instance.PushAsync(new ExtraMenuPopup(), true);

                    }
                    else
                    {
                        try
                        {
                            await PopupNavigation.Instance.PopAllAsync(true);
                        }
                        catch (Exception)
                        {
                            // Running the command again flips isExtraMenu back to true and pushes
                            // the menu once more.
                            ShowExtraMenu.Execute(true);
                        }
                    }

                });
            }
        }
    }
}
