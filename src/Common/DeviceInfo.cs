namespace Apps.Common
{
    using Tizen;
    using Tizen.System;

    /// <summary>
    /// Its a application level singleton class to store screen size
    /// </summary>
    public static class DeviceInfo
    {
        /// <summary>
        /// Screen size is read once in the static constructor and never refreshed.
        /// </summary>
        private const string WidthKey = "tizen.org/feature/screen.width";
        private const string HeightKey = "tizen.org/feature/screen.height";
        private static int width;
        private static int height;

        static DeviceInfo()
        {
            bool w = Information.TryGetValue<int>(DeviceInfo.WidthKey, out width);
            bool h = Information.TryGetValue<int>(DeviceInfo.HeightKey, out height);

            // If either key is missing, both fall back together, so width and height stay a
            // consistent pair.
            if (!h || !w)
            {
                width = 1920;
                height = 1080;

                Log.Debug(Resources.LogTag, "Width and height are not available , setting default size as 1920 x 1080");
            }

            // A square screen (width equal to height) counts as landscape.
            if (width < height)
            {
                IsPortrait = true;
            }
            else
            {
                IsPortrait = false;
            }
        }

        /// <summary>
        /// Gets or Sets a value indicating whether orientation is portrait.
        /// </summary>
        public static bool IsPortrait { get; private set; }

        /// <summary>
        /// Gets display width.
        /// </summary>
        public static int DisplayWidth
        {
            get { return width; }
        }

        /// <summary>
        /// Gets display height.
        /// </summary>
        public static int DisplayHeight
        {
            get { return height; }
        }
    }
}
