/*
 * Runs Program.Main with console output captured and checks the client's lines. A change of 0.0005
 * is expected not to reach the client, and the Play called after destroy is expected to print
 * nothing.
 */
using Xunit;

public class NetworkFireworksTests
{
    private static string Run(params string[] args)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.Main(args);
        return output.ToString();
    }

    [Fact]
    public void SettingsOverAThousandthReachTheClient()
    {
        Assert.StartsWith("client: emission rate 12, speed 3\nclient: emission rate 12, speed 4\n", Run("12", "3", "12.0005", "4"));
    }

    [Fact]
    public void PlayAndStopReachTheClientUntilDestroy()
    {
        Assert.Equal("client: play\nclient: stop\n", Run());
    }
}
