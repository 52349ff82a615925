/*
 * A vertical scrolling grid of installed apps, bound to an AppViewModel that is passed in as the
 * binding context. Each item is built from AppItemLayout with its label and icon bound to the
 * model. A single selection runs the bound command with the chosen item, clears the selection and
 * exits the application. A titled header sits above the grid.
 */
namespace Apps.Views
{
    using System;
    using System.Windows.Input;
    using Apps.Core;
    using Tizen;
    using Tizen.Applications;
    using Tizen.NUI;
    using Tizen.NUI.BaseComponents;
    using Tizen.NUI.Binding;
    using Tizen.NUI.Components;

    internal class AppView : CollectionView
    {
        /// <summary>
        /// The propertyChanged callback copies each new value into appSelectCommand, and
        /// defaultValueCreator reads that field back. The getter and the field therefore agree
        /// without a binding being set.
        /// </summary>
        public static readonly BindableProperty AppSelectCommandProperty =
            BindableProperty.Create(nameof(AppSelectCommand), typeof(ICommand), typeof(AppView), null, BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var control = (AppView)bindable;
                if (oldValue != newValue)
                {
                    control.appSelectCommand = (ICommand)newValue;
                }
            }, defaultValueCreator: (bindable) => ((AppView)bindable).appSelectCommand);

        private ICommand appSelectCommand;

        public AppView(object viewModel) : base()
        {
            this.Name = "AppView";
            this.StyleName = "TrayBackGround";
            this.ThemeChangeSensitive = true;
            this.CornerRadius = new Vector4(24, 24, 24, 24);
            this.WidthSpecification = LayoutParamPolicies.MatchParent;
            // The view is 48 sp shorter than the window; ViewManager.OnResize reapplies this
            // formula on resize.
            this.HeightSpecification = Window.Instance.Size.Height - 48.SpToPx();

            this.ItemsLayouter = new GridLayouter();
            this.ScrollingDirection = ScrollableBase.Direction.Vertical;
            this.SelectionMode = ItemSelectionMode.Single;

            // The binding context is set before the SetBinding calls, so the AppListSource and
            // AppSelectCommand paths resolve against the view model.
            this.BindingContext = viewModel;

            // Each item's bindings resolve against its own AppInfoModel, so Name and IconUrl refer
            // to that model's properties.
            this.ItemTemplate = new DataTemplate(() =>
            {
                var root = new AppItemLayout();

                root.Label.SetBinding(TextLabel.TextProperty, "Name");
                root.Icon.SetBinding(ImageView.ResourceUrlProperty, "IconUrl");

                return root;
            });

            this.Header = GetHeader();

            this.SetBinding(ItemsSourceProperty, "AppListSource");
            this.SetBinding(AppSelectCommandProperty, "AppSelectCommand");

            this.SelectionChanged += this.OnAppSelection;
            Log.Info(Common.Resources.LogTag, "AppView");
        }

        public ICommand AppSelectCommand
        {
            get
            {
                return (ICommand)GetValue(AppSelectCommandProperty);
            }

            set
            {
                SetValue(AppSelectCommandProperty, value);
            }
        }

        private void OnAppSelection(object sender, SelectionChangedEventArgs e)
        {
            if (this.SelectedItem == null)
            {
                return;
            }

            // Clearing the selection afterwards raises SelectionChanged again; the null check
            // above ends that second call.
            this.AppSelectCommand.Execute(this.SelectedItem);
            this.SelectedItem = null;

            // The tray closes as soon as an app launch has been requested.
            Tizen.Applications.Application.Current.Exit();
        }

        private RecyclerViewItem GetHeader()
        {
            var headerView = new DefaultTitleItem("Header")
            {
                ThemeChangeSensitive = true,
                Padding = new Extents(40, 40, 0, 0).SpToPx(),
                Text = "All Apps",
                HeightSpecification = 44.SpToPx(),
                WidthSpecification = LayoutParamPolicies.MatchParent,
            };

            headerView.Label.FontFamily = "BreezeSans";

            // Sets normal width, weight and slant on the header label's font style.
            headerView.Label.FontStyle = new PropertyMap()
            .Add("width", new PropertyValue("normal"))
            .Add("weight", new PropertyValue("normal"))
            .Add("slant", new PropertyValue("normal"));
            return headerView;
        }
    }
}
