// Stand-in for the Silverlight runtime of Windows Phone 7.1 (System.Windows): the application object,
// the base of the visual elements and the item template. Only the members the app and its XAML use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows.Interop;
using WindowsPhone;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public FrameworkElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnUnhandledException()
        {
            UnhandledException?.Invoke(this, new ApplicationUnhandledExceptionEventArgs());
        }

        /// <summary>
        /// Builds the XAML that the URI "/Assembly;component/File.xaml" names onto the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var path = resourceLocator.OriginalString;
            var names = new Dictionary<string, object>();
            var xaml = XamlLoader.Read(component.GetType().Assembly, path.Substring(path.IndexOf("component/") + "component/".Length));
            XamlLoader.Build(xaml, component, component, names, null);
            if (component is FrameworkElement element)
                element.Names = names;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class FrameworkElement
    {
        internal Dictionary<string, object> Names = new Dictionary<string, object>();

        public object FindName(string name)
        {
            return Names.GetValueOrDefault(name);
        }
    }

    public class DataTemplate
    {
        internal XElement Content;
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}
