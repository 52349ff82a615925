/*
 * Turns a list of installed-app records into an observable collection of AppInfoModel entries that
 * the grid binds to.
 */
namespace Apps.ViewModels
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Apps.Common;
    using Apps.Models;
    using Tizen;
    using Tizen.Applications;

    internal class AppInfoViewModel : ObservableCollection<AppInfoModel>
    {
        public AppInfoViewModel() : base()
        {
        }

        public void CreateData(IEnumerable<ApplicationInfo> list)
        {
            // Clear and each Add raise collection-changed notifications, so a bound CollectionView
            // refreshes on every rebuild.
            this.Clear();

            foreach (var app in list)
            {
                // Apps without an icon path, and those labelled Apps or TrayApplication, are left
                // out of the grid.
                if (string.IsNullOrEmpty(app.IconPath) || app.Label == "Apps" || app.Label == "TrayApplication")
                {
                    continue;
                }

                AppInfoModel appItem = new AppInfoModel(app.Label, app.ApplicationId, app.IconPath);
                this.Add(appItem);

                Log.Info(Common.Resources.LogTag, "App name is " + app.Label);
                Log.Info(Common.Resources.LogTag, "Application ID is " + app.ApplicationId);
            }
        }
    }
}
