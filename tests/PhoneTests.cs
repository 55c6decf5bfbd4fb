using System.Linq;
using Battery_Saving;
using Microsoft.Phone.Shell;
using WindowsPhone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The phone, its tiles and the app's Connection objects are static: each test starts a new phone.
public class PhoneTests
{
    /// <summary>
    /// The button row as the main page prints it. A settings page or the start screen never
    /// contains it, so matching it shows the app is back on its main page.
    /// </summary>
    private const string MainPage = "[全部关闭] [全部打开] [切换]\n";

    public PhoneTests()
    {
        Device.Reset();
    }

    /// <summary>
    /// Radio commands work before any app runs, so the radios are set as the test needs before
    /// Launch builds the first screen.
    /// </summary>
    private static string Launch(params string[] radios)
    {
        foreach (var radio in radios)
            Device.Do(radio);
        return Device.Launch(typeof(App).Assembly);
    }

    /// <summary>
    /// Gives the commands in turn, each followed by lines that the screen after it must hold.
    /// </summary>
    private static void Run(params string[] commandsAndScreens)
    {
        // The "\n" appended to each screen lets a fragment that ends in "\n" also match the
        // screen's last line, and an empty fragment matches any screen. The array must hold pairs:
        // an odd length reads past its end.
        for (var i = 0; i < commandsAndScreens.Length; i += 2)
            Assert.Contains(commandsAndScreens[i + 1], Device.Do(commandsAndScreens[i]) + "\n");
    }

    [Fact]
    public void StartOpensTheMainPageWithTheRadiosInTheList()
    {
        var screen = Launch("data off");

        // With mobile data off before launch, the first list row shows it off and Wi-Fi shows on,
        // while the Bluetooth and airplane-mode rows show no state.
        Assert.StartsWith("[全部关闭] [全部打开] [切换]\n  手机网络 关闭\n  Wi-Fi 打开\n  蓝牙\n  飞行模式\n", screen);
    }

    [Fact]
    public void TappingARowOpensItsSettingsPageEachTime()
    {
        Launch();

        Run("tap 蓝牙", "[settings: Bluetooth]", "back", MainPage,
            "tap 蓝牙", "[settings: Bluetooth]", "back", MainPage,
            "tap 飞行模式", "[settings: AirplaneMode]");
    }

    [Fact]
    public void AllOffOpensTheSettingsOfEachRadioThatIsOnThenReturns()
    {
        Launch();

        // With both radios on, all-off opens the Cellular page first and the WiFi page after it.
        // Once both are off, a second tap stays on the main page.
        Run("tap 全部关闭", "[settings: Cellular]", "data off", "", "back", "[settings: WiFi]", "wifi off", "",
            "back", MainPage + "  手机网络 关闭\n  Wi-Fi 关闭\n",
            "tap 全部关闭", MainPage);
    }

    [Fact]
    public void AllOnOpensTheSettingsOfEachRadioThatIsOffThenReturns()
    {
        Launch("wifi off", "data off");

        // All-on opens WiFi before Cellular. Leaving data off on the Cellular page still returns
        // to the list, and the next tap opens only the page for the radio still off.
        Run("tap 全部打开", "[settings: WiFi]", "wifi on", "", "back", "[settings: Cellular]",
            "back", MainPage + "  手机网络 关闭\n  Wi-Fi 打开\n",
            "tap 全部打开", "[settings: Cellular]", "data on", "", "back", MainPage + "  手机网络 打开\n",
            "tap 全部打开", MainPage);
    }

    [Fact]
    public void SwitchOpensTheOtherRadioFirstWhenExactlyOneIsOn()
    {
        Launch("data off");

        // With only WiFi on, switch opens Cellular, then WiFi. With only data on, it opens WiFi
        // first. With both on it opens nothing.
        Run("tap 切换", "[settings: Cellular]", "data on", "", "back", "[settings: WiFi]", "wifi off", "",
            "back", MainPage + "  手机网络 打开\n  Wi-Fi 关闭\n",
            "tap 切换", "[settings: WiFi]", "wifi on", "", "back", "[settings: Cellular]",
            "back", MainPage + "  手机网络 打开\n  Wi-Fi 打开\n",
            "tap 切换", MainPage);
    }

    [Fact]
    public void PinningPinsEachTileOnceWithTheImageForTheState()
    {
        Launch("data off");

        // Each pin leaves for the start screen and lists the new tile. After back, that pin item
        // shows disabled, and tapping it only reports that. The delete item stays enabled while
        // tiles exist.
        Run("tap 固定全部打开磁贴", "tile 1: 手机网络 + Wi-Fi, Pictures/enable/on.png (in the app's output)\n",
            "back", "  ... 固定全部打开磁贴 (disabled)\n", "tap 固定全部打开磁贴", "固定全部打开磁贴 is disabled",
            "tap 固定全部关闭磁贴", "tile 2: 手机网络 + Wi-Fi, Pictures/enable/off.png (in the app's output)\n", "back", "",
            "tap 固定切换磁贴", "tile 3: 手机网络 + Wi-Fi, Pictures/enable/switch.png (in the app's output)\n",
            "back", "(disabled)\n  ... 固定全部关闭磁贴 (disabled)\n  ... 固定切换磁贴 (disabled)\n  ... 删除所有磁贴\n");
        // The tiles keep their order of pinning, and each URI carries a Source query.
        Assert.Equal(new[] { "/on.xaml?Source=OnSeconaryTile", "/off.xaml?Source=OffSeconaryTile", "/switch.xaml?Source=SwitchSeconaryTile" },
            ShellTile.ActiveTiles.Select(tile => tile.NavigationUri.ToString()));
    }

    [Fact]
    public void AnActionPageRefreshesThePinnedTiles()
    {
        Launch();

        // The last back finds no page behind the main page, so the app closes. The start screen
        // then shows the pinned tile with the image for both radios off.
        Run("tap 固定全部关闭磁贴", "Pictures/enable/off.png", "back", "",
            "tap 全部关闭", "", "data off", "", "back", "", "wifi off", "", "back", MainPage,
            "back", "tile 1: 手机网络 + Wi-Fi, Pictures/disable/off.png");
    }

    [Fact]
    public void DeletingAllUnpinsTheTilesAndTheMenuFollows()
    {
        const string pinItemsOn = "  ... 固定全部打开磁贴\n  ... 固定全部关闭磁贴\n  ... 固定切换磁贴\n";
        Launch();

        // Deleting empties the tile list, so the next pin is numbered tile 1 again.
        Run("tap 固定全部打开磁贴", "", "back", "", "tap 固定切换磁贴", "", "back", "",
            "tap 删除所有磁贴", pinItemsOn + "  ... 删除所有磁贴 (disabled)\n",
            "tap 固定全部关闭磁贴", "tile 1:", "back", "  ... 删除所有磁贴\n",
            "tap 删除所有磁贴", pinItemsOn + "  ... 删除所有磁贴 (disabled)\n");
        Assert.Empty(ShellTile.ActiveTiles);
    }

    [Fact]
    public void ATileRunsItsActionPageThenTheAppLeaves()
    {
        Launch("wifi off", "data off");

        // After the second settings page the app ends up on the start screen. A further back does
        // not bring it back, so no app instance is waiting behind the start screen.
        Run("tap 固定全部打开磁贴", "", "tile 1", "[settings: WiFi]", "back", "[settings: Cellular]",
            "back", "[start screen]", "back", "[start screen]");
    }
}
