using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the controller stand-in once for the whole run; the jobs then reach it at 127.0.0.1
/// directly (proxy choice 2), as a user would.
/// </summary>
public abstract class StandInTest
{
    protected const string IP = "127.0.0.1";
    private static readonly object Started = Controller.Start();

    protected StandInTest() => _ = Started;

    protected static Robot Robot => Controller.Robot;

    /// <summary>Runs a job and returns its status with what it printed.</summary>
    protected static (Lanvilia.IR.StatusCode Status, string Output) Run(Func<Lanvilia.IR.StatusCode> job)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            return (job(), output.ToString());
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
