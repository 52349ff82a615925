/*
 * Builds the app grid and keeps it in step with installed packages and the platform theme. The
 * constructor starts the installed-app query, applies the current theme, creates AppViewModel and
 * AppView, and attaches the view to the window. It then blocks until the query finishes and fills
 * the view model. Install and uninstall events rebuild or filter the cached appList and push it
 * through CreateData again. CleanUp must run before the view goes away, because the handlers are
 * attached to static events.
 */
namespace Apps
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Apps.Common;
    using Apps.ViewModels;
    using Apps.Views;
    using Tizen;
    using Tizen.Applications;
    using Tizen.NUI;
    using Tizen.NUI.Xaml;

    internal class ViewManager
    {
        private IEnumerable<ApplicationInfo> appList;
        private AppViewModel appViewModel;
        private AppView appView;

        public ViewManager(Window window)
        {
            // The query is started here but only waited on in UpdateViewModel, so the theme and
            // view are set up in between.
            var appListTask = CreateAppList();

            UpdateTheme(ThemeManager.PlatformThemeId);

            this.appViewModel = new AppViewModel();
            this.appView = new AppView(this.appViewModel);

            window.Add(this.appView);

            // Keeps the view height at the window height minus 48 sp, the same formula AppView
            // uses when it is built.
            window.Resized += OnResize;

            this.UpdateViewModel(appListTask);

            // Even if the app is not started native framework internally provides start and progress change event
            PackageManager.InstallProgressChanged += this.OnInstallProgressChanged;
            PackageManager.UninstallProgressChanged += this.OnUninstallProgressChanged;
            ThemeManager.ThemeChanged += this.OnThemeChanged;
        }

        /// <summary>
        /// Unhooks the static PackageManager and ThemeManager events, which would otherwise keep
        /// calling into this instance after the view is disposed. Program.OnTerminate calls it.
        /// </summary>
        public void CleanUp()
        {
            PackageManager.InstallProgressChanged -= this.OnInstallProgressChanged;
            PackageManager.UninstallProgressChanged -= this.OnUninstallProgressChanged;
            ThemeManager.ThemeChanged -= this.OnThemeChanged;

            this.appView?.Dispose();
        }

        private void OnThemeChanged(object sender, ThemeChangedEventArgs e)
        {
            // Only platform theme changes switch the xaml file; any other theme change is ignored.
            if (e.IsPlatformThemeChanged)
            {
                Log.Info(Resources.LogTag, "Theme Changed: " + e.ThemeId);
                this.UpdateTheme(e.PlatformThemeId);
            }
        }

        private void OnResize(object sender, Window.ResizedEventArgs e)
        {
            this.appView.SizeHeight = Window.Instance.Size.Height - 48.SpToPx();
        }

        private Task<IEnumerable<ApplicationInfo>> CreateAppList()
        {
            ApplicationInfoFilter filter = new ApplicationInfoFilter();

            // Only applications whose no-display property is False are requested, so hidden apps
            // never reach the list.
            filter.Filter.Add("PACKAGE_INFO_PROP_APP_NODISPLAY", "False");

            return ApplicationManager.GetInstalledApplicationsAsync(filter);
        }

        private void UpdateViewModel(Task<IEnumerable<ApplicationInfo>> appListTask)
        {
            // Wait blocks the calling thread until the query ends, including when this runs from
            // the install event handler.
            appListTask.Wait();

            this.appList = appListTask.Result;

            // Sorts by label, so CreateData receives the apps alphabetically.
            this.appList = this.appList.OrderBy(l => l.Label);

            this.appViewModel.CreateData(this.appList);
        }

        private void OnInstallProgressChanged(object sender, PackageManagerEventArgs e)
        {
            // Only the Completed state triggers a full query; earlier progress events for the same
            // install are ignored.
            if (e.State == PackageEventState.Completed)
            {
                var appListTask = this.CreateAppList();

                this.UpdateViewModel(appListTask);
            }
        }

        private void OnUninstallProgressChanged(object sender, PackageManagerEventArgs e)
        {
            // Uninstall does not query again. It filters the cached list when Progress is 0 and
            // drops every app with that package id, so all apps of one package disappear together.
            if (e.Progress == 0)
            {
                this.appList = this.appList.Where((c) =>
                {
                    return c.PackageId != e.PackageId;
                });

                this.appViewModel.CreateData(this.appList);
            }
        }

        /// <summary>
        /// If loading or parsing the file throws one of these three exceptions, the error is logged
        /// and the theme is not applied. Any other exception propagates.
        /// </summary>
        private void SetTheme(string path)
        {
            try
            {
                Theme theme = new Theme(path);
                ThemeManager.ApplyTheme(theme);
            }
            catch (ArgumentNullException e)
            {
                Log.Error(Resources.LogTag, "ArgumentNullException: " + e.ParamName);
            }
            catch (System.IO.IOException e)
            {
                Log.Error(Resources.LogTag, "IOException: " + e.Message);
            }
            catch (XamlParseException e)
            {
                Log.Error(Resources.LogTag, "XamlParseException: " + e.Message);
                // XmlInfo can be null, so line and position are logged only when it is present.
                if (e.XmlInfo != null)
                {
                    Log.Error(Resources.LogTag, "XamlParseException, LineNo." + e.XmlInfo.LineNumber + " Pos: " + e.XmlInfo.LinePosition + " HasInfo: " + e.XmlInfo.HasLineInfo());
                }
            }
        }

        /// <summary>
        /// A null id logs an error, and an id that is neither light nor dark changes nothing.
        /// </summary>
        private void UpdateTheme(string platformThemeId)
        {
            if (platformThemeId == null)
            {
                Log.Error(Resources.LogTag, "Platform theme id is null");
            }
            else if (platformThemeId.Equals(Resources.LightPlatformThemeId))
            {
                this.SetTheme(Resources.GetThemePath() + "light.xaml");
            }
            else if (platformThemeId.Equals(Resources.DarkPlatformThemeId))
            {
                this.SetTheme(Resources.GetThemePath() + "dark.xaml");
            }
        }
    }
}
