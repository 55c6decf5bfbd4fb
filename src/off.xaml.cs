/*
 * Turns both connections off by leading the user through the settings pages one at a time. The
 * constructor counts how many of Wi-Fi and cellular are on. Each arrival on the page, including
 * the return from a settings page, refreshes the tiles, opens the next settings page and lowers
 * the count, and goes back once the count reaches zero.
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
    public partial class off : PhoneApplicationPage
    {
        private bool isWifiEnabled;
        private bool isCellularDataEnabled;
        /// <summary>
        /// Trace with both on: count 2 opens cellular settings. The return with count 1 opens
        /// Wi-Fi, because the stored Wi-Fi flag is still true. The next return, with count 0, goes
        /// back.
        /// </summary>
        private int count;

        // Constructor
        public off()
        {
            InitializeComponent();
            isWifiEnabled = DeviceNetworkInformation.IsWiFiEnabled;
            isCellularDataEnabled = DeviceNetworkInformation.IsCellularDataEnabled;
            count = 0;
            if (isWifiEnabled)
            {
                count++;
            }
            if (isCellularDataEnabled)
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
                    Connection.cellularConnection.showConnectionTask();
                }
                else
                {
                    if(!isWifiEnabled)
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
