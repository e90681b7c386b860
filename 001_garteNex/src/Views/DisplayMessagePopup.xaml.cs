/*
 * Shows a popup whose compiled XAML binds to a view model built from the constructor's title,
 * message and error flag.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using garteNex.ViewModels;

namespace garteNex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DisplayMessagePopup
	{
		public DisplayMessagePopup (String title, String message, Boolean error)
		{
			InitializeComponent ();

			DisplayMessagePopupViewModel vm = new DisplayMessagePopupViewModel (title, message, error);

			// Bindings declared in the XAML read their values from this view model.
			this.BindingContext = vm;
		}
	}
}
