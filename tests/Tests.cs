/*
 * Runs Scene.Main once per row with seven comma-separated arguments and compares all the console
 * output with the expected two lines, catching it in a new StringWriter for each run.
 */
using System;
using System.IO;
using Xunit;

public class Tests
{
    /// <summary>
    /// The second row turns the camera yaw to 90, so the forward walk ends mostly along x and the
    /// player faces 90; the server-only row neither moves nor raises the camera priority.
    /// </summary>
    [Theory]
    [InlineData("startHost,127.0.0.1,9000,0.0.0.0,0,1,0", "server True, client True, 127.0.0.1:9000, listen 0.0.0.0\ncamera 100, position 0.00 0.00 6.00, facing 0\n")]
    [InlineData("startClient,127.0.0.1,9000,0.0.0.0,0,1,90", "server False, client True, 127.0.0.1:9000, listen \ncamera 100, position 5.64 0.00 0.72, facing 90\n")]
    [InlineData("startServer,127.0.0.1,9000,0.0.0.0,0,1,0", "server True, client False, 127.0.0.1:9000, listen 0.0.0.0\ncamera 0, position 0.00 0.00 0.00, facing 0\n")]
    [InlineData("startClient,,,,0,0,0", "server False, client True, 127.0.0.1:7777, listen \ncamera 100, position 0.00 0.00 0.00, facing 0\n")]
    public void ClickThenWalk(string args, string expected)
    {
        StringWriter output = new();
        Console.SetOut(output);
        Scene.Main(args.Split(','));
        Assert.Equal(expected, output.ToString());
    }
}
