// Stand-in for the ad service's control (Microsoft.Advertising.Mobile.UI): it shows no ad, only its
// place on the page.
using System.Windows;

namespace Microsoft.Advertising.Mobile.UI
{
    public class AdControl : FrameworkElement
    {
    }
}
