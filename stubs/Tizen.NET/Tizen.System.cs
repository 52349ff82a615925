// Stand-in for the Tizen platform: system information is the key=value lines of the device file.
namespace Tizen.System
{
    using global::System;
    using global::System.Globalization;

    public static class Information
    {
        public static bool TryGetValue<T>(string key, out T value)
        {
            if (!Device.Information.TryGetValue(key, out string text))
            {
                value = default;
                return false;
            }

            value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            return true;
        }
    }
}
