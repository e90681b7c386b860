/*
 * Builds the row template for a list of lights: each row is a two-column grid with a "Light No:"
 * label and three channel pickers. Tapping a row runs a command taken from the list view's binding
 * context, with the row's item as its parameter. The pickers take their options and index from the
 * list view's context and their selected channel from the row's item.
 */
using System;
using garteNex.ViewModels;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace garteNex.Views
{
    public partial class AdvancedQuickCreatePopup : PopupPage
    {
        private ViewCell LampListViewCell()
        {
            var identifyTap = new TapGestureRecognizer();
            // The path starts at the list view, so the command is read from the list's
            // BindingContext rather than from the row's item.
            identifyTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.LightIdentifyCommand", source: LightListView));
            // The "." path passes the row's own item as the command parameter.
            identifyTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var lightNoSpan = new Span();
            lightNoSpan.SetBinding(Span.TextProperty, new Binding("LightNo"));

            var channelLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    ChannelPicker("SelectedChannel1"),
                    ChannelPicker("SelectedChannel2"),
                    ChannelPicker("SelectedChannel3"),
                }
            };
            // The label has no column set, so it stays in column 0 and the pickers go to column 1.
            Grid.SetColumn(channelLayout, 1);

            // Star widths of 40 and 60 split the row width 40% to 60%.
            return new ViewCell
            {
                View = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition {Width = new GridLength(40, GridUnitType.Star)},
                        new ColumnDefinition {Width = new GridLength(60, GridUnitType.Star)},
                    },
                    GestureRecognizers =
                    {
                        identifyTap
                    },
                    Children =
                    {
                        new Label
                        {
                            FormattedText = new FormattedString
                            {
                                Spans =
                                {
                                    new Span {Text = "Light No: "},
                                    lightNoSpan
                                }
                            },
                        },

                        channelLayout
                    }
                }
            };
        }

        /// <summary>
        /// The caller supplies the row property that this picker's selected channel binds to.
        /// </summary>
        private Picker ChannelPicker(string selectedChannelPath)
        {
            var picker = new Picker
            {
                WidthRequest = 70
            };
            picker.SetBinding(Picker.ItemsSourceProperty, new Binding("BindingContext.AvailableChannels", source: LightListView));
            // Every picker in every row binds its index to the same list-level SelectedIndex
            // value.
            picker.SetBinding(Picker.SelectedIndexProperty, new Binding("BindingContext.SelectedIndex", source: LightListView));
            // The selected item is bound on the row's item through the supplied path, such as
            // "SelectedChannel1".
            picker.SetBinding(Picker.SelectedItemProperty, new Binding(selectedChannelPath));
            return picker;
        }
    }
}
