// Stand-in for Microsoft.Phone.Tasks and Microsoft.Phone.Net.NetworkInformation: the phone's settings
// pages and the state of its radios.
using WindowsPhone;

namespace Microsoft.Phone.Tasks
{
    public enum ConnectionSettingsType
    {
        WiFi,
        Bluetooth,
        Cellular,
        AirplaneMode
    }

    public class ConnectionSettingsTask
    {
        public ConnectionSettingsType ConnectionSettingsType { get; set; }

        /// <summary>
        /// Leaves the app for the settings page of this type.
        /// </summary>
        public void Show()
        {
            Device.Leave(ConnectionSettingsType);
        }
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    public static class DeviceNetworkInformation
    {
        public static bool IsWiFiEnabled => Device.WiFi;
        public static bool IsCellularDataEnabled => Device.CellularData;
    }
}
