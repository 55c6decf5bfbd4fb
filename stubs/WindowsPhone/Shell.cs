// Stand-in for Microsoft.Phone.Shell: the app's lifetime events, its application bar and the live
// tiles on the start screen.
using System;
using System.Collections;
using System.Collections.Generic;
using WindowsPhone;

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        internal void OnLaunching() => Launching?.Invoke(this, new LaunchingEventArgs());
        internal void OnActivated() => Activated?.Invoke(this, new ActivatedEventArgs());
        internal void OnDeactivated() => Deactivated?.Invoke(this, new DeactivatedEventArgs());
        internal void OnClosing() => Closing?.Invoke(this, new ClosingEventArgs());
    }

    public class ApplicationBar
    {
        public IList MenuItems { get; } = new List<object>();
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }
        public bool IsEnabled { get; set; } = true;
        public event EventHandler Click;

        internal void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class StandardTileData
    {
        public string Title { get; set; }
        public Uri BackgroundImage { get; set; }
        public int? Count { get; set; }
    }

    /// <summary>
    /// A tile the app pinned to the start screen; tapping it there starts the app at NavigationUri.
    /// </summary>
    public class ShellTile
    {
        public static IEnumerable<ShellTile> ActiveTiles => Device.Tiles;
        public Uri NavigationUri { get; private set; }
        internal StandardTileData Data { get; private set; }

        /// <summary>
        /// Pins a tile and leaves the app for the start screen, as the phone does.
        /// </summary>
        public static void Create(Uri navigationUri, StandardTileData initialData)
        {
            Device.Tiles.Add(new ShellTile { NavigationUri = navigationUri, Data = initialData });
            Device.Leave(null);
        }

        public void Update(StandardTileData data)
        {
            Data = data;
        }

        public void Delete()
        {
            Device.Tiles.Remove(this);
        }
    }
}
