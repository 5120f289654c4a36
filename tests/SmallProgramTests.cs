/*
 * Starts three sample programs as separate dotnet processes with stubs as their working directory,
 * and checks what they print. The last test runs a job in-process with proxy mode on, after moving
 * the process into stubs so the local proxy can be found under stubs/Tools. Connecting,
 * disconnecting and reconnecting must work through that proxy, and no proxy process may remain
 * afterwards.
 */
extern alias Basic;
using System.Diagnostics;
using Lanvilia.IR;
using Xunit;

/// <summary>
/// 009_part, 014_part and 015_part run as their own processes, as a user starts them; the local
/// proxy is found in stubs/Tools when a job is started from stubs/.
/// </summary>
public class SmallProgramTests : StandInTest
{
    /// <summary>
    /// Four levels up from the test output directory is the folder that holds tests, stubs and the
    /// project folders.
    /// </summary>
    private static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    private static readonly string Stubs = Path.Combine(Root, "stubs");

    private static string Start(string project, string arguments = "")
    {
        // The project's build output is found by swapping the tests folder segment of this output
        // path for the project's name, so the project must be built in the same configuration and
        // framework.
        string dll = AppContext.BaseDirectory.Replace($"{Path.DirectorySeparatorChar}tests{Path.DirectorySeparatorChar}", $"{Path.DirectorySeparatorChar}{project}{Path.DirectorySeparatorChar}");
        var info = new ProcessStartInfo("dotnet", $"{Path.Combine(dll, project + ".dll")} {arguments}")
        {
            WorkingDirectory = Stubs,
            RedirectStandardOutput = true,
        };
        using var process = Process.Start(info);
        // Output is read to the end before WaitForExit, so a full output pipe cannot block the
        // child while the test waits for it to exit.
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    [Fact]
    public void FactorialPrintsTheProductOrItsUsage()
    {
        Assert.Contains("The factorial of 5 is 120.", Start("009_part", "5"));
        // 0 gives 1, a missing argument prints the usage line and a non-number prints the integer
        // prompt.
        Assert.Contains("The factorial of 0 is 1.", Start("009_part", "0"));
        Assert.Contains("Usage: Factorial <num>", Start("009_part"));
        Assert.Contains("Please provide an integer argument.", Start("009_part", "five"));
    }

    [Fact]
    public void VersionProgramReadsTheControllerThroughTheLocalProxy()
    {
        Assert.Contains("Version: 1.5.0", Start("014_part", IP));
        string failed = Start("014_part", "127.0.0.2");
        Assert.DoesNotContain("Successfully connected.", failed);
        Assert.Contains("Controller error occurred while getting model info.", failed);
    }

    [Fact]
    public void LocalConnectProgramReportsSuccess()
    {
        Assert.Contains("Connect success!", Start("015_part"));
    }

    [Fact]
    public void AJobRunsThroughTheLocalProxy()
    {
        string current = Directory.GetCurrentDirectory();
        // The current directory is process-wide, and the proxy is looked up relative to it, so it
        // is restored in finally for every other test.
        Directory.SetCurrentDirectory(Stubs);
        try
        {
            // Passing true selects the local proxy; its startup line and the version both appear
            // in the output.
            var (status, output) = Run(() => Basic::GetVersion.Run(IP, true));
            Assert.Same(StatusCode.OK, status);
            Assert.Contains("代理服务运行在", output);
            Assert.Contains("Version: 1.5.0", output);
            var arm = new Arm(IP, true);
            arm.ConnectSync();
            arm.Disconnect();
            // Reconnecting after a disconnect must succeed, so Disconnect must leave the proxy in
            // a state that can be started again.
            Assert.Same(StatusCode.OK, arm.ConnectSync());
            arm.Disconnect();
        }
        finally
        {
            Directory.SetCurrentDirectory(current);
        }
        // After every disconnect, no process whose name starts with controller_prox may still be
        // running.
        Assert.DoesNotContain(Process.GetProcesses(), p => p.ProcessName.StartsWith("controller_prox"));
    }
}
