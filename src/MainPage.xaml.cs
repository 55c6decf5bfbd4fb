/*
 * Drives the main page: a list of the four shared Connection entries that opens the matching
 * settings page on tap, three buttons that lead to the on, off or switch pages, and an
 * application-bar menu that pins or removes Start tiles for those pages. OnNavigatedTo snapshots
 * the Wi-Fi and cellular states into fields. The button and pinning handlers decide from that
 * snapshot rather than reading live values. Each pinned tile's URI carries a distinct Source
 * fragment, which FindTile uses to recognise it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using System.Collections.ObjectModel;
using Microsoft.Advertising.Mobile.UI;

namespace Battery_Saving
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Each fragment is appended as the query of a tile's navigation URI and later matched by
        /// substring, so the three must stay distinct and none may contain another.
        /// </summary>
        private static readonly string OnSecondaryTileUriSource = "Source=OnSeconaryTile";
        private static readonly string OffSecondaryTileUriSource = "Source=OffSeconaryTile";
        private static readonly string SwitchSecondaryTileUriSource = "Source=SwitchSeconaryTile";

        /// <summary>
        /// Snapshot taken in OnNavigatedTo; it stays unchanged until the next arrival on the page.
        /// </summary>
        private bool isWifiEnabled;
        private bool isCellularDataEnabled;

        // Constructor
        public MainPage()
        {
            InitializeComponent();
            // The list holds the shared instances themselves, so Connection.updateState redraws
            // these same rows.
            ObservableCollection<Connection> connections = new ObservableCollection<Connection>();
            connections.Add(Connection.cellularConnection);
            connections.Add(Connection.wifiConnection);
            connections.Add(Connection.bluetoothConnection);
            connections.Add(Connection.airplaneModeConnection);
            listBox_connections.ItemsSource = connections;
        }

        /// <summary>
        /// Every arrival on this page, the first or a return from a settings page, reads the state
        /// the buttons decide on and refreshes the list.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            isWifiEnabled = DeviceNetworkInformation.IsWiFiEnabled;
            isCellularDataEnabled = DeviceNetworkInformation.IsCellularDataEnabled;
            Connection.updateState();

            // Each pin item is enabled while its tile is not pinned, and deleting while any is.
            bool isOnTilePinned = FindTile(OnSecondaryTileUriSource) != null;
            bool isOffTilePinned = FindTile(OffSecondaryTileUriSource) != null;
            bool isSwitchTilePinned = FindTile(SwitchSecondaryTileUriSource) != null;
            ((ApplicationBarMenuItem)ApplicationBar.MenuItems[0]).IsEnabled = !isOnTilePinned;
            ((ApplicationBarMenuItem)ApplicationBar.MenuItems[1]).IsEnabled = !isOffTilePinned;
            ((ApplicationBarMenuItem)ApplicationBar.MenuItems[2]).IsEnabled = !isSwitchTilePinned;
            ((ApplicationBarMenuItem)ApplicationBar.MenuItems[3]).IsEnabled = isOnTilePinned | isOffTilePinned | isSwitchTilePinned;
        }

        private void listBox_connections_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection below raises this handler again with a null item, which this
            // check skips. Clearing also lets the same row be tapped again and fire a new
            // selection change.
            if (listBox_connections.SelectedItem != null)
            {
                ((Connection)listBox_connections.SelectedItem).showConnectionTask();
            }
            listBox_connections.SelectedItem = null;
        }

        private void button_turnAllOff_Click(object sender, RoutedEventArgs e)
        {
            // Off is offered only when at least one of the two is on; with both already off, the
            // tap does nothing.
            if(isWifiEnabled | isCellularDataEnabled)
            {
                NavigationService.Navigate(new Uri("/off.xaml", UriKind.RelativeOrAbsolute));
            }
        }

        private void button_turnAllOn_Click(object sender, RoutedEventArgs e)
        {
            // On needs at least one of the two to be off; with both on, the tap is a no-op.
            if (!isWifiEnabled | !isCellularDataEnabled)
            {
                NavigationService.Navigate(new Uri("/on.xaml", UriKind.RelativeOrAbsolute));
            }
        }

        private void button_switch_Click(object sender, RoutedEventArgs e)
        {
            // XOR is true only when exactly one is on, for example Wi-Fi on and cellular off; both
            // on or both off leaves nothing to swap.
            if (isWifiEnabled ^ isCellularDataEnabled)
            {
                NavigationService.Navigate(new Uri("/switch.xaml", UriKind.RelativeOrAbsolute));
            }
        }

        private Microsoft.Phone.Shell.ShellTile FindTile(String partOfUri)
        {
            // Returns the first active tile whose navigation URI contains the fragment, or null if
            // none matches.
            return Microsoft.Phone.Shell.ShellTile.ActiveTiles.FirstOrDefault(
                activeTile => activeTile.NavigationUri.ToString().Contains(partOfUri));
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {

            Microsoft.Phone.Shell.ShellTile tile = FindTile(OnSecondaryTileUriSource);
            // Pins only when no on tile exists, so repeated taps create no duplicates.
            if (tile == null)
            {
                StandardTileData data;
                // Uses the enable art when turning on would change something, the same rule as the
                // on button, and the disable art when both are already on. Tile.checkTile keeps
                // this choice current later.
                if (!isWifiEnabled | !isCellularDataEnabled)
                {
                    data = new Microsoft.Phone.Shell.StandardTileData
                    {
                        Title = "手机网络 + Wi-Fi",
                        BackgroundImage = new Uri("Pictures/enable/on.png", UriKind.Relative),
                        Count = 0,
                    };
                }
                else
                {
                    data = new Microsoft.Phone.Shell.StandardTileData
                    {
                        Title = "手机网络 + Wi-Fi",
                        BackgroundImage = new Uri("Pictures/disable/on.png", UriKind.Relative),
                        Count = 0,
                    };
                }
                // The query carries the Source fragment so FindTile and Tile.checkTile can find
                // this tile; tapping the tile opens on.xaml directly.
                Microsoft.Phone.Shell.ShellTile.Create(new Uri("/on.xaml?" + OnSecondaryTileUriSource, UriKind.Relative), data);
            }
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            Microsoft.Phone.Shell.ShellTile tile = FindTile(OffSecondaryTileUriSource);
            if (tile == null)
            {
                StandardTileData data;
                // Mirror of the on tile: enable art while at least one connection is on.
                if(isWifiEnabled | isCellularDataEnabled)
                {
                    data = new Microsoft.Phone.Shell.StandardTileData
                    {
                        Title = "手机网络 + Wi-Fi",
                        BackgroundImage = new Uri("Pictures/enable/off.png", UriKind.Relative),
                        Count = 0,
                    };
                }
                else
                {
                    data = new Microsoft.Phone.Shell.StandardTileData
                    {
                        Title = "手机网络 + Wi-Fi",
                        BackgroundImage = new Uri("Pictures/disable/off.png", UriKind.Relative),
                        Count = 0,
                    };
                }
                // Tapping this tile opens off.xaml with the fragment that FindTile looks for.
                Microsoft.Phone.Shell.ShellTile.Create(new Uri("/off.xaml?" + OffSecondaryTileUriSource, UriKind.Relative), data);
            }
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            Microsoft.Phone.Shell.ShellTile tile = FindTile(SwitchSecondaryTileUriSource); // PartOfUri is string. 
            if (tile == null)
            {
                StandardTileData data;
                // Enable art only when exactly one connection is on, matching the switch button.
                if (isWifiEnabled ^ isCellularDataEnabled)
                {
                    data = new Microsoft.Phone.Shell.StandardTileData
                    {
                        Title = "手机网络 + Wi-Fi",
                        BackgroundImage = new Uri("Pictures/enable/switch.png", UriKind.Relative),
                        Count = 0,
                    };
                }
                else
                {
                    data = new Microsoft.Phone.Shell.StandardTileData
                    {
                        Title = "手机网络 + Wi-Fi",
                        BackgroundImage = new Uri("Pictures/disable/switch.png", UriKind.Relative),
                        Count = 0,
                    };
                }
                Microsoft.Phone.Shell.ShellTile.Create(new Uri("/switch.xaml?" + SwitchSecondaryTileUriSource, UriKind.Relative), data);
            }
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            // Removes each of the three tiles that is pinned and re-enables the pin item for each
            // removed tile; tiles that are absent are skipped. Items 0 to 2 pair with the on, off
            // and switch tiles in that order.
            Microsoft.Phone.Shell.ShellTile tile = FindTile(OnSecondaryTileUriSource); // PartOfUri is string. 

            if (tile != null)
            {
                tile.Delete();
                ((ApplicationBarMenuItem)ApplicationBar.MenuItems[0]).IsEnabled = true;
            }


            tile = FindTile(OffSecondaryTileUriSource); // PartOfUri is string. 
            if (tile != null)
            {
                tile.Delete();
                ((ApplicationBarMenuItem)ApplicationBar.MenuItems[1]).IsEnabled = true;
            }

            // Last of the three; after it, none of the tiles remains, so the delete item is
            // disabled.
            tile = FindTile(SwitchSecondaryTileUriSource); // PartOfUri is string. 
            if (tile != null)
            {
                tile.Delete();
                ((ApplicationBarMenuItem)ApplicationBar.MenuItems[2]).IsEnabled = true;
            }
            ((ApplicationBarMenuItem)ApplicationBar.MenuItems[3]).IsEnabled = false;

        }
    }
}
