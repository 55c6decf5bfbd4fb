/*
 * Turns both connections on by opening each needed settings page in turn. The constructor counts
 * how many of Wi-Fi and cellular are off. Every arrival refreshes the tiles, opens the next page
 * and lowers the count, going back once the count reaches zero.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Microsoft.Advertising.Mobile.UI;

namespace Battery_Saving
{
    public partial class on : PhoneApplicationPage
    {
        private bool isWifiEnabled;
        private bool isCellularDataEnabled;
        private int count;

        // Constructor
        public on()
        {
            InitializeComponent();
            isWifiEnabled = DeviceNetworkInformation.IsWiFiEnabled;
            isCellularDataEnabled = DeviceNetworkInformation.IsCellularDataEnabled;
            count = 0;
            if (!isWifiEnabled)
            {
                count++;
            }
            if (!isCellularDataEnabled)
            {
                count++;
            }
        }
        
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            Tile.checkTile();

            if (count > 0)
            {
                if (count > 1)
                {
                    Connection.wifiConnection.showConnectionTask();
                }
                else
                {
                    // With both off, Wi-Fi opens first; on the return, with count 1, this sees the
                    // stored cellular flag still off and opens cellular. With only one off, it
                    // opens that one.
                    if(isCellularDataEnabled)
                    {
                        Connection.wifiConnection.showConnectionTask();
                    }
                    else
                    {
                        Connection.cellularConnection.showConnectionTask();
                    }
                }
                count--;
            }
            else
            {
                NavigationService.GoBack();
            }
        }
    }
}
