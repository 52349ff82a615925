/*
 * A single grid cell that shows an app icon above its label on a rounded, shadowed card. The cell
 * holds baseView, which stacks iconBackgroundView (wrapping the icon) over the label. AppView's
 * template binds the Label and Icon accessors to model properties. The card shadow follows the
 * platform theme through a static ThemeChanged subscription, which Dispose removes.
 */
namespace Apps.Views
{
    using System;
    using Apps.Common;
    using Tizen;
    using Tizen.NUI;
    using Tizen.NUI.BaseComponents;
    using Tizen.NUI.Components;

    internal class AppItemLayout : RecyclerViewItem
    {
        private View baseView;
        private View iconBackgroundView;
        private TextLabel appLabel;
        private ImageView appIcon;

        /// <summary>
        /// Sizes are in sp. The 154 by 162 cell minus padding of 8 on each side and 12 at top and
        /// bottom leaves 138 by 138, which is exactly the size of baseView.
        /// </summary>
        public AppItemLayout() : base()
        {
            this.BackgroundColor = Color.Transparent;
            this.WidthSpecification = 154.SpToPx();
            this.HeightSpecification = 162.SpToPx();

            var mainLayout = new LinearLayout()
            {
                Padding = new Extents(8, 8, 12, 12).SpToPx(),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
            };

            this.Layout = mainLayout;

            // The starting shadow is black at 0.1 alpha; UpdateTheme replaces it for light and
            // dark platform themes.
            baseView = new View
            {
                ThemeChangeSensitive = true,
                StyleName = "TrayBackGround",
                WidthSpecification = 138.SpToPx(),
                HeightSpecification = 138.SpToPx(),
                CornerRadius = new Vector4(12.0f, 12.0f, 12.0f, 12.0f),
                BoxShadow = new Shadow(4, new Color(0, 0, 0, 0.1f), new Vector2(2, 2)),
                Layout = new LinearLayout()
                {
                    Padding = new Extents(0, 0, 8, 0).SpToPx(),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Top,
                    LinearOrientation = LinearLayout.Orientation.Vertical
                }
            };

            this.Add(baseView);

            // Vertically the card holds a top padding of 8, this 102-high box and a 24-high label,
            // 134 in total, inside its 138 height.
            iconBackgroundView = new View()
            {
                CornerRadius = new Vector4(12, 12, 12, 12),
                WidthSpecification = 122.SpToPx(),
                HeightSpecification = 102.SpToPx(),
                Layout = new LinearLayout()
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center,
                },
            };
            baseView.Add(iconBackgroundView);

            this.appIcon = new ImageView()
            {
                MaximumSize = new Size2D(96, 96).SpToPx(),
            };
            iconBackgroundView.Add(this.appIcon);

            this.appLabel = new TextLabel()
            {
                StyleName = "ItemTitle",
                ThemeChangeSensitive = true,
                HeightSpecification = 24.SpToPx(),
                WidthSpecification = LayoutParamPolicies.MatchParent,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
            };

            baseView.Add(this.appLabel);

            // The current theme is applied first so the shadow is right before any change event
            // arrives. The handler is on a static event, which is why Dispose unsubscribes it.
            UpdateTheme(ThemeManager.PlatformThemeId);
            ThemeManager.ThemeChanged += this.OnThemeUpdated;
        }

        /// <summary>
        /// Exposed so AppView's item template can bind Text to the model's Name.
        /// </summary>
        public TextLabel Label
        {
            get
            {
                return this.appLabel;
            }
        }

        /// <summary>
        /// Exposed so the item template can bind ResourceUrl to the model's IconUrl.
        /// </summary>
        public ImageView Icon
        {
            get
            {
                return this.appIcon;
            }
        }

        public View IconBackground
        {
            get
            {
                return this.iconBackgroundView;
            }
        }

        /// <summary>
        /// A repeat call returns at once. An explicit dispose detaches the theme handler, then
        /// removes and disposes children from the innermost out, setting each field to null.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (this.Disposed)
            {
                return;
            }

            // Child views and the event handler are released only on explicit disposal; either way
            // base.Dispose still runs.
            if (type == DisposeTypes.Explicit)
            {
                ThemeManager.ThemeChanged -= this.OnThemeUpdated;

                // Each child is removed from its parent before it is disposed.
                baseView.Remove(this.appLabel);

                this.appLabel?.Dispose();
                this.appLabel = null;

                iconBackgroundView.Remove(this.appIcon);
                this.appIcon?.Dispose();
                this.appIcon = null;

                baseView.Remove(iconBackgroundView);
                iconBackgroundView?.Dispose(); // Will automatically remove all added children it contains
                iconBackgroundView = null;

                this.Remove(baseView);
                baseView?.Dispose(); // Will automatically remove all added children it contains
                baseView = null;
            }

            Log.Info(Resources.LogTag, "Dispose appItemLayout");
            base.Dispose(type);
        }

        private void OnThemeUpdated(object sender, ThemeChangedEventArgs e)
        {
            if (e.IsPlatformThemeChanged)
            {
                this.UpdateTheme(e.PlatformThemeId);
            }
        }

        /// <summary>
        /// A null id returns early. Light themes get a black shadow at 0.2 alpha and dark themes a
        /// white one; any other id keeps the current shadow.
        /// </summary>
        private void UpdateTheme(string currentPlatformThemeId)
        {
            if (currentPlatformThemeId == null)
            {
                return;
            }

            if (currentPlatformThemeId.Equals(Resources.LightPlatformThemeId))
            {
                this.baseView.BoxShadow = new Shadow(4, new Color(0, 0, 0, 0.2f), new Vector2(2, 2));
            }
            else if (currentPlatformThemeId.Equals(Resources.DarkPlatformThemeId))
            {
                this.baseView.BoxShadow = new Shadow(4, new Color(1, 1, 1, 0.2f), new Vector2(2, 2));
            }
        }
    }
}
