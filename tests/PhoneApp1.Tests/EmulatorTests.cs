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
        Assert.Equal(0, Emulator.Run("PhoneApp1", new StringReader(string.Join("\n", input)), screen));
        var screens = screen.ToString().Split(new[] { "----\n" }, System.StringSplitOptions.None);
        return screens[screens.Length - 2].Split('\n');
    }

    [Fact]
    public void StartShowsTheMainPage()
    {
        var units = new[] { "km 千米", "m 米", "dm 分米", "cm 厘米", "mm 毫米", "nmi 海里", "mi 英里", "yd 码", "ft 英尺", "in 英寸" };
        var expected = new[] { "常用长度单位换算" }
            .Concat(units.SelectMany(u => new[] { "[textBox" + u.Split(' ')[0] + "] ", u.Split(' ')[1] }))
            .Concat(new[] { "(清零)", "(关于)", "" });
        Assert.Equal(expected, LastScreen());
    }
}
