namespace Apps
{
    using Apps.Common;
    using Tizen;
    using Tizen.Applications;
    using Tizen.NUI;

    /// <summary>
    /// This is the entry point for managing the NUI Application Window.
    /// </summary>
    public class Program : NUIApplication
    {
        /// <summary>
        /// Gap, in sp, kept between the bottom of the panel and the bottom of the screen in
        /// landscape. It is converted to pixels where it is used.
        /// </summary>
        private const int TrayApplicationHeight = 360;
        private ViewManager viewManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="Program"/> class.
        /// </summary>
        public Program() : base(ThemeOptions.PlatformThemeEnabled)
        {
        }

        /// <summary>
        /// Override a onCreate function from NUIApplication.
        /// </summary>
        protected override void OnCreate()
        {
            Log.Info(Resources.LogTag, "Program OnCreate");

            base.OnCreate();

            Window window = Window.Instance;

            // The window and its background are transparent, so only the rounded AppView is drawn.
            window.SetTransparency(true);

            int width, height, screenPositionX, screenPositionY;

            // In portrait the halves are swapped. Example at 1080x1920: width 960, height 540, X
            // (1080-960)/2 = 60, Y (1920-540)/2 = 690.
            if (DeviceInfo.IsPortrait)
            {
                width = DeviceInfo.DisplayHeight / 2;
                height = DeviceInfo.DisplayWidth / 2;
                screenPositionX = (DeviceInfo.DisplayWidth - width) / 2;
                screenPositionY = (DeviceInfo.DisplayHeight - height) / 2;
            }
            else
            {
                width = DeviceInfo.DisplayWidth / 2;
                height = DeviceInfo.DisplayHeight / 2;
                screenPositionX = (DeviceInfo.DisplayWidth - width) / 2;
                // Landscape is centered horizontally and raised by TrayApplicationHeight. Example
                // at 1920x1080: width 960, height 540, X 480, Y 540 minus 360 sp in pixels.
                screenPositionY = DeviceInfo.DisplayHeight - height - TrayApplicationHeight.SpToPx();
            }

            window.WindowPosition = new Position2D(screenPositionX, screenPositionY);
            window.WindowSize = new Size2D(width, height);

            window.BackgroundColor = Color.Transparent;
            window.KeyEvent += this.OnKeyEvent;

            this.viewManager = new ViewManager(window);

            Log.Info(Resources.LogTag, "Show Window");
        }

        /// <summary>
        /// Overeide a OnTerminate function from NUIApplication.
        /// </summary>
        protected override void OnTerminate()
        {
            Log.Info(Resources.LogTag, "On App Terminate");

            // Release used resources
            this.viewManager.CleanUp();

            base.OnTerminate();
        }

        /// <summary>
        /// KeyEvent function which is triggered when key event is triggers.
        /// </summary>
        public void OnKeyEvent(object sender, Window.KeyEventArgs e)
        {
            // Acting only on the Down state means one press of Back or Escape exits once, not
            // again on release.
            if (e.Key.State == Key.StateType.Down && (e.Key.KeyPressedName == "XF86Back" || e.Key.KeyPressedName == "Escape"))
            {
                this.Exit();
            }
        }

        private static void Main(string[] args)
        {
            Log.Info(Resources.LogTag, "Main statrted");

            var app = new Program();
            app.Run(args);

            Log.Info(Resources.LogTag, "Main ended");
        }
    }
}
