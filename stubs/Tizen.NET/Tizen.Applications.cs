// Stand-in for the Tizen platform: the installed applications are the device file's app= lines,
// changed by the install and uninstall commands; a launch request is printed on standard output.
namespace Tizen.Applications
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;

    public enum PackageEventState
    {
        Started,
        Completed,
    }

    public abstract class Application
    {
        protected Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public DirectoryInfo DirectoryInfo { get; } = new DirectoryInfo();

        internal bool Exited { get; private set; }

        /// <summary>
        /// Only sets a flag that the stub's input loop checks before reading the next command,
        /// whereas the platform ends its main loop.
        /// </summary>
        public void Exit()
        {
            this.Exited = true;
        }
    }

    public class DirectoryInfo
    {
        public string Resource
        {
            get
            {
                return AppContext.BaseDirectory + "res/";
            }
        }
    }

    public class ApplicationInfo
    {
        private string noDisplay;

        public string PackageId { get; private set; }

        public string ApplicationId { get; private set; }

        public string Label { get; private set; }

        public string IconPath { get; private set; }

        internal static ApplicationInfo Parse(string text)
        {
            string[] fields = text.Split(';');
            if (fields.Length != 5)
            {
                throw new FormatException("an app takes packageId;applicationId;label;iconPath;nodisplay");
            }

            return new ApplicationInfo
            {
                PackageId = fields[0],
                ApplicationId = fields[1],
                Label = fields[2],
                IconPath = fields[3],
                noDisplay = bool.Parse(fields[4]).ToString(),
            };
        }

        internal bool Matches(KeyValuePair<string, string> entry)
        {
            return entry.Key == "PACKAGE_INFO_PROP_APP_NODISPLAY" && entry.Value == this.noDisplay;
        }
    }

    public class ApplicationInfoFilter
    {
        public IDictionary<string, string> Filter { get; } = new Dictionary<string, string>();
    }

    public static class ApplicationManager
    {
        public static Task<IEnumerable<ApplicationInfo>> GetInstalledApplicationsAsync(ApplicationInfoFilter filter)
        {
            List<ApplicationInfo> installed = Device.Applications.ToList();
            // Only the no-display key is compared here, so any other filter key leaves no app at
            // all, whereas the platform filters on further package properties.
            return Task.Run(() => installed.Where(app => filter.Filter.All(app.Matches)).ToList().AsEnumerable());
        }
    }

    public static class AppControlOperations
    {
        public const string Default = "http://tizen.org/appcontrol/operation/default";
    }

    public class AppControl
    {
        public string ApplicationId { get; set; }

        public string Operation { get; set; }

        public static void SendLaunchRequest(AppControl control)
        {
            Console.WriteLine("launch " + control.ApplicationId + " " + control.Operation);
        }
    }

    public class PackageManagerEventArgs : EventArgs
    {
        public string PackageId { get; internal set; }

        public PackageEventState State { get; internal set; }

        public int Progress { get; internal set; }
    }

    public static class PackageManager
    {
        public static event EventHandler<PackageManagerEventArgs> InstallProgressChanged;

        public static event EventHandler<PackageManagerEventArgs> UninstallProgressChanged;

        /// <summary>
        /// Both events are raised synchronously with only Started and Completed, while the platform
        /// also reports in-between progress.
        /// </summary>
        internal static void Install(ApplicationInfo app)
        {
            Device.Applications.Add(app);
            InstallProgressChanged?.Invoke(null, new PackageManagerEventArgs { PackageId = app.PackageId, State = PackageEventState.Started, Progress = 0 });
            InstallProgressChanged?.Invoke(null, new PackageManagerEventArgs { PackageId = app.PackageId, State = PackageEventState.Completed, Progress = 100 });
        }

        internal static void Uninstall(string packageId)
        {
            UninstallProgressChanged?.Invoke(null, new PackageManagerEventArgs { PackageId = packageId, State = PackageEventState.Started, Progress = 0 });
            Device.Applications.RemoveAll(app => app.PackageId == packageId);
            UninstallProgressChanged?.Invoke(null, new PackageManagerEventArgs { PackageId = packageId, State = PackageEventState.Completed, Progress = 100 });
        }
    }
}
