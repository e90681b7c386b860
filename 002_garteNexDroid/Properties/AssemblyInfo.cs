using garteNex;
using garteNex.Droid;
using Xamarin.Forms;

// The platform services the shared code asks DependencyService for, and the renderer of the
// shared CustomSlider.
[assembly: Dependency(typeof(StatusBar))]
[assembly: Dependency(typeof(IFileSaveAndroid))]
[assembly: ExportRenderer(typeof(CustomSlider), typeof(CustomSliderRendererAndroid))]
