// Stand-in for Xamarin.Forms.Forms (Android's Forms.Init) and ExportRendererAttribute: Init installs
// the stand-in tablet's platform services and screen, and registers the renderers and dependencies
// that the loaded assemblies export, as the Android platform does at start.
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new TabletPlatformServices();
            Device.Info = new TabletDeviceInfo();
            Device.SetIdiom(TargetIdiom.Tablet);
            Device.SetFlags(new string[0]);
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(System.Type handler, System.Type target) : base(handler, target)
        {
        }
    }
}
