// Stand-in for Rg.Plugins.Popup's platform start-up: the stand-in platform needs no set-up,
// popups are shown over Application.Current at push time.
namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// Called by MainActivity with its activity and Bundle; both are kept as object so this
        /// assembly depends on nothing Android.
        /// </summary>
        public static void Init(object context, object bundle)
        {
        }
    }
}
