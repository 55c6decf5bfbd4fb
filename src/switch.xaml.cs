/*
 * Swaps which one of Wi-Fi and cellular is on by opening the settings page for each in turn and
 * going back after both. The constructor sets count to 2 only when exactly one is on, and to 0
 * otherwise, so with equal states the page goes straight back after refreshing the tiles.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using System;
using System.Linq;
using Microsoft.Advertising.Mobile.UI;

namespace Battery_Saving
{
    public partial class mySwitch : PhoneApplicationPage
    {
        private bool isWifiEnabled;
        private bool isCellularDataEnabled;
        private int count;

        // Constructor
        public mySwitch()
        {
            InitializeComponent();
            isWifiEnabled = DeviceNetworkInformation.IsWiFiEnabled;
            isCellularDataEnabled = DeviceNetworkInformation.IsCellularDataEnabled;
            count = 0;
            // The two conditions exclude each other, so count is either 0 or 2, never 4.
            if (isCellularDataEnabled & !isWifiEnabled)
            {
                count += 2;
            }
            if (isWifiEnabled & !isCellularDataEnabled)
            {
                count += 2;
            }
        }
        
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            Tile.checkTile();

            if (count > 0)
            {
                // Trace with cellular on and Wi-Fi off: count 2 opens Wi-Fi settings, the return
                // with count 1 opens cellular, and the next return with count 0 goes back. With
                // Wi-Fi on, the same steps run in the other order.
                if(!isWifiEnabled)
                {
                    if (count > 1)
                    {
                        Connection.wifiConnection.showConnectionTask();
                    }
                    else
                    {
                        Connection.cellularConnection.showConnectionTask();
                    }
                }
                else
                {
                    if (count > 1)
                    {
                        Connection.cellularConnection.showConnectionTask();
                    }
                    else
                    {
                        Connection.wifiConnection.showConnectionTask();
                    }
                }
                count--;
            }
            else
            {
                NavigationService.GoBack();
            }
        }

        private ShellTile FindTile(String partOfUri)
        {
            return ShellTile.ActiveTiles.FirstOrDefault(
                activeTile => activeTile.NavigationUri.ToString().Contains(partOfUri));
        }
    }
}
