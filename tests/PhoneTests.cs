using Battery_Saving;
using WindowsPhone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The phone, its tiles and the app's Connection objects are static: each test starts a new phone.
public class PhoneTests
{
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

    [Fact]
    public void StartOpensTheMainPageWithTheRadiosInTheList()
    {
        var screen = Launch("data off");

        Assert.StartsWith("[全部关闭] [全部打开] [切换]\n  手机网络 关闭\n  Wi-Fi 打开\n  蓝牙\n  飞行模式\n", screen);
    }
}
