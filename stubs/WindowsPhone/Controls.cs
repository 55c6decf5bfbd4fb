// Stand-in for Silverlight's controls (System.Windows.Controls) that the app's XAML names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using WindowsPhone;

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }
        public event EventHandler<RoutedEventArgs> Click;

        internal void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public class ListBox : FrameworkElement
    {
        private object selectedItem;

        public IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// A new value raises SelectionChanged, null included, as on the phone.
        /// </summary>
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (Equals(value, selectedItem))
                    return;
                selectedItem = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }

        /// <summary>
        /// Each item with its row, built from the item template with the bindings read now.
        /// </summary>
        internal IEnumerable<(object item, FrameworkElement row)> Rows()
        {
            return ItemsSource.Cast<object>().Select(item =>
                (item, (FrameworkElement)XamlLoader.Build(ItemTemplate.Content, null, null, new Dictionary<string, object>(), item)));
        }
    }
}
