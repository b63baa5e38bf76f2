using System.IO;
using System.Linq;
using Xunit;

// One class, as the runtime's Current objects are static and its tests must not run side by side.
public class EmulatorTests
{
    // The screen that the emulator draws last after the input lines, line by line.
    static string[] LastScreen(params string[] input)
    {
        var screen = new StringWriter();
        // A result other than 0 means an exception reached the emulator unhandled.
        Assert.Equal(0, Emulator.Run("PhoneApp1", new StringReader(string.Join("\n", input)), screen));
        var screens = screen.ToString().Split(new[] { "----\n" }, System.StringSplitOptions.None);
        // Run draws nothing after closing, so the output ends with "----\n" and the last split
        // element is empty. The last screen is the element before it.
        return screens[screens.Length - 2].Split('\n');
    }

    static int Zeros(string[] screen) => screen.Count(line => line.StartsWith("[textBox") && line.EndsWith("] 0"));

    [Fact]
    public void StartShowsTheMainPage()
    {
        var units = new[] { "km 千米", "m 米", "dm 分米", "cm 厘米", "mm 毫米", "nmi 海里", "mi 英里", "yd 码", "ft 英尺", "in 英寸" };
        var expected = new[] { "常用长度单位换算" }
            .Concat(units.SelectMany(u => new[] { "[textBox" + u.Split(' ')[0] + "] ", u.Split(' ')[1] }))
            .Concat(new[] { "(清零)", "(关于)", "" });
        Assert.Equal(expected, LastScreen());
    }

    [Fact]
    public void TypingAValueFillsTheOtherUnits()
    {
        var screen = LastScreen("textBoxkm 1");
        // For 1 km, nmi = 1000 / 1852 and yd = 1000 × 0.62137119223733 × 1760.
        foreach (var box in new[] { "m] 1000", "dm] 10000", "cm] 100000", "mm] 1000000", "nmi] 0.539956803455723", "mi] 0.62137119223733", "yd] 1093.6132983377", "ft] 3280.8398950131", "in] 39370.0787401572" })
            Assert.Contains("[textBox" + box, screen);
        screen = LastScreen("textBoxyd 1");
        Assert.Contains("[textBoxft] 3", screen);
        Assert.Contains("[textBoxin] 36", screen);
    }

    [Fact]
    public void EachBoxStaysANumber()
    {
        var screen = LastScreen("textBoxm 12a");
        Assert.Contains("[textBoxm] 12", screen);
        Assert.Contains("[textBoxkm] 0.012", screen);
        Assert.Contains("[textBoxcm] 0.", LastScreen("textBoxkm 0", "textBoxcm ."));
        Assert.Contains("[textBoxkm] 1.", LastScreen("textBoxkm 1", "textBoxkm 1."));
        Assert.Equal(10, Zeros(LastScreen("textBoxkm 5", "textBoxkm")));
        // "-" does not parse, so it is trimmed to empty and becomes "0", which every other box
        // follows.
        Assert.Equal(10, Zeros(LastScreen("textBoxkm -")));
    }

    [Fact]
    public void ClearSetsEveryBoxToZero()
    {
        Assert.Equal(10, Zeros(LastScreen("textBoxkm 5", "tap 清零")));
    }

    [Fact]
    public void AboutOpensAndBackReturns()
    {
        Assert.Equal(new[] { "常用长度单位换算", "关于", "" }, LastScreen("textBoxkm 5", "tap 关于"));
        // back shows the page before as it was; on the first page it closes the app, which reads no more input
        var screen = LastScreen("textBoxkm 5", "tap 关于", "back", "back", "textBoxkm 1");
        Assert.Contains("[textBoxkm] 5", screen);
        Assert.Contains("[textBoxm] 5000", screen);
    }
}
