/*
 * Builds the popup's layout in code, binding its pickers, lists and buttons to binding-context
 * properties.
 */
using garteNex.Models;
using garteNex.Resources;
using garteNex.ViewModels;
using garteNex.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    public partial class AdvancedQuickCreatePopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Data triggers pick the light list's header and item template from
        /// LightChannels.LightType: "3", "2" or "1".
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundColor = new Color(1, 1, 1, 0.4);

            var titleText = new FormattedString();
            titleText.Spans.Add(new Span { Text = "Sending" });
            var titleLabel = new Label
            {
                TextColor = Color.White,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FormattedText = titleText
            };
            NavigationPage.SetTitleView(this, titleLabel);

            var mainGrid = new Grid
            {
                BackgroundColor = Color.FromHex("#E7E9DC"),
                RowSpacing = 10,
                Padding = new Thickness(50)
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = 50 });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = 50 });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = 50 });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(63, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });

            var headerLabel = new Label
            {
                Text = "Advanced Panel for Quick Create",
                HorizontalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            Grid.SetRow(headerLabel, 0);
            Grid.SetColumnSpan(headerLabel, 2);
            mainGrid.Children.Add(headerLabel);

            var sensorNumberLabel = new Label
            {
                Text = "Sensor Number",
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(sensorNumberLabel, 1);
            Grid.SetColumn(sensorNumberLabel, 0);
            mainGrid.Children.Add(sensorNumberLabel);

            var lightsLabel = new Label
            {
                Text = "Lights",
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(lightsLabel, 1);
            Grid.SetColumn(lightsLabel, 1);
            mainGrid.Children.Add(lightsLabel);

            // Sensor panel
            var sensorFrame = new Frame
            {
                Padding = new Thickness(10),
                BorderColor = Color.Black,
                IsVisible = false
            };
            Grid.SetRow(sensorFrame, 2);
            Grid.SetColumn(sensorFrame, 0);

            var wallSwitchesTrigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding("InputType"),
                Value = "Wall Switches"
            };
            wallSwitchesTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            sensorFrame.Triggers.Add(wallSwitchesTrigger);

            var occupancySensorsTrigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding("InputType"),
                Value = "Ocuppancy Sensors"
            };
            occupancySensorsTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            sensorFrame.Triggers.Add(occupancySensorsTrigger);

            var sensorGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            sensorGrid.RowDefinitions.Add(new RowDefinition { Height = 80 });
            sensorGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            sensorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            sensorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var sensorSelectionStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            var sensorSelectionText = new FormattedString();
            sensorSelectionText.Spans.Add(new Span { Text = "Select the number of " });
            var inputTypeSpan = new Span();
            inputTypeSpan.SetBinding(Span.TextProperty, new Binding("InputType"));
            sensorSelectionText.Spans.Add(inputTypeSpan);
            var sensorSelectionLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FormattedText = sensorSelectionText
            };
            sensorSelectionStack.Children.Add(sensorSelectionLabel);

            var sensorPicker = new Picker();
            sensorPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("ListOfSensorNumbers"));
            sensorPicker.SetBinding(Picker.SelectedIndexProperty, new Binding("SensorSelectedIndex"));
            sensorPicker.VerticalOptions = LayoutOptions.Center;
            sensorPicker.HorizontalOptions = LayoutOptions.Start;
            sensorSelectionStack.Children.Add(sensorPicker);
            sensorGrid.Children.Add(sensorSelectionStack);

            SensorListView = new ListView
            {
                SelectionMode = ListViewSelectionMode.None,
                StyleId = "SensorListView"
            };
            Grid.SetRow(SensorListView, 1);
            SensorListView.SetBinding(ListView.ItemsSourceProperty, new Binding("SensorList"));

            var sensorHeaderGrid = new Grid();
            sensorHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            sensorHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            var sensorHeaderStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(sensorHeaderStack, 1);
            sensorHeaderStack.Children.Add(new Label
            {
                Text = "Chain Number",
                HorizontalTextAlignment = TextAlignment.Center
            });
            sensorHeaderGrid.Children.Add(sensorHeaderStack);
            SensorListView.Header = sensorHeaderGrid;

            var sensorTemplateLoader = new SensorTemplateLoader { root = this };
            var sensorItemTemplate = new DataTemplate(sensorTemplateLoader.LoadDataTemplate);
            sensorTemplateLoader.parentValues = new object[] { sensorItemTemplate, SensorListView, sensorGrid, sensorFrame, mainGrid, this };
            SensorListView.ItemTemplate = sensorItemTemplate;
            sensorGrid.Children.Add(SensorListView);
            sensorFrame.Content = sensorGrid;
            mainGrid.Children.Add(sensorFrame);

            // Light panel
            var lightFrame = new Frame
            {
                Padding = new Thickness(10),
                BorderColor = Color.Black
            };
            Grid.SetRow(lightFrame, 2);
            Grid.SetColumn(lightFrame, 1);

            var lightGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 10
            };
            lightGrid.RowDefinitions.Add(new RowDefinition { Height = 80 });
            lightGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            lightGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            lightGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });

            var lightSelectionStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            var lightSelectionText = new FormattedString();
            lightSelectionText.Spans.Add(new Span { Text = "Select the number of " });
            var lightTypeSpan = new Span();
            lightTypeSpan.SetBinding(Span.TextProperty, new Binding("LightType"));
            lightSelectionText.Spans.Add(lightTypeSpan);
            var lightSelectionLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FormattedText = lightSelectionText
            };
            lightSelectionStack.Children.Add(lightSelectionLabel);

            var lightPicker = new Picker();
            lightPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("NumberOfAvailableChannels"));
            lightPicker.SetBinding(Picker.SelectedIndexProperty, new Binding("LightSelectedIndex"));
            lightPicker.HorizontalOptions = LayoutOptions.Start;
            lightPicker.VerticalOptions = LayoutOptions.Center;
            lightSelectionStack.Children.Add(lightPicker);
            lightGrid.Children.Add(lightSelectionStack);

            LightListView = new ListView
            {
                SelectionMode = ListViewSelectionMode.None,
                StyleId = "LightListView"
            };
            Grid.SetRow(LightListView, 1);
            LightListView.SetBinding(ListView.ItemsSourceProperty, new Binding("LightChannels"));

            // Three-channel lights
            var rgbTrigger = new DataTrigger(typeof(ListView))
            {
                Binding = new Binding("LightChannels.LightType"),
                Value = "3"
            };
            var rgbHeaderSetter = new Setter { Property = ListView.HeaderProperty };
            var rgbHeaderGrid = new Grid();
            rgbHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            rgbHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            var rgbHeaderStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(rgbHeaderStack, 1);
            rgbHeaderStack.Children.Add(new Label { Text = "R.ch", HorizontalTextAlignment = TextAlignment.Center, WidthRequest = 70 });
            rgbHeaderStack.Children.Add(new Label { Text = "G.ch", HorizontalTextAlignment = TextAlignment.Center, WidthRequest = 70 });
            rgbHeaderStack.Children.Add(new Label { Text = "B.ch", HorizontalTextAlignment = TextAlignment.Center, WidthRequest = 70 });
            rgbHeaderGrid.Children.Add(rgbHeaderStack);
            rgbHeaderSetter.Value = rgbHeaderGrid;
            rgbTrigger.Setters.Add(rgbHeaderSetter);

            var rgbTemplateSetter = new Setter { Property = ListView.ItemTemplateProperty };
            var rgbTemplateLoader = new RgbTemplateLoader { root = this };
            var rgbItemTemplate = new DataTemplate(rgbTemplateLoader.LoadDataTemplate);
            rgbTemplateLoader.parentValues = new object[] { rgbItemTemplate, rgbTemplateSetter, rgbTrigger, LightListView, lightGrid, lightFrame, mainGrid, this };
            rgbTemplateSetter.Value = rgbItemTemplate;
            rgbTrigger.Setters.Add(rgbTemplateSetter);
            LightListView.Triggers.Add(rgbTrigger);

            // Two-channel lights
            var whiteColdTrigger = new DataTrigger(typeof(ListView))
            {
                Binding = new Binding("LightChannels.LightType"),
                Value = "2"
            };
            var whiteColdHeaderSetter = new Setter { Property = ListView.HeaderProperty };
            var whiteColdHeaderGrid = new Grid();
            whiteColdHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            whiteColdHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            var whiteColdHeaderStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(whiteColdHeaderStack, 1);
            whiteColdHeaderStack.Children.Add(new Label { Text = "W.ch", WidthRequest = 70, HorizontalTextAlignment = TextAlignment.Center });
            whiteColdHeaderStack.Children.Add(new Label { Text = "C.ch", WidthRequest = 70, HorizontalTextAlignment = TextAlignment.Center });
            whiteColdHeaderGrid.Children.Add(whiteColdHeaderStack);
            whiteColdHeaderSetter.Value = whiteColdHeaderGrid;
            whiteColdTrigger.Setters.Add(whiteColdHeaderSetter);

            var whiteColdTemplateSetter = new Setter { Property = ListView.ItemTemplateProperty };
            var whiteColdTemplateLoader = new WhiteColdTemplateLoader { root = this };
            var whiteColdItemTemplate = new DataTemplate(whiteColdTemplateLoader.LoadDataTemplate);
            whiteColdTemplateLoader.parentValues = new object[] { whiteColdItemTemplate, whiteColdTemplateSetter, whiteColdTrigger, LightListView, lightGrid, lightFrame, mainGrid, this };
            whiteColdTemplateSetter.Value = whiteColdItemTemplate;
            whiteColdTrigger.Setters.Add(whiteColdTemplateSetter);
            LightListView.Triggers.Add(whiteColdTrigger);

            // Single-channel lights
            var singleChannelTrigger = new DataTrigger(typeof(ListView))
            {
                Binding = new Binding("LightChannels.LightType"),
                Value = "1"
            };
            var singleChannelHeaderSetter = new Setter { Property = ListView.HeaderProperty };
            var singleChannelHeaderGrid = new Grid();
            singleChannelHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            singleChannelHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            var singleChannelHeaderStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(singleChannelHeaderStack, 1);
            singleChannelHeaderStack.Children.Add(new Label { Text = "Ch", HorizontalTextAlignment = TextAlignment.Center, WidthRequest = 70 });
            singleChannelHeaderGrid.Children.Add(singleChannelHeaderStack);
            singleChannelHeaderSetter.Value = singleChannelHeaderGrid;
            singleChannelTrigger.Setters.Add(singleChannelHeaderSetter);

            var singleChannelTemplateSetter = new Setter { Property = ListView.ItemTemplateProperty };
            var singleChannelTemplateLoader = new SingleChannelTemplateLoader { root = this };
            var singleChannelItemTemplate = new DataTemplate(singleChannelTemplateLoader.LoadDataTemplate);
            singleChannelTemplateLoader.parentValues = new object[] { singleChannelItemTemplate, singleChannelTemplateSetter, singleChannelTrigger, LightListView, lightGrid, lightFrame, mainGrid, this };
            singleChannelTemplateSetter.Value = singleChannelItemTemplate;
            singleChannelTrigger.Setters.Add(singleChannelTemplateSetter);
            LightListView.Triggers.Add(singleChannelTrigger);

            lightGrid.Children.Add(LightListView);

            var occupancyLabel = new Label
            {
                Text = "Light Channel Occupancy",
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(occupancyLabel, 1);
            lightGrid.Children.Add(occupancyLabel);

            var lightListOverview = new ListView
            {
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(lightListOverview, 1);
            Grid.SetColumn(lightListOverview, 1);
            lightListOverview.SetBinding(ListView.ItemsSourceProperty, new Binding("ListViewLightList"));
            var lightListTemplateLoader = new LightListTemplateLoader { root = this };
            var lightListItemTemplate = new DataTemplate(lightListTemplateLoader.LoadDataTemplate);
            lightListTemplateLoader.parentValues = new object[] { lightListItemTemplate, lightListOverview, lightGrid, lightFrame, mainGrid, this };
            lightListOverview.ItemTemplate = lightListItemTemplate;
            lightGrid.Children.Add(lightListOverview);

            lightFrame.Content = lightGrid;
            mainGrid.Children.Add(lightFrame);

            // Buttons
            var buttonStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(buttonStack, 3);
            Grid.SetColumnSpan(buttonStack, 3);

            var createButton = new Button
            {
                Text = "Create",
                CornerRadius = 5,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 120,
                BackgroundColor = Color.FromHex("#38292C")
            };
            createButton.SetBinding(Button.CommandProperty, new Binding("CreateCommand"));
            buttonStack.Children.Add(createButton);

            var closeButton = new Button
            {
                Text = "Close",
                TextColor = Color.White,
                CornerRadius = 5,
                WidthRequest = 120,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#38292C")
            };
            Grid.SetRow(closeButton, 3);
            closeButton.SetBinding(Button.CommandProperty, new Binding("ClosePopupCommand"));
            buttonStack.Children.Add(closeButton);

            mainGrid.Children.Add(buttonStack);

            Content = mainGrid;
        }
    }
}
