using Battery_Saving;
using WindowsPhone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The phone, its tiles and the app's Connection objects are static: each test starts a new phone.
public class PhoneTests
{
    private const string MainPage = "[全部关闭] [全部打开] [切换]\n";

    public PhoneTests()
    {
        Device.Reset();
    }

    private static string Launch(params string[] radios)
    {
        foreach (var radio in radios)
            Device.Do(radio);
        return Device.Launch(typeof(App).Assembly);
    }

    /// <summary>
    /// Gives the commands in turn, each followed by how the screen after it must start.
    /// </summary>
    private static void Run(params string[] commandsAndScreens)
    {
        for (var i = 0; i < commandsAndScreens.Length; i += 2)
            Assert.StartsWith(commandsAndScreens[i + 1], Device.Do(commandsAndScreens[i]));
    }

    [Fact]
    public void StartOpensTheMainPageWithTheRadiosInTheList()
    {
        var screen = Launch("data off");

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

        Run("tap 全部关闭", "[settings: Cellular]", "data off", "", "back", "[settings: WiFi]", "wifi off", "",
            "back", MainPage + "  手机网络 关闭\n  Wi-Fi 关闭\n",
            "tap 全部关闭", MainPage);
    }

    [Fact]
    public void AllOnOpensTheSettingsOfEachRadioThatIsOffThenReturns()
    {
        Launch("wifi off", "data off");

        Run("tap 全部打开", "[settings: WiFi]", "wifi on", "", "back", "[settings: Cellular]",
            "back", MainPage + "  手机网络 关闭\n  Wi-Fi 打开\n",
            "tap 全部打开", "[settings: Cellular]", "data on", "", "back", MainPage + "  手机网络 打开\n",
            "tap 全部打开", MainPage);
    }

    [Fact]
    public void SwitchOpensTheOtherRadioFirstWhenExactlyOneIsOn()
    {
        Launch("data off");

        Run("tap 切换", "[settings: Cellular]", "data on", "", "back", "[settings: WiFi]", "wifi off", "",
            "back", MainPage + "  手机网络 打开\n  Wi-Fi 关闭\n",
            "tap 切换", "[settings: WiFi]", "wifi on", "", "back", "[settings: Cellular]",
            "back", MainPage + "  手机网络 打开\n  Wi-Fi 打开\n",
            "tap 切换", MainPage);
    }
}
