/*
 * Checks that the startup warning ignores a background tap and the back button, and that Ok!
 * closes it and starts the driver search, seen in the search label.
 */
using garteNex.ViewModels;
using garteNex.Views;
using Xunit;
using static garteNex.Tests.AppSession;

namespace garteNex.Tests
{
    public class J01StartupWarningTests
    {
        [Fact]
        public void WarningShowsOnStartAndOkStartsTheSearch()
        {
            FirstPageWarning warning = WaitForPopup<FirstPageWarning>();
            Ui(() => warning.SendBackgroundClick()).Wait();
            // True means the popup handled the press itself.
            Assert.True(Ui(() => warning.SendBackButtonPressed()));
            Assert.Same(warning, TopPopup);

            var vm = (MainPageViewModel)Ui(() => MainPage.GetInstance().BindingContext);
            TapText(warning, "Ok!");
            Assert.True(WaitFor(() => TopPopup != warning));
            Assert.True(WaitFor(() => !string.IsNullOrEmpty(vm.DriverSearchLabel)));
        }
    }
}
