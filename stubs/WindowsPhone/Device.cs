// Stand-in for the phone itself, which runs the app: its radios, screen, back key, settings pages and
// start screen with the pinned tiles, driven by a user's commands given as lines of text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;

namespace WindowsPhone
{
    public static class Device
    {
        public const string Commands = "commands: tap TEXT, back, wifi on|off, data on|off, tile N, quit";

        internal static bool WiFi = true, CellularData = true;
        internal static readonly List<ShellTile> Tiles = new List<ShellTile>();
        internal static PhoneApplicationFrame Frame;
        private static Assembly package;
        private static Application app;
        private static ConnectionSettingsType? settingsPage;
        private static bool startScreen;

        private static string Folder => Path.GetDirectoryName(package.Location);
        private static bool OnStartScreen => app == null || startScreen;

        /// <summary>
        /// A phone as new: both radios on, no tile pinned and no app running.
        /// </summary>
        public static void Reset()
        {
            WiFi = CellularData = true;
            Tiles.Clear();
            app = null;
        }

        /// <summary>
        /// Starts the app at the page that its manifest's DefaultTask names, and returns the screen.
        /// </summary>
        public static string Launch(Assembly appAssembly)
        {
            package = appAssembly;
            var manifest = XDocument.Load(Path.Combine(Folder, "Properties", "WMAppManifest.xml"));
            var page = manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage").Value;
            return Safely(() => Start("/" + page));
        }

        /// <summary>
        /// Carries out one command and returns what it says, if anything, then the screen.
        /// </summary>
        public static string Do(string line)
        {
            var words = line.Trim().Split(' ', 2);
            var argument = words.Length > 1 ? words[1].Trim() : "";
            return Safely(() =>
            {
                switch (words[0])
                {
                    case "tap":
                        return Tap(argument);
                    case "back":
                        return Back();
                    case "wifi" when argument is "on" or "off":
                        WiFi = argument == "on";
                        return "";
                    case "data" when argument is "on" or "off":
                        CellularData = argument == "on";
                        return "";
                    case "tile" when OnStartScreen && int.TryParse(argument, out var number) && number >= 1 && number <= Tiles.Count:
                        return Start(Tiles[number - 1].NavigationUri.OriginalString);
                    default:
                        return Commands;
                }
            });
        }

        /// <summary>
        /// The app's way out: for a settings page, or for the start screen when page is null.
        /// </summary>
        internal static void Leave(ConnectionSettingsType? page)
        {
            // On Windows Phone the current page's OnNavigatedFrom also runs before the app is
            // deactivated. This stub raises only Deactivated.
            PhoneApplicationService.Current.OnDeactivated();
            settingsPage = page;
            startScreen = page == null;
        }

        /// <summary>
        /// An exception that escapes the app goes to its UnhandledException, and the app closes.
        /// </summary>
        private static string Safely(Func<string> command)
        {
            string said;
            try
            {
                said = command();
            }
            catch (Exception e) when (app != null)
            {
                // In Silverlight the handler gets the exception in ExceptionObject and can set
                // Handled to keep the app running. Here the handler gets no exception, and the app
                // closes after any exception.
                app.OnUnhandledException();
                app = null;
                said = "the app closed: " + ((e as TargetInvocationException)?.InnerException ?? e).Message;
            }
            return (said == "" ? "" : said + "\n") + Screen();
        }

        /// <summary>
        /// A new instance of the app, with nothing behind the page it opens.
        /// </summary>
        private static string Start(string page)
        {
            settingsPage = null;
            startScreen = false;
            app = (Application)Activator.CreateInstance(package.GetTypes().First(t => t.IsSubclassOf(typeof(Application))));
            PhoneApplicationService.Current.OnLaunching();
            Frame.Navigate(new Uri(page, UriKind.Relative));
            return "";
        }

        private static string Back()
        {
            if (app == null)
                return "";
            if (settingsPage != null || startScreen)
            {
                settingsPage = null;
                startScreen = false;
                PhoneApplicationService.Current.OnActivated();
                Frame.Content.OnNavigatedTo(new NavigationEventArgs());
            }
            else if (Frame.CanGoBack)
            {
                Frame.GoBack();
            }
            else
            {
                PhoneApplicationService.Current.OnClosing();
                app = null;
            }
            return "";
        }

        /// <summary>
        /// Taps a button by its text, a list row by its first text, or a menu item.
        /// </summary>
        private static string Tap(string text)
        {
            if (OnStartScreen || settingsPage != null)
                return "nothing to tap here";
            var page = Frame.Content;
            foreach (var element in Elements(page.Content))
            {
                if (element is Button button && text.Equals(button.Content))
                {
                    button.OnClick();
                    return "";
                }
                foreach (var (item, row) in (element as ListBox)?.Rows() ?? Enumerable.Empty<(object, FrameworkElement)>())
                {
                    if (Elements(row).OfType<TextBlock>().First().Text == text)
                    {
                        ((ListBox)element).SelectedItem = item;
                        return "";
                    }
                }
            }
            var menuItem = page.ApplicationBar?.MenuItems.Cast<ApplicationBarMenuItem>().FirstOrDefault(m => m.Text == text);
            if (menuItem == null)
                return "no " + text + " on the screen";
            if (!menuItem.IsEnabled)
                return text + " is disabled";
            menuItem.OnClick();
            return "";
        }

        private static IEnumerable<FrameworkElement> Elements(FrameworkElement element)
        {
            var children = (element as Panel)?.Children ?? new List<FrameworkElement>();
            return new[] { element }.Concat(children.SelectMany(Elements));
        }

        private static string Screen()
        {
            if (OnStartScreen)
                return "[start screen]" + string.Concat(Tiles.Select((tile, i) =>
                    $"\n  tile {i + 1}: {tile.Data.Title}, {tile.Data.BackgroundImage}"
                    + (File.Exists(Path.Combine(Folder, tile.Data.BackgroundImage.OriginalString)) ? " (in" : " (not in") + " the app's output)"));
            if (settingsPage == ConnectionSettingsType.WiFi)
                return "[settings: WiFi] Wi-Fi " + (WiFi ? "on" : "off");
            if (settingsPage == ConnectionSettingsType.Cellular)
                return "[settings: Cellular] mobile data " + (CellularData ? "on" : "off");
            if (settingsPage != null)
                return "[settings: " + settingsPage + "]";
            return Show(app.RootVisual);
        }

        private static string Show(object element)
        {
            switch (element)
            {
                case PhoneApplicationFrame frame:
                    return Show(frame.Content);
                case PhoneApplicationPage page:
                    var menu = page.ApplicationBar?.MenuItems.Cast<ApplicationBarMenuItem>() ?? Enumerable.Empty<ApplicationBarMenuItem>();
                    return Show(page.Content) + string.Concat(menu.Select(m => "\n  ... " + m.Text + (m.IsEnabled ? "" : " (disabled)")));
                case StackPanel panel:
                    return string.Join(" ", panel.Children.Select(Show)).Trim();
                case Panel panel:
                    return string.Join("\n", panel.Children.Select(Show));
                case Button button:
                    return "[" + button.Content + "]";
                case TextBlock text:
                    return text.Text;
                case ListBox list:
                    return string.Join("\n", list.Rows().Select(row => "  " + Show(row.row)));
                case AdControl:
                    return "(ad space: the stand-in shows no ad)";
                default:
                    return "";
            }
        }
    }
}
