/*
 * Refreshes the art of any pinned on, off and switch tiles so each shows whether its action would
 * change anything now. checkTile reads the live Wi-Fi and cellular states once. It then finds each
 * tile by its Source fragment, builds new tile data and updates the tile in place. Tiles that are
 * not pinned are skipped, and none is created. The three conditions match the ones MainPage uses
 * when pinning and when deciding whether its buttons act.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;

namespace Battery_Saving
{
    public class Tile
    {
        /// <summary>
        /// Must equal the fragments MainPage appends to tile URIs, or findTile will not see those
        /// tiles.
        /// </summary>
        private static readonly string OnSecondaryTileUriSource = "Source=OnSeconaryTile";
        private static readonly string OffSecondaryTileUriSource = "Source=OffSeconaryTile";
        private static readonly string SwitchSecondaryTileUriSource = "Source=SwitchSeconaryTile";

        private static ShellTile findTile(String partOfUri)
        {
            return ShellTile.ActiveTiles.FirstOrDefault(
                activeTile => activeTile.NavigationUri.ToString().Contains(partOfUri));
        }

        public static void checkTile()
        {
            // Read once so all three tiles are judged against the same state.
            var isWifiEnabled = DeviceNetworkInformation.IsWiFiEnabled;
            var isCellularDataEnabled = DeviceNetworkInformation.IsCellularDataEnabled;
            
            Microsoft.Phone.Shell.ShellTile tile = findTile(OnSecondaryTileUriSource);
            if (tile != null)
            {
                Microsoft.Phone.Shell.StandardTileData data;
                // Example: Wi-Fi off and cellular on makes this true, so the on tile gets the
                // enable art; both on gives the disable art.
                if(!isWifiEnabled | !isCellularDataEnabled)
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
                // Update changes the existing tile in place and keeps its navigation URI, and with
                // it the Source fragment.
                tile.Update(data);
            }


            // Each tile is handled on its own, so a missing on tile does not stop the off and
            // switch checks.
            tile = findTile(OffSecondaryTileUriSource);
            if (tile != null)
            {
                Microsoft.Phone.Shell.StandardTileData data;
                // Example: both off makes this false, and the off tile shows the disable art.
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
                tile.Update(data);
            }



            tile = findTile(SwitchSecondaryTileUriSource);
            if (tile != null)
            {
                Microsoft.Phone.Shell.StandardTileData data;
                // Example: Wi-Fi on and cellular off gives true; equal states give false and the
                // disable art.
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
                tile.Update(data);
            }
        }
    }
}
