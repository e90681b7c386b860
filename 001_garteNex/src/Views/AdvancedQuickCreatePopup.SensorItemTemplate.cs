/*
 * Builds the row template for the sensor list: each row shows its sensor number and a picker of
 * possible numbers, and tapping the row passes that row's item to the page's identify command.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
	public partial class AdvancedQuickCreatePopup : PopupPage
	{
		DataTemplate CreateSensorItemTemplate ()
		{
			// The factory runs once per row, so every cell gets its own grid, gesture and picker.
			return new DataTemplate (() => {
				var grid = new Grid ();
				// Star widths of 60 and 40 split the row width 60/40.
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (60, GridUnitType.Star) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (40, GridUnitType.Star) });

				var tap = new TapGestureRecognizer ();
				// The command is read from the list view's binding context, because a row's own
				// context is the sensor item.
				tap.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.SensorIdentifyCommand", source: SensorListView));
				tap.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
				grid.GestureRecognizers.Add (tap);

				var formatted = new FormattedString ();
				formatted.Spans.Add (new Span { Text = "Sensor" });
				formatted.Spans.Add (new Span { Text = " No: " });
				var numberSpan = new Span ();
				numberSpan.SetBinding (Span.TextProperty, new Binding ("SensorNo"));
				formatted.Spans.Add (numberSpan);
				// No column is set, so the label sits in column 0.
				grid.Children.Add (new Label { VerticalOptions = LayoutOptions.Center, FormattedText = formatted });

				var stack = new StackLayout { Orientation = StackOrientation.Horizontal };
				Grid.SetColumn (stack, 1);
				var picker = new Picker ();
				// The picker's options come from the page's context, while its selection binds to
				// the row item's SelectedSensor.
				picker.SetBinding (Picker.ItemsSourceProperty, new Binding ("BindingContext.ListOfPossibleSensorNumbers", source: SensorListView));
				picker.SetBinding (Picker.SelectedItemProperty, new Binding ("SelectedSensor"));
				stack.Children.Add (picker);
				grid.Children.Add (stack);

				return new ViewCell { View = grid };
			});
		}

	}
}
