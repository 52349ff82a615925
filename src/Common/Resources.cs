/*
 * Holds the shared log tag and the two platform theme ids that pick a theme file, and builds the
 * app's theme folder path.
 */
namespace Apps.Common
{
    using Tizen.Applications;

    internal class Resources
    {
        public const string LogTag = "AppsApplication";
        public const string LightPlatformThemeId = "org.tizen.default-light-theme";
        public const string DarkPlatformThemeId = "org.tizen.default-dark-theme";

        public static string GetThemePath()
        {
            // The path ends with a slash, so callers append only a file name such as light.xaml.
            return Application.Current.DirectoryInfo.Resource + "themes/";
        }
    }
}
