/*
 * Builds the row template for a light list in which each light can take two channels. Each row
 * shows the light's number in the left column and two channel pickers in the right column. The tap
 * command and the picker choices come from the BindingContext of LightListView. Each picker's
 * selected channel is bound to the row's own item.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    public partial class AdvancedQuickCreatePopup : PopupPage
    {
        private DataTemplate CreateTwoChannelLightTemplate()
        {
            // The factory runs once per cell, so every row gets its own grid, tap recognizer and
            // pickers.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                // Star widths split the row 40:60. A 400-unit-wide row gives 160 and 240.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });

                var tap = new TapGestureRecognizer();
                // The row's BindingContext is the light item, so the command is looked up through
                // LightListView's context. The "." parameter passes the tapped item itself.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.LightIdentifyCommand", source: LightListView));
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tap);

                var lightNoSpan = new Span();
                lightNoSpan.SetBinding(Span.TextProperty, new Binding("LightNo"));
                var label = new Label
                {
                    FormattedText = new FormattedString
                    {
                        Spans =
                        {
                            new Span { Text = "Light No: " },
                            lightNoSpan
                        }
                    }
                };
                // No column is set, so the label sits in column 0.
                grid.Children.Add(label);

                var channels = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetColumn(channels, 1);
                channels.Children.Add(CreateChannelPicker("SelectedChannel1"));
                channels.Children.Add(CreateChannelPicker("SelectedChannel2"));
                grid.Children.Add(channels);

                return new ViewCell { View = grid };
            });
        }

        private Picker CreateChannelPicker(string selectedChannelPath)
        {
            var picker = new Picker();
            picker.SetBinding(Picker.ItemsSourceProperty, new Binding("BindingContext.AvailableChannels", source: LightListView));
            // This path reads LightListView's context, not the item's, so every picker in every
            // row binds the same SelectedIndex.
            picker.SetBinding(Picker.SelectedIndexProperty, new Binding("BindingContext.SelectedIndex", source: LightListView));
            picker.SetBinding(Picker.SelectedItemProperty, new Binding(selectedChannelPath));
            picker.WidthRequest = 70;
            return picker;
        }
    }
}
