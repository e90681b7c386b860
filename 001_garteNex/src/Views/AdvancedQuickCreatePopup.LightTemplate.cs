/*
 * Builds a list row template for the light list: a two-column grid with the item's LightNo on the
 * left and a channel picker on the right. The tap command, channel list and selected index come
 * from the list view's binding context, while the row item supplies the command parameter and the
 * selected channel.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    public partial class AdvancedQuickCreatePopup : PopupPage
    {
        private DataTemplate CreateLightTemplate()
        {
            // The factory runs for each cell created, so every row gets its own grid, gesture and
            // picker.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                // Star weights 40 and 60 split the width proportionally; a 400-unit row gives
                // columns of 160 and 240.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });

                var tap = new TapGestureRecognizer();
                // The explicit source makes the path resolve against the list's context rather
                // than the row item, which is the cell's default context.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.LightIdentifyCommand", source: LightListView));
                // The "." path passes the whole row item to the command.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tap);

                var formatted = new FormattedString();
                formatted.Spans.Add(new Span { Text = "Light No: " });
                var lightNoSpan = new Span();
                lightNoSpan.SetBinding(Span.TextProperty, new Binding("LightNo"));
                formatted.Spans.Add(lightNoSpan);
                // The label has no column set, so it lands in column 0.
                grid.Children.Add(new Label { FormattedText = formatted });

                var channelLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetColumn(channelLayout, 1);

                var picker = new Picker();
                picker.SetBinding(Picker.ItemsSourceProperty, new Binding("BindingContext.AvailableChannels", source: LightListView));
                picker.WidthRequest = 70;
                // This index is bound to one property shared by every row.
                picker.SetBinding(Picker.SelectedIndexProperty, new Binding("BindingContext.SelectedIndex", source: LightListView));
                picker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedChannel1"));
                channelLayout.Children.Add(picker);
                grid.Children.Add(channelLayout);

                return new ViewCell { View = grid };
            });
        }
    }
}
