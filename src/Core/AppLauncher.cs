namespace Apps.Core
{
    using Tizen.Applications;

    /// <summary>
    /// AppLauncher class for launching applications using appId.
    /// </summary>
    public static class AppLauncher
    {
        /// <summary>
        /// Launch application.
        /// </summary>
        /// <param name="id">Application ID</param>
        public static void LaunchApplication(string id)
        {
            // Only org.tizen.homescreen-efl is sent the main operation; every other id uses the
            // default operation.
            AppControl appControl = new AppControl()
            {
                ApplicationId = id,
                Operation = id == "org.tizen.homescreen-efl" ? "http://tizen.org/appcontrol/operation/main" : AppControlOperations.Default
            };
            // No reply callback is passed, so the launch result is not observed here.
            AppControl.SendLaunchRequest(appControl);
        }
    }
}
