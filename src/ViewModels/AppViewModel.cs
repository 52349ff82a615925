/*
 * Binding source for AppView. It exposes the app collection and the command run when an item is
 * chosen, and launches the chosen app.
 */
namespace Apps.ViewModels
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Input;
    using Apps.Common;
    using Apps.Core;
    using Apps.Models;
    using Tizen.Applications;
    using Tizen.NUI.Binding;

    internal class AppViewModel : PropertyNotifier
    {
        private IEnumerable appListSource;
        private ICommand appSelectCommand;

        public AppViewModel() : base()
        {
            // Both values are set through SetProperty in the constructor, before any view binds to
            // them.
            this.AppListSource = new AppInfoViewModel();
            this.AppSelectCommand = new Command(this.OnAppSelect);
        }

        public IEnumerable AppListSource
        {
            get
            {
                return this.appListSource;
            }

            set
            {
                SetProperty(ref this.appListSource, value);
            }
        }

        public ICommand AppSelectCommand
        {
            get
            {
                return this.appSelectCommand;
            }

            set
            {
                SetProperty(ref this.appSelectCommand, value);
            }
        }

        /// <summary>
        /// The cast relies on AppListSource still holding the AppInfoViewModel created in the
        /// constructor; assigning another IEnumerable would make this throw.
        /// </summary>
        public void CreateData(IEnumerable<ApplicationInfo> list)
        {
            ((AppInfoViewModel)this.AppListSource).CreateData(list);
        }

        /// <summary>
        /// The command passes the selected grid item, which is cast to AppInfoModel so its
        /// ApplicationId can be sent to AppLauncher.
        /// </summary>
        private void OnAppSelect(object selectedItem)
        {
            AppInfoModel item = (AppInfoModel)selectedItem;
            AppLauncher.LaunchApplication(item.ApplicationId);
        }
    }
}
