/*
 * A popup page that builds its view model from the three quick-create buttons and binds to it. The
 * nested loaders each hold a delegate that turns the popup instance into one list row by calling
 * one of its template methods.
 */
using System;
using garteNex.Models;
using garteNex.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdvancedQuickCreatePopup : PopupPage
    {
        public AdvancedQuickCreatePopup(QCreateButton inputBtn, QCreateButton policyBtn, QCreateButton outputBtn)
        {
            // The XAML elements exist before the binding context is set, so their bindings resolve
            // against vm.
            InitializeComponent();
            var vm = new AdvancedQuickCreatePopupViewModel(inputBtn, policyBtn, outputBtn);
            this.BindingContext = vm;
        }

        private ListView SensorListView;
        private ListView LightListView;

        /// <summary>
        /// Loaders of the list templates that InitializeComponent builds: each makes one row from
        /// the piece that holds it.
        /// </summary>
        private class TemplateLoader
        {
            internal AdvancedQuickCreatePopup root;
            internal object[] parentValues;
            protected Func<AdvancedQuickCreatePopup, object> load;

            /// <summary>
            /// Runs the delegate that the subclass constructor set; root must be assigned first, or
            /// the delegate receives null.
            /// </summary>
            internal object LoadDataTemplate() => load(root);
        }

        private class SensorTemplateLoader : TemplateLoader { public SensorTemplateLoader() { load = p => p.CreateSensorItemTemplate().CreateContent(); } }
        /// <summary>
        /// Returns the cell directly, without a CreateContent call.
        /// </summary>
        private class RgbTemplateLoader : TemplateLoader { public RgbTemplateLoader() { load = p => p.LampListViewCell(); } }
        private class WhiteColdTemplateLoader : TemplateLoader { public WhiteColdTemplateLoader() { load = p => p.CreateTwoChannelLightTemplate().CreateContent(); } }
        private class SingleChannelTemplateLoader : TemplateLoader { public SingleChannelTemplateLoader() { load = p => p.CreateLightTemplate().CreateContent(); } }
        /// <summary>
        /// The lambda ignores p and calls CreateChannelTemplate without the popup instance.
        /// </summary>
        private class LightListTemplateLoader : TemplateLoader { public LightListTemplateLoader() { load = p => CreateChannelTemplate().CreateContent(); } }
    }
}
