/*
 * Runs the built Apps program as its own dotnet process for each case and checks what it prints.
 * Run writes a device file named by TIZEN_DEVICE, sends the commands on standard input and returns
 * both output streams. Values pulls field values out of the printed view tree. The tests compare
 * window placement, grid texts and urls, launch lines, theme ids and shadow colours with fixed
 * strings.
 */
namespace Apps.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Xunit;

    public class AppsTests
    {
        private const string Screen = "tizen.org/feature/screen.width=1920\ntizen.org/feature/screen.height=1080\n";
        private const string Light = "platform-theme=org.tizen.default-light-theme\n";
        private const string Dark = "platform-theme=org.tizen.default-dark-theme\n";
        /// <summary>
        /// Seven apps: two share package pa, NoIcon has an empty icon path, and Hidden is the only
        /// one flagged no-display.
        /// </summary>
        private const string Installed = "app=pz;org.z;Zeta;/z.png;False\napp=pa;org.a;Alpha;/a.png;False\napp=pa;org.a2;Apps;/apps.png;False\n" +
            "app=pt;org.t;TrayApplication;/t.png;False\napp=pn;org.n;NoIcon;;False\napp=ph;org.h;Hidden;/h.png;True\n" +
            "app=home;org.tizen.homescreen-efl;Home;/home.png;False\n";

        [Fact]
        public void StartPlacesTheWindowByTheScreen()
        {
            // A landscape 1920x1080 screen and a portrait 1080x1920 screen place the same 960x540
            // window differently. A device file with no screen keys places it as the landscape one
            // does.
            Assert.StartsWith("window 960x540 at 480,180 ", Run(Screen, "show\n").Out);
            Assert.StartsWith("window 960x540 at 60,690 ", Run("tizen.org/feature/screen.width=1080\ntizen.org/feature/screen.height=1920\n", "show\n").Out);
            Assert.StartsWith("window 960x540 at 480,180 ", Run(string.Empty, "show\n").Out);
        }

        [Fact]
        public void GridShowsTheVisibleAppsInLabelOrder()
        {
            string output = Run(Screen + Installed, "show\n").Out;

            // The header text comes first, then only Alpha, Home and Zeta of the seven apps, in
            // label order.
            Assert.Equal(new[] { "All Apps", "Alpha", "Home", "Zeta" }, Values(output, "text"));
            Assert.Equal(new[] { "/a.png", "/home.png", "/z.png" }, Values(output, "url"));
        }

        [Fact]
        public void SelectLaunchesTheAppAndEnds()
        {
            // Index 2 of the grid is Zeta (Alpha 0, Home 1), and index 1 is Home, which is
            // launched with the main operation. Output holding only the launch line shows the
            // later show was never run.
            Assert.Equal("launch org.z http://tizen.org/appcontrol/operation/default\n", Run(Screen + Installed, "select 2\nshow\n").Out);
            Assert.Equal("launch org.tizen.homescreen-efl http://tizen.org/appcontrol/operation/main\n", Run(Screen + Installed, "select 1\n").Out);
        }

        [Fact]
        public void BackAndEscapeEndTheProgram()
        {
            // A plain key leaves the program running, so one window line prints before Escape ends
            // it and the second show is never read.
            Assert.Single(Values(Run(Screen, "key a\nshow\nkey Escape\nshow\n").Out, "window"));
            Assert.Equal(string.Empty, Run(Screen, "key XF86Back\nshow\n").Out);
        }

        [Fact]
        public void InstallAndUninstallUpdateTheGrid()
        {
            // Output starts with "window", so the two shows land at indexes 1 and 2; uninstalling
            // package pa removes Alpha.
            string[] shows = Run(Screen + Installed, "install pb;org.b;Beta;/b.png;False\nshow\nuninstall pa\nshow\n").Out.Split("window");

            Assert.Equal(new[] { "All Apps", "Alpha", "Beta", "Home", "Zeta" }, Values(shows[1], "text"));
            Assert.Equal(new[] { "All Apps", "Beta", "Home", "Zeta" }, Values(shows[2], "text"));
        }

        [Fact]
        public void PlatformThemeChoosesTheThemeFileAndShadows()
        {
            // Each show prints three shadow values. The unknown theme id in the last command
            // leaves the third show equal to the second, and a device file with no platform-theme
            // key logs an error.
            string[] shows = Run(Screen + Installed + Dark, "show\ntheme org.tizen.default-light-theme\nshow\ntheme other\nshow\n").Out.Split("window");

            Assert.Contains(" theme DarkTheme\n", shows[1]);
            Assert.Equal(Enumerable.Repeat("1,1,1,0.2", 3), Values(shows[1], "shadow"));
            Assert.Contains(" theme LightTheme\n", shows[2]);
            Assert.Equal(Enumerable.Repeat("0,0,0,0.2", 3), Values(shows[2], "shadow"));
            Assert.Equal(shows[2], shows[3]);
            Assert.Contains("E/AppsApplication: Platform theme id is null", Run(Screen, string.Empty).Err);
        }

        [Fact]
        public void ResizeFitsThePanelToTheWindow()
        {
            Assert.Contains("AppView name=AppView style=TrayBackGround height=552\n", Run(Screen, "resize 800 600\nshow\n").Out);
        }

        [Fact]
        public void BrokenThemeFileKeepsTheAppliedTheme()
        {
            // The program is copied to a fresh folder because the stub's resource folder is res/
            // under the program's base directory; a malformed dark.xaml is written there beside
            // the copied light one.
            string folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "res/themes"));
            foreach (string name in new[] { "Apps.dll", "Apps.deps.json", "Apps.runtimeconfig.json", "Tizen.NET.dll", "res/themes/light.xaml" })
            {
                File.Copy(Path.Combine(AppContext.BaseDirectory, name), Path.Combine(folder, name));
            }

            File.WriteAllText(Path.Combine(folder, "res/themes/dark.xaml"), "<Theme Id=\"DarkTheme\">\n  <Broken>\n</Theme>\n");
            var (output, error) = Run(Screen + Light, "theme org.tizen.default-dark-theme\nshow\n", folder);

            Assert.Contains("E/AppsApplication: XamlParseException, LineNo.3 Pos: 3 HasInfo: True", error);
            Assert.StartsWith("window 960x540 at 480,180 theme LightTheme\n", output);
        }

        private static string[] Values(string output, string field)
        {
            // Captures the rest of the line after the field name and an equals sign or space, so
            // it suits fields printed last. For example, "  ImageView url=/a.png" gives "/a.png",
            // and a window line gives all that follows "window ".
            return Regex.Matches(output, "(?:^| )" + field + "[= ](.*)$", RegexOptions.Multiline).Select(match => match.Groups[1].Value).ToArray();
        }

        private static (string Out, string Err) Run(string device, string commands, string folder = null)
        {
            string devicePath = Path.GetTempFileName();
            File.WriteAllText(devicePath, device);
            var start = new ProcessStartInfo("dotnet", Path.Combine(folder ?? AppContext.BaseDirectory, "Apps.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.Environment["TIZEN_DEVICE"] = devicePath;
            using (Process process = Process.Start(start))
            {
                // Standard error is drained in the background before input is written, so a full
                // error pipe cannot stall the child while this thread waits on standard output.
                Task<string> error = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(commands);
                // Closing input makes the program's ReadLine return null, which ends its loop when
                // no command has exited it.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (output, error.Result);
            }
        }
    }
}
