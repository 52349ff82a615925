namespace Apps.Common
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Class holding the common items among the View Models.
    /// </summary>
    internal class PropertyNotifier : INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// SetProperty
        /// </summary>
        /// <typeparam name="T">Storage Type</typeparam>
        /// <param name="storage">Storage</param>
        /// <param name="value">Value</param>
        /// <param name="propertyName">Property's Name</param>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Object.Equals handles null on either side. An equal value raises no event and
            // returns false.
            if (System.Object.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            // CallerMemberName supplies the setter's property name, so callers need not pass it.
            this.OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// OnPropertyChanged
        /// </summary>
        /// <param name="propertyName">Property's Name</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
