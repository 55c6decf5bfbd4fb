// Stand-in for the phone's page navigation (System.Windows.Navigation, Microsoft.Phone.Controls): the
// frame with its back stack, its pages and the service through which a page navigates.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Navigation;
using WindowsPhone;

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }

    public sealed class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }

        public void GoBack()
        {
            frame.GoBack();
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        public FrameworkElement Content { get; set; }
        public Microsoft.Phone.Shell.ApplicationBar ApplicationBar { get; set; }
        public NavigationService NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }
    }

    /// <summary>
    /// The app's frame; the phone navigates the one the app creates.
    /// </summary>
    public class PhoneApplicationFrame : FrameworkElement
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public PhoneApplicationFrame()
        {
            Device.Frame = this;
        }

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;
        internal PhoneApplicationPage Content { get; private set; }
        internal bool CanGoBack => backStack.Count > 0;

        /// <summary>
        /// Opens a new instance of the page whose XAML the URI names, the query left aside, and
        /// keeps the page it leaves on the back stack.
        /// </summary>
        public bool Navigate(Uri source)
        {
            var file = source.OriginalString.Split('?')[0].TrimStart('/');
            var pageClass = XamlLoader.ClassOf(Application.Current.GetType().Assembly, file);
            if (pageClass == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(pageClass);
            page.NavigationService = new NavigationService(this);
            if (Content != null)
                backStack.Push(Content);
            Show(page);
            return true;
        }

        public void GoBack()
        {
            if (!CanGoBack)
                throw new InvalidOperationException("There is no page to go back to.");
            Show(backStack.Pop());
        }

        private void Show(PhoneApplicationPage page)
        {
            Content = page;
            var e = new NavigationEventArgs();
            Navigated?.Invoke(this, e);
            page.OnNavigatedTo(e);
        }
    }
}
