/*
 * Builds the row template for a channel list: each item becomes a ViewCell with a one-row grid
 * whose label reads "Channel No: " plus the item's channel value. Triggers on the item's used
 * value color the row gray with white text for "true", and white with black text for "false".
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    public partial class AdvancedQuickCreatePopup : PopupPage
    {
        private static DataTemplate CreateChannelTemplate()
        {
            // The factory runs each time the template's content is created, so every cell gets its
            // own grid, label and triggers.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Padding = new Thickness(10, 3, 10, 3) };
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(200) });

                // If used matches neither "true" nor "false", no setter applies and the grid keeps
                // its default background.
                var usedGridTrigger = new DataTrigger(typeof(Grid)) { Binding = new Binding("used"), Value = "true" };
                usedGridTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Gray });
                grid.Triggers.Add(usedGridTrigger);

                var freeGridTrigger = new DataTrigger(typeof(Grid)) { Binding = new Binding("used"), Value = "false" };
                freeGridTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
                grid.Triggers.Add(freeGridTrigger);

                var label = new Label { HorizontalOptions = LayoutOptions.Center };
                Grid.SetColumn(label, 0);

                var usedLabelTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("used"), Value = "true" };
                usedLabelTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
                label.Triggers.Add(usedLabelTrigger);

                var freeLabelTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("used"), Value = "false" };
                freeLabelTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
                label.Triggers.Add(freeLabelTrigger);

                // Only the second span is bound, so the fixed prefix stays while the channel
                // number follows the item.
                var text = new FormattedString();
                text.Spans.Add(new Span { Text = "Channel No: " });
                var channelSpan = new Span();
                channelSpan.SetBinding(Span.TextProperty, new Binding("channel"));
                text.Spans.Add(channelSpan);
                label.FormattedText = text;

                grid.Children.Add(label);

                return new ViewCell { View = grid };
            });
        }
    }
}
