/*
 * Models the four connection entries the main list shows as four shared instances, built once when
 * the class is first used. Each holds a display name, a tri-state on/off value and its own
 * settings launcher for its connection type. The main page binds to these instances, and selecting
 * one opens the phone's settings page for it. Only Wi-Fi and cellular read a live state:
 * updateState refreshes those two from DeviceNetworkInformation and raises PropertyChanged so
 * bound views redraw. Bluetooth and airplane mode keep a null state.
 */
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Tasks;
using System.ComponentModel;
namespace Battery_Saving
{
    public class Connection : INotifyPropertyChanged
    {
        private static Connection _wifi = new Connection(ConnectionSettingsType.WiFi);
        private static Connection _cellular = new Connection(ConnectionSettingsType.Cellular);
        private static Connection _airplaneMode = new Connection(ConnectionSettingsType.AirplaneMode);
        private static Connection _bluetooth = new Connection(ConnectionSettingsType.Bluetooth);

        private string _connectionName;
        /// <summary>
        /// Null means the state is not tracked; Bluetooth and airplane mode keep null for their
        /// lifetime because updateState never writes them.
        /// </summary>
        private bool? _connectionState;
        /// <summary>
        /// Each instance gets its own task; the constructor sets which settings page it opens, and
        /// showConnectionTask launches it.
        /// </summary>
        private ConnectionSettingsTask _connectionSettingsTask = new ConnectionSettingsTask();

        /// <summary>
        /// The type picks the settings page, the name and the state. Any other value leaves the name
        /// and state null.
        /// </summary>
        private Connection(ConnectionSettingsType type)
        {
            switch (type)
            {
                case ConnectionSettingsType.WiFi:
                    _connectionSettingsTask.ConnectionSettingsType = ConnectionSettingsType.WiFi;
                    _connectionName = "Wi-Fi";
                    _connectionState = DeviceNetworkInformation.IsWiFiEnabled;
                    break;
                case ConnectionSettingsType.Bluetooth:
                    _connectionSettingsTask.ConnectionSettingsType = ConnectionSettingsType.Bluetooth;
                    _connectionName = "蓝牙";
                    _connectionState = null;
                    break;
                case ConnectionSettingsType.Cellular:
                    _connectionSettingsTask.ConnectionSettingsType = ConnectionSettingsType.Cellular;
                    _connectionName = "手机网络";
                    _connectionState = DeviceNetworkInformation.IsCellularDataEnabled;
                    break;
                case ConnectionSettingsType.AirplaneMode:
                    _connectionSettingsTask.ConnectionSettingsType = ConnectionSettingsType.AirplaneMode;
                    _connectionName = "飞行模式";
                    _connectionState = null;
                    break;
                default:
                    break;
            }
        }

        public static Connection wifiConnection
        {
            get
            {
                return _wifi;
            }
        }
        public static Connection cellularConnection
        {
            get
            {
                return _cellular;
            }
        }
        public static Connection airplaneModeConnection
        {
            get
            {
                return _airplaneMode;
            }
        }
        public static Connection bluetoothConnection
        {
            get
            {
                return _bluetooth;
            }
        }
        public string connectionName
        {
            get
            {
                return _connectionName;
            }
        }
        public string connectionState
        {
            get
            {
                // Worked cases: Wi-Fi on gives 打开, Wi-Fi off gives 关闭, and Bluetooth, whose state
                // is null, gives an empty string.
                if (_connectionState == null) return "";
                if (_connectionState == true) return "打开";
                return "关闭";
            }
        }
        public void showConnectionTask()
        {
            _connectionSettingsTask.Show();
        }
        public static void updateState()
        {

            // Reads the live values again, because the ones stored at construction go stale once
            // the user changes them in settings.
            wifiConnection._connectionState = DeviceNetworkInformation.IsWiFiEnabled;
            cellularConnection._connectionState = DeviceNetworkInformation.IsCellularDataEnabled;

            // Raised only for connectionState; the name never changes after construction.
            wifiConnection.NotifyPropertyChanged("connectionState");
            cellularConnection.NotifyPropertyChanged("connectionState");
        }

        // for INotifyPropertyChanged interface
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null, so this check avoids a NullReferenceException
            // when nothing is bound.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
