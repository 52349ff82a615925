/*
 * A bindable list entry for one installed application, holding its label, id and icon path.
 */
namespace Apps.Models
{
    using Apps.Common;

    internal class AppInfoModel : PropertyNotifier
    {
        private string iconUrl;

        public AppInfoModel(string name, string applicationId, string url)
        {
            this.Name = name;
            this.ApplicationId = applicationId;
            this.IconUrl = url;
        }

        public string Name { get; internal set; }

        public string ApplicationId { get; internal set; }

        /// <summary>
        /// Only IconUrl raises PropertyChanged, and only when the value differs; Name and
        /// ApplicationId never notify bindings.
        /// </summary>
        public string IconUrl
        {
            get
            {
                return this.iconUrl;
            }

            set
            {
                SetProperty(ref this.iconUrl, value);
            }
        }
    }
}
